/*
 * Moves a UI star upward with a sideways wobble, a steady spin and a colour that swings between
 * two random colours, and schedules its removal once it passes the screen height. Start draws the
 * random motion values and FixedUpdate applies them on each physics step. The first call to Platz
 * switches the same movement to a faster, wider pattern with a fixed sideways push. It also shows
 * Dust, plays both audio sources and schedules the object's removal.
 */
using UnityEngine;
using UnityEngine.UI;
public class Star_new : MonoBehaviour {
	private float Speed = 200f;
	private Vector3 newPos;
	private Vector3 rotPos;
	
	private float randomSpeed;
	
	public GameObject Dust;

    public float lifeSpan;
    public float PingPongspeed;
    public float PingPongrangeMax;
    public float PingPongrangeMin;
    public float ColorPingPongspeed;
    public float RotationRandom;
    public float RandomScale;
    private float randomX;
    Image col;
    public Color randomcolor = new Color(0f,0f,0f,0f);
    public Color randomcolor2 = new Color(0f,0f,0f,0f);
    float sheight;
    
    bool Platzflag;
    bool Stopflag;
    bool DustDone;
    Rigidbody2D clone;
    
    AudioSource Aaudio;
    AudioSource Baudio;

    // Use this for initialization
    void Start()
    {
        // Needs at least two AudioSource components on this object; Platz plays the first two
        // together.
        AudioSource[] audios = GetComponents<AudioSource>();
        Aaudio = audios[0];
        Baudio = audios[1];
        
        randomcolor.r = Random.Range(0.2f,1.5f);
        randomcolor.g = Random.Range(0.2f,1.5f);
        randomcolor.b = Random.Range(0.2f,1.5f);
        // Range(1f,1f) always yields 1, so both colours are fully opaque, while each colour
        // channel can go as high as 1.5.
        randomcolor.a = Random.Range(1f,1f);
        
        randomcolor2.r = Random.Range(0.2f,1.5f);
        randomcolor2.g = Random.Range(0.2f,1.5f);
        randomcolor2.b = Random.Range(0.2f,1.5f);
        randomcolor2.a = Random.Range(1f,1f);
        
        col = gameObject.GetComponent<Image>();
        
        
        PingPongspeed = Random.Range(3f,8f);
        PingPongrangeMax = Random.Range(3f,7f);
        // Halving the range centres the wobble: with a maximum of 6, the offset added on each step
        // runs from -3 to 3.
        PingPongrangeMin = PingPongrangeMax/2;
        ColorPingPongspeed = Random.Range(0.8f,1f);
        randomSpeed = Random.Range(0f, 80f);
        RotationRandom = Random.Range(-0.9f, 0.9f);
        RandomScale = Random.Range(3.5f, 5.5f);
        // Adds to the existing scale rather than replacing it, so a prefab scale of 1 ends up
        // between 4.5 and 6.5.
        transform.localScale += new Vector3(RandomScale, RandomScale, 0f);
        
        sheight = Screen.height;
        
        // Gives an upward speed of 200 to 280 units per second, which FixedUpdate scales by
        // deltaTime.
        Speed = Speed + randomSpeed;
    }
    
    void FixedUpdate() {
        if(transform.position.x > Screen.width || transform.position.y > Screen.height || transform.position.x < 0 || transform.position.y < 0) {
            Stopflag = true;
        } else {
            Stopflag = false;
        }
        
        if(!Platzflag) {
            newPos = transform.position;
            
            newPos.x += Mathf.PingPong(Time.time * PingPongspeed, PingPongrangeMax) - PingPongrangeMin;
            
            col.color = Color.Lerp(randomcolor, randomcolor2, Mathf.PingPong(Time.time * ColorPingPongspeed, 1));
            newPos.y += Speed * Time.deltaTime;
            transform.position = newPos;
            transform.Rotate(0, 0, RotationRandom);
        } else {
            newPos = transform.position;
            
            newPos.x += Mathf.PingPong(Time.time * PingPongspeed, PingPongrangeMax) - PingPongrangeMin;
            
            col.color = Color.Lerp(randomcolor, randomcolor2, Mathf.PingPong(Time.time * ColorPingPongspeed, 1));
            newPos.y += Speed * Time.deltaTime;
            // randomX is fixed when Platz runs, so after bursting the star drifts the same way on
            // every step.
            newPos.x += randomX;
            transform.position = newPos;
            transform.Rotate(0, 0, RotationRandom);
        }
        if(sheight < newPos.y) {
            Destroy(gameObject, 2f);
        }
    }
    
    public void Platz() {
        // Only the first call has any effect, so the sounds and Dust are triggered once.
        if(!Platzflag) {
            Platzflag = true;
            
            Dust.SetActive(true);
            Aaudio.Play();
            Baudio.Play();
            
            // Keeps the object alive until the second clip has played through, plus two seconds.
            Destroy(gameObject, Baudio.clip.length + 2f);
            
            RotationRandom = 5;
            RandomScale += 0.5f;
            // For example, a speed of 240 becomes 960 units per second.
            Speed = Speed * 4;
            randomSpeed = 5 + Random.Range(3f, 8f);
            
            randomX = Random.Range(-8.5f, 8.5f);
            
            PingPongspeed = Random.Range(6f,12f);
            PingPongrangeMax = Random.Range(8f,16f);
            PingPongrangeMin = PingPongrangeMax/2;
        }
    }
}
