/*
 * Sets one listed object to a given active state and every other listed object to the opposite. It
 * can also step that single active object forward through the list, wrapping at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ActiveManager : MonoBehaviour {
	/**
	 * アクティブを切り替える対象
	 */
	public List<GameObject> targets;
	
	/**
	 * 指定したオブジェクトのアクティブを指定した状態に設定し、それ以外のオブジェクトは
	 * 全て反対のアクティブ状態に設定する
	 */
	public void setUnique(GameObject target, bool active)
	{
		setAll(! active);
		// Runs after setAll so that the target ends with the requested state even when it is
		// itself in the list.
		target.SetActive(active);
	}
	
	public void setAll(bool active)
	{
		targets.ForEach(target => target.SetActive(active));
	}
	
	/**
	 * 1つ目のオブジェクトだけをアクティブにする（他は非アクティブになる）
	 */
	public void uniqueActiveFirst()
	{
		setUnique(targets[0], true);
	}
	
	/**
	 * 各アクティブなオブジェクトを切替えていく（2つ以上同時にアクティブにはならない）
	 */
	public void uniqueActiveNext()
	{
		// First throws if no target is active in the hierarchy. With targets A, B, C and B active,
		// next is index (1+1)%3 = 2, which is C; from C the index wraps back to A.
		GameObject now = targets.Where(x => x.activeInHierarchy).First();
		GameObject next = targets[(targets.IndexOf(now) + 1) % targets.Count];
		setUnique(next, true);
	}
}
