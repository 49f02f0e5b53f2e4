/*
 * Moves this object right by 1.5 per physics step from x -100 at 70% height, stopping past 15% of
 * screen width.
 */
using UnityEngine;

public class Moon : MonoBehaviour {

	bool StopFlag;
	Vector3 newPos;

	// Use this for initialization
	void Start () {
		transform.position = new Vector3 (-100, Screen.height * 0.7f, 0);
	}
	
	void FixedUpdate () {
		if (!StopFlag)
		{
			newPos = transform.position;
			newPos.x = newPos.x + 1.5f;
			transform.position = newPos;
			if (newPos.x > Screen.width * 0.15f){
				StopFlag = true;
			}
		}
		else
		{
		}
	}
}
