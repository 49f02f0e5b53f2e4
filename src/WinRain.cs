/*
 * Drops a UI image showing a random sprite from ManageDragAndDrop down the screen. It wobbles
 * sideways, spins in a direction chosen at start, and is destroyed shortly after falling below y
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class WinRain : MonoBehaviour {
	
	private Vector3 newPos;
	private Vector3 rotPos;
	
	private float randomSpeed;
    
    public float PingPongspeed;
    public float PingPongrangeMax;
    public float PingPongrangeMin;
    public float ColorPingPongspeed;
    public float RotationRandom;
    public float RandomScale;
    private int RL;
    
    float sheight;
    
    bool Platzflag;
    ManageDragAndDrop DDMan;

    // Use this for initialization
    void Start()
    {
        // Needs a scene object named ManageDragAndDrop that carries this component.
        DDMan = GameObject.Find("ManageDragAndDrop").GetComponent<ManageDragAndDrop>();
        this.gameObject.GetComponent<Image>().sprite = DDMan.getRandomSprite();
        
        
        PingPongspeed = Random.Range(0.8f,1.2f);
        PingPongrangeMax = Random.Range(1f,3f);
        PingPongrangeMin = PingPongrangeMax/2;
        randomSpeed = 4f;
        RotationRandom = Random.Range(0.5f, 0.8f);
        
        sheight = Screen.height;
        // The integer Range excludes 2, so this is an even choice between the two spin directions.
        if(Random.Range(0,2) == 1) {
            RL = 0;
        } else {
            RL = 1;
        }
    }
    
    void FixedUpdate() {
        newPos = transform.position;
            
        newPos.x += Mathf.PingPong(Time.time * PingPongspeed, PingPongrangeMax) - PingPongrangeMin;
        
        // Falls a fixed 6 units per physics step, independent of deltaTime.
        newPos.y -= 2f + randomSpeed;
        transform.position = newPos;
        if(RL == 0) {
            transform.Rotate(0, 0, RotationRandom);
        } else {
            transform.Rotate(0, 0, -RotationRandom);
        }
        if(newPos.y < 0f) {
            Destroy(gameObject, 0.3f);
        }
    }
}
