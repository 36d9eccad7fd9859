/// <summary>
/// 排行榜上一个玩家的信息
/// </summary>
public class PlayFabPlayerInfo
{
	/// <summary>
	/// OnLeaderboardEntryReply replaces existing entries by this id.
	/// </summary>
	public string playFabId;
	public string displayName;
	public int _maxRankItemCount;// 积分
	public int displayHeadIndex;
	public string countryCode;
}
