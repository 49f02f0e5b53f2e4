/*
 * Animates one UI confetti or streamer piece. Start picks a random sprite, a lightened random
 * rainbow tint and random sway, fall and spin values, then starts UpTimer. Each FixedUpdate sways
 * the piece sideways, drifts it 2 units left or right, and moves it up with a slowing speed until
 * UpTimer sets upflag, then moves it down. The piece is scheduled for destruction once its y goes
 * below 0.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LuftschlangenKonfetti : MonoBehaviour {
    private Vector3 newPos;
    private Vector3 rotPos;

    private float randomSpeed;

    public Sprite[] RandomSprites;
    public float PingPongspeed;
    public float PingPongrangeMax;
    public float PingPongrangeMin;

    public float ColorPingPongspeed;
    public float RotationRandom;

    public float RandomScale;

    private Image col;

    private int RL;

    private float sheight;
    private float riseSpeed;

    private bool Platzflag;

    private bool upflag;

    private AudioSource staraudio;

    void Start(){
        RL = Random.Range (0, 2);
        this.gameObject.GetComponent<Image> ().sprite = RandomSprites [Random.Range (0, RandomSprites.Length)];
        col = this.gameObject.GetComponent<Image> ();
        col.color = ColorBright(getRandomRainbowColor (),0.2f);
        PingPongspeed = Random.Range (0.8f,1.6f);
        PingPongrangeMax = Random.Range (1f,3f);
        // PingPong returns 0 to max, so subtracting half centres the sway: with max 2 each step
        // adds between -1 and 1.
        PingPongrangeMin = PingPongrangeMax / 2;
        ColorPingPongspeed = Random.Range (0.8f,1f);
        randomSpeed = Random.Range (1.5f, 3.5f);
        RotationRandom = Random.Range (0.3f,1f);
        sheight = Screen.height;
        StartCoroutine (UpTimer ());
        riseSpeed = 10;
    }


    void FixedUpdate()
    {
        newPos = this.transform.position;
        // The sway is added to the current position every step, so it acts as a sideways velocity
        // rather than a fixed offset.
        newPos.x = newPos.x + Mathf.PingPong(Time.time * PingPongspeed, PingPongrangeMax) - PingPongrangeMin;

        if (!upflag) {
            
            newPos.y = newPos.y + riseSpeed;
            // At 0.02 s fixed steps, the 0.4 s rise is about 20 steps, so riseSpeed goes from 10
            // down to about 0.
            riseSpeed -= 0.5f;

        } else {
        
            newPos.y = newPos.y - 2.0f - randomSpeed;
        }

        if (RL == 1) {
            newPos.x = newPos.x + 2f;
        } else {
        
            newPos.x = newPos.x - 2f; 

        }


        // the object containing this script to move
        this.transform.position = newPos;
        this.transform.Rotate(0, 0, RotationRandom);


        // Destruction is delayed by 0.5 s, so the piece keeps falling below 0 before it
        // disappears.
        if (newPos.y < 0) {
        
            Destroy (this.gameObject, 0.5f);
        }
    }

    IEnumerator UpTimer()
    {
        yield return new WaitForSeconds(0.4f);

            upflag = true;
    }

    Color getRandomRainbowColor()
    {
        Color[] rainbowColors = new Color[15];
        rainbowColors[0] = HexToColor("FF2A2A");
        rainbowColors[1] = HexToColor("FF7F2A");
        rainbowColors[2] = HexToColor("FFD42A");
        rainbowColors[3] = HexToColor("D4FF2A");
        rainbowColors[4] = HexToColor("7FFF2A");
        rainbowColors[5] = HexToColor("2AFF2A");
        rainbowColors[6] = HexToColor("2AFF80");
        rainbowColors[7] = HexToColor("2AFFD5");
        rainbowColors[8] = HexToColor("2AD4FF");
        rainbowColors[9] = HexToColor("2A7FFF");
        rainbowColors[10] = HexToColor("2A2AFF");
        rainbowColors[11] = HexToColor("7F2AFF");
        rainbowColors[12] = HexToColor("D42AFF");
        rainbowColors[13] = HexToColor("FF2AD4");
        rainbowColors[14] = HexToColor("FF2A7F");

        return rainbowColors[Random.Range(0, rainbowColors.Length)];
    }

    Color HexToColor(string hex)
    {
        // Expects six hex digits in RRGGBB order; shorter strings make Substring throw. Alpha is
        // always 255.
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }

    Color ColorBright(Color color,float  volume)
    {
        // Adds the same amount to each channel without clamping, so 1.0 becomes 1.2; alpha is left
        // unchanged.
        color.r += volume;
        color.b += volume;
        color.g += volume;

        return color;
    }
}
