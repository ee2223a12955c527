/*
 * Each frame sets this sprite's sorting order to its grandparent renderer's order plus the number
 * in its name, so "accessory_2" draws two above.
 */
using UnityEngine;

public class AccessorySortOrder : MonoBehaviour {

	SpriteRenderer sRenderer;
	int offset = 0;
	void Start () {
		sRenderer = GetComponent<SpriteRenderer>();
		offset = int.Parse(transform.name.Replace ("accessory_", string.Empty));
	}

	void Update () {
		sRenderer.sortingOrder = transform.parent.parent.renderer.sortingOrder + offset;
	}
}
