/*
 * A clickable piñata. It falls in each physics step and only accepts clicks once it is below 80%
 * of the screen height. Every hit plays a sound and spawns an explosion, the first four hits
 * change its picture, and from the third hit on candy drops into BonBonBunker. The tenth hit
 * disables clicks, asks PinataManager to spawn the next piñata, and sends this one sliding left
 * until it is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Pinata : MonoBehaviour {
	public Sprite[] Pinata_1;
	public Sprite[] Pinata_2;
	public Sprite[] Pinata_3;
	public Sprite[] Pinata_4;
	private int HitCount;
	private int LastPinata;
	public bool EndPos;
	bool doneflag;
	Vector3 newPos;
	public Rigidbody2D BonBon;
	public Rigidbody2D Explosion;
	Rigidbody2D clone;
	private float swidth;
	private float swidths;
	private float sheight;
	private float sheights;
	public float scaleFactor;
	private int  RandomSprite;
	PinataManager pinatamanager;
	// Use this for initialization
	void Start () {
		pinatamanager = GameObject.Find ("PinataManager").GetComponent<PinataManager> ();
		// Clicks stay off until FixedUpdate sees that the fall has finished.
		GetComponent<EventTrigger> ().enabled = false;
		LastPinata = pinatamanager.LastPinata;
		while (true) {
			// Random.Range with int bounds excludes the upper bound, so the roll is 1 to 4.
			// Re-rolling until it differs from the manager's LastPinata means two piñatas in a row
			// never share a sprite set.
			RandomSprite  = Random.Range (1 ,5);
			if (RandomSprite != LastPinata) {
				break;
			}
		}
		pinatamanager.LastPinata = RandomSprite;
		if (RandomSprite == 1) {
			gameObject.GetComponent<Image>().sprite=Pinata_1[0];
		}
		if (RandomSprite == 2) {
			gameObject.GetComponent<Image>().sprite=Pinata_2[0];
		}
		if (RandomSprite == 3) {
			gameObject.GetComponent<Image>().sprite=Pinata_3[0];
		}
		if (RandomSprite == 4) {
			gameObject.GetComponent<Image>().sprite=Pinata_4[0];
		}
	}
	void FixedUpdate()
	{
		Canvas canvas = GameObject.Find ("Canvas").GetComponent<Canvas> ();
		float scaleFactor = canvas.scaleFactor;
		swidths = Screen.width / scaleFactor;
		sheights = Screen.height / scaleFactor;
		if (!EndPos) {
			newPos = transform.position;
			newPos.y -= 8;
			transform.position = newPos;
			// Once below 80% of the screen height the fall stops for good and clicks are enabled.
			if (newPos.y < (Screen.height *0.8f)) {
				EndPos = true;
				GetComponent<EventTrigger> ().enabled = true;
			}
		}
		if (doneflag) {
			newPos = transform.position;
			newPos.x -=10 ;
			transform.position = newPos;
			// After the tenth hit it moves 10 units left per step and is destroyed once x drops
			// below -500.
			if (newPos.x < -500) {
				doneflag=false;
				Destroy (gameObject);
			}
		}
	}
	public void Hit()
	{

		// doneflag blocks any further hits once the tenth hit has started the exit.
		if (!doneflag) {
			++HitCount;
			// wird eh jedesmal geklickt
			AudioSource audio =GetComponent<AudioSource> ();
			audio.Play ();
			//Effekt
			clone = Instantiate (Explosion, new Vector3((this.transform.localPosition.x-20)+Random.Range(-40,40) , this.transform.localPosition.y-70+Random.Range(-20,20),0), Quaternion.identity);
			clone.transform.localScale = new Vector3(0.5f, 0.5f, 0f);
			clone.transform.SetParent(GameObject.Find("BonBonBunker").transform,false);
			// Tierbild anpassen
			if (HitCount < 5) {
				if (RandomSprite == 1) {
					gameObject.GetComponent<Image>().sprite=Pinata_1[HitCount];
				}
				if (RandomSprite == 2) {
					gameObject.GetComponent<Image>().sprite=Pinata_2[HitCount];
				}
				if (RandomSprite == 3) {
					gameObject.GetComponent<Image>().sprite=Pinata_3[HitCount];
				}
				if (RandomSprite == 4) {
					gameObject.GetComponent<Image>().sprite=Pinata_4[HitCount];
				}
			}
			if (HitCount >= 3) {
				// The upper bound Random.Range(3,6) is drawn again on every pass of the loop, so
				// the candy count per hit varies.
				for (int i = 1; i <= Random.Range (3,6); i++) {
					clone = Instantiate (BonBon, new Vector3((this.transform.localPosition.x-20)+Random.Range(-25,25) , this.transform.localPosition.y-90,0), Quaternion.identity);
					clone.transform.localScale = new Vector3(0.5f, 0.5f, 0f);
					clone.transform.SetParent(GameObject.Find("BonBonBunker").transform,false);
				}
			}
			//wenn er an der stelle x hin muss
			if (HitCount == 10) {
				GetComponent<EventTrigger> ().enabled = false;
				pinatamanager = GameObject.Find ("PinataManager").GetComponent<PinataManager> ();
				pinatamanager.SpawnPinata ();
				doneflag = true;
			}
		}
	}
	IEnumerator DoneTimer()
	{
		yield return new WaitForSeconds(0.5f);
		doneflag = true;
	}
}
