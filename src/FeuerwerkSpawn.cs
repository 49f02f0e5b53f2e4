/*
 * Runs a timed firework scene: it scatters 30 sparkles once, then launches one rocket every 0.75 s
 * from below the screen for 10 s, and 2 s after that loads scene00. Positions are in canvas units,
 * the screen size divided by the Canvas scale factor read on each physics step. Oldpos holds the
 * last three rocket positions as a ring buffer so getnewSpawnPos can keep launches apart.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class FeuerwerkSpawn : MonoBehaviour {
private  bool SpawnDone;
private bool SparkleSpawnDone;
private  Vector3 Spawnpos;

public Vector3[] Oldpos;
private int Oldposcount;
private int Girlandepos;
private float swidth;
private float swidths;
private float sheight;
private float sheights;

public float scaleFactor;

public GameObject StarBackground;
public Rigidbody2D Rakete;
public Rigidbody2D Sparkle;
private Rigidbody2D clone;
private Vector3 newPos;

private bool Killtimer;



    // Use this for initialization
    void Start () {

      swidth = Screen.width;
      sheight = Screen.height;
      Girlandepos = 120;
      Oldpos = new Vector3[3];
      transform.position = new Vector3(0, 0, 0);
      StarBackground.SetActive(true);
      StartCoroutine(KillTimer());


    }

    void FixedUpdate () {

      // The Canvas is found by name on every step; the local scaleFactor, not the public field,
      // drives the sizes below.
      Canvas myCanvas = GameObject.Find("Canvas").GetComponent<Canvas>() ;

      float scaleFactor = myCanvas.scaleFactor;
      swidths = Screen.width/scaleFactor;
      sheights = Screen.height/scaleFactor;

      if(!SparkleSpawnDone){
        for (int i=0;i<30;i++){

        // Sparkles span the canvas with a 15-unit margin; SetParent with false keeps these values
        // as local coordinates under this object.
        clone = Instantiate(Sparkle, new Vector3(Random.Range(15, swidth/scaleFactor-15), Random.Range(15, sheight/scaleFactor-15), 0), Quaternion.identity);
        clone.transform.SetParent(this.transform, false);
      }
      SparkleSpawnDone = true;
        }


      // SpawnDone blocks spawning until SpawnTimer clears it 0.75 s later; Killtimer stops rockets
      // for good once KillTimer sets it.
      if(!SpawnDone && !Killtimer){
        for (int i=0;i<1;i++){


          clone = Instantiate(Rakete, getnewSpawnPos(), Quaternion.identity);
          clone.transform.SetParent(this.transform, false);
          SpawnDone = true;
          StartCoroutine(SpawnTimer());
        }
      }
    }

    private Vector3 getnewSpawnPos() {
      bool foundSpawnpos = false;
      int Breakcounter = 0;

      do {
          bool tooClose = false;
          Breakcounter++;
          // After nine rejected tries, the tenth pass returns the last candidate, which was too
          // close, instead of looping on.
          if(Breakcounter==10){
            print("ERROR ERROR ERROR ERROR ERROR ERROR Emergency kill call !");
            return Spawnpos;}

          // x lies at least 25 units inside either edge, e.g. 25 to 775 on an 800-wide canvas; y
          // -200 is below the bottom.
          Spawnpos = new Vector3(Random.Range(25, swidths-25), -200, 0);
          for (int i= 0; i < Oldpos.Length; i++)
            {
                  float distance = Vector3.Distance(Spawnpos, Oldpos[i]);
                  if(distance < 60){
                    tooClose = true;
                  }
                }
                if(!tooClose){
                  Oldpos[Oldposcount] = Spawnpos;

                  // The index wraps 0, 1, 2, 0, so the oldest stored position is overwritten.
                  if(Oldposcount == Oldpos.Length - 1){Oldposcount = 0;}else{Oldposcount++;}
                  foundSpawnpos = true;
                }

      } while (!foundSpawnpos);

      return (Spawnpos);
    }


    IEnumerator SpawnTimer(){
      yield return new WaitForSeconds (0.75f);
      SpawnDone= false;
    }
    IEnumerator KillTimer(){
      yield return new WaitForSeconds (10f);
      Killtimer = true;
      yield return new WaitForSeconds (2f);
      SceneManager.LoadSceneAsync("scene00");
    }
  }
