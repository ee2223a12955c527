/*
 * Lays out n copies of a prefab in a horizontal row under this object, centered on x = 0 and
 * spaced by offset. Each setNum call destroys the previous copies and creates new ones.
 * getGameObject returns a copy by index.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * n個のオブジェクトを横並びに配置する外部パッケージのようなスクリプト
 */
public class GameObjectRow : MonoBehaviour {

	/**
	 * この行に配置する物のPrefab
	 */
	public GameObject gameObjToGenerate;
	
	/**
	 * 横に並べる間隔
	 */
	public float offset;

	/**
	 * 現在横並びしている物のリスト
	 * setNumする度に再生成する
	 * @see #setNum(int)
	 */
	private List<GameObject> _generated = new List<GameObject>();

	/**
	 * n個のgameObjToGenerateを横並びにする
	 */
	public void setNum(int n)
	{
		//一回全部消す
		clearGenerated();

		List<GameObject> generated = generate (n);
		List<Vector3> positions = getPositionList (n);

		for(int i = 0; i < n; i++)
		{
			generated[i].transform.parent = this.transform;
			generated[i].transform.localPosition = positions[i];
		}
	}

	/**
	 * indexのときの生成済みオブジェクトを返す
	 */
	public GameObject getGameObject(int i)
	{
		int l = _generated.Count;
		if(i >= l) throw new UnityException();
		return _generated[i];
	}

	private void clearGenerated()
	{
		foreach(GameObject g in _generated)
			Destroy(g);
		_generated.Clear ();
	}

	/**
	 * n個のオブジェクトを生成する
	 * @return 生成したオブジェクトのリスト
	 */
	private List<GameObject> generate(int n)
	{
		List<GameObject> list = new List<GameObject> ();
		
		for(int i=0; i<n; i++)
		{
			GameObject instance = Instantiate(gameObjToGenerate) as GameObject;
			list.Add (instance);
		}

		// _generated is replaced by the new list so that clearGenerated and getGameObject work on
		// the current copies.
		_generated = list;

		return list;
	}

	private List<Vector3> getPositionList(int n)
	{
		List<Vector3> list = new List<Vector3> ();
		
		bool isOdd = ((n % 2) == 1);
		// Centers the row. With n=3 and offset 2, left is 2 and x = -2, 0, 2. With n=4, left is
		// (2-0.5)*2 = 3 and x = -3, -1, 1, 3.
		float left = isOdd ? (n/2) * offset : ((n/2)-0.5f) * offset;
		float initial = -left;
		
		for(int i=0; i<n; i++)
		{
			float x = initial + (i * offset);
			Vector3 v = new Vector3(x, 0, 0);
			list.Add (v);
		}
		
		return list;
	}
}
