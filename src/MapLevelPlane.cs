/*
 * Map chooser panel. Awake finds the grid, name text and unlock button among its descendants and
 * wires the unlock click. Each enable shows MapChoosePlane's back button and resizes the grid
 * cells. OnChooseMap records the choice in GameConst and shows the unlock button only for a locked
 * map.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地图选择面板
/// </summary>
public class MapLevelPlane : MonoBehaviour
{
    public int screenWidth;

    private GridLayoutGroup _mapGrid;
    private Text _mapNameTxt;
    private Button _unlockBtn;

    void Awake()
    {
        _mapGrid = GameUtility.FindDeepChild<GridLayoutGroup>(this.gameObject, "MapGrid");
        _mapNameTxt = GameUtility.FindDeepChild<Text>(this.gameObject, "Text_MapName");
        _unlockBtn = GameUtility.FindDeepChild<Button>(this.gameObject, "Button_Unlock");

        EventTriggerListener.OnClickAddListener(_unlockBtn, OnClickUnlockBtn);
    }

    void OnEnable()
    {
        // 选图时才显示返回按钮；地图按钮平分屏幕宽度
        MapChoosePlane.Instance._backBtn.gameObject.SetActive(true);
        // Integer division: a screenWidth of 1080 over three map children gives cells 360 wide,
        // and a grid with no children throws DivideByZeroException.
        _mapGrid.cellSize = new Vector2(screenWidth / _mapGrid.transform.childCount, _mapGrid.cellSize.y);
    }

    public void OnChooseMap(string mapName, int mapIndex, bool isLocked)
    {
        // The unlock button later buys whichever map was recorded here last.
        GameConst.GetInstance().currentMapIndex = mapIndex;
        _mapNameTxt.text = mapName;
        _unlockBtn.gameObject.SetActive(isLocked);
    }

    private void OnClickUnlockBtn()
    {
        GameConst.GetInstance().UnlockMapByCost(GameConst.GetInstance().currentMapIndex);
    }
}
