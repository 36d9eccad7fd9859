/*
 * Lazily created singleton that stores the save in PlayerPrefs under the keys "Money",
 * "SelfCountryCode" and "MapUnlocked" plus a map index, reading and writing through on every call.
 */
using UnityEngine;

/// <summary>
/// 存档，保存在 PlayerPrefs
/// </summary>
public class ArchiveData
{
	private static ArchiveData instance;

	public static ArchiveData GetInstance()
	{
		if (instance == null)
			instance = new ArchiveData();
		return instance;
	}

	/// <summary>
	/// 花费金币，金币不足时返回 false 且不扣；负数表示增加
	/// </summary>
	public bool UseMoney(int count)
	{
		int money = PlayerPrefs.GetInt("Money");
		// With 100 coins, a cost of 300 returns false, a cost of 100 leaves 0, and a cost of -50
		// leaves 150.
		if (money < count)
			return false;
		PlayerPrefs.SetInt("Money", money - count);
		return true;
	}

	public string GetSelfCountryCode()
	{
		return PlayerPrefs.GetString("SelfCountryCode");
	}

	public void SetSelfCountryCode(string countryCode)
	{
		PlayerPrefs.SetString("SelfCountryCode", countryCode);
	}

	public bool IsMapUnlocked(int mapIndex)
	{
		// Only a stored 1 counts as unlocked, and a key that was never set reads 0.
		return PlayerPrefs.GetInt("MapUnlocked" + mapIndex) == 1;
	}

	public void UnlockMap(int mapIndex)
	{
		PlayerPrefs.SetInt("MapUnlocked" + mapIndex, 1);
	}
}
