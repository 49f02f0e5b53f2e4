/*
 * Animates one confetti piece falling down the canvas with a side wobble and spin until it drops
 * below y 0 and is destroyed. Start randomizes its sprite, color and motion values; Platz makes it
 * stretch, speed up and play its sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Konfetti : MonoBehaviour {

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
private float sheight;
private bool Platzflag;

AudioSource staraudio;


	void Start () {

		randomcolor.r = Random.Range(0.2f, 1.5f);
		randomcolor.g = Random.Range(0.2f, 1.5f);
		randomcolor.b = Random.Range(0.2f, 1.5f);
		// Range(1f, 1f) always yields 1, so confetti is fully opaque.
		randomcolor.a = Random.Range(1f, 1f);
		gameObject.GetComponent<Image>().sprite = RandomSprites[Random.Range(0, RandomSprites.Length)];

		col = gameObject.GetComponent<Image>();
		PingPongspeed = Random.Range(0.8f, 1.6f);
		PingPongrangeMax = Random.Range(1f, 3f);
		PingPongrangeMin = PingPongrangeMax/2;
		ColorPingPongspeed = Random.Range(0.8f, 1.0f);
		randomSpeed = Random.Range(1.5f, 3.5f);
		RotationRandom = Random.Range(0.5f, 1.9f);
		sheight = Screen.height;
	}

	void FixedUpdate () {
		if(!Platzflag){

		newPos = transform.position;

		// PingPong runs from 0 to PingPongrangeMax; subtracting half centers it, so with a max of
		// 2 each step shifts x by -1 to +1.
		newPos.x = newPos.x + Mathf.PingPong(Time.time * PingPongspeed, PingPongrangeMax)-PingPongrangeMin;
		col.color = randomcolor;


		// Falls 2 + randomSpeed per step, 3.5 to 5.5 units, or 22 after Platz.
		newPos.y = (newPos.y-2-randomSpeed);

		transform.position = newPos;
		transform.Rotate(0, 0, RotationRandom);
		}

		if(newPos.y<0){
			Destroy(gameObject, 0.3f);
		}

	}
	public void Platz(){
		// Guarded by Platzflag, the same flag that stops movement in FixedUpdate.
		if(!Platzflag){
			AudioSource staraudio = gameObject.GetComponent <AudioSource>();
		transform.localScale +=  new Vector3(0, 0.2f, 0);
		randomSpeed = 20;
		staraudio.Play();
		}
	}

}
