/*
 * Runs one round of a drag-and-drop matching game. Start reads saved settings from PlayerPrefs
 * (background, snap distance, sprite category), gives MaxImage placeholder/image pairs distinct
 * sprites, and spawns the first image at the position of the object named "Image". Drop snaps a
 * dragged image onto the placeholder tagged for it, or sends it back through Move, which
 * FixedUpdate animates. Each correct drop spawns the next image in the shuffled ImageCountList
 * order. The last one counts the game as played and starts one of seven celebration coroutines,
 * chosen by RandomGame. Pieces are looked up by name every time, so "ImageN" and "placeholderN"
 * for 1..MaxImage must exist in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ManageDragAndDrop : MonoBehaviour
{
  /// <summary>
  /// Spawn point captured from the object named "Image" in Start. Images are reset to it on spawn.
  /// </summary>
  private Vector3 initialPosition;
  /// <summary>
  /// Index into ImageCountList of the piece currently in play. The piece's object is "Image" +
  /// ImageCountList[ImageCount], and Drop advances the index after each correct match.
  /// </summary>
  private int ImageCount;
  public int MaxImage;
  public GameObject lite_image;
  public GameObject PanelPH;
  public GameObject StarBackground;
  public GameObject RegenbogenHintergrund;
  public GameObject RetroHintergrund;
  public GameObject AbstractHintergrund;
  public GameObject KonfettiRegen;
  public GameObject StarManager;
  public GameObject RocketManager;
  public GameObject BalloonManager;
  public GameObject FeuerwerkManager;
  public GameObject PinataManager;
  public GameObject CarManager;
  public GameObject WaterBalloon;
  public GameObject SAlive;
  [SerializeField]
  private AudioClip[] myAudioClips;
  public Vector3 startMarker;
  public Vector3 endMarker;
  public Vector3 SpawnScale;
  public float StarBackgroundDelay = 0.5f;
  private float startTime;
  public float speed = 4000f;
  /// <summary>
  /// Time of the last activity. FixedUpdate starts a blink only when more than 10 seconds have
  /// passed since this value.
  /// </summary>
  public float BlinkWaitTime;
  /// <summary>
  /// Handle of the running blink coroutine, kept so OnClick can stop it.
  /// </summary>
  private IEnumerator blink;
  private float journeyLength;
  public bool MoveActive = false;
  public bool DragActive = false;
  public bool SpawnActive = false;
  public int gameMode;
  /// <summary>
  /// Indices of the enabled sprite categories, built by LoadSettings. One of them becomes gameMode.
  /// </summary>
  public int[] gameModeShuffle;
  public int gameModeCount = 0;
  private int Background;
  private int[] BackgroundShuffle;
  private int Backgroundcount = 0;
  public Sprite[] StonesSprites;
  public Sprite[] AnimalSprites;
  public Sprite[] LetterSprites;
  public Sprite[] FoodSprites;
  public Sprite[] ToySprites;
  public Sprite[] RandomSprites;
  /// <summary>
  /// Piece numbers 1..MaxImage in shuffled order. This order decides which image is offered next.
  /// </summary>
  public int[] ImageCountList;
  /// <summary>
  /// Distance within which a dropped image counts as over a placeholder. A saved value of 0 is
  /// replaced by 50.
  /// </summary>
  private int Snapdistance;
  public int TempGameCount;
  public int RandomGame;
  /// <summary>
  /// Makes the first SetRandomGame(int) call after load do nothing except clear this flag.
  /// </summary>
  private bool cancelInvoke = true;
  private bool DoneFlag = false;
  private StayAlive stayalive;
  public GameObject ScrollSnap;
  public UnityEvent Screen0;
  public UnityEvent Screen1;
  public UnityEvent Screen2;
  public UnityEvent Screen3;
  public UnityEvent Screen4;
  public UnityEvent Screen5;
  public UnityEvent Screen6;


  /// <summary>
  /// Creates an enumerator before any blink starts, so OnClick's StopCoroutine(blink) always has a
  /// value to stop.
  /// </summary>
  private void Awake()
  {
    blink = BlinkTimer();
  }

  void Start()
  {
    // The StayAlive object is activated through SAlive only when no object by that name is found.
    // The second Find below relies on that.
    if (GameObject.Find("StayAlive") != null)
    {
      Debug.Log("get one");
    }
    else
    {
      Debug.Log("not there");
      SAlive.SetActive(true);
    }
    stayalive = GameObject.Find("StayAlive").GetComponent<StayAlive>();
    // PlayerPrefs.GetFloat returns 0 for a missing key.
    AudioListener.volume = PlayerPrefs.GetFloat("SoundVolume");
    print("SoundVolume :" + PlayerPrefs.GetFloat("SoundVolume"));
    if (stayalive.Lite)
    {
      LoadLiteSettings();
    }
    else
    {
      LoadSettings();
    }

    // Both arrays are sized from MaxImage after settings load, because Dispatch and
    // CreateRandomSprites fill them.
    RandomSprites = new Sprite[MaxImage];
    ImageCountList = new int[MaxImage];
    initialPosition = GameObject.Find("Image").transform.position;
    // Fills the list with 1..MaxImage, e.g. MaxImage 4 gives {1,2,3,4}. CreateRandomSprites
    // shuffles it later.
    for (int i = 0; i <= MaxImage-1; i++)
    {
      ImageCountList[i] = i+1;
    }
    Dispatch();
    StartCoroutine(SpawnPlayer());
    // Draws 0..6 (the upper bound of Random.Range is exclusive) until the result differs from
    // stayalive.LastMiniGame, so the same celebration is never chosen twice in a row.
    while (true)
    {
      RandomGame = UnityEngine.Random.Range(0, 7);
      if (RandomGame == stayalive.LastMiniGame)
      {
        continue;
      }
      else
      {
        print("StartRandomGame = " + RandomGame);
        break;
      }
    }
    // The Screen event for the chosen game is fired only when the scroll-snap object is active.
    // Lite settings deactivate it.
    if (ScrollSnap.activeSelf)
    {
      StartCoroutine(SetRandomGame());
    }
    else
    {
      print("ScrollSnap ist deaktiviert!");
    }
    // In lite mode the drawn game is kept only when the roll of 0..19 equals 13, so 1 draw in 20.
    // Every other roll resets it to game 0.
    if (stayalive.Lite)
    {
      if (UnityEngine.Random.Range(0, 20) == 13)
      {
      }
      else
      {
        RandomGame = 0;
      }
      print("StartRandomGameLite = " + RandomGame);
    }
  }

  void FixedUpdate()
  {
    // Linear return animation set up by Move. The fraction of the path covered is elapsed time ×
    // speed / length. For example, 400 units at speed 4000 take 0.1 s. Vector3.Lerp clamps the
    // fraction at 1, so the image ends exactly on endMarker.
    if (MoveActive)
    {
      float distCovered = (Time.time - startTime) * speed;
      float fracJourney = distCovered / journeyLength;
      GameObject.Find("Image" + ImageCountList[ImageCount]).transform.position = Vector3.Lerp(startMarker, endMarker, fracJourney);
      if (fracJourney >= 1f)
      {
        MoveActive = false;
        print("Move() Active = false");
      }
    }
    // Blinks the current image when it rests exactly on the spawn point and more than 10 seconds
    // have passed without drag, move or spawn.
    if (Vector3.Distance(GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.position, GameObject.Find("Image").GetComponent<Image>().transform.position) == 0 && Time.time > BlinkWaitTime + 10)
    {
      BlinkWaitTime = Time.time;
      StartCoroutine(blink = BlinkTimer());
    }
    // Any activity pushes the blink timer forward, so a blink needs 10 idle seconds.
    if (DragActive || MoveActive || SpawnActive)
    {
      BlinkWaitTime = Time.time;
    }
  }

  /// <summary>
  /// Lite mode fixes the Retro background, snap distance 50 and category 0, and hides the
  /// scroll-snap chooser.
  /// </summary>
  private void LoadLiteSettings()
  {
    lite_image.SetActive(true);
    RetroHintergrund.SetActive(true);
    Snapdistance = 50;
    gameMode = 0;
    ScrollSnap.SetActive(false);
  }

  private void LoadSettings()
  {
    // None saved, as on a first run: Regenbogen is used and written back.
    if (PlayerPrefs.GetInt("Background") + PlayerPrefs.GetInt("Background1") + PlayerPrefs.GetInt("Background2") == 0)
    {
      PlayerPrefs.SetInt("Background", 1);
    }
    // The array size is the sum of the three saved flags. Each flag equal to 1 then appends its
    // background index (Background→0, Background1→1, Background2→2).
    BackgroundShuffle = new int[PlayerPrefs.GetInt("Background") + PlayerPrefs.GetInt("Background1") + PlayerPrefs.GetInt("Background2")];
    if (PlayerPrefs.GetInt("Background") == 1)
    {
      BackgroundShuffle[Backgroundcount] = 0;
      Backgroundcount = Backgroundcount + 1;
    }
    if (PlayerPrefs.GetInt("Background1") == 1)
    {
      BackgroundShuffle[Backgroundcount] = 1;
      Backgroundcount = Backgroundcount + 1;
    }
    if (PlayerPrefs.GetInt("Background2") == 1)
    {
      BackgroundShuffle[Backgroundcount] = 2;
      Backgroundcount = Backgroundcount + 1;
    }
    // With one entry it is taken directly. Otherwise a random enabled background is picked. For
    // example, flags 1,0,1 give {0,2}.
    if (Backgroundcount == 1)
    {
      Background = BackgroundShuffle[0];
    }
    else
    {
      Background = BackgroundShuffle[UnityEngine.Random.Range(0, BackgroundShuffle.Length)];
    }
    if (Background == 0)
    {
      RegenbogenHintergrund.SetActive(true);
    }
    if (Background == 1)
    {
      RetroHintergrund.SetActive(true);
    }
    if (Background == 2)
    {
      AbstractHintergrund.SetActive(true);
    }
    Snapdistance = PlayerPrefs.GetInt("Snapdistance");
    print("Snapdistance :" + Snapdistance);
    if (Snapdistance == 0)
    {
      Snapdistance = 50;
      PlayerPrefs.SetInt("Snapdistance", Snapdistance);
    }

    // None saved, as on a first run: Formen is used and written back.
    if (PlayerPrefs.GetInt("Gamemode1") + PlayerPrefs.GetInt("Gamemode2") + PlayerPrefs.GetInt("Gamemode3") + PlayerPrefs.GetInt("Gamemode4") + PlayerPrefs.GetInt("Gamemode5") == 0)
    {
      PlayerPrefs.SetInt("Gamemode1", 1);
    }
    gameModeShuffle = new int[PlayerPrefs.GetInt("Gamemode1") + PlayerPrefs.GetInt("Gamemode2") + PlayerPrefs.GetInt("Gamemode3") + PlayerPrefs.GetInt("Gamemode4") + PlayerPrefs.GetInt("Gamemode5")];
    if (PlayerPrefs.GetInt("Gamemode1") == 1)
    {
      gameModeShuffle[gameModeCount] = 0;
      gameModeCount = gameModeCount + 1;
    }
    if (PlayerPrefs.GetInt("Gamemode2") == 1)
    {
      gameModeShuffle[gameModeCount] = 2;
      gameModeCount = gameModeCount + 1;
    }
    if (PlayerPrefs.GetInt("Gamemode3") == 1)
    {
      gameModeShuffle[gameModeCount] = 1;
      gameModeCount = gameModeCount + 1;
    }
    if (PlayerPrefs.GetInt("Gamemode4") == 1)
    {
      gameModeShuffle[gameModeCount] = 3;
      gameModeCount = gameModeCount + 1;
    }
    if (PlayerPrefs.GetInt("Gamemode5") == 1)
    {
      gameModeShuffle[gameModeCount] = 4;
      gameModeCount = gameModeCount + 1;
    }
    if (gameModeCount == 1)
    {
      gameMode = gameModeShuffle[0];
    }
    else
    {
      gameMode = gameModeShuffle[UnityEngine.Random.Range(0, gameModeShuffle.Length)];
    }
  }

  /// <summary>
  /// Pointer press on the current image: stops any blink and enlarges the image to 1.08 ×
  /// SpawnScale. All input handlers ignore events while a spawn animation runs.
  /// </summary>
  public void OnClick()
  {
    if (SpawnActive)
    {
      return;
    }
    StopCoroutine(blink);
    DragActive = true;
    GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.localScale = SpawnScale * 1.08f;
  }

  /// <summary>
  /// Pointer release returns the image to its normal SpawnScale.
  /// </summary>
  public void OnClickdown()
  {
    if (SpawnActive)
    {
      return;
    }
    DragActive = false;
    GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.localScale = SpawnScale;
  }

  public void Drag()
  {
    if (SpawnActive)
    {
      return;
    }
    // Places the image directly at the pointer's screen position on each drag event.
    GameObject.Find("Image" + ImageCountList[ImageCount]).transform.position = Input.mousePosition;
    GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.localScale = SpawnScale * 1.08f;
    DragActive = true;
  }

  /// <summary>
  /// Checks every placeholder 1..MaxImage. A correct match needs the image within Snapdistance and
  /// a placeholder tagged "match" plus the current piece number. A near but wrong placeholder only
  /// logs, and the search continues.
  /// </summary>
  public void Drop()
  {
    if (SpawnActive)
    {
      return;
    }
    DragActive = true;
    GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.localScale = SpawnScale;
    for (int i = 1; i <= MaxImage; i++)
    {
      GameObject temp = GameObject.Find("placeholder" + i);
      float dist = Vector3.Distance(GameObject.Find("Image" + ImageCountList[ImageCount]).transform.position, temp.transform.position);
      if (dist < Snapdistance)
      {
        if (temp.tag == "match" + ImageCountList[ImageCount])
        {
          // PlayAudio 1 - Done/Correct
          PlayAudio(1);
          // On a match the image is snapped onto the placeholder. Its EventTrigger and Image are
          // disabled, so it can no longer be dragged. The placeholder with the piece's number
          // turns white and sparkles.
          GameObject.Find("Image" + ImageCountList[ImageCount]).transform.position = temp.transform.position;
          GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<EventTrigger>().enabled = false;
          GameObject.Find("placeholder" + ImageCountList[ImageCount]).GetComponent<Image>().color = Color.white;
          GameObject.Find("placeholder" + ImageCountList[ImageCount]).GetComponent<SparkleSpawn>().StarStarParticle();
          GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().enabled = false;
          // Spawns the next piece while any remain. After the last one, PlayedGames is incremented
          // and RandomGame is stored as the last mini-game, so the next round avoids it.
          if (ImageCount + 1 < MaxImage)
          {
            ImageCount = ImageCount + 1;
            DragActive = false;
            StartCoroutine(SpawnPlayer());
          }
          else
          {
            DoneFlag = true;
            int TempPlayedGames = PlayerPrefs.GetInt("PlayedGames");
            print("PlayedGames :" + TempPlayedGames);
            PlayerPrefs.SetInt("PlayedGames", TempPlayedGames + 1);
            ScrollSnap.SetActive(false);
            stayalive.LastMiniGame = RandomGame;
            if (RandomGame == 0)
            {
              StartCoroutine(SpawnStars());
            }
            if (RandomGame == 1)
            {
              StartCoroutine(SpawnRockets());
            }
            if (RandomGame == 2)
            {
              StartCoroutine(SpawnBalloons());
            }
            if (RandomGame == 3)
            {
              StartCoroutine(SpawnFeuerwerk());
            }
            if (RandomGame == 4)
            {
              StartCoroutine(SpawnPinata());
            }
            if (RandomGame == 5)
            {
              StartCoroutine(SpawnCars());
            }
            if (RandomGame == 6)
            {
              StartCoroutine(SpawnWaterBalloon());
            }
            print("Yaaay, done!!");
          }
          // The return skips the send-back code below, which runs only when no placeholder
          // matched.
          return;
        }
        else
        {
          print("Sorry, no Match!!");
        }
      }
    }
    // No match: the image glides back to the spawn point and the "wrong" sound plays.
    Move();
    // PlayAudio 0 - Wrong!!
    PlayAudio(0);
    DragActive = false;
  }


  /// <summary>
  /// Pulses the current image twice (normal 0.2 s, then 1.05× for 0.4 s). It stops early when a
  /// drag begins, and always finishes at SpawnScale. The outer while runs at most once because of
  /// the break after the for loop.
  /// </summary>
  IEnumerator BlinkTimer()
  {
    print("BlinkTimer Aktive!");
    while (!DragActive)
    {
      for (int i = 1; i <= 2; i++)
      {
        if (DragActive)
        {
          break;
        }
        GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.localScale = SpawnScale;
        yield return new WaitForSeconds(0.2f);
        if (DragActive)
        {
          break;
        }
        GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.localScale = SpawnScale * 1.05f;
        yield return new WaitForSeconds(0.4f);
      }
      break;
    }
    GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.localScale = SpawnScale;
  }

  /// <summary>
  /// Shared celebration timeline: the sound and confetti start, then after 2.5 s plus
  /// StarBackgroundDelay (3.0 s by default) the star background appears, and 1.2 s later the
  /// rainbow background and confetti are hidden and the chosen manager is enabled.
  /// </summary>
  IEnumerator SpawnFeuerwerk()
  {
    // PlayAudio 2 - Done!!
    PlayAudio(2);
    this.KonfettiRegen.SetActive(true);
    yield return new WaitForSeconds(2.5f);
    yield return new WaitForSeconds(StarBackgroundDelay);
    this.StarBackground.SetActive(true);
    yield return new WaitForSeconds(1.2f);
    RegenbogenHintergrund.SetActive(false);
    this.KonfettiRegen.SetActive(false);
    FeuerwerkManager.SetActive(true);
  }

  /// <summary>
  /// Same timeline as SpawnFeuerwerk, but enables StarManager at the end.
  /// </summary>
  IEnumerator SpawnStars()
  {
    // PlayAudio 2 - Done!!
    PlayAudio(2);
    this.KonfettiRegen.SetActive(true);
    yield return new WaitForSeconds(2.5f);
    yield return new WaitForSeconds(StarBackgroundDelay);
    this.StarBackground.SetActive(true);
    yield return new WaitForSeconds(1.2f);
    RegenbogenHintergrund.SetActive(false);
    this.KonfettiRegen.SetActive(false);
    StarManager.SetActive(true);
  }

  /// <summary>
  /// Same timeline, ending with RocketManager.
  /// </summary>
  IEnumerator SpawnRockets()
  {
    // PlayAudio 2 - Done!!
    PlayAudio(2);
    this.KonfettiRegen.SetActive(true);
    yield return new WaitForSeconds(2.5f);
    yield return new WaitForSeconds(StarBackgroundDelay);
    this.StarBackground.SetActive(true);
    yield return new WaitForSeconds(1.2f);
    RegenbogenHintergrund.SetActive(false);
    this.KonfettiRegen.SetActive(false);
    RocketManager.SetActive(true);
  }

  /// <summary>
  /// Same timeline, ending with BalloonManager.
  /// </summary>
  IEnumerator SpawnBalloons()
  {
    // PlayAudio 2 - Done!!
    PlayAudio(2);
    this.KonfettiRegen.SetActive(true);
    yield return new WaitForSeconds(2.5f);
    yield return new WaitForSeconds(StarBackgroundDelay);
    this.StarBackground.SetActive(true);
    yield return new WaitForSeconds(1.2f);
    RegenbogenHintergrund.SetActive(false);
    this.KonfettiRegen.SetActive(false);
    BalloonManager.SetActive(true);
  }

  /// <summary>
  /// Same timeline, ending with PinataManager.
  /// </summary>
  IEnumerator SpawnPinata()
  {
    // PlayAudio 2 - Done!!
    PlayAudio(2);
    this.KonfettiRegen.SetActive(true);
    yield return new WaitForSeconds(2.5f);
    yield return new WaitForSeconds(StarBackgroundDelay);
    this.StarBackground.SetActive(true);
    yield return new WaitForSeconds(1.2f);
    RegenbogenHintergrund.SetActive(false);
    this.KonfettiRegen.SetActive(false);
    this.PinataManager.SetActive(true);
  }

  /// <summary>
  /// Same timeline, ending with CarManager.
  /// </summary>
  IEnumerator SpawnCars()
  {
    // PlayAudio 2 - Done!!
    PlayAudio(2);
    this.KonfettiRegen.SetActive(true);
    yield return new WaitForSeconds(2.5f);
    yield return new WaitForSeconds(StarBackgroundDelay);
    this.StarBackground.SetActive(true);
    yield return new WaitForSeconds(1.2f);
    RegenbogenHintergrund.SetActive(false);
    this.KonfettiRegen.SetActive(false);
    CarManager.SetActive(true);
  }

  /// <summary>
  /// Same timeline, ending with WaterBalloon.
  /// </summary>
  IEnumerator SpawnWaterBalloon()
  {
    // PlayAudio 2 - Done!!
    PlayAudio(2);
    this.KonfettiRegen.SetActive(true);
    yield return new WaitForSeconds(2.5f);
    yield return new WaitForSeconds(StarBackgroundDelay);
    this.StarBackground.SetActive(true);
    yield return new WaitForSeconds(1.2f);
    RegenbogenHintergrund.SetActive(false);
    this.KonfettiRegen.SetActive(false);
    WaterBalloon.SetActive(true);
  }

  /// <summary>
  /// DragActive and SpawnActive stay true for the whole animation, so input handlers and blinking
  /// are held off until the piece is fully grown.
  /// </summary>
  IEnumerator SpawnPlayer()
  {
    DragActive = true;
    SpawnActive = true;
    yield return new WaitForSeconds(1.2f);
    // Starts from zero scale at the spawn point, then grows.
    GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.localScale = new Vector3(0, 0, 0);
    GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().enabled = true;
    GameObject.Find("Image" + ImageCountList[ImageCount]).transform.position = initialPosition;
    // PlayAudio 3 - Spawn
    PlayAudio(3);
    float lerp = 0;
    int testcount = 0;
    // Grows by 0.05 per step until scale passes 1.05 × SpawnScale.x. For example, SpawnScale.x
    // 0.779 (0.82 × 0.95) gives a threshold of 0.818, which is passed at 0.85 after 17 steps. The
    // counter caps the loop at 1000 steps.
    while (true)
    {
      lerp = lerp + 0.05f;
      GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.localScale = new Vector3(lerp, lerp, 1);

      yield return new WaitForSeconds(0.001f);
      if (SpawnScale.x + 0.05f * SpawnScale.x < lerp)
      {
        break;
      }
      testcount = testcount + 1;
      if (testcount == 1000)
      {
        print("Emergency break !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        break;
      }
    }
    // Settles the overshoot back to SpawnScale and restarts the idle timer for blinking.
    GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.localScale = SpawnScale;
    GameObject.Find("Image" + ImageCountList[ImageCount]).transform.position = initialPosition;
    DragActive = false;
    SpawnActive = false;
    BlinkWaitTime = Time.time;
  }

  // PlayAudio Triger
  // 0 - Wrong!!
  // 1 - Done/Correct
  // 2 - Done All!!
  // 3 - Spawn
  void PlayAudio(int i)
  {
    // Needs an AudioSource on this object and a clip at index i in myAudioClips. PlayOneShot lets
    // sounds overlap.
    AudioSource audioSource = GetComponent<AudioSource>();
    audioSource.PlayOneShot(myAudioClips[i]);
  }

  /// <summary>
  /// Returns a random sprite from the pool for gameMode. Any value outside 0..4 falls back to the
  /// stones pool.
  /// </summary>
  public Sprite getRandomSprite()
  {
    if (gameMode == 0)
    {
      return StonesSprites[UnityEngine.Random.Range(0, StonesSprites.Length)];
    }
    if (gameMode == 1)
    {
      return AnimalSprites[UnityEngine.Random.Range(0, AnimalSprites.Length)];
    }
    if (gameMode == 2)
    {
      return LetterSprites[UnityEngine.Random.Range(0, LetterSprites.Length)];
    }
    if (gameMode == 3)
    {
      return FoodSprites[UnityEngine.Random.Range(0, FoodSprites.Length)];
    }
    if (gameMode == 4)
    {
      return ToySprites[UnityEngine.Random.Range(0, ToySprites.Length)];
    }
    return StonesSprites[UnityEngine.Random.Range(0, StonesSprites.Length)];
  }

  /// <summary>
  /// Records the start time, the current position and the spawn point, then lets FixedUpdate
  /// animate the return.
  /// </summary>
  public void Move()
  {
    GameObject.Find("Image" + ImageCountList[ImageCount]).GetComponent<Image>().transform.localScale = SpawnScale;
    startTime = Time.time;
    startMarker = GameObject.Find("Image" + ImageCountList[ImageCount]).transform.position;
    endMarker = GameObject.Find("Image").transform.position;
    journeyLength = Vector3.Distance(startMarker, endMarker);
    MoveActive = true;
  }

  /// <summary>
  /// Gives placeholder i and Image i the same sprite, RandomSprites[i - 1]. Placeholders get the
  /// per-category scale, and the draggable image gets 95% of it. For example, category 1 gives 1.2
  /// for the placeholder and 1.14 for the image. SpawnScale keeps that 95% value for later use.
  /// </summary>
  void Dispatch()
  {
    CreateRandomSprites();
    for (int i = 1; i <= MaxImage; i++)
    {
      Sprite sprite = RandomSprites[i - 1];

      GameObject temp = GameObject.Find("placeholder" + i);
      //Replace the contents of the GameObject’s Image component with the sprite
      temp.gameObject.GetComponent<Image>().sprite = sprite;

      // The scale is reassigned on every pass so the 0.95 reduction below does not compound across
      // the loop.
      if (gameMode == 0)
      {
        SpawnScale = new Vector3(0.82f, 0.82f, 1f);
      }
      if (gameMode == 1)
      {
        SpawnScale = new Vector3(1.2f, 1.2f, 1f);
      }
      if (gameMode == 2)
      {
        SpawnScale = new Vector3(1f, 1f, 1f);
      }
      if (gameMode == 3)
      {
        SpawnScale = new Vector3(0.78f, 0.78f, 1f);
      }
      if (gameMode == 4)
      {
        SpawnScale = new Vector3(0.82f, 0.82f, 1f);
      }
      temp.GetComponent<RectTransform>().localScale = SpawnScale;
      SpawnScale = SpawnScale * 0.95f;
      temp.gameObject.GetComponent<Image>().enabled = true;
      // --------------------------

      GameObject temp2 = GameObject.Find("Image" + i);
      //Replace the contents of the GameObject’s Image component with the same sprite
      temp2.gameObject.GetComponent<Image>().sprite = sprite;
      temp2.GetComponent<RectTransform>().localScale = SpawnScale;
      temp2.gameObject.GetComponent<Image>().enabled = true;
    }
  }

  /// <summary>
  /// Fills RandomSprites with MaxImage distinct sprites by redrawing any sprite that Array.IndexOf
  /// already finds in the array. The pool must hold at least MaxImage sprites, or the loop never
  /// finds a free one.
  /// </summary>
  void CreateRandomSprites()
  {
    for (int i = 0; i <= MaxImage - 1; i++)
    {
      bool RefSearch = false;

      if (gameMode == 0)
      {
        while (true)
        {
          int RandNum;
          if (stayalive.Lite)
          {
            // Lite mode draws stones only from the first 18 entries.
            RandNum = UnityEngine.Random.Range(0, 18);
          }
          else
          {
            RandNum = UnityEngine.Random.Range(0, StonesSprites.Length);
          }

          Sprite value = StonesSprites[RandNum];
          int Reference = Array.IndexOf(RandomSprites, value);
          if (Reference > -1)
          {
            continue;
          }
          else
          {
            RandomSprites[i] = StonesSprites[RandNum];
            RefSearch = true;
          }
          if (RefSearch)
          {
            break;
          }
        }
        RefSearch = false;
      }


      if (gameMode == 1)
      {
        while (true)
        {
          int RandNum = UnityEngine.Random.Range(0, AnimalSprites.Length);
          Sprite value = AnimalSprites[RandNum];
          int Reference = Array.IndexOf(RandomSprites, value);
          if (Reference > -1)
          {
            continue;
          }
          else
          {
            RandomSprites[i] = AnimalSprites[RandNum];
            RefSearch = true;
          }
          if (RefSearch)
          {
            break;
          }
        }
        RefSearch = false;
      }
      if (gameMode == 2)
      {
        while (true)
        {
          int RandNum = UnityEngine.Random.Range(0, LetterSprites.Length);
          Sprite value = LetterSprites[RandNum];
          int Reference = Array.IndexOf(RandomSprites, value);
          if (Reference > -1)
          {
            continue;
          }
          else
          {
            RandomSprites[i] = LetterSprites[RandNum];
            RefSearch = true;
          }
          if (RefSearch)
          {
            break;
          }
        }
        RefSearch = false;
      }
      if (gameMode == 3)
      {
        while (true)
        {
          int RandNum = UnityEngine.Random.Range(0, FoodSprites.Length);
          Sprite value = FoodSprites[RandNum];
          int Reference = Array.IndexOf(RandomSprites, value);
          if (Reference > -1)
          {
            continue;
          }
          else
          {
            RandomSprites[i] = FoodSprites[RandNum];
            RefSearch = true;
          }
          if (RefSearch)
          {
            break;
          }
        }
        RefSearch = false;
      }
      if (gameMode == 4)
      {
        while (true)
        {
          int RandNum = UnityEngine.Random.Range(0, ToySprites.Length);
          Sprite value = ToySprites[RandNum];
          int Reference = Array.IndexOf(RandomSprites, value);
          if (Reference > -1)
          {
            continue;
          }
          else
          {
            RandomSprites[i] = ToySprites[RandNum];
            RefSearch = true;
          }
          if (RefSearch)
          {
            break;
          }
        }
        RefSearch = false;
      }
    }
    // Shuffling both arrays separates the sprite layout from the order in which pieces are
    // offered.
    ShuffleArray(RandomSprites);
    ShuffleArray(ImageCountList);
  }

  /// <summary>
  /// Fisher–Yates shuffle in place. Each position i, from the end down, swaps with a random index
  /// in 0..i.
  /// </summary>
  public static void ShuffleArray<T>(T[] arr)
  {
    for (int i = arr.Length - 1; i > 0; i--)
    {
      int r = UnityEngine.Random.Range(0, i + 1);
      T tmp = arr[i];
      arr[i] = arr[r];
      arr[r] = tmp;
    }
  }

  /// <summary>
  /// Returns the sprite's position in the array, or -1 when it is absent.
  /// </summary>
  private int GetIndex(ref Sprite[] sprites, Sprite sprite)
  {
    return Array.IndexOf(sprites, sprite);
  }
  
  /// <summary>
  /// Overwrites RandomGame, which decides the celebration started by Drop. The first call only
  /// clears cancelInvoke.
  /// </summary>
  public void SetRandomGame(int game)
  {
    if (cancelInvoke)
    {
      cancelInvoke = false;
      print("Invoke canceled !, RandomGame = " + RandomGame);
      return;
    }
    RandomGame = game;
    print("RandomGame = " + game);

  }

  /// <summary>
  /// Waits 1 s, then fires the Screen event matching RandomGame (0..6).
  /// </summary>
  IEnumerator SetRandomGame()
  {
    print("SetRandomGame startet!");
    yield return new WaitForSeconds(1f);
    if (RandomGame == 0)
    {
      Screen0.Invoke();
    }
    if (RandomGame == 1)
    {
      Screen1.Invoke();
    }
    if (RandomGame == 2)
    {
      Screen2.Invoke();
    }
    if (RandomGame == 3)
    {
      Screen3.Invoke();
    }
    if (RandomGame == 4)
    {
      Screen4.Invoke();
    }
    if (RandomGame == 5)
    {
      Screen5.Invoke();
    }
    if (RandomGame == 6)
    {
      Screen6.Invoke();
    }
  }
}
