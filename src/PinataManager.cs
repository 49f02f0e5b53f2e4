/*
 * Runs a timed pinata round. Each physics step it slides the garland down from above the screen,
 * pins the candy boundary objects, and spawns one pinata whenever FirstSpawn is cleared.
 * SpawnPinata is the external trigger for the next spawn, and KillTimer stops spawning after 24
 * seconds and loads scene00 six seconds later.
 */
using System;
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

using Random = UnityEngine.Random;
using TMPro;
using UnityEngine.UI;



public class PinataManager : MonoBehaviour {

	private bool SpawnDone;
	private bool BonBonStop;
	private bool SparkleSpawnDone;
	private bool Killtimer;
	
	
	private int Girlandepos;
	
	public bool FirstSpawn;
	public int LastPinata;
	
	private float swidth;
	private float swidths;
	private float sheight;
	private float sheights;
	
	public float scaleFactor;
	
	public Rigidbody2D Pinata;
	public Rigidbody2D Girlande;
	
	private Rigidbody2D clone;
	private Rigidbody2D PinataClone;
	private Rigidbody2D cloneGirlande;

	private Vector3 newPos;

	
	// Use this for initialization
	void Start () {
		swidth = Screen.width;
		sheight = Screen.height;
		Girlandepos = 120;
		FirstSpawn = false;
		transform.position = new Vector3 (0, 0, 0);
		StartCoroutine(KillTimer());
	}
	
	void FixedUpdate () {
	
		Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		float scaleFactor = canvas.scaleFactor;
		swidths = Screen.width / scaleFactor;
		sheights = Screen.height / scaleFactor;
		
		// Runs once and places the garland 100 units above the top edge. The block below then
		// lowers it 8 units per step while it is above 82% of screen height: a height of 1000
		// takes it from 1100 to 820 in 35 steps.
		if (!SparkleSpawnDone) {
				GameObject.Find("Girlande").transform.position = new Vector3(Screen.width/2, Screen.height + 100, 0);
				
			newPos = GameObject.Find("Girlande").transform.position;
			SparkleSpawnDone = true;
		}
		
		if (newPos.y > (Screen.height * 0.82)) {
			newPos = GameObject.Find("Girlande").transform.position;
			newPos.y = newPos.y -8;
			GameObject.Find("Girlande").transform.position = newPos;
		}

		if (!BonBonStop) {
			GameObject.Find("BonBonStopBoden").transform.position = new Vector3(0f, 0f, 0f);
			GameObject.Find("BonBonStopLinks").transform.position = new Vector3(0f, -200f, 0f);
			GameObject.Find("BonBonStopRechts").transform.position = new Vector3(swidth, -50f, 0f);
		}

		if (Killtimer != true && FirstSpawn == false) {
			// X is kept 200 units inside the canvas-scaled width; y is the raw screen height
			// captured in Start.
			PinataClone = Instantiate(Pinata, new Vector3(Random.Range(200f, swidths - 200f), sheight, 0f), Quaternion.identity);
			
			PinataClone.transform.SetParent(transform, false);

			// This second call replaces the first parent, and with worldPositionStays false the
			// spawn position is taken in PinataBunker's local space.
			PinataClone.transform.SetParent(GameObject.Find("PinataBunker").transform, false);

			FirstSpawn = true;
		}
	

	}
	
	public void SpawnPinata() {
		FirstSpawn = false;
		print("FirstSpawn :" + FirstSpawn);
	}
	
	IEnumerator SpawnTimer() {
		yield return new WaitForSeconds(.6f);
		SpawnDone = false;
	}
	
	IEnumerator KillTimer() {
		yield return new WaitForSeconds(24.0f);
		Killtimer = true;
		yield return new WaitForSeconds(6.0f);
		SceneManager.LoadSceneAsync("scene00");
	}


}
