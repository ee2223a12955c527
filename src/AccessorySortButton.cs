/*
 * Declares the sort keys that AccessorySortMenu stores as the chosen order.
 */
using UnityEngine;

public class AccessorySortButton : NGUIButtonBase  {

    public enum SORT_KEY
    {
        NONE,
        NOW_SETTING,
        CREATE_DESC,
        CREATE_ASC,
        RARITY_DESC,
        RARITY_ASC,
        ID_ASC
    };
}
