/*
 * Options screen that shows the settings saved in PlayerPrefs and writes changes back. It covers
 * three background toggles (Background, Background1, Background2), sound volume, a six-step snap
 * slider with a matching picture, and five game-mode toggles (Gamemode1 to Gamemode5). Each toggle
 * pairs a base tile, which SetBlack dims while the option is off, with a "yes" overlay whose alpha
 * shows that it is selected. The toggle handlers refuse to switch off the last enabled option in
 * their group. In lite mode, read from the StayAlive object, a fixed selection is shown and the
 * tiles' EventTriggers are destroyed so they cannot be changed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OptionMenu : MonoBehaviour
{
	//Zum speichern + anzeigen
	public GameObject lite_image;
	public GameObject RegenbogenHintergrund;
	public GameObject RetroHintergrund;
	public GameObject AbstractHintergrund;
	/// <summary>
	/// Overlay images, one per background tile; alpha 1 shows the tile as selected and alpha 0
	/// hides the mark.
	/// </summary>
	public GameObject RegenbogenHintergrundyes;
	public GameObject RetroHintergrundyes;
	public GameObject AbstracHintergrundyes;
	public GameObject Formen;
	public GameObject abc;
	public GameObject Tierköpfe;
	public GameObject Food;
	public GameObject Toys;
	/// <summary>
	/// Overlay images for the game-mode tiles, used the same way as the background overlays.
	/// </summary>
	public GameObject Formenyes;
	public GameObject abcyes;
	public GameObject Tierköpfeyes;
	public GameObject Foodyes;
	public GameObject Toysyes;
	public bool FormenAktive;
	public bool abcAktive;
	public bool TierköpfeAktiv;
	public bool FoodAktive;
	public bool ToysAktive;
	public GameObject SnapImage;
	/// <summary>
	/// Indexed 0 to 5 to match snap slider steps 1 to 6, so at least six sprites must be assigned.
	/// </summary>
	public Sprite[] SnapSprites;
	StayAlive stayalive;
	bool lite;
	void Start()
	{
		// Needs a scene object named "StayAlive" that carries a StayAlive component; its Lite flag
		// selects which loader runs.
		stayalive = GameObject.Find("StayAlive").GetComponent<StayAlive>();
		if (stayalive.Lite) {
			lite = true;
			LoadLite();
		} 
		else {
			LoadSettings();
		}

	}
	void Update()
	{
		// LoadLite is re-run every frame in lite mode. Repeating it is harmless for the tiles
		// because SetBlack only dims images that are still fully opaque.
		if (lite) {
			LoadLite();
		}
	}
	/// <summary>
	/// Applies the fixed lite selection without writing PlayerPrefs. Only Retro is shown as the
	/// background and only Formen as the game mode, and snap is locked at step 3. Destroying the
	/// EventTriggers stops the tiles from reacting to clicks.
	/// </summary>
	void LoadLite()
	{
		lite_image.SetActive(true);
		RegenbogenHintergrund.GetComponent<Image> ().SetBlack ();
		AbstractHintergrund.GetComponent<Image> ().SetBlack ();
		RetroHintergrundyes.GetComponent<Image> ().SetTransparency(1.0F);
		Destroy (RegenbogenHintergrund.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy (RetroHintergrund.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy (RegenbogenHintergrundyes.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy (RetroHintergrundyes.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy (AbstracHintergrundyes.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy (AbstractHintergrund.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		// The volume still comes from PlayerPrefs; a missing key reads as 0.
		float Volume=PlayerPrefs.GetFloat("SoundVolume");
		GameObject.Find("SoundSlider").GetComponent<Slider>().value = Volume;
		// Step 3 and sprite index 2 are the entries that ChangeSnapSlider ties to a distance of
		// 50.
		GameObject.Find("SnapSlider").GetComponent<Slider>().value =3;
		SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [2];
		GameObject.Find("SnapSlider").GetComponent<Slider>().interactable=false;
		Formenyes.GetComponent<Image> ().SetTransparency(1.0F);
		abc.GetComponent<Image> ().SetBlack ();
		Tierköpfe.GetComponent<Image> ().SetBlack ();
		Food.GetComponent<Image> ().SetBlack ();
		Toys.GetComponent<Image> ().SetBlack ();
		Destroy (Formen.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy (abc.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy (Tierköpfe.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy (Food.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy (Toys.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy(Formenyes.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy(abcyes.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy(Tierköpfeyes.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy(Foodyes.GetComponent<UnityEngine.EventSystems.EventTrigger>());
		Destroy(Toysyes.GetComponent<UnityEngine.EventSystems.EventTrigger>());

	}
	/// <summary>
	/// Mirrors the stored flags on the tiles. A key that was never saved reads as 0, so that option
	/// shows as off and its tile is dimmed.
	/// </summary>
	void LoadSettings()
	{
		if (PlayerPrefs.GetInt ("Background") == 1) {
			RegenbogenHintergrundyes.GetComponent<Image> ().SetTransparency (1.0F);
		} else {
			RegenbogenHintergrund.GetComponent<Image> ().SetBlack ();
		}
		if (PlayerPrefs.GetInt ("Background1") == 1) {
			RetroHintergrundyes.GetComponent<Image> ().SetTransparency(1.0F);
		}
		else {
			RetroHintergrund.GetComponent<Image> ().SetBlack ();
		}
		if (PlayerPrefs.GetInt ("Background2") == 1) {
			AbstracHintergrundyes.GetComponent<Image> ().SetTransparency(1.0F);
		} 
		else {
			AbstractHintergrund.GetComponent<Image> ().SetBlack ();
		}
		float Volume=PlayerPrefs.GetFloat("SoundVolume");
		GameObject.Find("SoundSlider").GetComponent<Slider>().value = Volume;
		// Only the six distances written by ChangeSnapSlider are recognised. Any other stored
		// value, including 0 when the key is missing, leaves the slider and the picture as they
		// are in the scene.
		int Snaps=PlayerPrefs.GetInt("Snapdistance");
		// Mapping traced: 10 gives step 1 and sprite 0, 30 gives step 2, 50 gives step 3, and so
		// on up to 150, which gives step 6 and sprite 5.
		if (Snaps == 10) {
			GameObject.Find ("SnapSlider").GetComponent<Slider> ().value = 1;
			SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [0];
		}
		if (Snaps == 30) {
			GameObject.Find ("SnapSlider").GetComponent<Slider> ().value = 2;
			SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [1];
		}
		if (Snaps == 50) {
			GameObject.Find ("SnapSlider").GetComponent<Slider> ().value = 3;
			SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [2];
		}
		if (Snaps == 70) {
			GameObject.Find ("SnapSlider").GetComponent<Slider> ().value = 4;
			SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [3];
		}
		if (Snaps == 100) {
			GameObject.Find ("SnapSlider").GetComponent<Slider> ().value = 5;
			SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [4];
		}
		if (Snaps == 150) {
			GameObject.Find ("SnapSlider").GetComponent<Slider> ().value = 6;
			SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [5];
		}
		if (PlayerPrefs.GetInt ("Gamemode1") == 1) {
			Formenyes.GetComponent<Image> ().SetTransparency (1.0F);
		} else {
			Formen.GetComponent<Image> ().SetBlack ();
		}
		if (PlayerPrefs.GetInt ("Gamemode2") == 1) {
			abcyes.GetComponent<Image> ().SetTransparency(1.0F);
		}
		else {
			abc.GetComponent<Image> ().SetBlack ();
		}
		if (PlayerPrefs.GetInt ("Gamemode3") == 1) {
			Tierköpfeyes.GetComponent<Image> ().SetTransparency(1.0F);
		} 
		else {
			Tierköpfe.GetComponent<Image> ().SetBlack ();
		}
		if (PlayerPrefs.GetInt ("Gamemode4") == 1) {
			Foodyes.GetComponent<Image> ().SetTransparency(1.0F);
		} 
		else {
			Food.GetComponent<Image> ().SetBlack ();
		}
		if (PlayerPrefs.GetInt ("Gamemode5") == 1) {
			Toysyes.GetComponent<Image> ().SetTransparency(1.0F);
		} 
		else {
			Toys.GetComponent<Image> ().SetBlack ();
		}

	}
	/// <summary>
	/// Toggles the Regenbogen background under key "Background", following the same rule as
	/// ChooseRetro and ChooseAbstract.
	/// </summary>
	public void ChooseRegenbogen()
	{
		if (PlayerPrefs.GetInt ("Background") == 1) {
			// If the three flags add up to 1, this is the only enabled background, so the click is
			// ignored and one background always stays on. For example, Background=1 with the
			// others 0 returns here, while Background=1 and Background1=1 sum to 2 and let it
			// switch off.
			if(PlayerPrefs.GetInt ("Background") + PlayerPrefs.GetInt ("Background1")+ PlayerPrefs.GetInt ("Background2") ==1)
			{
				return;
			}
			PlayerPrefs.SetInt ("Background", 0);
			// Switching off hides the overlay and dims the base tile. Switching on reverses both,
			// and SetNormal only brightens a tile that SetBlack dimmed.
			RegenbogenHintergrundyes.GetComponent<Image> ().SetTransparency (0);
			RegenbogenHintergrund.GetComponent<Image> ().SetBlack ();
		} else {
			PlayerPrefs.SetInt ("Background", 1);
			RegenbogenHintergrundyes.GetComponent<Image> ().SetTransparency (1);
			RegenbogenHintergrund.GetComponent<Image> ().SetNormal ();
		}
			
	}
	/// <summary>
	/// The same toggle for the Retro background under key "Background1".
	/// </summary>
	public void ChooseRetro()
	{
		if (PlayerPrefs.GetInt ("Background1") == 1) {
			if(PlayerPrefs.GetInt ("Background") + PlayerPrefs.GetInt ("Background1")+ PlayerPrefs.GetInt ("Background2") ==1)
			{
				return;
			}
			PlayerPrefs.SetInt ("Background1", 0);
			RetroHintergrundyes.GetComponent<Image> ().SetTransparency (0);
			RetroHintergrund.GetComponent<Image> ().SetBlack ();
		} else {
			PlayerPrefs.SetInt ("Background1", 1);
			RetroHintergrundyes.GetComponent<Image> ().SetTransparency (1.0F);
			RetroHintergrund.GetComponent<Image> ().SetNormal ();

		}
			
	}
	/// <summary>
	/// The same toggle for the Abstract background under key "Background2".
	/// </summary>
	public void ChooseAbstract()
	{
		if (PlayerPrefs.GetInt ("Background2") == 1) {
			if(PlayerPrefs.GetInt ("Background") + PlayerPrefs.GetInt ("Background1")+ PlayerPrefs.GetInt ("Background2") ==1)
			{
				return;
			}
			PlayerPrefs.SetInt ("Background2", 0);
			AbstracHintergrundyes.GetComponent<Image> ().SetTransparency (0);
			AbstractHintergrund.GetComponent<Image> ().SetBlack ();
		} else {
			PlayerPrefs.SetInt ("Background2", 1);
			AbstracHintergrundyes.GetComponent<Image> ().SetTransparency (1.0F);
			AbstractHintergrund.GetComponent<Image> ().SetNormal ();

		}
			

	}
	/// <summary>
	/// Stores the raw slider value; LoadSettings and LoadLite read it back into the slider.
	/// </summary>
	public void ChangeSoundSlider(float Volume)
	{
		PlayerPrefs.SetFloat("SoundVolume", Volume);

	}
	/// <summary>
	/// Turns a slider step into a snap distance: 1→10, 2→30, 3→50, 4→70, 5→100, 6→150, saved under
	/// "Snapdistance". The float is compared exactly, so the slider has to produce whole numbers.
	/// Any other value changes neither the picture nor the saved setting.
	/// </summary>
	public void ChangeSnapSlider(float Snap) {
		print ("Snap :" +Snap);
		if (Snap == 1) {
			SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [0];
			PlayerPrefs.SetInt ("Snapdistance", 10);
		} else if (Snap == 2) {
			SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [1];
			PlayerPrefs.SetInt ("Snapdistance", 30);
		}
		else if (Snap == 3) {
			SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [2];
			PlayerPrefs.SetInt ("Snapdistance", 50);
		}
		else if (Snap == 4) {
			SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [3];
			PlayerPrefs.SetInt ("Snapdistance", 70);
		}
		else if (Snap == 5) {
			SnapImage.gameObject.GetComponent<Image> ().sprite = SnapSprites [4];
			PlayerPrefs.SetInt ("Snapdistance", 100);
		}
		else if (Snap == 6) {
			SnapImage.gameObject.GetComponent<Image>().sprite = SnapSprites [5];
			PlayerPrefs.SetInt ("Snapdistance", 150);
		}

	}
	/// <summary>
	/// Toggles game mode 1. The guard sums all five Gamemode flags, and a sum of 1 means this mode
	/// is the last one enabled, so it stays on.
	/// </summary>
	public void ChangeFormen ()
	{
		if (PlayerPrefs.GetInt ("Gamemode1") == 1) {
			/// einstellung ändern
			if(PlayerPrefs.GetInt ("Gamemode1") +  PlayerPrefs.GetInt ("Gamemode2") +  PlayerPrefs.GetInt ("Gamemode3")
				+ PlayerPrefs.GetInt ("Gamemode4") +  PlayerPrefs.GetInt ("Gamemode5")==1)
			{
				return;
			}
			// Turning the mode off hides its overlay and dims its tile; the else branch restores
			// both.
			PlayerPrefs.SetInt ("Gamemode1", 0);
			Formenyes.GetComponent<Image> ().SetTransparency(0);
			Formen.GetComponent<Image> ().SetBlack ();

		} else {
			PlayerPrefs.SetInt ("Gamemode1", 1);
			Formenyes.GetComponent<Image> ().SetTransparency(1);
			Formen.GetComponent<Image> ().SetNormal ();
		}
	}
	/// <summary>
	/// The same toggle and last-one guard for "Gamemode2".
	/// </summary>
	public void Changeabc ()
	{
		if (PlayerPrefs.GetInt ("Gamemode2") == 1) {
			/// einstellung ändern
			if(PlayerPrefs.GetInt ("Gamemode1") +  PlayerPrefs.GetInt ("Gamemode2") +  PlayerPrefs.GetInt ("Gamemode3")
				+ PlayerPrefs.GetInt ("Gamemode4") +  PlayerPrefs.GetInt ("Gamemode5")==1)
			{
				return;
			}
			PlayerPrefs.SetInt ("Gamemode2", 0);
			abcyes.GetComponent<Image> ().SetTransparency(0);
			abc.GetComponent<Image> ().SetBlack ();
		} else {
			PlayerPrefs.SetInt ("Gamemode2", 1);
			abcyes.GetComponent<Image> ().SetTransparency(1);
			abc.GetComponent<Image> ().SetNormal ();
		}
	}
	/// <summary>
	/// The same toggle and last-one guard for "Gamemode3".
	/// </summary>
	public void ChangeTierköpfe ()
	{
		if (PlayerPrefs.GetInt ("Gamemode3") == 1) {
			/// einstellung ändern
			if(PlayerPrefs.GetInt ("Gamemode1") +  PlayerPrefs.GetInt ("Gamemode2") +  PlayerPrefs.GetInt ("Gamemode3")
				+ PlayerPrefs.GetInt ("Gamemode4") +  PlayerPrefs.GetInt ("Gamemode5")==1)
			{
				return;
			}
			PlayerPrefs.SetInt ("Gamemode3", 0);
			Tierköpfeyes.GetComponent<Image> ().SetTransparency(0);
			Tierköpfe.GetComponent<Image> ().SetBlack ();
		} else {
			PlayerPrefs.SetInt ("Gamemode3", 1);
			Tierköpfeyes.GetComponent<Image> ().SetTransparency(1);
			Tierköpfe.GetComponent<Image> ().SetNormal ();
		}
	}
	/// <summary>
	/// The same toggle and last-one guard for "Gamemode4".
	/// </summary>
	public void ChangeFood ()
	{
		if (PlayerPrefs.GetInt ("Gamemode4") == 1) {
			/// einstellung ändern
			if(PlayerPrefs.GetInt ("Gamemode1") +  PlayerPrefs.GetInt ("Gamemode2") +  PlayerPrefs.GetInt ("Gamemode3")
				+ PlayerPrefs.GetInt ("Gamemode4") +  PlayerPrefs.GetInt ("Gamemode5")==1)
			{
				return;
			}
			PlayerPrefs.SetInt ("Gamemode4", 0);
			Foodyes.GetComponent<Image> ().SetTransparency(0);
			Food.GetComponent<Image> ().SetBlack ();
		} else {
			PlayerPrefs.SetInt ("Gamemode4", 1);
			Foodyes.GetComponent<Image> ().SetTransparency(1);
			Food.GetComponent<Image> ().SetNormal ();
		}
	}
	/// <summary>
	/// The same toggle and last-one guard for "Gamemode5".
	/// </summary>
	public void ChangeToys ()
	{
		if (PlayerPrefs.GetInt ("Gamemode5") == 1) {
			/// einstellung ändern
			if(PlayerPrefs.GetInt ("Gamemode1") +  PlayerPrefs.GetInt ("Gamemode2") +  PlayerPrefs.GetInt ("Gamemode3")
				+ PlayerPrefs.GetInt ("Gamemode4") +  PlayerPrefs.GetInt ("Gamemode5")==1)
			{
				return;
			}
			PlayerPrefs.SetInt ("Gamemode5", 0);
			Toysyes.GetComponent<Image> ().SetTransparency(0);
			Toys.GetComponent<Image> ().SetBlack ();
		} else {
			PlayerPrefs.SetInt ("Gamemode5", 1);
			Toysyes.GetComponent<Image> ().SetTransparency(1);
			Toys.GetComponent<Image> ().SetNormal ();
		}
	}
}
