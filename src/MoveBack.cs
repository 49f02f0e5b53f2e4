using UnityEngine;

/// <summary>
/// Slides this object from where it was when Move was called to endMarker at a constant speed.
/// </summary>
public class MoveBack : MonoBehaviour
{
    Vector3 startMarker;
    public Transform endMarker;

    public float speed = 4000;
    float startTime;
    float journeyLength;
    public bool MoveActive = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (MoveActive)
        {
            // Distance moved = time * speed.
            float distCovered = (Time.time - startTime) * speed;

            // Fraction of journey completed = current distance divided by total distance.
            float fracJourney = distCovered / journeyLength;

            // Set our position as a fraction of the distance between the markers.
            transform.position = Vector3.Lerp(startMarker, endMarker.position, fracJourney);

            print("Move() fracJourney :" + fracJourney);

            // Lerp clamps fractions above 1, so the object rests on endMarker. Example: 2000 units
            // at speed 4000 finish after 0.5 seconds.
            if (fracJourney > 1)
            {
                MoveActive = false;
                print("Move() Active = false");                
            }
        }
    }

    public void Move()
    {
        print("Move() ausgeführt !!!!");

        // Keep a note of the time the movement started.
        startTime = Time.time;

        // Calculate the journey length.
        journeyLength = Vector3.Distance(transform.position, endMarker.position);

        // Lerp always starts from this fixed point, not the current position, so the fraction maps
        // to a straight path.
        startMarker = transform.position;
        MoveActive = true;
    }
}
