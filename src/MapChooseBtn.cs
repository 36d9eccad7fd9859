/*
 * Runs one map button in the map picker. A click broadcasts the GameObject's name as the selected
 * map. Every enabled button receives that broadcast, marks itself selected only if the name
 * matches its own, and rechecks its lock state. The lock check swaps the map-name image for the
 * lock image. On the selected button only, it raises ON_CHOOSE_MAP_EVENT with name, index and lock
 * state. An unlock-by-cost event reruns the same check.
 */
using UnityEngine;
using UnityEngine.UI;
public class MapChooseBtn : MonoBehaviour {
    private bool _isLocked;
    public Image lockedImg;
    private Image _mapNameImg;
    private Image _selectedImg;

    private Button _mapbtn;
    private bool _isSelected;

    private string _mapName;

    /// <summary>
    /// Index passed to GameConst's lock check and sent with ON_CHOOSE_MAP_EVENT. Each button sets
    /// it in the scene; the default is 1.
    /// </summary>
    public int mapIndex = 1;

    public string Mapname 
    { 
        get
        {
            return this.gameObject.name;
        }
    }

	// Use this for initialization
	void Awake () {
        _mapNameImg = GameUtility.FindDeepChild<Image>(this.gameObject, "MapName");
        _selectedImg = GameUtility.FindDeepChild<Image>(this.gameObject, "Image_Selected");

        _mapbtn = this.gameObject.GetComponent<Button>();

        EventTriggerListener.OnClickAddListener(_mapbtn, OnClickMapBtn);

        // The cached name is what a click sends and what selection compares against, so two
        // buttons with the same GameObject name would both count as selected.
        _mapName = this.gameObject.name;
	}


    /// <summary>
    /// 点击地图按钮
    /// </summary>
    private void OnClickMapBtn()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent<string>("On_OnSelectedMapChanged", _mapName);
    }

    /// <summary>
    /// 选择地图
    /// </summary>
    /// <param name="mapName"></param>
    private void OnSelectedMapChanged(string mapName)
    {
        // Every button gets the broadcast, so this clears the selection mark on all of them except
        // the clicked one.
        _isSelected = _mapName == mapName;

        _selectedImg.gameObject.SetActive(_isSelected);

        CheckIsLocked();
    }

    void OnEnable()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener("On_OnUnlockMapByCost", CheckIsLocked);
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener<string>("On_OnSelectedMapChanged", OnSelectedMapChanged);
    }
    /// <summary>
    /// 事件注销
    /// </summary>
    void OnDisable()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener("On_OnUnlockMapByCost", CheckIsLocked);
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener<string>("On_OnSelectedMapChanged", OnSelectedMapChanged);
    }

    /// <summary>
    /// 检测是否被锁住
    /// </summary>
    private void CheckIsLocked()
    {
        _isLocked = GameConst.GetInstance().CheckIsLocked(mapIndex);

        //地图名
        _mapNameImg.gameObject.SetActive(!_isLocked);
        //锁
        if (lockedImg != null)
        {
            lockedImg.gameObject.SetActive(_isLocked);
        }

        // Only the selected button raises the event. An unlock therefore resends the current map
        // with its new lock state, while other buttons just update their images.
        if (_isSelected)
        {
            EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent<string, int, bool>("ON_CHOOSE_MAP_EVENT", _mapName, mapIndex, _isLocked);
        }
    }
    
	// Update is called once per frame
	void Update () {
	
	}
}
