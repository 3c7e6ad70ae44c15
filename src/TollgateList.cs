/*
 * Serializable level rows with id, scene name and level. Url caches "map/" plus scenename on first
 * read, and ToString formats all three fields.
 */
using System;

[Serializable]
public class TollgateData {
    public int id;
    public string scenename;
    public int level;

    private string url;
    public string Url {
        get {
            if (url == null) {
                url = "map/" + scenename;
            }
            return url;
        }
    }

    public override string ToString() {
        return "id:" + id + " scenename:" + scenename + " Level:" + level;
    }
}
[Serializable]
public class TollgateList {
    public TollgateData[] ROW;
}
