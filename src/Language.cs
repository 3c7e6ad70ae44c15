/*
 * Fetches a localized string by key from DataCenter and fills in numbered placeholders. The
 * fixed-arity overloads only wrap their arguments in an array.
 */
using System;
using UnityEngine;


public class Language
{
    public static string getMsgByKey( int key ) {
        return getMsgByKeyList(key);
    }

    public static string getMsgByKey(int key,string args1)
    {
        return getMsgByKeyList(key, new string[] { args1});
    }

    public static string getMsgByKey(int key, string args1,string args2)
    {
        return getMsgByKeyList(key, new string[] { args1, args2 });
    }

    public static string getMsgByKey(int key, string args1, string args2,string args3)
    {
        return getMsgByKeyList(key, new string[] { args1, args2,args3 });
    }

    public static string getMsgByKeyList( int key, string[] args = null)
    {
        string msg = DataCenter.dataCenter.getLanguageByKey(key);
        if (args != null && args.Length > 0) {
            for( int i = 0,len = args.Length; i < len; i++ )
            {
                // Replaces each "{i}" with args[i]; "{0} of {1}" with "3" and "5" gives "3 of 5".
                // Placeholders without a matching argument are left as they are.
                msg = msg.Replace("{"+i+"}", args[i]);
            }
        }
        Debug.Log("language mag:" + msg);
        return msg;
    }
}
