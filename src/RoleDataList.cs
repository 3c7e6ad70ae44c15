/*
 * Serializable role rows with id, name, icon, anim, particle and trail strings, held in a ROW
 * array.
 */
using System;

[Serializable]
public class RoleData {
    public string roleid;
    public string name;
    public string icon;
    public string anim;
    public string particle;
    public string trail;
}
[Serializable]
public class RoleDataList {
    public RoleData[] ROW;
}
