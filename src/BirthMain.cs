/*
 * Scene entry that creates the birth prefab after the base scene setup.
 */
using UnityEngine;

public class BirthMain : SceneBase
{
	public GameObject birthPrefab;
	
	protected override void Awake ()
	{
		base.Awake();
		
		Instantiate(birthPrefab);
	}
}
