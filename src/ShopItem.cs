/*
 * One shop entry. setValue stores the ShopData and the current user info, fills in the name, price
 * and icon, and setStatus shows exactly one of the buy, use and choice buttons. onBuy and onUse
 * change the user info, refresh the main scene's role and all items through ShopBox, then save.
 */
using UnityEngine;
using UnityEngine.UI;
using userData;
using comm;
public class ShopItem : MonoBehaviour
{
    public ShopData shopInfo;
    public GameObject btn_buy;
    public GameObject btn_use;
    public GameObject btn_choice;
    public Text txt_name;
    public Text txt_price;
    private UserInfo userInfo;
    public GameObject shop_skin;
    public void setValue(ShopData shopdata) {
        userInfo = GameData.Userinfo;
        shopInfo = shopdata;
        Debug.Log("shopitem shoinfo:"+shopInfo.Role.name);
        setInfo();
    }

    private void setInfo() {
        txt_name.text = shopInfo.Role.name;
        txt_price.text = shopInfo.price.ToString();
        //设置当前角色显示的精灵
        shop_skin.GetComponent<Image>().sprite = Resources.Load(shopInfo.Role.icon,typeof(Sprite)) as Sprite;
        setStatus();
    }

    public void setStatus() {
        // If not owned, only buy is shown; if owned and equipped, only choice; if owned otherwise,
        // only use.
        btn_buy.SetActive(userInfo.skinlist.IndexOf(shopInfo.roleid) == -1);
        if (!btn_buy.activeSelf) {
            btn_choice.SetActive(userInfo.skin == shopInfo.roleid);
            btn_use.SetActive(!btn_choice.activeSelf);
        } else {
            btn_choice.SetActive(false);
            btn_use.SetActive(false);
        }
    }

    public void onBuy() {
        AudioManage.Instance.playSound("m10");
        // With too little gold, this shows text key 2 and changes nothing.
        if (userInfo.gold < shopInfo.price) {
            SysTips.showBox(Language.getMsgByKey(2), MainScene.Instance.uiData.transform);
            return;
        }
        // Buying also equips the role: with 500 gold and a price of 300, 200 remains.
        userInfo.skinlist.Add(shopInfo.roleid);
        userInfo.skin = shopInfo.roleid;
        userInfo.gold -= shopInfo.price;
        MainScene.Instance.updateRole();
        ShopBox.Instance.setStatus();
        ShopBox.Instance.setGold();
        GameData.SaveUserinfo();
        umeng.UMeng.onEventByEventID("Buy_" + shopInfo.roleid);
        umeng.UMeng.buy(shopInfo.roleid,shopInfo.price,1);
    }

    public void onUse() {
        AudioManage.Instance.playSound("m10");
        userInfo.skin = shopInfo.roleid;
        MainScene.Instance.updateRole();
        ShopBox.Instance.setStatus();
        GameData.SaveUserinfo();
        umeng.UMeng.onEventByEventID("Use_" + shopInfo.roleid);
    }
}
