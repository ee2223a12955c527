/*
 * Destroys either a given object, after detaching it from its parent, or this object's parent
 * together with everything under it.
 */
using UnityEngine;

public class PrefabDestroyer : MonoBehaviour
{
	/// <summary>
	/// Destroy the prefab of targetObject.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	public void DestroyNotify(GameObject targetObject)
	{
		if (targetObject == null)
		{
			Debug.LogError("targetObject is null. You should set targetObject.");
			return;
		}

		// Detaching first removes the object from its parent's children at once, whereas Destroy
		// only takes effect at the end of the frame.
		targetObject.transform.parent = null;
		
		Destroy(targetObject);
	}
	
    public void DestroyParent()
    {
        Transform targetTransform = gameObject.transform.parent;

        // The parent's destruction takes this object with it, and a root object has no parent to
        // destroy.
        Destroy(targetTransform.gameObject);
    }

}
