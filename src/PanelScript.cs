/*
 * Types out a UI label one character per myLag seconds and shows a background panel for four
 * seconds once the text is complete. It then clears the label and moves the panel and garland
 * away; KillText does the same clearing at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelScript : MonoBehaviour {

	public Text myText;
	public float myLag = 0.5f;
	string fullText;

	float myTimer = 0.1f;
	bool idle;
	int textCounter;
	IEnumerator timeOut;
	
	void Start () {
		fullText = myText.text;
		myText.text = string.Empty;
		idle = false;
		textCounter = 0;
		timeOut = TimeOut();
	}
	
	void LateUpdate () {
		myTimer -= Time.deltaTime;
		if(myTimer <= 0) {
			myTimer = myLag;
			// The counter is read before it is raised, so the first tick shows nothing: with myLag
			// 0.5, "Hi" shows "", "H", "Hi" at 0.1, 0.6 and 1.1 seconds.
			myText.text = fullText.Substring(0, textCounter);
			textCounter = Mathf.Min(textCounter + 1, fullText.Length);
		}
		if(myText.text == fullText && !idle) {
			StartCoroutine(timeOut);
			GameObject.Find("HintergrundPanel").transform.position = new Vector3(0, 0, 0);
			GameObject.Find("HintergrundPanel").GetComponent<Image>().sprite = Resources.Load<Sprite>("textures/textPanel");
		}
	}

	IEnumerator TimeOut() {
		// StartCoroutine runs this up to the first yield immediately, so idle is already set
		// before the next LateUpdate and the coroutine is started only once.
		idle = true;
		yield return new WaitForSeconds(4f);
		StopCoroutine(TimeOut());
		myText.text = "";
		textCounter = 0;
		GameObject.Find("HintergrundPanel").transform.position = new Vector3(3200, 0, 0);
		GameObject.Find("Girlande").transform.position = new Vector3(320f, 750f, 0f);
	}
	
	public void KillText()
	{
		StopCoroutine(timeOut);
		myText.text = "";
		textCounter = 0;
		GameObject.Find("HintergrundPanel").transform.position = new Vector3(3200, 0, 0);
		GameObject.Find("Girlande").transform.position = new Vector3(320f, 750f, 0f);
	}
}
