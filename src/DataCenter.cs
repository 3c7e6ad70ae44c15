/*
 * On its first call, each getter parses its JSON table's ROW array with JsonUtility and indexes it
 * into a dictionary by that table's key field. Later calls return the cached result. Tollgates are
 * keyed by level; the raw ROW array is also kept so rows can be listed in file order. Shop data is
 * kept only as an array. Lookups of a missing key differ: tollgate and count lookups return null,
 * while role and language lookups throw KeyNotFoundException. A duplicate key in a keyed table
 * makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads JSON tables from Resources/Data lazily on first use and caches them; call Init before any
/// other access through dataCenter.
/// </summary>
public class DataCenter
{
    public static DataCenter dataCenter;
    /// <summary>
    /// Path prefix inside Resources; GetRes loads, for example, "Data/TollgateData" as a TextAsset.
    /// </summary>
    private readonly string DATA_URL = "Data/";
    private readonly string TOLLGATE_DATA = "TollgateData";
    private readonly string LANGUAGE_DATA = "LanguageData";
    private readonly string ROLE_DATA = "RoleData";
    private readonly string SHOP_DATA = "ShopData";
    private readonly string MUSIC_DATA = "MusicData";
    private readonly string COUNT_DATA = "CountData";

    private Dictionary<int, TollgateData> tollgateDic;
    private TollgateList tollgatelist;
    public Dictionary<int, TollgateData> GetTollgateObj()
    {
        if (tollgateDic == null)
        {
            tollgateDic = new Dictionary<int, TollgateData>();
            // tollgatelist is kept alongside the dictionary so GetTollgateDataList can return rows
            // in file order.
            tollgatelist = JsonUtility.FromJson<TollgateList>(GetRes(TOLLGATE_DATA));
            for (int i = 0; i < tollgatelist.ROW.Length; i++)
            {
                TollgateData obj = tollgatelist.ROW[i];
                tollgateDic.Add(obj.level, obj);
            }
        }
        return tollgateDic;
    }

    public TollgateData GetTollgateDataByLv(int _level)
    {
        if (GetTollgateObj().ContainsKey(_level))
        {
            return GetTollgateObj()[_level];
        }
        return null;
    }

    public TollgateData[] GetTollgateDataList()
    {
        // This call only forces the lazy load that fills tollgatelist.
        GetTollgateObj();
        return tollgatelist.ROW;
    }


    private Dictionary<string, MusicData> musicDataDic;
    public Dictionary<string, MusicData> getMusicObj()
    {
        if (musicDataDic == null)
        {
            musicDataDic = new Dictionary<string, MusicData>();
            MusicDataList list = JsonUtility.FromJson<MusicDataList>(GetRes(MUSIC_DATA));
            for( int i = 0; i < list.ROW.Length; i++ )
            {
                MusicData obj = list.ROW[i];
                musicDataDic.Add(obj.id, obj);
            }
        }
        return musicDataDic;
    }


    private Dictionary<string,RoleData> roleDataObj;
    private Dictionary<string, RoleData> getRoleDataDic()
    {
        if (roleDataObj == null)
        {
            roleDataObj = new Dictionary<string, RoleData>();
            RoleDataList list = JsonUtility.FromJson<RoleDataList>(GetRes(ROLE_DATA));
            for (int i = 0; i < list.ROW.Length; i++)
            {
                RoleData obj = list.ROW[i];
                roleDataObj.Add(obj.roleid, obj);
            }
        }
        return roleDataObj;
    }

    public RoleData getRoleDataByRoleID(string _roleID)
    {
        // Throws KeyNotFoundException for an unknown role id.
        return getRoleDataDic()[_roleID ];
    }

    private Dictionary<int,CountData> countDataDic;
    public CountData getCountDataByID( int _id )
    {
        if (countDataDic == null)
        {
            countDataDic = new Dictionary<int, CountData>();
            CountDataList list = JsonUtility.FromJson<CountDataList>(GetRes(COUNT_DATA));
            for (int i = 0; i < list.ROW.Length; i++)
            {
                CountData obj = list.ROW[i];
                countDataDic.Add(obj.id, obj);
            }
        }
        // An unknown id returns null instead of throwing.
        if (countDataDic.ContainsKey(_id))
        {
            return countDataDic[_id];
        }
        return null;
    }

    private ShopDataList shopList;
    public ShopData[] getShopDataList()
    {
        if (shopList == null)
        {
            shopList = JsonUtility.FromJson<ShopDataList>(GetRes(SHOP_DATA));
        }
        return shopList.ROW;
    }

    private Dictionary<int, string> languageObj;
    public string getLanguageByKey( int _key )
    {
        if (languageObj == null)
        {
            languageObj = new Dictionary<int, string>();
            LanguageDataList list = JsonUtility.FromJson<LanguageDataList>(GetRes(LANGUAGE_DATA));
            for (int i = 0; i < list.ROW.Length; i++)
            {
                LanguageData obj = list.ROW[i];
                languageObj.Add(obj.key, obj.value);
            }
        }
        // Throws KeyNotFoundException for a key not in the language table.
        // Language.getMsgByKeyList passes this error on to its callers.
        return languageObj[_key];
    }

    private string GetRes(string key) {
        // If the resource is missing or is not a TextAsset, the as-cast yields null and .text
        // throws NullReferenceException.
        return (Resources.Load(DATA_URL + key) as TextAsset).text;
    }

    /// <summary>
    /// Creates the shared instance once. Later calls keep the existing instance and its caches.
    /// </summary>
    public static void Init() {
        if (dataCenter == null)
        {
            dataCenter = new DataCenter();
        }
    }
}
