/*
 * Applies the serialized sorting layer name to this object's renderer at Start.
 */
using UnityEngine;

public class SortingLayerSetter : MonoBehaviour
{
    [SerializeField]
	private string _sortingLayerName = "Default";
	
	void Start()
	{
		renderer.sortingLayerName = _sortingLayerName;
	}
}
