// The host's part: Unity would load the menu scene from the project; here it is built by hand,
// objects named as the scripts look them up and public fields set as the scene sets them.
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
	public static GameObject root;

	/// <summary>
	/// Loads the menu scene, coming back from a level ("next", "retry", "settle") or at the start
	/// (null): what persists across scenes is made once, the old menu is left and a new one built.
	/// </summary>
	public static void Load(string returnFrom)
	{
		if (!LoadingOnces.Instance)
		{
			new GameObject { name = "LoadingOnces" }.AddComponent<LoadingOnces>();
			new GameObject { name = "AudioManager" }.AddComponent<AudioManager>();
		}
		LoadingOnces.Instance.isToNextLevel = returnFrom == "next";
		LoadingOnces.Instance.isRetryCurrentLevel = returnFrom == "retry";
		LoadingOnces.Instance.isShowAdsFromSettlement = returnFrom == "settle";
		if (root)
			root.SetActive(false);
		root = Build();
		root.SetActive(true);
	}

	private static GameObject Build()
	{
		GameObject uiRoot = new GameObject { name = "UIRoot" };
		uiRoot.SetActive(false);
		uiRoot.AddComponent<UIWindowManager>();

		GameObject menuObj = Add(uiRoot, "MapChoosePlane");
		MapChoosePlane menu = menuObj.AddComponent<MapChoosePlane>();
		GameObject top = Add(menuObj, "Top");
		menu._topPlane = top.transform;
		menu._selfInfoBtn = Add<Button>(top, "ButtonSelf");
		menu._selfHeadImg = Add<Image>(top, "Image_Head");
		menu._selfNameTxt = Add<Text>(top, "Text_Name");
		menu._countryBg = Add<Image>(top, "Image_Country");
		menu._settingBtn = Add<Button>(top, "ButtonSetting");
		menu._videoRewardBtn = Add<Button>(top, "ButtonVideo");
		Add<Button>(top, "ButtonRate");

		// The bottom bar is shown by the menu, a moment after it is enabled.
		GameObject bottom = Add(menuObj, "Bottom");
		bottom.SetActive(false);
		menu._bottomPlane = bottom.transform;
		menu.bottomGrid = bottom.AddComponent<GridLayoutGroup>();
		menu._lobbyBtn = Add<Button>(bottom, "ButtonLobby");
		menu._mapBtn = Add<Button>(bottom, "ButtonMap");
		menu._playBtn = Add<Button>(bottom, "ButtonPlay");
		menu._rankBtn = Add<Button>(bottom, "ButtonRank");
		menu._shopBtn = Add<Button>(bottom, "ButtonShop");

		Add<Image>(menuObj, "Image_LevelBG");
		menu._backBtn = Add<Button>(menuObj, "ButtonBack");
		menu.adHighlyRecommentedPlane = Add<AdHighlyRecommented>(menuObj, "AdHighlyRecommented");
		GameObject chooser = Add(menuObj, "MapLevelChoose");
		chooser.AddComponent<MapLevelPlane>();
		GameObject grid = Add(chooser, "MapGrid");
		grid.AddComponent<GridLayoutGroup>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject map = Add(grid, "Map" + i);
			map.AddComponent<Button>();
			Add<Image>(map, "MapName");
			Add<Image>(map, "Image_Selected").gameObject.SetActive(false);
			MapChooseBtn mapBtn = map.AddComponent<MapChooseBtn>();
			mapBtn.mapIndex = i;
			mapBtn.lockedImg = Add<Image>(map, "Image_Lock");
		}
		Add<Text>(chooser, "Text_MapName");
		Add<Button>(chooser, "Button_Unlock").gameObject.SetActive(false);

		// Windows, each named after its UIType and shown by UIMainController.
		Add<LoadingGame>(uiRoot, "Loading");
		Add<UIBaseWindow>(uiRoot, "ShopPlane");
		Add<UIBaseWindow>(uiRoot, "Setting");
		SelfProfile profile = Add<SelfProfile>(uiRoot, "SelfProfile");
		Add<Text>(profile.gameObject, "Text_Name");
		Add<Image>(profile.gameObject, "Image_Head");
		LeaderBoard board = Add<LeaderBoard>(uiRoot, "LeaderBoard");
		board.leaderBoardItems = new LeaderBoardItem[5];
		for (int i = 0; i < board.leaderBoardItems.Length; i++)
		{
			GameObject row = Add(board.gameObject, "Row" + (i + 1));
			foreach (string text in new[] { "Text_Rank", "Text_Name", "Text_KillNum" })
				Add<Text>(row, text).text = "-";
			foreach (string image in new[] { "Image_Rank", "Image_Head", "Image_Country" })
				Add<Image>(row, image);
			board.leaderBoardItems[i] = row.AddComponent<LeaderBoardItem>();
		}
		for (int i = 1; i < uiRoot.transform.childCount; i++)
			uiRoot.transform.GetChild(i).gameObject.SetActive(false);
		return uiRoot;
	}

	// What a player sees of one object: its text, its sprite, or that its image is hidden.
	public static string Describe(GameObject obj)
	{
		Text text = obj.GetComponent<Text>();
		Image image = obj.GetComponent<Image>();
		return text ? "\"" + text.text + "\"" : image ? (image.enabled ? "[" + image.sprite?.name + "]" : "(hidden)") : "";
	}

	private static GameObject Add(GameObject parent, string name)
	{
		GameObject child = new GameObject { name = name };
		child.transform.SetParent(parent.transform);
		return child;
	}

	private static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		return Add(parent, name).AddComponent<T>();
	}
}
