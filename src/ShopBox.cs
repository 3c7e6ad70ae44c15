/*
 * Shop popup that lists one ShopItem per ShopData from DataCenter in a horizontal row and shows
 * the player's gold. Items reach it through the static Instance to refresh the gold and every
 * item's buttons after a purchase. When destroyed, it clears Instance and has MainScene show its
 * main box.
 */
using UnityEngine;
using UnityEngine.UI;
using userData;
using comm;
/// <summary>  
/// 保存商店的信息(角色ID在这里作为商品ID)
/// </summary>  

public class ShopBox : BaseBox
{
    private static ShopBox _instance;
    public static ShopBox Instance {
        get {
            return _instance;
        }
    }

    public Text txt_gold;
    public GameObject shopItem;
    public RectTransform item_data;
    private ShopItem[] itemlist;
    private readonly float SPX = 416;
    //所有可用商品 角色的ID在这里作为商品ID
    private ShopData[] list;

    void Start()
    {
        // Set before the items are built, so their button handlers can find it.
        _instance = this;
        init();
        list = DataCenter.dataCenter.getShopDataList();
        itemlist = new ShopItem[list.Length];
        setGold();
        setItem();
        umeng.UMeng.onEvent(2);
    }

    public void setGold() {
        txt_gold.text = GameData.Userinfo.gold.ToString();
    }


    private void setItem() {
        int len = list.Length;
        for (int i = 0; i < len; ++i) {
            GameObject obj = Instantiate(shopItem, item_data.transform, false);
            Vector3 p = obj.transform.localPosition;
            // Items sit SPX apart: i = 2 gives x 832.
            p.x = i * SPX;
            obj.transform.localPosition = p;
            ShopItem item = obj.GetComponent<ShopItem>();
            item.setValue(list[i]);
            itemlist[i] = item;
        }
        // The content width covers every item: 3 items give 1248 by 728.
        item_data.sizeDelta = new Vector2(list.Length * SPX, 728);
        item_data.transform.localPosition = new Vector3(0, 0, 0);//设置为一致，避免缩小
    }

    public void setStatus() {
        int len = itemlist.Length;
        for (int i = 0; i < len; ++i) {
            itemlist[i].setStatus();
        }

    }

    public void OnDestroy() {
        _instance = null;
        MainScene.Instance.showMainBox();
    }
}
