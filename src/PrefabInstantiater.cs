/*
 * Instantiates the given prefab on request and, when SetMyChild is true, parents the copy under
 * this object. The copy is neither returned nor stored.
 */
using UnityEngine;

/// <summary>
/// Prefab instantiater. 
/// targetObjectのプレハブを生成だけします。
/// targetObject(GameObject型) is 生成させたいプレハブを登録しておく変数です。
/// targetObjectを自身の子に変更するときは、SetMyChild = trueとしておきます。
/// </summary>
public class PrefabInstantiater : MonoBehaviour
{
    /// <summary>
    /// インスタンスを使う側の変数
	/// 生成したプレハブを実行しているオブジェクトの子に変更する
    /// </summary>
    public bool SetMyChild = false;
	
	/// <summary>
	/// Instantiate the prefab of targetObject.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	public void InstantiateNotify(GameObject targetObject)
	{
		// A null prefab logs an error and creates nothing.
		if (targetObject == null)
		{
			Debug.LogError("targetObject is null. You should set targetObject.");
			return;
		}
		
		GameObject ins = Instantiate(targetObject) as GameObject;
		if (SetMyChild == true)
		{
			// Passing false keeps the copy's prefab local position, rotation and scale relative to
			// this object instead of its world placement.
			ins.transform.SetParent(gameObject.transform, false);
		}

	}
}
