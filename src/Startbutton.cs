/*
 * Makes the object pulse: its scale grows by 0.004 roughly every 0.02 seconds for 22 steps, then
 * shrinks for 22 steps, and the cycle repeats. The Timer coroutine reopens the Timerdone gate
 * between steps.
 */
using UnityEngine;
using System.Collections;

public class Startbutton : MonoBehaviour {
    
    float Scale = 0.004f;
    private bool Timerdone = true;
    
    private bool shrinking;
    private int counter;
    
    // Use this for initialization
    void Start() {
        
    }

    void FixedUpdate() {
        // After 22 steps the scale has changed by 0.088, and the direction flips.
        if(counter == 22) {
            if(!shrinking) {
                shrinking = true;
            } else {
                shrinking = false;
            }
            counter = 0;
        }
        if(Timerdone) {
            if(!shrinking) {
                transform.localScale += new Vector3(Scale, Scale, 0f);
                counter++;
                Timerdone = false;
                StartCoroutine(Timer());
            } else {
                transform.localScale -= new Vector3(Scale, Scale, 0f);
                counter++;
                Timerdone = false;
                StartCoroutine(Timer());
            }
        }
    }
    IEnumerator Timer() {
        yield return new WaitForSeconds(0.02f);
        Timerdone = true;
    }
}
