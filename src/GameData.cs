using System.Collections.Generic;
using userData;

namespace comm
{
    /// <summary>
    /// 游戏运行时的共享数据
    /// </summary>
    public static class GameData
    {
        private static readonly string USER_INFO = "user_info";
        //选中的关卡
        public static TollgateData selectTollData;
        //玩家信息
        public static UserInfo Userinfo;
        //本局拾取的金币
        public static int addGold;
        //本局失败次数
        public static int failNum;

        /// <summary>
        /// Loads the saved player, or makes a new one owning and wearing the first shop role.
        /// </summary>
        public static void InitUserInfo()
        {
            if (BayatGames.SaveGameFree.SaveGame.Exists(USER_INFO))
            {
                Userinfo = BayatGames.SaveGameFree.SaveGame.Load<UserInfo>(USER_INFO);
                return;
            }
            string roleid = DataCenter.dataCenter.getShopDataList()[0].roleid;
            Userinfo = new UserInfo();
            Userinfo.Level = 1;
            Userinfo.gold = 0;
            Userinfo.skin = roleid;
            Userinfo.skinlist = new List<string> { roleid };
            SaveUserinfo();
        }

        public static void SaveUserinfo()
        {
            BayatGames.SaveGameFree.SaveGame.Save<UserInfo>(USER_INFO, Userinfo);
        }
    }
}
