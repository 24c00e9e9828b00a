/*
 * Holds one pending hotspot ID as static state, which GetAndClearID hands out once and then resets
 * to null.
 */
using UnityEngine;

public static class EntryHotspot
{
    public const string ENTRY_HOTSPOT_PREF = "DBG_HOTSPOT";
    static private string _id;
    
    public static void SetId(Talrafen.Navigation.HotspotID id)
    {
        // A null HotspotID clears the stored value.
        _id = id != null ? id.ID : null;
    }
    public static void SetId(string id)
    {
        _id = id;
    }
    public static string GetAndClearID()
    {
        string id = _id;
        _id = null;
        return id;
    }
}
