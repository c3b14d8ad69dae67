/*
 * Plays the game the way a player would, through Scenes.Load and Scenes.Press, and then checks the
 * scene objects, their Text and clips, and the PlayerPrefs each press leaves. PlayerPrefs, the
 * scene list and the clock are static and shared across tests, so the assembly attribute keeps the
 * tests from running in parallel. The constructor runs before each test and empties the save.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game offers a player, through the scenes and button presses of the start (example/).
public class GameTests {
	public GameTests ()
	{
		// This clears only the values in memory. The file is rewritten only when something calls
		// Save.
		PlayerPrefs.DeleteAll();
		Application.quit = false;
	}

	/// <summary>
	/// Destroyed objects stay in the list, but they convert to false. So Find(name) in an assert is
	/// false for both missing and destroyed objects.
	/// </summary>
	static GameObject Find (string name) { return Object.scene.Find(g => g.name == name); }
	static bool Shown (string name) { return Find(name) && Find(name).activeSelf; }
	/// <summary>
	/// FindObjectOfType skips destroyed components, so this returns the Main of the menu that is
	/// loaded now.
	/// </summary>
	static Main Menu { get { return (Main)Object.FindObjectOfType(typeof(Main)); } }

	static void Press (params string[] lines)
	{
		// Scenes.Press returns false for an unknown script or method, or when the line has too few
		// words. The line itself is the failure message.
		foreach (string line in lines)
			Assert.True(Scenes.Press(line), line);
	}

	[Fact]
	public void MenuStoresStartingSaveAndShowsIt ()
	{
		Scenes.Load("Menu");
		foreach (string key in new[] { "Coin", "BestScore", "Fighter", "1", "2", "Snow", "Rock", "Ocean" })
			Assert.Equal((true, 0), (PlayerPrefs.HasKey(key), PlayerPrefs.GetInt(key)));
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("0"), PlayerPrefs.GetInt("Grass")));
		Assert.True(Shown("Fighters0") && Shown("FighterName0") && Shown("mapPriceIcon0"));
		Assert.False(Shown("Fighters1") || Shown("FighterName1"));

		// These values are read on the next load. Icon 0 goes with Snow and icon 1 goes with Rock,
		// as the map test shows.
		PlayerPrefs.SetInt("Coin", 700);
		PlayerPrefs.SetInt("BestScore", 900);
		PlayerPrefs.SetInt("Fighter", 2);
		PlayerPrefs.SetInt("2", 1);
		PlayerPrefs.SetInt("Rock", 1);
		Scenes.Load("Menu");
		Assert.Equal(("700", "900", "Play"), (Menu.coinText.text, Menu.bestScoreText.text, Menu.playText.text));
		Assert.True(Shown("Fighters2") && Shown("mapPriceIcon0"));
		Assert.False(Shown("mapPriceIcon1"));
	}

	[Fact]
	public void RatePanelOpensWhenCountdownFromSecondLaunchDropsBelowOne ()
	{
		// Four loads bring RateCountDown down to 1. The fifth load takes it below one and opens
		// the panel.
		for (int launch = 1; launch <= 4; launch++) {
			Scenes.Load("Menu");
			Assert.False(Shown("ratePanel"));
		}
		Assert.Equal(1, PlayerPrefs.GetInt("RateCountDown"));
		Scenes.Load("Menu");
		Assert.True(Shown("ratePanel"));
		Assert.False(Shown("buttonPanel"));
	}

	[Fact]
	public void RateButtonsSetNextPromptAndGoBack ()
	{
		Scenes.Load("Menu");
		foreach (var (button, next) in new[] { ("RateOK", 100), ("RateNo", 30), ("RateLater", 10) }) {
			Press("Main.ShowRatePanel");
			Assert.True(Shown("ratePanel") && !Shown("buttonPanel"));
			Press("Main." + button);
			Assert.Equal(next, PlayerPrefs.GetInt("RateCountDown"));
			Assert.True(Shown("buttonPanel") && !Shown("ratePanel"));
		}
		// The URL is still set because Scenes.Press calls Show, which clears it, only when a level
		// loads.
		Assert.StartsWith("market://", Application.openedURL);
	}

	[Fact]
	public void BrowsingShowsOneFighterAndWhatThePlayButtonDoes ()
	{
		PlayerPrefs.SetInt("0", 1);
		PlayerPrefs.SetInt("1", 1);
		Scenes.Load("Menu");
		Press("Main.next");
		Assert.Equal(("Sellect", "clickNext"), (Menu.playText.text, Menu.audioMain.clip.name));
		Assert.True(Shown("Fighters1") && Shown("FighterName1") && Shown("backButton") && !Shown("tien"));
		Assert.False(Shown("Fighters0") || Shown("FighterName0"));
		// The second press is made on the last fighter and leaves fighter 2 shown. Its play text
		// is its price, price[2] = 1000.
		Press("Main.next", "Main.next");
		Assert.Equal("1000", Menu.playText.text);
		Assert.True(Shown("Fighters2") && Shown("tien") && !Shown("nextButton"));
		Press("Main.back", "Main.back");
		Assert.Equal("Play", Menu.playText.text);
		Assert.True(Shown("Fighters0") && !Shown("backButton"));
	}

	[Fact]
	public void ArrowsShowWhereverTheyCanBeUsed ()
	{
		Scenes.Load("Menu", 2);
		Press("Main.next", "Main.back");
		Assert.True(Shown("nextButton") && !Shown("backButton"));
	}

	[Fact]
	public void FighterIsBoughtWithEnoughCoinsThenSelectedThenOpensMaps ()
	{
		PlayerPrefs.SetInt("Coin", 600);
		Scenes.Load("Menu");
		// With 600 coins and a price of 500, buying leaves 100. The next sellect selects the
		// fighter, and the one after that opens the maps.
		Press("Main.next", "Main.sellect");
		Assert.Equal(("100", 100, 1), (Menu.coinText.text, PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("1")));
		Press("Main.sellect");
		Assert.Equal(("Play", 1), (Menu.playText.text, PlayerPrefs.GetInt("Fighter")));
		Press("Main.sellect");
		Assert.True(Shown("mapPanel") && !Shown("buttonPanel"));

		// Fighter 2 costs 1000, but only 100 coins are left, so nothing is bought.
		Press("Main.next", "Main.sellect");
		Assert.Equal(("clickFalse", 100, 0), (Menu.audioMain.clip.name, PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("2")));
	}

	[Fact]
	public void MapIsBoughtWithEnoughCoinsThenLoaded ()
	{
		PlayerPrefs.SetInt("Coin", 600);
		Scenes.Load("Menu");
		Press("Main.SetPrice 1000", "Main.SellectLevel Rock");
		Assert.Equal(("clickFalse", 0), (Menu.audioMain.clip.name, PlayerPrefs.GetInt("Rock")));
		Press("Main.SetPrice 500", "Main.SellectLevel Snow");
		Assert.Equal(("100", 100, 1), (Menu.coinText.text, PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("Snow")));
		Assert.False(Shown("mapPriceIcon0"));
		// The object is kept before loading because Load clears the scene list.
		GameObject loading = Find("loadingPanel");
		Press("Main.SellectLevel Snow");
		Assert.Equal(("Snow", true), (Scenes.level, loading.activeSelf));
	}

	[Fact]
	public void QuitEndsTheProgram ()
	{
		Scenes.Load("Menu");
		Press("Main.QuitGame");
		Assert.True(Application.quit);
	}

	[Fact]
	public void MainMenuStoresCoinsWhenNoneAndLoadsLevel ()
	{
		Scenes.Load("Grass");
		Assert.True(PlayerPrefs.HasKey("Coin"));
		// "Menu" is passed as a string argument. The level that was asked for is then loaded by
		// Scenes.Press.
		Press("MainMenu.LevelSellect Menu");
		Assert.Equal("Menu", Scenes.level);
	}

	[Fact]
	public void TutorialShowsFiveSecondsOnFirstRunOnly ()
	{
		Scenes.Load("Grass");
		Press("wait 4");
		Assert.True(Shown("tutorial"));
		Press("wait 1");
		// Four plus one seconds reach the Invoke time and destroy the tutorial. On the second load
		// it is destroyed at once.
		Assert.False(Find("tutorial"));
		Scenes.Load("Grass");
		Assert.False(Find("tutorial"));
	}

	[Fact]
	public void PlayerKillsAddScoreAndKeepBestScore ()
	{
		PlayerPrefs.SetInt("BestScore", 300);
		Scenes.Load("Grass");
		// Press picks the first live EnemyDead, so the two kills hit Enemy1 and then Enemy2. The
		// best score rises only once the score passes 300.
		Press("EnemyDead.OnDead Player");
		Assert.Equal(300, PlayerPrefs.GetInt("BestScore"));
		Press("EnemyDead.OnDead Player");
		GameManager gm = (GameManager)Object.FindObjectOfType(typeof(GameManager));
		Assert.Equal((500, 500), (gm.score, PlayerPrefs.GetInt("BestScore")));
		Assert.False(Find("Enemy1") || Find("Enemy2"));
	}

	[Fact]
	public void OtherNullOrDestroyedKillersAddNothingButEnemyDies ()
	{
		Scenes.Load("Grass");
		// "nobody" matches no object and is passed as null. The destroyed Player is still found
		// and passed as the killer.
		Press("EnemyDead.OnDead Enemy3", "EnemyDead.OnDead nobody");
		Object.Destroy(Find("Player"));
		Press("EnemyDead.OnDead Player");
		Assert.Equal(0, ((GameManager)Object.FindObjectOfType(typeof(GameManager))).score);
		Assert.False(Find("Enemy1") || Find("Enemy2") || Find("Enemy3"));
	}
}
