/*
 * Builds a scroll-list entry for one accessory. It clones the prefab, finds its child named
 * "accessory", and passes that child's SpriteRenderer to Util.getAccessorySprite, which sets the
 * sprite later through a callback. ColliderEnable switches the cached collider on or off.
 */
using UnityEngine;

public class AccessoryPutItem : MonoBehaviour
{
    private Collider _collider = null;

    public bool ColliderEnable
    {
        // Relies on Awake having already cached the collider on this object.
        set { _collider.enabled = value; }
    }

    protected virtual void Awake()
    {
        _collider = gameObject.GetComponent<Collider>();
    }

    public static GameObject CreateAccessoryScrollItem(GameObject prefab, PutAccessoryData accessoryData)
    {
        GameObject itemObject = Instantiate(prefab) as GameObject;
        AccessoryPutItem itemScript = itemObject.transform.FindChild("accessory").GetComponent<AccessoryPutItem>();

        SpriteRenderer renderer = itemScript.GetComponent<SpriteRenderer>();
        Util.getAccessorySprite(accessoryData.accessory_id, (loadSprite) =>
        {
            renderer.sprite = loadSprite;
        }, "m");

        return itemObject;
    }

}
