/*
 * Lets the first touch drag this body. A touch that begins on its collider stores the finger
 * offset and turns off gravity, rotation and the bouncy material, moving the finger keeps that
 * offset, and lifting it restores physics.
 */
using UnityEngine;

public class Drag : MonoBehaviour
{
	private float deltaX, deltaY;
	private Rigidbody2D rb;
	private bool movedAllowed;

	void Start()
	{
		rb = GetComponent<Rigidbody2D>();
		PhysicsMaterial2D material = new PhysicsMaterial2D();
		material.bounciness = 0.75f;
		material.friction = 0.5f;
		GetComponent<CircleCollider2D>().sharedMaterial = material;
	}

	void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			Vector2 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);

			switch (touch.phase)
			{
				case TouchPhase.Began:
					// OverlapPoint returns a single collider at the point, so the drag starts only
					// when that collider belongs to this object.
					if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPosition))
					{
						deltaX = touchPosition.x - transform.position.x;
						deltaY = touchPosition.y - transform.position.y;
						movedAllowed = true;
						rb.freezeRotation = true;
						rb.velocity = new Vector2(0, 0);
						rb.gravityScale = 0;
						GetComponent<CircleCollider2D>().sharedMaterial = null;
					}

					break;
				
				case TouchPhase.Moved:
					if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPosition) && movedAllowed)
					{
						rb.MovePosition(new Vector2(touchPosition.x - deltaX, touchPosition.y - deltaY));
					}
					break;

				// Runs for every Drag instance on any touch end, so each one gets gravity scale 2
				// and a new material with friction 0.4 instead of the 0.5 set in Start.
				case TouchPhase.Canceled:
				case TouchPhase.Ended:
					movedAllowed = false;
					rb.freezeRotation = false;
					rb.gravityScale = 2;
					PhysicsMaterial2D material = new PhysicsMaterial2D();
					material.bounciness = 0.75f;
					material.friction = 0.4f;
					GetComponent<CircleCollider2D>().sharedMaterial = material;
					break;
			}
		}
	}
}
