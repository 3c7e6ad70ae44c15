/*
 * Serializable shop rows pairing a role ID with a price.
 */
using System;
[Serializable]
public class ShopData {
    public int id;
    public string roleid;
    public int price;
    private RoleData _role;
    public RoleData Role {
        get {
            // Looked up once and cached; a null result is retried on the next read.
            if (_role == null) {
                _role = DataCenter.dataCenter.getRoleDataByRoleID(roleid);
            }
            return _role;
        }
    }
}
[Serializable]
public class ShopDataList {
    public ShopData[] ROW;
}
