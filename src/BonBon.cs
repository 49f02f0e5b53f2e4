/*
 * Sets up one falling candy. Start picks a random candy type, applies its sprite, tint, size and
 * collider shapes, and starts three timers. While Platzflag is false, FixedUpdate drifts the candy
 * sideways and spins it; Platzflag is set by a trigger contact, by ActiveTimer after 2 seconds, or
 * when the candy freezes. FreezeFlag, set by FreezeTimer or FirstFreezeTimer, makes FixedUpdate
 * compare the current height with oldpos and either lock the body as static or restart the 0.7
 * second check. Platz lets other code burst a candy that is still drifting.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BonBon : MonoBehaviour
{
    private Vector3 newPos;
    private Vector3 rotPos;
    /// <summary>
    /// Reference position for the settle test, taken in Start and refreshed each time a freeze
    /// check finds the candy still moving.
    /// </summary>
    private Vector3 oldpos;
    /// <summary>
    /// Horizontal drift added to x on every physics step while drifting; Platz raises it to 20.
    /// </summary>
    private float randomSpeed;
    public Sprite[] RandomSprites;
    public Sprite[] LollySprites;
    public Sprite[] ZuckerstangenSprites;
    public Sprite WhiteSmall;
    public Sprite WhiteLarge;
    public Sprite Jelly;
    public Sprite Smarti;
    public Sprite Raute;
    public float PingPongspeed;
    public float PingPongrangeMax;
    public float PingPongrangeMin;
    public float ColorPingPongspeed;
    public float RotationRandom;
    public float RandomScale;
    private Image col;
    private float sheight;
    /// <summary>
    /// Once true, drifting stops; nothing in this class sets it back to false.
    /// </summary>
    private bool Platzflag;
    AudioSource staraudio;
    private int count;
    private Rigidbody2D m_Rigidbody;
    /// <summary>
    /// When true, each FixedUpdate runs the settle test against oldpos.
    /// </summary>
    private bool FreezeFlag;
    private bool Zuckerstangen = true;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody2D>();
        oldpos = transform.position;
        
        StartCoroutine(FreezeTimer());
        col = gameObject.GetComponent<Image>();

        //bonbons 
        int b = UnityEngine.Random.Range(0, 8); //random bonbon auswählen

        // A 7 is rerolled into 4 to 7, so the cane keeps 1 chance in 32, types 4 to 6 get 5 in 32
        // each and types 0 to 3 get 4 in 32 each.
        if (b == 7)
        {
            b = UnityEngine.Random.Range(4, 8); 
        }

        // Each branch sets sprite, tint, RectTransform size and both colliders, so this object
        // needs a CircleCollider2D and a CapsuleCollider2D.
        if (b == 0) //bruchstücke
        {
            gameObject.GetComponent<Image>().sprite = RandomSprites[UnityEngine.Random.Range(0, RandomSprites.Length)];
            GetComponent<RectTransform>().sizeDelta = new Vector2(98, 37);
            GetComponent<CircleCollider2D>().radius = 15;
            GetComponent<CapsuleCollider2D>().size = new Vector3(90, 25, 0);
        }

        if (b == 1)//weißer bonbon klein
        {
            gameObject.GetComponent<Image>().sprite = WhiteSmall;
            GetComponent<Image>().color = new Color(0, 0, 0, 0); //alphawert
            GetComponent<Image>().color = ColorBright(getRandomRainbowColor(), 0.2f);
            GetComponent<RectTransform>().sizeDelta = new Vector2(78, 31);
            GetComponent<CircleCollider2D>().radius = 15;
            GetComponent<CapsuleCollider2D>().size = new Vector3(75, 20, 0);
        }
        
        if (b == 2)//weißer bonbon groß
        {
            gameObject.GetComponent<Image>().sprite = WhiteLarge;
            GetComponent<Image>().color = ColorBright(getRandomRainbowColor(), 0.3f);
            GetComponent<RectTransform>().sizeDelta = new Vector2(99, 31);
            GetComponent<CircleCollider2D>().radius = 15;
            GetComponent<CapsuleCollider2D>().size = new Vector3(95, 20, 0);
        }
        
        if (b == 3) //jelly bean
        {
            gameObject.GetComponent<Image>().sprite = Jelly;
            GetComponent<Image>().color = getRandomRainbowColor();
            GetComponent<CircleCollider2D>().radius = 7;
            GetComponent<CircleCollider2D>().offset = new Vector2(0, 1);
            GetComponent<RectTransform>().sizeDelta = new Vector2(35, 17);
            GetComponent<CapsuleCollider2D>().size = new Vector3(33, 13, 0);
        }
        
        if (b == 4)//smarti
        {
            gameObject.GetComponent<Image>().sprite = Smarti;
            GetComponent<Image>().color = ColorBright(getRandomRainbowColor(), -0.05f);
            GetComponent<RectTransform>().sizeDelta = new Vector2(21, 20);
            GetComponent<CircleCollider2D>().radius = 9;
            // A zero-size capsule leaves the circle as the effective shape of the smarti.
            GetComponent<CapsuleCollider2D>().size = new Vector3(0, 0, 0);
        }

        if (b == 5)//raute
        {
            gameObject.GetComponent<Image>().sprite = Raute;
            GetComponent<Image>().color = ColorBright(getRandomRauteColor(), 0.2f);
            GetComponent<RectTransform>().sizeDelta = new Vector2(32, 20);
            GetComponent<CircleCollider2D>().radius = 9;
            GetComponent<CapsuleCollider2D>().size = new Vector3(30, 5, 0);
        }
        
        if (b == 6)//lollystift
        {
            gameObject.GetComponent<Image>().sprite = LollySprites[UnityEngine.Random.Range(0, LollySprites.Length)];
            GetComponent<RectTransform>().sizeDelta = new Vector2(43, 108);
            GetComponent<CircleCollider2D>().radius = 18;
            // The circle is raised 35 units toward the top of the tall sprite, while the vertical
            // capsule runs along its length.
            GetComponent<CircleCollider2D>().offset = new Vector2(0,35);
            GetComponent<CapsuleCollider2D>().size = new Vector3(5, 105, 0);
            GetComponent<CapsuleCollider2D>().direction = CapsuleDirection2D.Vertical;
        }
        
        if (b == 7)//zuckerstange
        {
            gameObject.GetComponent<Image>().sprite = ZuckerstangenSprites[UnityEngine.Random.Range(0, ZuckerstangenSprites.Length)];
            GetComponent<RectTransform>().sizeDelta = new Vector2(53, 141);
            GetComponent<CircleCollider2D>().radius = 27;
            GetComponent<CircleCollider2D>().offset = new Vector2(0,42);
            GetComponent<CapsuleCollider2D>().size = new Vector3(15.5f, 132.3f, 0);
            GetComponent<CapsuleCollider2D>().offset = new Vector2(16,-4.41f);
            GetComponent<CapsuleCollider2D>().direction = CapsuleDirection2D.Vertical;
        }

        //bonbons pingpong Speed
        PingPongspeed = UnityEngine.Random.Range(0.8f, 1.6f);
        PingPongrangeMax = UnityEngine.Random.Range(1f, 3f);
        // The lower range is always half the upper one, so it falls between 0.5 and 1.5.
        PingPongrangeMin = PingPongrangeMax / 2;
        // Drift of up to 1.2 units per physics step in either direction; RotationRandom likewise
        // turns the candy up to 0.9 degrees per step.
        randomSpeed = UnityEngine.Random.Range(-1.2f, 1.2f);
        RotationRandom = UnityEngine.Random.Range(-0.9f, 0.9f);
        sheight = Screen.height;
        // Drifting ends after 2 seconds at the latest, and a settle test is forced after 5 seconds
        // even if the 0.7 second chain is still waiting.
        StartCoroutine(ActiveTimer());
        StartCoroutine(FirstFreezeTimer());
    }

    void FixedUpdate()
    {
        // Vertical movement since oldpos, the position saved in Start or at the last failed check.
        float platzDifferenz = this.transform.position.y - oldpos.y;
        
        if (FreezeFlag)
        {
            // The candy counts as settled if it moved less than 0.1 units vertically; for example,
            // oldpos y 300 and current y 299.95 gives -0.05 and freezes it, while 290 gives -10
            // and retries.
            if (platzDifferenz > -0.1f && platzDifferenz < 0.1f)
            {
                Platzflag = true;
                // Freezing all axes, putting the body to sleep and making it Static pins the candy
                // in place; nothing in this class undoes it.
                m_Rigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
                GetComponent<Rigidbody2D>().Sleep();
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }
            else
            {
                // Still falling: clear the flag, take a new reference point and test again after
                // another 0.7 seconds.
                FreezeFlag = false;
                oldpos = transform.position;
                StartCoroutine(FreezeTimer());
            }
        }
        if (!Platzflag)
        {
            //bonbon movement when flying
            newPos = transform.position;
            // Only x is changed here; the vertical fall comes from the Rigidbody2D.
            newPos.x = newPos.x + randomSpeed;
            transform.position = newPos;
            transform.Rotate(0,0,RotationRandom);
        }

        // newPos is only refreshed while drifting, so after Platzflag is set this tests the last
        // drift position rather than the current one.
        if (newPos.y < 0)
        {
            Destroy(gameObject, 0.5f);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Any trigger contact stops the sideways drift and rotation.
        Platzflag = true;
        print("trigger");
    }

    /// <summary>
    /// Returns one of 15 hues, picked with equal chance because the integer Range gives 0 to 14.
    /// </summary>
    private Color getRandomRainbowColor() //color change
    {
        Color[] colors = new Color[15];
        colors[00] = HexToColor("FF2A2A");
        colors[01] = HexToColor("FF7F2A");
        colors[02] = HexToColor("FFD42A");
        colors[03] = HexToColor("D4FF2A");
        colors[04] = HexToColor("7FFF2A");
        colors[05] = HexToColor("2AFF2A");
        colors[06] = HexToColor("2AFF80");
        colors[07] = HexToColor("2AFFD5");
        colors[08] = HexToColor("2AD4FF");
        colors[09] = HexToColor("2A7FFF");
        colors[10] = HexToColor("2A2AFF");
        colors[11] = HexToColor("7F2AFF");
        colors[12] = HexToColor("D42AFF");
        colors[13] = HexToColor("FF2AD4");
        colors[14] = HexToColor("FF2A7F");
        return colors[UnityEngine.Random.Range(0, colors.Length)];
    }
    
    /// <summary>
    /// Same pattern as above with three fixed colours.
    /// </summary>
    private Color getRandomRauteColor() //color change
    {
        Color[] colors = new Color[3];
        colors[00] = HexToColor("D40000");
        colors[01] = HexToColor("5500D4");
        colors[02] = HexToColor("55D400");
        return colors[UnityEngine.Random.Range(0, colors.Length)];
    }
    
    /// <summary>
    /// Reads characters 0 to 1, 2 to 3 and 4 to 5 as hex bytes for red, green and blue and returns
    /// an opaque colour; for example "102030" gives 16, 32 and 48, and a shorter or non-hex string
    /// makes Substring or Parse throw.
    /// </summary>
    private Color HexToColor(string hex)//hexadezimal color
    {
        byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r,g,b, 0xff);
    }
    
    /// <summary>
    /// Adds the same amount to red, green and blue and leaves alpha as it is; a positive volume
    /// lightens, a negative one darkens, and no clamping is done here.
    /// </summary>
    private Color ColorBright(Color color, float volume)
    {
        color.r += volume;
        color.b += volume;
        color.g += volume;
        return color;
    }

    /// <summary>
    /// Has an effect only while the candy is still drifting: it stretches the candy by 0.2 on y,
    /// makes it shoot sideways at 20 units per step and plays the AudioSource, which must be on
    /// this object.
    /// </summary>
    public void Platz()
    {
        if (!Platzflag)
        {
            AudioSource _audio = gameObject.GetComponent<AudioSource>();
            transform.localScale += new Vector3(0, 0.2f, 0);
            randomSpeed = 20;
            _audio.Play();
        }
    }

    private IEnumerator FreezeTimer()//Körper einfrieren
    {
        // Fires 0.7 seconds after each start, from Start or from a failed settle test.
        yield return new WaitForSeconds(0.7f);
        FreezeFlag = true;
    }

    private IEnumerator ActiveTimer()//aktiv machen
    {
        yield return new WaitForSeconds(2);
        Platzflag = true;
    }
    
    private IEnumerator FirstFreezeTimer()//Körper einfrieren
    {
        yield return new WaitForSeconds(5);
        FreezeFlag = true;
    }
}
