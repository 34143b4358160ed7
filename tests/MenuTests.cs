/*
 * Checks the scene 0 menus and the in-game pause menu. That covers the greeting and sign-in, the
 * layered menu's handlers, the texture-button menu with its options panel, and the pause menu,
 * whose GUI labels and clicks Host records and replays. Each test opens its scene afresh and runs
 * at least one step before the checks that need start-up code to have run.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void GreetingAndLogin()
	{
		Play.Open(0);
		Host.Run(1);
		Assert.Equal("Welcome, stranger", Play.Get<Text>("Name").text);
		// Setting the user and sending LoginRegister updates the greeting at once and removes the
		// Login object. Opening with a user already set gives the same state.
		Environment.SetEnvironmentVariable("IDNET_USER", "ace");
		GameObject.Find("MainMenuManager").SendMessage("LoginRegister");
		Assert.Equal("Welcome, ace", Play.Get<Text>("Name").text);
		Assert.Null(GameObject.Find("Login"));

		Play.Open(0, "ace");
		Host.Run(1);
		Assert.Equal("Welcome, ace", Play.Get<Text>("Name").text);
		Assert.Null(GameObject.Find("Login"));
	}

	[Fact]
	public void MenuHandlers()
	{
		Play.Open(0);
		Host.Run(1);
		MainMenuManager menu = Play.Get<MainMenuManager>("MainMenuManager");
		Assert.Equal(new[] { true, false }, menu.MenuLayers.Select(l => l.activeSelf));
		menu.ShowLayer(1);
		Assert.Equal(new[] { false, true }, menu.MenuLayers.Select(l => l.activeSelf));

		// Quality names map to levels: high gives 2 and low gives 0. A name the handler does not
		// take, such as best, leaves the level unchanged.
		menu.ChangeQuality("high");
		Assert.Equal(2, (int)QualitySettings.currentLevel);
		menu.ChangeQuality("best");
		Assert.Equal(2, (int)QualitySettings.currentLevel);
		menu.ChangeQuality("low");
		Assert.Equal(0, (int)QualitySettings.currentLevel);

		menu.ShowAchievements();
		Assert.True(Idnet.I.IsShowingGui());
		Idnet.I.CloseGui();
		menu.ShowLeaderboard();
		Assert.True(Idnet.I.IsShowingGui());

		// MissionSurvive is loaded as scene 3.
		menu.LoadLevel("MissionSurvive");
		Host.Run(1);
		Assert.Equal(3, Application.loadedLevel);
		menu.ExitGame();
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void ClassicMenu()
	{
		Play.Open(0);
		Host.Run(1);
		// Buttons are 170 by 40, centred on x 512 (512 - 85 = 427). The label sits at the button's
		// vertical centre, 434 + 20 = 454, and Exit is 100 pixels lower.
		Assert.Equal(new Rect(427, 434, 170, 40), Play.Get<GUITexture>("NewGame").pixelInset);
		Assert.Equal(new Rect(427, 334, 170, 40), Play.Get<GUITexture>("Exit").pixelInset);
		Assert.Equal(new Vector2(512, 454), GameObject.Find("NewGame").transform.FindChild("Text").GetComponent<GUIText>().pixelOffset);
		Assert.Null(GameObject.Find("OptionsPanel"));

		GameObject.Find("Options").SendMessage("OnMouseDown");
		GameObject panel = GameObject.Find("OptionsPanel");
		// The panel heading is centred and 20 pixels below the panel's top edge: 612 + 200 = 812
		// and 184 + 400 - 20 = 564.
		Assert.Equal(new Rect(612, 184, 400, 400), panel.GetComponent<GUITexture>().pixelInset);
		Assert.Equal(new Vector2(812, 564), panel.transform.FindChild("Text").GetComponent<GUIText>().pixelOffset);
		Assert.Equal(new Rect(732, 384, 170, 40), Play.Get<GUITexture>("GraphicsNormal").pixelInset);
		Assert.Equal(new[] { "Graphics quality", "Best", "Good", "Bad" },
			new[] { "OptionsPanel", "GraphicsBest", "GraphicsNormal", "GraphicsBad" }.Select(n => GameObject.Find(n).transform.FindChild("Text").GetComponent<GUIText>().text));
		GameObject.Find("GraphicsBest").SendMessage("OnMouseDown");
		Assert.Equal(2, (int)QualitySettings.currentLevel);
		GameObject.Find("GraphicsNormal").SendMessage("OnMouseDown");
		// Best sets level 2 and Good sets level 1.
		Assert.Equal(1, (int)QualitySettings.currentLevel);

		GUITexture play = Play.Get<GUITexture>("NewGame");
		play.SendMessage("OnMouseEnter");
		// Hovering raises the green channel from 0.5 to 0.6, and leaving restores it.
		Assert.Equal(0.6f, play.color.g, 3);
		play.SendMessage("OnMouseExit");
		Assert.Equal(0.5f, play.color.g, 3);

		// A second click on Options closes the panel.
		GameObject.Find("Options").SendMessage("OnMouseDown");
		Assert.Null(GameObject.Find("OptionsPanel"));
		GameObject.Find("Exit").SendMessage("OnMouseDown");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void PauseMenu()
	{
		Play.Open(4);
		Host.Run(2);
		Assert.True(Screen.lockCursor);
		Host.Run(2, new[] { "p" });
		// Pausing stops time, mutes the audio and frees the cursor.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(Screen.lockCursor);
		Assert.Equal(new[] { "Pause Menu: ", "Resume", "Instructions", "Config", "Main Menu" }, Host.Labels);

		// The click at y 450 leaves quality at 0. The clicks that follow at 400, 450 and 500 set
		// Fast, Good and Fantastic.
		Host.ClickGUI(512, 450);
		Assert.Equal(0, (int)QualitySettings.currentLevel);
		Host.ClickGUI(512, 400);
		Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
		Host.ClickGUI(512, 450);
		Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
		Host.ClickGUI(512, 500);
		Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
		// These two clicks bring up the instructions, shown as the last label.
		Host.ClickGUI(512, 350);
		Host.ClickGUI(512, 410);
		Host.Run(1);
		Assert.Contains("Press W and S to change speed", Host.Labels.Last());
		Host.ClickGUI(512, 500);
		Host.ClickGUI(512, 360);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, AudioListener.volume);

		Host.Run(1, new[] { "p" });
		// Pressing p on two steps in a row pauses and then resumes, leaving time at 1. At a time
		// scale of 0.5 the key opens no menu.
		Host.Run(1, new[] { "p" });
		Assert.Equal(1f, Time.timeScale);
		Time.timeScale = 0.5f;
		Host.Run(2, new[] { "p" });
		Assert.Empty(Host.Labels);

		Time.timeScale = 1f;
		Host.Run(1, new[] { "p" });
		// From a fresh pause, the click at y 500 loads the main menu, scene 0.
		Host.ClickGUI(512, 500);
		Assert.Equal(0, Application.loadedLevel);
	}
}
