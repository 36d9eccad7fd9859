/*
 * Runs the main menu window. It wires the menu buttons, shows or hides the level chooser
 * (MapLevelPlane) over a blurred backdrop, and starts a level through the Loading window. Map
 * buttons raise ON_CHOOSE_MAP_EVENT; OnChooseMapEvent forwards it to the chooser and records the
 * map index. Pressing play with the chooser open refuses a locked map and otherwise loads
 * GameConst's scene. Listeners are added on enable and removed on disable, and OnEnable reads
 * LoadingOnces flags to reopen the chooser after a level or to show an interstitial after a
 * settlement screen.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;


public class MapChoosePlane : UIBaseWindow ,EventListener{


	/// <summary>
	/// Static handle set in Awake; the last instance to wake overwrites it.
	/// </summary>
	public static MapChoosePlane Instance;

	public Button _backBtn;
	public Button _mapBtn;
	public Button _playBtn;
	public Button _shopBtn;
	public Button _rankBtn;
	public Button _settingBtn;
    public Button _videoRewardBtn;
	private Button _rateBtn;
    public Button _lobbyBtn;

    private Image _blurryImg;

    public GridLayoutGroup bottomGrid;

    public Transform _topPlane;
    public Transform _bottomPlane;

    public Image _selfHeadImg;
    public Text _selfNameTxt;
    public Button _selfInfoBtn;

    public Image _countryBg;

    private MapLevelPlane _mapLevelScr;

    private int _currentMapIndex = 1;

    private bool isInitWidth;

    public AdHighlyRecommented adHighlyRecommentedPlane;
    

    public MapLevelPlane MapLevelScr
    {
        get
        {
            return _mapLevelScr;
        }
    }
	// Use this for initialization
	void Awake () {
		// The "AndroidCallUnity" object with its YAdsController is created only when none can be
		// found, so reopening the menu does not add a second one.
		if (!GameObject.Find ("AndroidCallUnity")) {
			GameObject acceptObj = new GameObject (){ name = "AndroidCallUnity" };
			acceptObj.AddComponent<YAdsController>();
		}

		Instance = this;
		_rateBtn = GameUtility.FindDeepChild<Button>(this.gameObject, "ButtonRate");
		_blurryImg = GameUtility.FindDeepChild<Image>(this.gameObject, "Image_LevelBG");

		_videoRewardBtn.gameObject.SetActive (true);
		_blurryImg.gameObject.SetActive(false);

		// The chooser is found by child name and starts hidden. The back button starts hidden too,
		// because it only serves to close the chooser.
		_mapLevelScr = GameUtility.FindDeepChild<MapLevelPlane>(this.gameObject, "MapLevelChoose");
		_mapLevelScr.gameObject.SetActive(false);
		_backBtn.gameObject.SetActive(false);

        //添加事件
        EventTriggerListener.OnClickAddListener(_backBtn, OnClickBackBtn);
        EventTriggerListener.OnClickAddListener(_playBtn, OnClickPlayGameBtn);
        EventTriggerListener.OnClickAddListener(_mapBtn, OnClickMapBtn);
        EventTriggerListener.OnClickAddListener(_shopBtn, OnClickShopBtn);
        EventTriggerListener.OnClickAddListener(_rankBtn, OnClickRankBtn);
        EventTriggerListener.OnClickAddListener(_lobbyBtn, OnClickLobbyBtn);
        EventTriggerListener.OnClickAddListener(_settingBtn, OnClickSettingBtn);
        EventTriggerListener.OnClickAddListener(_videoRewardBtn, OnClickWatchVideoBtn);
        EventTriggerListener.OnClickAddListener(_rateBtn, OnClickRateBtn);
        EventTriggerListener.OnClickAddListener(_selfInfoBtn, OnClickSelfInfoBtn);


	}
	
	// Update is called once per frame
	void Update () {
        // A screenWidth of 0 means LoadingOnces has not measured the screen yet. The flag makes
        // this run once. For example, a width of 1080 gives cells 216 wide, fitting five buttons
        // across. The width is also copied to GameConfig.realScreenWidth, which the level chooser
        // reads.
        if (LoadingOnces.Instance.screenWidth != 0 && !isInitWidth)
        {
            isInitWidth = true;
            bottomGrid.cellSize = new Vector2(LoadingOnces.Instance.screenWidth / 5, bottomGrid.cellSize.y);
            GameConfig.realScreenWidth = LoadingOnces.Instance.screenWidth;
        }

        // Escape opens settings, except while the Loading window is on top.
        if (Input.GetKeyDown(KeyCode.Escape) && (UIMainController.GetInstance().GetCurrentUIType() != UIType.Loading))
            OnClickSettingBtn();
        
	}

    void Start()
    {
        AdsCheck();

        InitSelfInfo();
    }

    void OnEnable()
    {

        // The bottom panel is turned back on shortly after enabling; starting a level hides it.
        StartCoroutine(DelayTimeCallback(0.01f, () =>
        {
            _bottomPlane.gameObject.SetActive(true);
        }));

        // Invoke finds PlayMusic by its name string, so renaming that method stops the music
        // without any compile error.
        Invoke("PlayMusic", 0.5f);
        RegisterEvent();
        // Coming back from a level to go to the next one or to retry reopens the chooser directly.
        if (LoadingOnces.Instance.isToNextLevel||LoadingOnces.Instance.isRetryCurrentLevel)
        {
            ShowMapChoosePlane();
        }

        if (LoadingOnces.Instance.isFirstAppShowHighRecommented && !LoadingOnces.Instance.isShowAdsFromSettlement)
        {
            ShowHighRecommentedOnEnable();
        }

        StartCoroutine(DelayTimeCallback(0.1f, () =>
        {
            if (LoadingOnces.Instance.isShowAdsFromSettlement)
            {
                // The flag is cleared before the interstitial is shown, so it plays once per
                // settlement. Its callback shows the recommendation panel only if the
                // recommendation data has already downloaded.
                LoadingOnces.Instance.isShowAdsFromSettlement = false;

                AdIronSourcesManager.instance.ShowInterstitial(() =>
                {
                    if (LoadingOnces.Instance.isFirstAppShowHighRecommented)
                    {
                        ShowHighRecommentedOnEnable();
                    }
                    else if (adHighlyRecommentedPlane != null && PlayFabManager.instance.isHighlyRecommentedDataAlreadyDownload)
                    {
                        adHighlyRecommentedPlane.CheckIsShowAdHighlyRecommented(false);
                    }
                });
            }

        }));

        SetFacebookNativeAds();
    }


    private void CheckIsLoadAds()
    {
        FacebookNativeManager.instance._facebookNativeAds.CheckIsLoadAD();
    }

    void OnDisable()
    {
        UnRegisterEvent();
    }

    private void ShowHighRecommentedOnEnable()
    {
    }

    public void ResetFacebookNativeAds()
    {
        Debug.Log("Reset    Facebook    NativeAds");
        FacebookNativeManager.instance.ResetFacebookNative();
    }
    
    public void SetFacebookNativeAds()
    {

    }

    public override void OnWindowEnter()
    {
        AudioManager.instance.PlayBackGroundMusic(MusicType.Music_MainInterface, true);
    }

    private void InitSelfInfo()
    {
            // Also rerun on On_OnSelfInfoChanged, so name, head and flag follow later profile
            // changes.
            _selfHeadImg.sprite = ResourceManager.GetInstance().GetHeadSprite(PlayFabManager.instance.GetHeadIconIndex(false));
        _selfNameTxt.text = PlayFabManager.instance.GetSelfDisplayName();

        string countryCode = ArchiveData.GetInstance().GetSelfCountryCode();
        // An unknown country code hides the flag background instead of leaving an old sprite on
        // it.
        if (ResourceManager.GetInstance().GetCountryCodeList().Contains(countryCode))
        {
            _countryBg.enabled = true;
            _countryBg.sprite = ResourceManager.GetInstance().GetPlayerCountryImg(countryCode);
        }
        else
        {
            _countryBg.enabled = false;
        }
    }
    
    private void OnClickBackBtn()
    {
        // Back acts only while the chooser is open; it hides the chooser, the blur and itself
        // together.
        if (_mapLevelScr.gameObject.activeSelf)
        {
            _mapLevelScr.gameObject.SetActive(false);
            _blurryImg.gameObject.SetActive(false);
            _backBtn.gameObject.SetActive(false);
        }
    }
    
    public void OnClickShopBtn()
    {
        YAdsController.ShowInsert(3, "商店显示插屏");
        YAdsController.ShowFullVideo(9, "商店显示全屏");
        // Blur on, chooser hidden, UI stack cleared, then the shop is pushed, so the shop is the
        // only window on the stack.
        ChangeBlurryImgState(true);
        HideMapChoosePlane();
        UIMainController.GetInstance().Clear();
        UIMainController.GetInstance().Push(UIType.ShopPlane);

    }
    
    private void OnClickRankBtn()
    {
        ChangeBlurryImgState(true);
        HideMapChoosePlane();
        UIMainController.GetInstance().Clear();
        UIMainController.GetInstance().Push(UIType.LeaderBoard);
        // The leaderboard's OnEnableChooseHeadShot runs after the push, on the window fetched from
        // UIWindowManager.
        UIWindowManager.GetInstance().GetWindow(UIType.LeaderBoard).GetComponent<LeaderBoard>().OnEnableChooseHeadShot();

    }


    private void OnClickLobbyBtn()
    {
		YAdsController.ShowInsert(2, "点击大厅按钮");

        // The lobby clears the blur and the UI stack without pushing anything, leaving just the
        // main menu.
        ChangeBlurryImgState(false);
        HideMapChoosePlane();
        UIMainController.GetInstance().Clear();
    }
    
    private void OnClickPlayGameBtn()
    {
   
        // The first press opens the chooser; a press while it is open starts the level.
        // _currentMapIndex stays 1 until a map event arrives.
        if (!_mapLevelScr.gameObject.activeSelf)
        {
            ShowMapChoosePlane();
        }
        else
        {
            if (GameConst.GetInstance().CheckIsLocked(_currentMapIndex))
            {
                return;
            }

			YAdsController.ShowFullVideo(7, "进入关卡弹出全屏");
           

            // Both menu panels are hidden while the Loading window is pushed. The load coroutine
            // then runs on this component.
            _topPlane.gameObject.SetActive(false);
            _bottomPlane.gameObject.SetActive(false);
            UIMainController.GetInstance().Push(UIType.Loading);
            StartCoroutine( UIWindowManager.GetInstance().GetWindow(UIType.Loading).GetComponent<LoadingGame>().LoadScene(GameConst.GetInstance().GetSceneName()));
        }
    }
    private void OnClickMapBtn()
    {
        ShowMapChoosePlane();
    }

    /// <summary>
    /// 展示地图选择
    /// </summary>
    private void ShowMapChoosePlane()
    {
        // The stack is cleared even when the chooser is already open. The early return then skips
        // the width copy and the blur.
        if (UIMainController.GetInstance() != null)
        {
            UIMainController.GetInstance().Clear();
        }

        if (_mapLevelScr.gameObject.activeSelf)
            return;
        // The width is copied before activation so the chooser has it when it enables.
        _mapLevelScr.screenWidth = GameConfig.realScreenWidth;
        _mapLevelScr.gameObject.SetActive(true);

        ChangeBlurryImgState(true);
    }

    private void HideMapChoosePlane()
    {
        // Hiding does not change the blur; each caller sets the blur itself.
        _mapLevelScr.gameObject.SetActive(false);
        SetFacebookNativeAds();
    }

    private void ChangeBlurryImgState(bool isShow)
    {
        _blurryImg.gameObject.SetActive(isShow);
    }

    private void OnClickSettingBtn()
    {
        UIMainController.GetInstance().Push(UIType.Setting);
    }
    
    private void OnClickWatchVideoBtn()
    {
		YAdsController.ShowVideo(1, "获取金币奖励");
		// A callback is stored in the static YAdsController.action; it passes the negated reward
		// gold count to UseMoney.
		YAdsController.action = () => {
            ArchiveData.GetInstance().UseMoney(-YAdsController.rewardgoldcount);
		};
    }


    private void OnClickSelfInfoBtn()
    {
        UIMainController.GetInstance().Push(UIType.SelfProfile);
        UIWindowManager.GetInstance().GetWindow(UIType.SelfProfile).gameObject.GetComponent<SelfProfile>().OnPlaneEnable();
    }

	private void OnClickRateBtn ()
	{

        Application.OpenURL(GameConfig.RateGameAndroidUrl);


	}

    void AdsCheck()
    {

        // AdsCheck reschedules itself every 2 seconds, turning the video reward button back on
        // each time.
        Invoke("AdsCheck", 2f);

        _videoRewardBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 选择地图事件
    /// </summary>
    /// <param name="mapName"></param>
    /// <param name="mapIndex"></param>
    /// <param name="isLocked"></param>
    private void OnChooseMapEvent(string mapName, int mapIndex, bool isLocked)
    {
        // This does the same width copy and activation as ShowMapChoosePlane, but without clearing
        // the UI stack or setting the blur. The stored index is what the play button checks for a
        // lock.
        _mapLevelScr.screenWidth = GameConfig.realScreenWidth;
        _mapLevelScr.gameObject.SetActive(true);
        _mapLevelScr.OnChooseMap(mapName,mapIndex,isLocked);

        _currentMapIndex = mapIndex;
    }


    private void PlayMusic()
    {
        AudioManager.instance.PlayBackGroundMusic(MusicType.Music_MainInterface, true);
    }

    /// <summary>
    /// Waits the given seconds, then runs the callback; the callback is not run if the coroutine is
    /// stopped before then.
    /// </summary>
    IEnumerator DelayTimeCallback(float time, Action callBack)
    {
        yield return new WaitForSeconds(time);
        callBack();
    }

    public void RegisterEvent()
    {
        // Each listener added here is removed in UnRegisterEvent with the same event name and type
        // arguments. The two lists must stay matched, or handlers stay attached after the window
        // is disabled.
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener<string, int,bool>("ON_CHOOSE_MAP_EVENT", OnChooseMapEvent);
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener("On_OnSelfInfoChanged", InitSelfInfo);
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener("On_HighlyRecommentedData_DownLoad", ShowHighRecommentedOnEnable);
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener("On_FacebookNative_Ads_Loaded", SetFacebookNativeAds);
    }

    public void UnRegisterEvent()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener<string, int, bool>("ON_CHOOSE_MAP_EVENT", OnChooseMapEvent);
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener("On_OnSelfInfoChanged", InitSelfInfo);
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener("On_HighlyRecommentedData_DownLoad", ShowHighRecommentedOnEnable);
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener("On_FacebookNative_Ads_Loaded", SetFacebookNativeAds);
    }
}
