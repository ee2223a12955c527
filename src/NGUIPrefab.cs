/*
 * Reparents this object under the shared NGUI panel on Awake, then disables the component.
 */
using UnityEngine;

public class NGUIPrefab : MonoBehaviour {

	void Awake()
	{
		// Passing false keeps the prefab's local position, rotation and scale.
		transform.SetParent(SceneBase.NGUIPanel.transform, false);
		enabled = false;
	}
}
