/// <summary>
/// Static settings: a screen width slot and the store page address used for rating the game.
/// </summary>
public class GameConfig
{
	public static int realScreenWidth;

	// 应用商店页面，发布时填入应用的包名
	public static string RateGameAndroidUrl = "https://play.google.com/store/apps/details?id=com.company.game";
}
