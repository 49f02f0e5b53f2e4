using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MyOutline : MonoBehaviour
{
    private GameObject clone;
    public Material newmat;

    public bool startclone;
    public bool killclone;
    private bool spawndone;
    private bool alphazero;

    private Color color;

    public float alpha = 0;
    //change this value to speed up or slow down flashing
    public float duration = 1.0f;
    //change this value to impact the max alpha value reached
    public float maxalpha = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {

        if (startclone)
        {
            // Cleared before Instantiate, so the copy of this component inside the clone does not
            // spawn a clone of its own.
            startclone = false;

            clone = Instantiate(gameObject, new Vector3(0, 0, 0), Quaternion.identity);
            clone.transform.SetParent(gameObject.transform, false);
            clone.GetComponent<Image>().material = newmat;
            color = clone.GetComponent<Image>().material.color;
            color.a = 0f;
            clone.GetComponent<Image>().material.color = color;
            clone.GetComponent<BaseMeshEffect>().enabled = true;
            spawndone = true;
        }

        if (killclone)
        {
            killclone = false;
            spawndone = false;
            DestroyObject(clone);
            alpha = 0;
            // Reset so a later clone again waits for a zero alpha before its material changes.
            alphazero = false;
        }

        if (spawndone)
        {
            lerpAlpha();
        }
        
        

    }

    void lerpAlpha()
    {
        // PingPong returns a value that increments and decrements between the min and max values at a rate defined by the duration
        float phi = Mathf.PingPong(Time.time, duration) / duration;
        // Lerp changes a value linearly between the min and max values using phi as the measure of how much the value changes; SmoothStep provides a smooth transition to the new value
        alpha = Mathf.Lerp(0.0f, maxalpha, Mathf.SmoothStep(0, 1, phi));

        color.a = alpha;

        if (phi * duration < Time.deltaTime)
        {
            alphazero = true;
        }

        // The material keeps the zero alpha set at spawn until a step comes within one step of the
        // pulse's low point, where alpha is nearly 0.
        // Every frame after that writes it.
        if (alphazero)
        {
            clone.GetComponent<Image>().material.color = color;
        }

    }



}
