/*
 * Fills its fixed rows from PlayFabManager's headshot list in list order, with rank i + 1. With
 * five rows and three players, rows 4 and 5 are cleared.
 */
using System.Collections.Generic;

public class LeaderBoard : UIBaseWindow
{
	public LeaderBoardItem[] leaderBoardItems;

	/// <summary>
	/// 显示爆头排行榜：第 i 行是第 i 名，榜单之外的行清空
	/// </summary>
	public void OnEnableChooseHeadShot()
	{
		List<PlayFabPlayerInfo> board = PlayFabManager.instance.headShotLeaderboard;
		for (int i = 0; i < leaderBoardItems.Length; i++)
		{
			if (i < board.Count)
				leaderBoardItems[i].Init(board[i], i + 1);
			else
				leaderBoardItems[i].Clear();
		}
	}
}
