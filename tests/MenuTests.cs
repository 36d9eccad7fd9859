/*
 * xUnit tests that drive the menu through button clicks, backend replies and engine frames, then
 * read the results back as text from Describe. The constructor captures console output, swaps in a
 * fresh PlayFabManager, builds a new menu, empties the UI stack and runs one frame, so each test
 * starts after Start has run. PlayerPrefs and the other singletons are static and carry over
 * between tests, so coin checks use relative or reset amounts.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test loads a new menu scene, the way the menu comes back from a level, and plays it.
public class MenuTests
{
	private readonly StringWriter output = new StringWriter();

	public MenuTests()
	{
		// Captured output lets a test count printed lines such as "load scene Map1".
		Console.SetOut(output);
		// Drops the leaderboard and self info left by earlier tests.
		PlayFabManager.instance = new PlayFabManager();
		MenuScene.Load(null);
		// The UIMainController instance is static, so entries pushed by an earlier test would
		// otherwise stay on the stack.
		UIMainController.GetInstance().Clear();
		Engine.Frame(0.1f);
	}

	private static UIType Top => UIMainController.GetInstance().GetCurrentUIType();
	private static int Coins => PlayerPrefs.GetInt("Money");
	/// <summary>
	/// Find matches active objects only, so clicking a hidden button throws and fails the test.
	/// </summary>
	private static void Click(string name) => GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
	/// <summary>
	/// True only when the object and all of its parents are active.
	/// </summary>
	private static bool Shown(string name) => GameObject.Find(name);
	private static void Player(string id, string name, int score, int head, string country) => PlayFabManager.instance.OnLeaderboardEntryReply(
		new PlayFabPlayerInfo { playFabId = id, displayName = name, _maxRankItemCount = score, displayHeadIndex = head, countryCode = country });

	// The object at a path of names under the scene root, inactive ones too.
	private static GameObject Part(string path) => path.Split('/').Aggregate(MenuScene.root, (part, name) => GameUtility.FindDeepChild<Transform>(part, name).gameObject);
	/// <summary>
	/// Joins the Describe text of each part under path, so See("Top", "Text_Name") gives "\"Ana\""
	/// once that name is set.
	/// </summary>
	private static string See(string path, params string[] parts) => string.Join(" ", parts.Select(part => MenuScene.Describe(Part(path + "/" + part))));
	/// <summary>
	/// The six parts of one leaderboard row, in a fixed order.
	/// </summary>
	private static string Row(int rank) => See("Row" + rank, "Text_Rank", "Text_Name", "Text_KillNum", "Image_Rank", "Image_Head", "Image_Country");

	[Fact]
	public void RankButtonOpensTheLeaderboard()
	{
		Player("p1", "Bo", 30, 1, "DE");
		Player("p2", "Cy", 50, 4, "ZZ");
		Player("p3", "Di", 20, 2, "FR");
		Player("p4", "Ed", 10, 3, "US");
		Click("ButtonRank");
		Assert.Equal(UIType.LeaderBoard, Top);
		// OnLeaderboardEntryReply sorts by score descending, 50, 30, 20, 10, so Cy is first; the
		// unknown country ZZ is expected as a hidden image.
		Assert.Equal("\"1\" \"Cy\" \"50\" [Rank/1] [Head/4] (hidden)", Row(1));
		Assert.Equal("\"3\" \"Di\" \"20\" [Rank/3] [Head/2] [Country/FR]", Row(3));
		// The rank image of row 4 is expected hidden.
		Assert.StartsWith("\"4\" \"Ed\" \"10\" (hidden)", Row(4));
		// With four players, row 5 is expected cleared.
		Assert.StartsWith("\"\" \"\" \"\"", Row(5));
	}

	[Fact]
	public void RepliesRefreshOnlyTheirPlayersOpenRow()
	{
		Player("p1", "Bo", 30, 1, "DE");
		Player("p2", "Cy", 50, 4, "ZZ");
		Click("ButtonRank");
		// The re-sort moves p1 to the top of the list, yet the open board is expected to update p1
		// in place in row 2.
		Player("p1", "Bob", 60, 1, "DE");
		PlayFabManager.instance.OnHeadDownloadReply("p2", 7);
		Assert.Equal("\"1\" \"Cy\" \"50\" [Rank/1] [Head/7] (hidden)", Row(1));
		Assert.Equal("\"2\" \"Bob\" \"60\" [Rank/2] [Head/1] [Country/DE]", Row(2));
		// After the board is left, further replies are expected to leave its rows alone.
		Click("ButtonLobby");
		Player("p1", "Al", 30, 5, "DE");
		Assert.Contains("Bob", Row(2));
	}

	[Fact]
	public void MapButtonHighlightsItsMapAndShowsItsLock()
	{
		Click("ButtonMap");
		Click("Map1");
		Click("Map2");
		// Only the last clicked map is expected to show its selection.
		Assert.Equal(new[] { false, true, false }, new[] { 1, 2, 3 }.Select(i => Part("Map" + i + "/Image_Selected").activeSelf));
		Assert.False(Part("Map2/MapName").activeSelf);
		Assert.Equal("\"Map2\"", See("MapLevelChoose", "Text_MapName"));
		Assert.True(Shown("Button_Unlock"));
		// Map 1 is free, so its lock and the unlock button are expected hidden.
		Click("Map1");
		Assert.False(Part("Map1/Image_Lock").activeSelf);
		Assert.False(Shown("Button_Unlock"));
	}

	[Fact]
	public void UnlockByCostNeedsEnoughCoins()
	{
		// The cost equals the balance, so the check passes and leaves 0.
		ArchiveData.GetInstance().UseMoney(Coins);
		Click("ButtonMap");
		Click("Map3");
		Click("Button_Unlock");
		Assert.True(Part("Map3/Image_Lock").activeSelf);
		// 0 < -350 is false, so the balance becomes 0 - (-350) = 350, and the unlock then leaves
		// 350 - 300 = 50.
		ArchiveData.GetInstance().UseMoney(-350);
		Click("Button_Unlock");
		Assert.Equal(50, Coins);
		Assert.False(Part("Map3/Image_Lock").activeSelf);
	}

	[Fact]
	public void PlayOpensTheChooserThenLoadsAnUnlockedMap()
	{
		Click("ButtonPlay");
		Click("Map2");
		Click("ButtonPlay");
		// Map 2 is locked, so Play is expected to open nothing.
		Assert.Equal(UIType.None, Top);
		Click("Map1");
		Click("ButtonPlay");
		Assert.Equal(UIType.Loading, Top);
		Assert.False(Shown("Top") || Shown("Bottom"));
		// Exactly one scene load is expected to be printed.
		Assert.Single(Regex.Matches(output.ToString(), "load scene Map1"));
	}

	[Fact]
	public void BackClosesWhatTheMapButtonOpens()
	{
		Click("ButtonMap");
		Assert.True(Shown("MapLevelChoose") && Shown("Image_LevelBG") && Shown("ButtonBack"));
		Click("ButtonBack");
		Assert.False(Shown("MapLevelChoose") || Shown("Image_LevelBG") || Shown("ButtonBack"));
	}

	[Fact]
	public void ShopEmptiesTheStackAndLobbyClosesAll()
	{
		Click("ButtonSetting");
		// Opening the shop is expected to close Setting rather than stack the shop on it.
		Click("ButtonShop");
		Assert.Equal(UIType.ShopPlane, Top);
		Assert.False(Shown("Setting"));
		Click("ButtonMap");
		Click("ButtonLobby");
		Assert.False(Shown("MapLevelChoose") || Shown("Image_LevelBG"));
		Assert.Equal(UIType.None, Top);
	}

	[Fact]
	public void SettingsOpenFromButtonAndEscapeButNotOverLoading()
	{
		Click("ButtonSetting");
		Assert.Equal(UIType.Setting, Top);
		// Emptying the stack lets Escape find nothing open.
		UIMainController.GetInstance().Clear();
		// The key must be pressed before the frame that reads it, because Frame clears pressed
		// keys at its end.
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame(0.1f);
		Assert.True(Shown("Setting"));
		// With Loading on top, Escape is expected to leave the stack as it is.
		UIMainController.GetInstance().Push(UIType.Loading);
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame(0.1f);
		Assert.Equal(UIType.Loading, Top);
	}

	[Fact]
	public void RewardVideoPaysWhenItEnds()
	{
		int coins = Coins;
		Click("ButtonVideo");
		// The video's end is a delayed call, so no coins arrive during the click itself.
		Assert.Equal(coins, Coins);
		Engine.Frame(0.1f);
		// The reward of 100 is YAdsController.rewardgoldcount, paid on the next frame.
		Assert.Equal(coins + 100, Coins);
	}

	[Fact]
	public void SelfInfoShowsInTheMenuAndProfile()
	{
		PlayFabManager.instance.OnSelfProfileReply("Ana", 2, "FR");
		Assert.Equal("[Head/2] \"Ana\" [Country/FR]", See("Top", "Image_Head", "Text_Name", "Image_Country"));
		Click("ButtonSelf");
		Assert.Equal("[Head/2] \"Ana\"", See("SelfProfile", "Image_Head", "Text_Name"));
		// The unknown country ZZ is expected to hide the country image.
		PlayFabManager.instance.OnSelfProfileReply("Ana", 2, "ZZ");
		Assert.Equal("(hidden)", See("Top", "Image_Country"));
	}

	[Fact]
	public void GridsAreSizedFromTheScreenWidth()
	{
		// 1080 / 5 = 216, for the five bottom buttons.
		Assert.Equal(216, Part("Bottom").GetComponent<GridLayoutGroup>().cellSize.x);
		Click("ButtonMap");
		// 1080 / 3 = 360, for the three map buttons.
		Assert.Equal(360, Part("MapGrid").GetComponent<GridLayoutGroup>().cellSize.x);
	}

	[Fact]
	public void ComingBackFromALevel()
	{
		// Each Load hides the previous root and builds a new one, and the flag it sets is expected
		// to open the chooser.
		MenuScene.Load("next");
		Assert.True(Shown("MapLevelChoose"));
		MenuScene.Load("retry");
		Assert.True(Shown("MapLevelChoose"));
		// The bottom bar is expected to appear one frame after the menu is enabled.
		Assert.False(Shown("Bottom"));
		Engine.Frame(0.1f);
		Assert.True(Shown("Bottom"));
		MenuScene.Load("settle");
		Engine.Frame(0.1f);
		Engine.Frame(0.1f);
		// After two frames the settlement flag is expected cleared and exactly one interstitial
		// printed.
		Assert.False(LoadingOnces.Instance.isShowAdsFromSettlement);
		Assert.Single(Regex.Matches(output.ToString(), "ad interstitial"));
	}

	// The event, UI stack and child lookup rules the menu rests on.
	[Fact]
	public void EventManagerKeepsListenersPerNameAndArity()
	{
		EventManager events = new EventManager();
		string heard = "";
		Action<string> first = s => heard += "a" + s;
		events.AddEventListener("E", first);
		events.AddEventListener<string>("E", s => heard += "b" + s);
		events.AddEventListener<int, int>("F", (x, y) => heard += x + y);
		// This gives "a1", then "b1", in the order the listeners were added.
		events.TriggerEvent("E", "1");
		// Here heard += x + y adds 5, because x + y is summed as ints first.
		events.TriggerEvent("F", 2, 3);
		// A name with no listeners does nothing.
		events.TriggerEvent("Nobody");
		// Removal needs an equal delegate, so the listener is kept in first.
		events.RemoveEventListener("E", first);
		events.TriggerEvent("E", "2");
		// "a1" + "b1" + "5" + "b2".
		Assert.Equal("a1b15b2", heard);
	}

	[Fact]
	public void UIStackClearsEveryWindowOnIt()
	{
		UIMainController.GetInstance().Push(UIType.Setting);
		UIMainController.GetInstance().Push(UIType.ShopPlane);
		UIMainController.GetInstance().Clear();
		// Clear is expected to deactivate both pushed windows.
		Assert.False(Shown("Setting") || Shown("ShopPlane"));
		Assert.Equal(UIType.None, Top);
	}

	[Fact]
	public void FindDeepChildSeesInactiveDescendants()
	{
		// Text_KillNum sits under the inactive LeaderBoard and is still found.
		Assert.NotNull(GameUtility.FindDeepChild<Text>(MenuScene.root, "Text_KillNum"));
		Assert.Null(GameUtility.FindDeepChild<Text>(MenuScene.root, "Missing"));
	}
}
