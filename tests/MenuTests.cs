using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	void Menu ()
	{
		Host.LoadScene = Scene.Levels;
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
		Scene.menu.NewGame ();
		Assert.True (Scene.menu.panel.activeSelf);
		Assert.False (Scene.menu.main.activeSelf);
		Scene.menu.NoPanel ();
		Assert.False (Scene.menu.panel.activeSelf);
		Assert.True (Scene.menu.main.activeSelf);
		Scene.menu.NewGame ();
		Scene.menu.YesPanel ();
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
		Assert.False (Scene.menu.contobj.interactable);
		Scene.menu.Continue ();
		Host.Frame ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		PlayerPrefs.SetInt ("lastsave", 5);
		Menu ();
		Assert.True (Scene.menu.contobj.interactable);
		Scene.menu.Continue ();
		Host.Frame ();
		Host.Frame ();
		Assert.Equal ("Zavod", Application.loadedLevelName);
	}

	[Fact]
	public void GameLoadingRoutesEachSavePoint ()
	{
		string[] levels = { "World", "LeatherHouse", "LeatherHouse", "World", "Zavod", "World", "Mine", "World" };
		Scene.New ();
		Host.LoadScene = Scene.Levels;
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
		Scene.menu.HallOfFame ();
		Assert.Equal (1, Scene.Pref ("loadfame"));
		Host.Frame ();
		Assert.Equal ("Loading_Hall", Application.loadedLevelName);
		Host.Frame ();
		Host.Frame ();
		Assert.Equal ("halloffame", Application.loadedLevelName);
		Assert.True (Scene.hall.hammer.activeSelf && Scene.hall.hammer_text.activeSelf);
		Assert.False (Scene.hall.cap.activeSelf || Scene.hall.cap_text.activeSelf);
		Scene.hall.BackToMenu ();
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
		Scene.menu.URLFacebook ();
		Scene.menu.URLTwitter ();
		Scene.menu.URLVk ();
		Console.SetOut (console);
		string[] urls = printed.ToString ().Split (new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal (new[] { "https://www.facebook.com/examplestudio", "https://twitter.com/examplestudio", "http://vk.com/examplestudio" }, urls);
	}

	[Fact]
	public void GameOverReturnsToTheMenuAfterTwoSeconds ()
	{
		Scene.New ();
		Host.LoadScene = Scene.Levels;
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
