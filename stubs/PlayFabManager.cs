// Stand-in for the PlayFab backend, which cannot be had here: it keeps what the backend last
// replied, and the host feeds it those replies (self profile, leaderboard entries, head downloads).
using System.Collections.Generic;

public class PlayFabManager
{
	public static PlayFabManager instance = new PlayFabManager();

	public bool isHighlyRecommentedDataAlreadyDownload;

	// Headshot leaderboard, best score first.
	public List<PlayFabPlayerInfo> headShotLeaderboard = new List<PlayFabPlayerInfo>();

	private string _selfName = "";
	private int _selfHeadIndex;

	public int GetHeadIconIndex(bool isDefault) { return _selfHeadIndex; }
	public string GetSelfDisplayName() { return _selfName; }

	public void OnSelfProfileReply(string displayName, int headIndex, string countryCode)
	{
		_selfName = displayName;
		_selfHeadIndex = headIndex;
		ArchiveData.GetInstance().SetSelfCountryCode(countryCode);
		EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent("On_OnSelfInfoChanged");
	}

	public void OnLeaderboardEntryReply(PlayFabPlayerInfo info)
	{
		headShotLeaderboard.RemoveAll(p => p.playFabId == info.playFabId);
		headShotLeaderboard.Add(info);
		headShotLeaderboard.Sort((a, b) => b._maxRankItemCount - a._maxRankItemCount);
		EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent("On_OnLeaderboardPlayerInfoChanged", info);
	}

	public void OnHeadDownloadReply(string playFabId, int index)
	{
		EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent("On_OnPlayFabHeadDownloadSuccess", playFabId, index);
	}
}
