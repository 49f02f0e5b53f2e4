/*
 * Rains confetti: every 0.25 s it spawns five Konfetti at random x just above the top of the
 * canvas, in canvas units derived from the Canvas scale factor on each physics step.
 */
using UnityEngine;
using System.Collections;

public class KonfettiRegen : MonoBehaviour {

  private bool SpawnDone;
  private bool SparkleSpawnDone;
  private  Vector3 Spawnpos;

  private float swidth;
  private float swidths;
  private float sheight;
  private float sheights;
  public float scaleFactor;
  public Rigidbody2D Konfetti;
  private Rigidbody2D clone;
  private Vector3 newPos;



  	// Use this for initialization
  	void Start () {

        swidth = Screen.width;
        sheight = Screen.height;

        transform.position = new Vector3(0, 0, 0);



    }

    void FixedUpdate () {

      Canvas myCanvas = GameObject.Find("Canvas").GetComponent<Canvas>() ;

      float scaleFactor = myCanvas.scaleFactor;
      swidths = Screen.width/scaleFactor;
      sheights = Screen.height/scaleFactor;

        if(!SpawnDone){

                for (int i=0;i<5;i++){

                  // x stays 15 units off each edge and y sits 40 above the top, so pieces enter
                  // from offscreen.
                  clone = Instantiate(Konfetti, new Vector3(Random.Range(15, swidths-15), sheights+40, 0), Quaternion.identity);
                  clone.transform.SetParent(this.transform, false);
                  // Started once per loop pass, so five timers clear SpawnDone together 0.25 s
                  // later; about 20 pieces appear per second.
                  StartCoroutine(SpawnTimer());
                  SpawnDone = true;

            }

        }



      }



    IEnumerator SpawnTimer(){
      yield return new WaitForSeconds (0.25f);
      SpawnDone= false;
    }


  }
