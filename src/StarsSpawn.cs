/*
 * Spawns one star prefab under StarsSpawner every half second, below the bottom edge, at a random
 * x kept clear of the last three spawn points. It loads scene00 twelve seconds after start.
 * FixedUpdate and SpawnTimer share StarsDone as the gate between spawns.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StarsSpawn : MonoBehaviour {
    public Transform StarsSpawner;
    public Rigidbody2D Star;
    Rigidbody2D clone;
    private Vector3 Spawnpos;
    public Vector3[] Oldpos;
    private int Oldposcount;
    bool StarsDone;
    
    float swidth;
    float swidths;
    public float scaleFactor;
    
    public GameObject StarBackground;
    // Use this for initialization
    void Start() {
        swidth = Screen.width;
        // Ring of the last three accepted spawn points. Its starting zero entries are at least 50
        // away from any candidate at y -50, so they never cause a rejection.
        Oldpos = new Vector3[3];
        transform.position = new Vector3(0f,0f,0f);
        StarBackground.SetActive(true);
        StartCoroutine(KillTimer());
    }

    void FixedUpdate() {
        Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        float scaleFactor = canvas.scaleFactor;
        // Converts the screen width into canvas units; the local scaleFactor hides the public
        // field of the same name.
        swidths = Screen.width/scaleFactor;
        if(!StarsDone) {
            for(int i = 0; i < 1; i++) {
                
                clone = Instantiate(Star, getnewSpawnPos(), Quaternion.identity);
                // Passing false keeps the spawn position as a local position under StarsSpawner.
                clone.transform.SetParent(StarsSpawner.transform, false);
            }
            StartCoroutine(SpawnTimer());
            StarsDone = true;
        }
    }
    IEnumerator SpawnTimer() {
        yield return new WaitForSeconds(0.5f);
        StarsDone = false;
    }
    IEnumerator KillTimer() {
        yield return new WaitForSeconds(12f);
        SceneManager.LoadSceneAsync("scene00");
    }
    private Vector3 getnewSpawnPos() {
        bool foundSpawnpos = false;
        int count = 0;

        do {
            bool tooClose = false;
            count++;
            // Allows nine candidates. On the tenth count the last candidate is returned even if it
            // was too close, and the ring is left unchanged.
            if(count == 10) {
                print("ERROR ERROR ERROR ERROR ERROR ERROR Emergency kill call !");
                return Spawnpos;
            }
            // x lies between 25 and half of (canvas width minus 25); for a width of 800 that is 25
            // to 387.5.
            Spawnpos = new Vector3(Random.Range(25f, (swidths - 25f)/2), -50f, 0f);
            for(int i = 0; i < Oldpos.Length; i++) {
                float dist = Vector3.Distance(Spawnpos, Oldpos[i]);
                if(dist < 40) {
                    tooClose = true;
                }
            }
            if(!tooClose) {
                
                Oldpos[Oldposcount] = Spawnpos;
                
                // Wraps the write index through 0, 1, 2, 0, so the oldest point is overwritten.
                if(Oldposcount == Oldpos.Length - 1) {
                    Oldposcount = 0;
                } else {
                    Oldposcount++;
                }
                
                foundSpawnpos = true;
            }
        } while(!foundSpawnpos);

        return Spawnpos;
    }
}
