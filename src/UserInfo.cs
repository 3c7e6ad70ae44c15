using System;
using System.Collections.Generic;

namespace userData
{
    /// <summary>
    /// 玩家信息，只保存字段
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        //已解锁的最高关卡
        public int Level;
        public int gold;
        //穿戴的角色ID
        public string skin;
        //已拥有的角色ID
        public List<string> skinlist;

        public RoleData RoleData {
            get {
                return DataCenter.dataCenter.getRoleDataByRoleID(skin);
            }
        }

        public TollgateData TollgateInfo {
            get {
                return DataCenter.dataCenter.GetTollgateDataByLv(Level);
            }
        }
    }
}
