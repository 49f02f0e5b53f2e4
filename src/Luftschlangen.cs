/*
 * Animates one streamer that shoots up, then falls, drifting steadily to one side with a wobble
 * and spin, and is destroyed once below y 0. UpTimer sets upflag after 0.4 s, switching
 * FixedUpdate from rising to falling.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Luftschlangen : MonoBehaviour {

private  Vector3 newPos;
private  Vector3 rotPos;
private float randomSpeed;
public  Sprite[] RandomSprites;

public float PingPongspeed;
public float PingPongrangeMax;
public float PingPongrangeMin;
public float ColorPingPongspeed;
public float RotationRandom;
public float RandomScale;
Image col;
public Color randomcolor = new Color(0, 0, 0, 0);
private int RL;
private float sheight;
private float riseSpeed;
private bool Platzflag;
private bool upflag;

AudioSource staraudio;


	void Start () {
		// Integer Range excludes the max, so RL is 0 or 1 and picks a left or right drift of 2
		// units per step.
		RL = Random.Range (0,2);
		randomcolor.r = Random.Range(0.2f, 1.5f);
		randomcolor.g = Random.Range(0.2f, 1.5f);
		randomcolor.b = Random.Range(0.2f, 1.5f);
		randomcolor.a = Random.Range(0.7f, 1f);
		gameObject.GetComponent<Image>().sprite = RandomSprites[Random.Range(0, RandomSprites.Length)];

		col = gameObject.GetComponent<Image>();
		PingPongspeed = Random.Range(0.8f, 1.6f);
		PingPongrangeMax = Random.Range(1f, 3f);
		PingPongrangeMin = PingPongrangeMax/2;
		ColorPingPongspeed = Random.Range(0.8f, 1.0f);
		randomSpeed = Random.Range(1.5f, 3.5f);
		RotationRandom = Random.Range(0.3f, 1.0f);
		sheight = Screen.height;
		StartCoroutine(UpTimer());
		riseSpeed = 10;
	}

	void FixedUpdate () {

		newPos = transform.position;


		newPos.x = newPos.x + Mathf.PingPong(Time.time * PingPongspeed, PingPongrangeMax)-PingPongrangeMin;
		if(!upflag){
		// The rise slows by 0.7 each step: 10, 9.3, 8.6 and so on; after 15 steps it is negative
		// and the streamer already sinks if still rising.
		newPos.y = (newPos.y+riseSpeed);
		riseSpeed = riseSpeed-0.7f;}else{
		newPos.y = (newPos.y-2-randomSpeed);}
		if(RL==1){
			newPos.x = newPos.x+2;
		}else{
			newPos.x = newPos.x-2;
		}
		transform.position = newPos;
		transform.Rotate(0, 0, RotationRandom);
		if(newPos.y<0){
			// Destroy is delayed 0.5 s, so the streamer keeps moving briefly past the bottom.
			Destroy(gameObject, 0.5f);
		}

	}
	IEnumerator UpTimer(){
		yield return new WaitForSeconds (0.4f);
		upflag = true;
	}
}
