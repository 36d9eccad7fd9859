/// <summary>
/// Lazily created singleton that holds the selected map and the lock rule: map 1 is always open,
/// and each other map needs a stored unlock. UnlockMapByCost spends 300 coins through
/// ArchiveData.UseMoney and only on success unlocks the map and fires On_OnUnlockMapByCost.
/// GetSceneName turns index 2 into "Map2".
/// </summary>
public class GameConst
{
	private static GameConst instance;

	// 解锁一张地图的价格
	private const int UnlockMapCost = 300;

	// 当前选择的地图，未选择时为 1
	public int currentMapIndex = 1;

	public static GameConst GetInstance()
	{
		if (instance == null)
			instance = new GameConst();
		return instance;
	}

	/// <summary>
	/// 地图 1 免费，其余地图购买前锁住
	/// </summary>
	public bool CheckIsLocked(int mapIndex)
	{
		return mapIndex != 1 && !ArchiveData.GetInstance().IsMapUnlocked(mapIndex);
	}

	public string GetSceneName()
	{
		return "Map" + currentMapIndex;
	}

	/// <summary>
	/// 金币足够时解锁地图并通知地图按钮，不够时什么也不变
	/// </summary>
	public void UnlockMapByCost(int mapIndex)
	{
		if (!ArchiveData.GetInstance().UseMoney(UnlockMapCost))
			return;
		ArchiveData.GetInstance().UnlockMap(mapIndex);
		EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent("On_OnUnlockMapByCost");
	}
}
