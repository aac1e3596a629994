/*
 * Exercises the main menu, loading, hall-of-fame, game-over and fader scenes through the Scene
 * host. Host.LoadScene is set to Levels, so load requests really change Level, and each Host.Frame
 * moves one step along the loading chain. Every test starts with New() and sets PlayerPrefs before
 * opening a scene, because the menu reads them when it starts; that is why the test for continuing
 * calls Menu() again after setting lastsave.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class MenuTests
{
	static MainMenu Menu()
	{
		// Routes loads to Levels, opens MainMenu and runs one frame before returning Program.menu.
		Host.LoadScene = Levels;
		Load("MainMenu");
		Host.Frame();
		return Program.menu;
	}

	[Fact]
	public void NewGameAsksThenErasesTheSaveAndStartsInWorld()
	{
		New();
		PlayerPrefs.SetInt("trop_hammer", 1);
		PlayerPrefs.SetInt("lastsave", 6);
		MainMenu menu = Menu();
		// NewGame only opens the confirmation panel, and NoPanel closes it without touching the
		// save.
		menu.NewGame();
		Assert.True(menu.panel.activeSelf);
		Assert.False(menu.main.activeSelf);
		menu.NoPanel();
		Assert.False(menu.panel.activeSelf);
		Assert.True(menu.main.activeSelf);
		menu.NewGame();
		// YesPanel clears trophies, resets lastsave to 1, sets cutscene to 1 and sets quality
		// level 2. It then goes through Loading to World, one frame per step.
		menu.YesPanel();
		Assert.Equal(0, Pref("trop_hammer"));
		Assert.Equal(1, Pref("lastsave"));
		Assert.Equal(1, Pref("cutscene"));
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Host.Frame();
		Assert.Equal("Loading", Level);
		Host.Frame();
		Assert.Equal("World", Level);
	}

	[Fact]
	public void ContinueNeedsASaveAndGoesToItsLevel()
	{
		New();
		MainMenu menu = Menu();
		// With no lastsave, Continue is not interactable and loads nothing.
		Assert.False(menu.contobj.interactable);
		menu.Continue();
		Host.Frame();
		Assert.Equal("MainMenu", Level);
		PlayerPrefs.SetInt("lastsave", 5);
		menu = Menu();
		Assert.True(menu.contobj.interactable);
		menu.Continue();
		Host.Frame();
		Host.Frame();
		Assert.Equal("Zavod", Level);
	}

	[Fact]
	public void GameLoadingRoutesEachSavePoint()
	{
		// levels[s - 1] is the scene Loading opens for lastsave s, so save 5 goes to Zavod.
		// lastsave 0 leaves Loading where it is.
		string[] levels = { "World", "LeatherHouse", "LeatherHouse", "World", "Zavod", "World", "Mine", "World" };
		New();
		Host.LoadScene = Levels;
		for (int save = 0; save <= 8; save++) {
			PlayerPrefs.SetInt("lastsave", save);
			Load("Loading");
			Host.Frame();
			Assert.Equal(save == 0 ? "Loading" : levels[save - 1], Level);
		}
	}

	[Fact]
	public void HallOfFameShowsOnlyEarnedTrophiesAndLeadsBack()
	{
		New();
		PlayerPrefs.SetInt("trop_hammer", 1);
		MainMenu menu = Menu();
		menu.HallOfFame();
		// loadfame 1 sends Loading_Hall on to halloffame, and BackToMenu sets it to 2 to lead back
		// to MainMenu.
		Assert.Equal(1, Pref("loadfame"));
		Host.Frame();
		Assert.Equal("Loading_Hall", Level);
		Host.Frame();
		Host.Frame();
		Assert.Equal("halloffame", Level);
		// Only trophies with their pref set to 1 are shown: the hammer is shown and the cap is
		// not.
		Assert.True(Program.hall.hammer.activeSelf && Program.hall.hammer_text.activeSelf);
		Assert.False(Program.hall.cap.activeSelf || Program.hall.cap_text.activeSelf);
		Program.hall.BackToMenu();
		Assert.Equal(2, Pref("loadfame"));
		Host.Frame();
		Host.Frame();
		Assert.Equal("MainMenu", Level);
	}

	[Fact]
	public void LinksOpenTheirOwnAddresses()
	{
		New();
		MainMenu menu = Menu();
		// Console output is captured and then restored. Each link method prints its address on its
		// own line, in call order.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		menu.URLFacebook();
		menu.URLTwitter();
		menu.URLVk();
		Console.SetOut(console);
		Assert.Equal("https://www.facebook.com/examplestudio\nhttps://twitter.com/examplestudio\nhttp://vk.com/examplestudio\n", printed.ToString());
	}

	[Fact]
	public void GameOverReturnsToTheMenuAfterTwoSeconds()
	{
		New();
		Host.LoadScene = Levels;
		Load("GameOver");
		// GameOver switches to MainMenu between 1.9 s and 2.1 s after it starts.
		Host.Run(1.9f);
		Assert.Equal("GameOver", Level);
		Host.Run(0.2f);
		Assert.Equal("MainMenu", Level);
	}

	[Fact]
	public void ScreenEffectFadesInAndOutAndStandsStillWhenDisabled()
	{
		New();
		Manager();
		ScreenEffect fader = Fader;
		fader.fadeState = ScreenEffect.FadeState.In;
		// A fade-in ends between 0.5 s and 1.1 s, at InEnd.
		Host.Run(0.5f);
		Assert.Equal(ScreenEffect.FadeState.In, fader.fadeState);
		Host.Run(0.6f);
		Assert.Equal(ScreenEffect.FadeState.InEnd, fader.fadeState);
		// Setting In again after a finished fade returns to InEnd within one frame.
		fader.fadeState = ScreenEffect.FadeState.In;
		Host.Frame();
		Assert.Equal(ScreenEffect.FadeState.InEnd, fader.fadeState);
		fader.fadeState = ScreenEffect.FadeState.Out;
		// While disabled, the fader stays in Out even over 2 s. Once it is re-enabled it reaches
		// OutEnd within 1.1 s.
		fader.enabled = false;
		Host.Run(2);
		Assert.Equal(ScreenEffect.FadeState.Out, fader.fadeState);
		fader.enabled = true;
		Host.Run(1.1f);
		Assert.Equal(ScreenEffect.FadeState.OutEnd, fader.fadeState);
	}
}
