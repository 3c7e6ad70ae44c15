/*
 * Serializable music rows held in a ROW array.
 */
using System;

[Serializable]
public class MusicData {
    public string id;
    public string res; // 文件名
    public string scene;
    public int type;

    private string _url = null;
    public string Url {
        get {
            // Built once and cached: res "click" gives "music/click", the Resources path
            // AudioManage loads.
            if (_url == null) {
                _url = "music/" + res;
            }
            return _url;
        }
    }
}

[Serializable]
public class MusicDataList {
    public MusicData[] ROW;
}
