/*
 * Drives UIManager through Example's typed lines and checks the panels, loading text, banner flag,
 * level and time scale that result. Each test starts from a scene rebuilt by Example.Build, then
 * feeds it button names, requests, Escape or waits, each run as frames of 1/64 second.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that xunit runs these one at a time: the engine's state is static.
public class UIManagerTests
{
	/// <summary>
	/// xunit makes a new instance for each test, so this initializer rebuilds the scene and resets
	/// the static engine state every time.
	/// </summary>
	UIManager ui = Example.Build ();

	[Fact]
	public void PlayFillsTheLoadingBarThenShowsTheBannerInLevelOne ()
	{
		Assert.Contains ("| Loading 00% |", Example.Enter (ui, "OnPlayButton"));
		Assert.False (ui.playScreenPanel.activeSelf);
		// A wait of 0.5 runs ceil(0.5 × 64) = 32 frames, so exactly half a second of scaled time
		// passes.
		Assert.Contains ("| Loading 50% |", Example.Enter (ui, "wait 0.5"));
		Example.Enter (ui, "wait 0.5");
		Assert.False (ui.loadingpanel.activeSelf);
		Assert.False (ui.bannerPending);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void GarageSwapsWithThePlayScreen ()
	{
		Example.Enter (ui, "OnGarrageSelect");
		Assert.True (ui.vehicleSelectionScreenPanel.activeSelf);
		Assert.False (ui.playScreenPanel.activeSelf);
		Example.Enter (ui, "OnGarrageBack");
		Assert.False (ui.vehicleSelectionScreenPanel.activeSelf);
		Assert.True (ui.playScreenPanel.activeSelf);
	}

	[Fact]
	public void EscapeTogglesThePausedQuitPromptAndYesQuits ()
	{
		// Cleared first, so the later check shows that Escape itself sets it.
		ui.bannerPending = false;
		Example.Enter (ui, "Escape");
		Assert.True (ui.quitScreenPanel.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.Null (GameObject.Find ("GUI_Controls"));
		Assert.Null (GameObject.Find ("GUI_Controls2"));
		Assert.True (ui.bannerPending);

		// Both closers are checked, and the prompt is reopened after each so that yesButton meets
		// an open prompt.
		foreach (string close in new[] { "Escape", "noButton" }) {
			Example.Enter (ui, close);
			Assert.False (ui.quitScreenPanel.activeSelf);
			Assert.Equal (1, Time.timeScale);
			Assert.NotNull (GameObject.Find ("GUI_Controls"));
			Example.Enter (ui, "Escape");
			Assert.True (ui.quitScreenPanel.activeSelf);
		}

		Example.Enter (ui, "yesButton");
		Assert.True (Application.hasQuit);
	}

	[Fact]
	public void RefuelShowsContinueAfterThreeSecondsAndContinueResumes ()
	{
		Assert.Equal ("shown: playScreenPanel refuelWindow refuelText | banner hidden | level 0 | time scale 1", Example.Enter (ui, "bikeFuel"));
		// 2.9 seconds runs 186 frames (2.90625 s), and 0.1 more adds 7 (3.015625 s in all),
		// crossing three seconds only on the second wait.
		Example.Enter (ui, "wait 2.9");
		Assert.False (ui.refuelContinueButton.activeSelf);
		Example.Enter (ui, "wait 0.1");
		Assert.True (ui.refuelContinueButton.activeSelf);
		Assert.False (ui.refuelText.activeSelf);

		// Zero here shows that the continue button itself restores the time scale.
		Time.timeScale = 0;
		Example.Enter (ui, "fuelCOntinueButton");
		Assert.False (ui.refuelWindow.activeSelf);
		Assert.NotNull (GameObject.Find ("GUI_Controls2"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void HomeLoadsTheMenuAndMainMenuShowsThePlayScreen ()
	{
		Example.Enter (ui, "OnPlayButton");
		Example.Enter (ui, "wait 1");
		Example.Enter (ui, "homeButton");
		Assert.True (ui.bannerPending);
		Assert.Equal (0, Application.loadedLevel);
		Assert.True (ui.playScreenPanel.activeSelf);

		ui.playScreenPanel.SetActive (false);
		Example.Enter (ui, "isMainMenuTrue");
		Assert.True (ui.playScreenPanel.activeSelf);
	}

	[Theory]
	[InlineData ("OnMoreGames", "https://play.google.com/store/apps/developer?id=Example+Studio\n")]
	[InlineData ("rateMeButton", "https://play.google.com/store/apps/details?id=com.example.game\n")]
	public void StoreButtonsOpenTheirPage (string button, string url)
	{
		StringWriter output = new StringWriter ();
		// The stub's OpenURL prints the address, so it is captured from standard output.
		Console.SetOut (output);
		Example.Enter (ui, button);
		Assert.StartsWith (url, output.ToString ());
	}
}
