// Does the Unity engine's part for UIManager: builds the menu scene, wires UIManager's fields as the
// scene's Inspector would, then takes typed lines as clicks, keys and requests, and runs frames.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	// A power of two, so that frames add up to whole seconds exactly.
	const float frameSeconds = 1f / 64;

	public static UIManager Build ()
	{
		GameObject.scene.Clear ();
		Time.timeScale = 1;
		Application.loadedLevel = 0;
		Application.hasQuit = false;
		UIManager.bikeFuel = UIManager.objectiveFuel = UIManager.homeButton = UIManager.isMainMenuTrue = false;

		UIManager ui = new UIManager ();
		foreach (FieldInfo field in typeof (UIManager).GetFields ()) {
			if (field.FieldType == typeof (GameObject)) {
				GameObject panel = new GameObject (field.Name);
				panel.SetActive (field.Name == "playScreenPanel");
				field.SetValue (ui, panel);
			}
		}
		ui.loadingBarSlider = new Slider ();
		ui.loadingText = new Text ();
		new GameObject ("GUI_Controls");
		new GameObject ("GUI_Controls2");
		return ui;
	}

	// Takes one typed line, runs its frames and returns what a player would see.
	public static string Enter (UIManager ui, string line)
	{
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string name = words.Length > 0 ? words[0] : "";
		float seconds = 0;
		KeyCode key = KeyCode.None;
		MethodInfo handler = typeof (UIManager).GetMethod (name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
		FieldInfo request = typeof (UIManager).GetField (name, BindingFlags.Public | BindingFlags.Static);

		if (name == "Escape") {
			key = KeyCode.Escape;
		} else if (name == "wait" && words.Length == 2 && float.TryParse (words[1], out seconds)) {
		} else if (request != null) {
			request.SetValue (null, true);
		} else if (handler != null) {
			handler.Invoke (ui, null);
		} else {
			Console.WriteLine ("not a button, key, request or wait: " + line);
		}

		int frames = Math.Max (1, (int) Math.Ceiling (seconds / frameSeconds));
		for (int frame = 0; frame < frames; frame++) {
			ui.Frame (frameSeconds, frame == 0 ? key : KeyCode.None);
		}
		return Status (ui);
	}

	public static string Status (UIManager ui)
	{
		string shown = "shown:";
		foreach (GameObject o in GameObject.scene) {
			bool inRefuelWindow = o == ui.refuelText || o == ui.refuelContinueButton;
			if (o.activeSelf && (!inRefuelWindow || ui.refuelWindow.activeSelf)) {
				shown += " " + o.name;
			}
		}
		if (ui.loadingpanel.activeSelf) {
			shown += " | " + ui.loadingText.text;
		}
		return shown + " | banner " + (ui.bannerPending ? "hidden" : "shown") + " | level " + Application.loadedLevel + " | time scale " + Time.timeScale;
	}

	static void Main ()
	{
		UIManager ui = Build ();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine ()) != null) {
			Console.WriteLine (Enter (ui, line));
		}
	}
}
