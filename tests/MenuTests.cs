using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	MainMenu menu;
	HallOfFame hall;

	static GameObject Hidden (string name)
	{
		GameObject go = new GameObject (name);
		go.SetActive (false);
		return go;
	}

	// The menu's levels as their scenes hold them.
	void Levels (string level)
	{
		if (level == "MainMenu") {
			menu = new GameObject ("MainMenu").AddComponent<MainMenu> ();
			menu.panel = new GameObject ("panel");
			menu.main = new GameObject ("main");
			menu.contobj = new GameObject ("Continue").AddComponent<Button> ();
		}
		if (level == "Loading")
			new GameObject ("Loading").AddComponent<GameLoading> ();
		if (level == "Loading_Hall")
			new GameObject ("Loading_Hall").AddComponent<HallLoading> ();
		if (level == "GameOver")
			new GameObject ("GameOver").AddComponent<GameOver> ();
		if (level == "halloffame") {
			hall = new GameObject ("halloffame").AddComponent<HallOfFame> ();
			hall.hammer = Hidden ("hammer");
			hall.hammer_text = Hidden ("hammer_text");
			hall.cap = Hidden ("cap");
			hall.cap_text = Hidden ("cap_text");
		}
	}

	void Menu ()
	{
		Host.LoadScene = Levels;
		Scene.Load ("MainMenu");
		Host.Frame ();
	}

	[Fact]
	public void NewGameAsksThenErasesTheSaveAndStartsInWorld ()
	{
		Scene.New ();
		PlayerPrefs.SetInt ("trop_hammer", 1);
		PlayerPrefs.SetInt ("lastsave", 6);
		Menu ();
		menu.NewGame ();
		Assert.True (menu.panel.activeSelf);
		Assert.False (menu.main.activeSelf);
		menu.NoPanel ();
		Assert.False (menu.panel.activeSelf);
		Assert.True (menu.main.activeSelf);
		menu.NewGame ();
		menu.YesPanel ();
		Assert.Equal (0, Scene.Pref ("trop_hammer"));
		Assert.Equal (1, Scene.Pref ("lastsave"));
		Assert.Equal (1, Scene.Pref ("cutscene"));
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Host.Frame ();
		Assert.Equal ("Loading", Application.loadedLevelName);
		Host.Frame ();
		Assert.Equal ("World", Application.loadedLevelName);
	}

	[Fact]
	public void ContinueNeedsASaveAndGoesToItsLevel ()
	{
		Scene.New ();
		Menu ();
		Assert.False (menu.contobj.interactable);
		menu.Continue ();
		Host.Frame ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		PlayerPrefs.SetInt ("lastsave", 5);
		Menu ();
		Assert.True (menu.contobj.interactable);
		menu.Continue ();
		Host.Frame ();
		Host.Frame ();
		Assert.Equal ("Zavod", Application.loadedLevelName);
	}

	[Fact]
	public void GameLoadingRoutesEachSavePoint ()
	{
		string[] levels = { "World", "LeatherHouse", "LeatherHouse", "World", "Zavod", "World", "Mine", "World" };
		Scene.New ();
		Host.LoadScene = Levels;
		for (int save = 0; save <= 8; save++) {
			PlayerPrefs.SetInt ("lastsave", save);
			Scene.Load ("Loading");
			Host.Frame ();
			Assert.Equal (save == 0 ? "Loading" : levels [save - 1], Application.loadedLevelName);
		}
	}

	[Fact]
	public void HallOfFameShowsOnlyEarnedTrophiesAndLeadsBack ()
	{
		Scene.New ();
		PlayerPrefs.SetInt ("trop_hammer", 1);
		Menu ();
		menu.HallOfFame ();
		Assert.Equal (1, Scene.Pref ("loadfame"));
		Host.Frame ();
		Assert.Equal ("Loading_Hall", Application.loadedLevelName);
		Host.Frame ();
		Host.Frame ();
		Assert.Equal ("halloffame", Application.loadedLevelName);
		Assert.True (hall.hammer.activeSelf && hall.hammer_text.activeSelf);
		Assert.False (hall.cap.activeSelf || hall.cap_text.activeSelf);
		hall.BackToMenu ();
		Assert.Equal (2, Scene.Pref ("loadfame"));
		Host.Frame ();
		Host.Frame ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LinksOpenTheirOwnAddresses ()
	{
		Scene.New ();
		Menu ();
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		menu.URLFacebook ();
		menu.URLTwitter ();
		menu.URLVk ();
		Console.SetOut (console);
		string[] urls = printed.ToString ().Split (new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal (new[] { "https://www.facebook.com/examplestudio", "https://twitter.com/examplestudio", "http://vk.com/examplestudio" }, urls);
	}

	[Fact]
	public void GameOverReturnsToTheMenuAfterTwoSeconds ()
	{
		Scene.New ();
		Host.LoadScene = Levels;
		Scene.Load ("GameOver");
		Host.Run (1.9f);
		Assert.Equal ("GameOver", Application.loadedLevelName);
		Host.Run (0.2f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ScreenEffectFadesInAndOutAndStandsStillWhenDisabled ()
	{
		Scene.New ();
		Scene.Manager ();
		ScreenEffect fader = Scene.Fader;
		fader.fadeState = ScreenEffect.FadeState.In;
		Host.Run (0.5f);
		Assert.Equal (ScreenEffect.FadeState.In, fader.fadeState);
		Host.Run (0.6f);
		Assert.Equal (ScreenEffect.FadeState.InEnd, fader.fadeState);
		fader.fadeState = ScreenEffect.FadeState.In;
		Host.Frame ();
		Assert.Equal (ScreenEffect.FadeState.InEnd, fader.fadeState);
		fader.fadeState = ScreenEffect.FadeState.Out;
		fader.enabled = false;
		Host.Run (2);
		Assert.Equal (ScreenEffect.FadeState.Out, fader.fadeState);
		fader.enabled = true;
		Host.Run (1.1f);
		Assert.Equal (ScreenEffect.FadeState.OutEnd, fader.fadeState);
	}

	[Fact]
	public void ShowMsgEmptiesAMessageAfterItsShowtime ()
	{
		Scene.New ();
		Scene.Manager ();
		Host.Frame ();
		ShowMsg.textmsg.text = "hello";
		ShowMsg.timer = 0;
		ShowMsg.showtime = 2;
		Host.Run (1.9f);
		Assert.Equal ("hello", Scene.Message);
		Host.Run (0.2f);
		Assert.Equal ("", Scene.Message);
	}
}
