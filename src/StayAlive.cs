using UnityEngine;

public class StayAlive : MonoBehaviour {
    public int GameCount;
    public int LastMiniGame;
    public bool Lite;
    public bool PassMainMenu;
    // Use this for initialization
    void Awake() {
        // Defaults are set in Awake so that other scripts' Start methods see them.
        Lite = false;
        PassMainMenu = false;
        LastMiniGame = 1001;
    }
    void Start() {
        // Keeps these values across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update() {

    }
}
