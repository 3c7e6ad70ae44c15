/*
 * A level-select panel. On Start it lays out one CheckpointItem per tollgate row side by side and
 * scrolls to the current selection. Clicking an item refreshes the main map and hides the box.
 * Instance is set in Start and cleared in OnDestroy, which opens the novice guide after a
 * selection and otherwise shows the main box again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckpointBox : BaseBox
{
    private static CheckpointBox _instance;
    public static CheckpointBox Instance
    {
        get { return _instance; }
    }


    public GameObject checkItem;
    public RectTransform item_data;
    private CheckpointItem[] itemlist;
    private TollgateData[] list;
    private bool isItemClick;
    /// <summary>
    /// Horizontal spacing between items; each item also adds this much to item_data's width.
    /// </summary>
    private readonly float SPX = 416f;
    private int selectId;

    void Start()
    {
        _instance = this;
        init();
        isItemClick = false;
        list = DataCenter.dataCenter.GetTollgateDataList();
        itemlist = new CheckpointItem[list.Length];
        setItem();
    }

    private void setItem()
    {
        for (int i = 0, len = list.Length; i < len; i++)
        {
            GameObject obj = Instantiate(checkItem, item_data.transform, false);
            Vector3 v = obj.transform.localPosition;
            v.x = i * SPX;
            obj.transform.localPosition = v;
            CheckpointItem item = obj.GetComponent<CheckpointItem>();
            item.setValue(list[i]);
            itemlist[i] = item;
            // Remembers the index of the selected level for scrolling. If no id matches, selectId
            // stays 0.
            if (list[i].id == comm.GameData.selectTollData.id)
            {
                selectId = i;
            }
        }
        item_data.sizeDelta = new Vector2(list.Length * SPX, 728);
        // Scrolls the strip left so the selection is in view. Indexes 0 to 2 keep x at 0, while
        // selectId 5 gives x = -(5+1)*416 = -2496.
        item_data.localPosition = new Vector3(-(selectId > 2 ? selectId + 1 : 0) * SPX, 0, 0);
    }

    public void itemClick()
    {
        isItemClick = true;
        MainScene.Instance.updateMap();
        hideBox();
    }

    public void OnDestroy()
    {
        if (isItemClick)
        {
            NoviceguideBox.showBox();
        }
        else
        {
            MainScene.Instance.showMainBox();
        }
        _instance = null;
    }
}
