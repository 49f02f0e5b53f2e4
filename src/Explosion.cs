/*
 * Grows the object from StartScale by AddScale on x and y each physics step, then destroys it
 * after CounterEnd steps.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
	private int counter;
	public int CounterEnd = 10;
	public float StartScale = 0.5f;
	public float AddScale = 0.25f;
	void Start()
	{
		transform.localScale = new Vector3(StartScale, StartScale, 0);
	}
	void FixedUpdate()
	{
		transform.localScale += new Vector3 (AddScale, AddScale, 0);
		counter++;
		if (counter == CounterEnd)
		{
			Destroy(gameObject);
		}
	}
}
