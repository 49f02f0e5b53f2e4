/*
 * Spawns a WinRain prefab as a child of this object every 0.14 seconds, 40 units above the top of
 * the canvas. It steps through nine fixed horizontal positions so that consecutive drops land far
 * apart. FixedUpdate and SpawnTimer share SpawnDone as the gate between spawns. The canvas size is
 * recomputed on each step from the Canvas scale factor.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WinRainRegen : MonoBehaviour {
    bool SpawnDone;
    bool SparkleSpawnDone;
    
    float swidth;
    float swidths;
    float sheight;
    float sheights;
    public float scaleFactor;
    
    public Rigidbody2D WinRain;
    Rigidbody2D clone;
    
    private Vector3 newPos;
    
    int SpawnPosCount;
    
    // Use this for initialization
    void Start() {
        swidth = Screen.width;
        sheight = Screen.height;
        // Puts the spawner at the origin; children are placed by local position, so their spawn
        // points are measured from here.
        transform.position = new Vector3(0f,0f,0f);
    }

    void FixedUpdate() {
        Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        float scaleFactor = canvas.scaleFactor;
        swidths = Screen.width/scaleFactor;
        sheights = Screen.height/scaleFactor;
        if(!SpawnDone) {
            // Incremented before use and wrapped from 10 back to 1, so it cycles from 1 to 9.
            SpawnPosCount++;
            if(SpawnPosCount == 10) {
                SpawnPosCount = 1;
            }
            if(SpawnPosCount == 1) {
                // The x fractions run in the order 0.2, 0.7, 0.4, 0.1, 0.9, 0.6, 0.3, 0.8, 0.5;
                // with a canvas width of 1000 the second drop starts at x 700.
                clone = Instantiate(WinRain, new Vector3(swidths*0.2f, sheights + 40f , 0f), Quaternion.identity);
            }
            if(SpawnPosCount == 2) {
                clone = Instantiate(WinRain, new Vector3(swidths*0.7f, sheights + 40f, 0f), Quaternion.identity);
            }
            if(SpawnPosCount == 3) {
                clone = Instantiate(WinRain, new Vector3(swidths*0.4f, sheights + 40f , 0f), Quaternion.identity);
            }
            if(SpawnPosCount == 4) {
                clone = Instantiate(WinRain, new Vector3(swidths*0.1f, sheights + 40f , 0f), Quaternion.identity);
            }
            if(SpawnPosCount == 5) {
                clone = Instantiate(WinRain, new Vector3(swidths*0.9f, sheights + 40f, 0f), Quaternion.identity);
            }
            if(SpawnPosCount == 6) {
                clone = Instantiate(WinRain, new Vector3(swidths*0.6f, sheights + 40f, 0f), Quaternion.identity);
            }
            if(SpawnPosCount == 7) {
                clone = Instantiate(WinRain, new Vector3(swidths*0.3f, sheights + 40f , 0f), Quaternion.identity);
            }
            if(SpawnPosCount == 8) {
                clone = Instantiate(WinRain, new Vector3(swidths*0.8f, sheights + 40f, 0f), Quaternion.identity);
            }
            if(SpawnPosCount == 9) {
                clone = Instantiate(WinRain, new Vector3(swidths*0.5f, sheights + 40f, 0f), Quaternion.identity);
            }
            // Passing false keeps the given position as the local position under this object.
            clone.transform.SetParent(transform, false);

            // Spawns come about seven times a second, each waiting for the coroutine to clear
            // SpawnDone.
            StartCoroutine(SpawnTimer());
            SpawnDone = true;
        }
        
    }
    
    IEnumerator SpawnTimer() {
        yield return new WaitForSeconds(0.14f);
        SpawnDone = false;
    }
}
