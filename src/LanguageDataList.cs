/*
 * Serializable key, value and details text rows, held in a ROW array.
 */
using System;

[Serializable]
public class LanguageData {
    public int key;
    public string value;
    public string details;
}

[Serializable]
public class LanguageDataList {
    public LanguageData[] ROW;
}
