/*
 * Depth-first search of all descendants for the first transform with the given name, returning
 * null if none match.
 */
using UnityEngine;

//↓の過程を簡潔にできる
//this.transform.FindChild("name").gameObject
public static class TransformExtension {
	public static Transform FindDeepChild(this Transform transform, string name) {
		foreach (Transform child in transform) {
			if (child.gameObject.name == name)
				return child;

			var found = child.FindDeepChild(name);
			if (found != null)
				return found;
		}
		return null;
	}

}
