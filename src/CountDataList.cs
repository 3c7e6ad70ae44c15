/*
 * Serializable event-count rows, held together in a ROW array.
 */
using System;

[Serializable]
public class CountData {
    public int id;
    public string eventID;
    public int only;//是否只统计一次  value==1只统计一次

}

[Serializable]
public class CountDataList {
    public CountData[] ROW;
}
