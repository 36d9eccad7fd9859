/*
 * Each call to OnPlaneEnable looks up its name text and head image again and fills them from
 * PlayFabManager's self info.
 */
using UnityEngine.UI;

public class SelfProfile : UIBaseWindow
{
	public void OnPlaneEnable()
	{
		GameUtility.FindDeepChild<Text>(this.gameObject, "Text_Name").text = PlayFabManager.instance.GetSelfDisplayName();
		GameUtility.FindDeepChild<Image>(this.gameObject, "Image_Head").sprite = ResourceManager.GetInstance().GetHeadSprite(PlayFabManager.instance.GetHeadIconIndex(false));
	}
}
