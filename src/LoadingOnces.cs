/*
 * Awake publishes it as the static Instance. Start copies Screen.width, so screenWidth stays 0
 * until its first Start.
 */
using UnityEngine;

/// <summary>
/// 跨场景保留的状态；几个标记由关卡和结算界面设置
/// </summary>
public class LoadingOnces : MonoBehaviour
{
	public static LoadingOnces Instance;

	public int screenWidth;

	public bool isToNextLevel;
	public bool isRetryCurrentLevel;
	public bool isFirstAppShowHighRecommented;
	public bool isShowAdsFromSettlement;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		screenWidth = Screen.width;
	}
}
