/// <summary>
/// 界面类型，窗口物体以此命名；None 表示界面栈为空
/// </summary>
public enum UIType
{
	None,
	Loading,
	ShopPlane,
	LeaderBoard,
	Setting,
	SelfProfile,
}
