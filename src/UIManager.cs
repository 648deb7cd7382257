/*
 * Drives the menu and in-game UI panels from a per-frame Update loop that reacts to static request
 * flags set elsewhere and to its own loading state. Pressing Play starts an async load of scene 1,
 * while Update advances a slider and a percentage text, then hides the loading panel once the
 * slider passes 0.95 and the load reports done. The refuel flow and the Escape quit prompt both
 * hide the two control objects found by name and restore them on close. The quit prompt and the
 * refuel continue button also set the time scale. The banner and interstitial methods only flip
 * boolean flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class UIManager : MonoBehaviour
{
	public GameObject loadingpanel;
	public GameObject quitScreenPanel;
	public GameObject playScreenPanel;
	public Slider loadingBarSlider;
	public GameObject refuelWindow;
	public GameObject refuelContinueButton;
	public GameObject refuelText;
	public GameObject vehicleSelectionScreenPanel;
	public Text loadingText;

	bool quitPromptOpen = false;
	private bool startLoadingCheck = false;
	private bool stopLoadingCheck = false;
	public bool quitScreen = true;
	public bool bannerPending = true;
	/// <summary>
	/// These static flags are one-shot requests: Update resets each one to false before acting on
	/// it, so every set triggers its action once.
	/// </summary>
	public static bool bikeFuel;
	public static bool objectiveFuel;
	public static bool homeButton = false;
	public static bool isMainMenuTrue = false;
	private bool preCloseStatus = false;

	private GameObject guiIcons;
	private GameObject guiIcons2;
	public bool guiCheck = false;
	public bool interStitialCheck = false;
	private bool interstitialRequestCheck = false;
	private bool interstitialPending = false;

	void Update()
	{
		if (isMainMenuTrue) {
			isMainMenuTrue = false;
			playScreenPanel.SetActive (true);
		}

		if (startLoadingCheck) {
			loadingText.text = "Loading " + (loadingBarSlider.value * 100).ToString ("00") + "%";
		}

		if (stopLoadingCheck) {
			loadingText.text = string.Empty;
		}

		// Each object is looked up by name every frame until it is found, so controls that appear
		// after a scene load are picked up later. GameObject.Find only returns active objects, so
		// the stored reference is what lets them be shown again after they are hidden.
		if (guiIcons == null) {
			guiIcons = GameObject.Find ("GUI_Controls");		
		}

		if (guiIcons2 == null) {
			guiIcons2 = GameObject.Find ("GUI_Controls2");
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			quitButton ();
		}

		if (startLoadingCheck) {

			// The bar grows by scaled frame time. At 60 fps each frame adds about 0.0167, so it
			// passes 0.95 after roughly 57 frames. While time scale is 0, it does not move.
			if (loadingBarSlider.value < 1) {
				loadingBarSlider.value += Time.deltaTime;
				if (loadingBarSlider.value % 2 == 0) {
					loadingBarSlider.value += 0.2f;
				}

			}

			// Both conditions are required. The bar alone could fill before the scene is ready,
			// and a fast load alone would hide the panel before the bar fills.
			if (loadingBarSlider.value > 0.95 && async.isDone) {
				startLoadingCheck = false;
				stopLoadingCheck = true;
			}

			// This runs in the same frame the load finishes, hiding the panel once and marking the
			// banner shown.
			if (stopLoadingCheck) {
				stopLoadingCheck = false;
				loadingpanel.SetActive (false);
				showBanner ();
			}
		}


		if (homeButton) {
			homeButton = false;
			hideBanner ();
			Application.LoadLevel (0);
			playScreenPanel.SetActive (true);
		}

		// On a refuel request, the controls are hidden and the window opens with its text. After 1
		// s an interstitial is flagged, and after 3 s the text is swapped for the continue button.
		if (bikeFuel) {
			bikeFuel = false;
			refuelContinueButton.SetActive (false);
			refuelText.SetActive (true);

			if (guiIcons != null) {
				guiIcons.SetActive (false);
			}

			if (guiIcons2 != null) {
				guiIcons2.SetActive (false);
			}

			refuelWindow.SetActive (true);
			StartCoroutine (waitAndLoadInterStitial ());
			StartCoroutine (waitAndActiveFuelContinueButton ());
		}

		if (objectiveFuel) {
			objectiveFuel = false;
			interStitialCheck = true;
			showInterstitial ();
		}
	}

	IEnumerator waitAndLoadInterStitial ()
	{
		yield return new WaitForSeconds (1f);
		interStitialCheck = true;

		showInterstitial ();

	}

	IEnumerator waitAndActiveFuelContinueButton ()
	{
		yield return new WaitForSeconds (3f);
		refuelText.SetActive (false);
		refuelContinueButton.SetActive (true);
	}

	/// <summary>
	/// Time scale is reset to 1 here, so play resumes whether or not anything paused it.
	/// </summary>
	public void fuelCOntinueButton ()
	{
			refuelWindow.SetActive (false);

			if (guiIcons != null) {
				guiIcons.SetActive (true);
			}

			if (guiIcons2 != null) {
				guiIcons2.SetActive (true);
			}

			Time.timeScale = 1;
	}

	/// <summary>
	/// showBanner clears bannerPending and hideBanner sets it, so repeated calls leave the flag
	/// unchanged.
	/// </summary>
	public void showBanner ()
	{
		if (bannerPending == true) {
			bannerPending = false;
		}
	}

	public void hideBanner ()
	{
		if (bannerPending == false) {
			bannerPending = true;
		}
	}

	/// <summary>
	/// A request is raised only when interStitialCheck was set, and that flag is then consumed, so
	/// each set yields one request.
	/// </summary>
	public void showInterstitial ()
	{
		if (interStitialCheck == true) {
			interstitialRequestCheck = true;
			interStitialCheck = false;
		}
	}

	void OnDestroy ()
	{

	}


	IEnumerator FalseBooleanValue ()
	{

		yield return new WaitForSeconds (0.000001f);
		quitPromptOpen = true;
	}

	public void OnPlayButton ()
	{
		loadingpanel.SetActive (true);
		playScreenPanel.SetActive (false);	
		StartCoroutine (LoadLevel ());
	}

	public void OnGarrageSelect ()
	{
		playScreenPanel.SetActive (false);
		vehicleSelectionScreenPanel.SetActive (true);

	}

	public void OnGarrageBack ()
	{
		vehicleSelectionScreenPanel.SetActive (false);
		playScreenPanel.SetActive (true);
	}

	AsyncOperation async;

	/// <summary>
	/// The AsyncOperation is kept in a field so Update can poll isDone. The slider is reset before
	/// Update starts advancing it.
	/// </summary>
	IEnumerator LoadLevel ()
	{

		async = Application.LoadLevelAsync (1);
		loadingBarSlider.value = 0;
		startLoadingCheck = true;
		yield return new WaitForSeconds (0.1f);

	}

	public void OnMoreGames ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void rateMeButton ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}

	/// <summary>
	/// This closes the quit prompt the same way as the closing branch of the Escape toggle.
	/// </summary>
	public void noButton ()
	{
		quitPromptOpen = false;
		quitScreenPanel.SetActive (false);

		if (guiIcons != null) {
			guiIcons.SetActive (true);
			showBanner ();
		}

		if (guiIcons2 != null) {
			guiIcons2.SetActive (true);
		}

		Time.timeScale = 1;
	}

	public void quitButton ()
	{
		// The Escape key toggles the quit prompt, pausing time while it is open and resuming when it closes.
		if (!quitPromptOpen) {
			Time.timeScale = 0;

			if (guiIcons != null) {
				hideBanner ();
				guiIcons.SetActive (false);
			}

			if (guiIcons2 != null) {
				guiIcons2.SetActive (false);
			}

			quitScreenPanel.SetActive (true);
			quitPromptOpen = true;
		} else {
			Time.timeScale = 1;

			quitScreenPanel.SetActive (false);

			if (guiIcons != null) {
				guiIcons.SetActive (true);
				showBanner ();
			}

			if (guiIcons2 != null) {
				guiIcons2.SetActive (true);
			}

			quitPromptOpen = false;
		}
	}

	/// <summary>
	/// Application.Quit has no effect in the editor.
	/// </summary>
	public void yesButton ()
	{
		Application.Quit ();
	}
}
