/*
 * Builds one user item record from a server dictionary of item_* keys, turning escaped "\n" pairs
 * in the detail text into real line breaks.
 */
using System;
using System.Collections.Generic;

public class UserItemData : DATABASE
{
    public int itemId;
    public int num;
    public string name;
    public string detail;

    public UserItemData(object obj) : base()
    {
        Dictionary<string, object> dic = (Dictionary<string, object>)obj;
        this.itemId = toInt(dic["item_id"]);
        this.num = toInt(dic["item_num"]);
        this.name = toString(dic["item_name"]);
        this.detail = toString(dic["item_detail"]).Replace("\\n", "\n");
    }

    public bool IsEternalUse
    { 
        // Only item id 1 reports eternal use; every other id answers false.
        get { return this.itemId == 1; }
    }
}
