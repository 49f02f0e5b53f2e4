/*
 * Spawns candies. On each physics step it reads the canvas scale factor, places the floor and side
 * stop objects in canvas units, and creates one BonBons clone above the top edge whenever
 * SpawnDone is clear; SpawnTimer clears it again 0.1 seconds later.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BonBonRegen : MonoBehaviour
{
	bool SpawnDone;
	bool SparkleSpawnDone;
	float swidth, swidths, sheight, sheights;
    public float scaleFactor;
	public Rigidbody2D BonBons;
	Rigidbody2D clone;
	Vector3 newPos;

	void Start()
	{
		swidth = Screen.width;
		sheight = Screen.height;
		transform.position = new Vector3(0, 0f, 0);
	}

	void FixedUpdate()
	{
		Canvas _canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		float scaleFactor = _canvas.scaleFactor;
		swidths = Screen.width / scaleFactor; //Getting real screen width
		sheights = Screen.height / scaleFactor;   //Getting real screen height
		GameObject.Find("BonBonStopBoden").transform.position = new Vector3(0, 0, 0);
		GameObject.Find("BonBonStopLinks").transform.position = new Vector3(0, -50, 0);
		GameObject.Find("BonBonStopRechts").transform.position = new Vector3(swidths, -50, 0);
		if (SpawnDone == false)
		{
			for (int i = 0; i < 1; i++)
			{
				// With a screen of 960 by 540 canvas units, x is random between 15 and 945 and y
				// is 580; SetParent with false keeps these as local coordinates.
				clone = Instantiate(BonBons, new Vector3(UnityEngine.Random.Range(15, swidths -15), sheights + 40, 0), Quaternion.identity);
				clone.transform.SetParent(transform, false);
				StartCoroutine(SpawnTimer());
				SpawnDone = true;
			}
		}
	}

	private IEnumerator SpawnTimer() //nach 0,1 Sekunden spawnen
	{
		yield return new WaitForSeconds(0.1f);
		SpawnDone = false;
	}
}
