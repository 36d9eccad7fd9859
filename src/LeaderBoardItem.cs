/*
 * Shows one leaderboard row: rank, player name, score, head icon, country flag, and a rank badge
 * for ranks below 4. Init stores the player info and rank and fills the widgets. While enabled,
 * the row listens for player-info and head-download events and reacts only when the event's
 * PlayFab id matches the stored player. Awake must run before Init or any event, because every
 * handler writes to the widgets it looks up there.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class LeaderBoardItem : MonoBehaviour{
	private Text _rankNumTxt;// 排名
	private Text _playerNameTxt;// 玩家名
	private Text _rankItemCountTxt;// 当前类型积分

	
	private Image _rankImg;// 头像左侧的排名图片
	private Image _headImg;// 头像
	private Image _countryImg;

	
	private PlayFabPlayerInfo _playFabPlayerInfo;// PlayFab玩家信息
	
	
	/// <summary>
	/// Rank shown by this row; Init sets it, and it stays 1 until then.
	/// </summary>
	private int _itemRank = 1;// 排名

	void Awake(){
		_rankNumTxt = GameUtility.FindDeepChild<Text> (this.gameObject, "Text_Rank");
		_playerNameTxt = GameUtility.FindDeepChild<Text> (this.gameObject, "Text_Name");
		_rankItemCountTxt = GameUtility.FindDeepChild<Text> (this.gameObject, "Text_KillNum");

		_rankImg = GameUtility.FindDeepChild<Image> (this.gameObject, "Image_Rank");
		_headImg = GameUtility.FindDeepChild<Image> (this.gameObject, "Image_Head");
		_countryImg = GameUtility.FindDeepChild<Image> (this.gameObject, "Image_Country");
	}
	

	// 清除数据
	public void Clear(){
		_rankNumTxt.text = string.Empty;
		_playerNameTxt.text = string.Empty;
		_rankItemCountTxt.text = string.Empty;
	}
	
	// 监听事件
	void OnEnable(){
		EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener<PlayFabPlayerInfo> ("On_OnLeaderboardPlayerInfoChanged", this.OnPlayerInfoChanged);
		EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener<string,int> ("On_OnPlayFabHeadDownloadSuccess", this.OnPlayerHeadLoadSuccess);
	}
	
	
	// 取消事件
	void OnDisable(){
		EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener<PlayFabPlayerInfo> ("On_OnLeaderboardPlayerInfoChanged", this.OnPlayerInfoChanged);
		EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener<string,int> ("On_OnPlayFabHeadDownloadSuccess", this.OnPlayerHeadLoadSuccess);
	}
	
	
	// 外部调用初始化
	public void Init(PlayFabPlayerInfo pfpi , int _rank){
		this._itemRank = _rank;
		this._playFabPlayerInfo = pfpi;
		UpdatePlayFabInfo ();
	}
	
	// PlayFab头像下载成功
	private void OnPlayerHeadLoadSuccess(string playfabId, int index){
		// Head downloads are broadcast to every row, so the id check keeps another player's head
		// off this row. A row that has no player yet ignores every event.
		if (_playFabPlayerInfo != null && _playFabPlayerInfo.playFabId == playfabId) {
			_headImg.sprite = ResourceManager.GetInstance().GetHeadSprite(index);			
		}
	}
	
	//  后端返回
	private void OnPlayerInfoChanged(PlayFabPlayerInfo pfpi)
	{
		// The stored info is replaced whole before redrawing, but the rank is kept, so a new score
		// does not move the row.
		if (_playFabPlayerInfo != null && pfpi.playFabId == _playFabPlayerInfo.playFabId) {
			_playFabPlayerInfo = pfpi;
			UpdatePlayFabInfo();
		}
	}
	
	private void UpdatePlayFabInfo(){
		// The badge is hidden first so a reused row loses any earlier badge. Any rank below 4
		// turns it back on; for example, rank 2 shows GetLeaderBoardRankImg(2).
		_rankImg.enabled = false;
		if (this._itemRank < 4) {
			_rankImg.enabled = true;
			_rankImg.sprite = ResourceManager.GetInstance().GetLeaderBoardRankImg(this._itemRank);
		}
		// Concatenating with the empty string turns the rank into text, so 12 becomes "12".
		_rankNumTxt .text = this._itemRank + string.Empty;
		_playerNameTxt.text = _playFabPlayerInfo.displayName;
		_rankItemCountTxt.text = string.Empty+_playFabPlayerInfo._maxRankItemCount;
		_headImg.sprite = ResourceManager.GetInstance().GetHeadSprite(_playFabPlayerInfo.displayHeadIndex);
		
		string countryCode = _playFabPlayerInfo.countryCode;
		// A flag shows only for codes in the resource list. Any other code hides the image rather
		// than leaving an earlier player's flag on it.
		if (ResourceManager.GetInstance ().GetCountryCodeList ().Contains (countryCode)) {
			_countryImg.enabled = true;
			_countryImg.sprite = ResourceManager.GetInstance().GetPlayerCountryImg(countryCode);
		} else {
			_countryImg.enabled = false;		
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
