/*
 * Fades the logo image in from transparent, raising alpha by 0.02 per physics step, and loads the
 * Menu scene after 2 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Logo : MonoBehaviour
{

	Image col;

	private float Alpha = 0.0f;
	Color Color;

	void Start ()
	{
		col = gameObject.GetComponent<Image>();
		Color = col.color;
		StartCoroutine(UpTimer());


	}

	void FixedUpdate ()
	{
		if (Alpha < 1.0f)
		{
			Alpha = Alpha + 0.02f ;
			Color.a = Alpha;
			col.color = Color;

		}


	}

	IEnumerator UpTimer()
	{
		yield return new WaitForSeconds (2);
		SceneManager.LoadScene("Menu");

	}
}
