/*
 * Runs queued callbacks one at a time: exec starts the task at the head of the queue, and delete
 * removes it and starts the next. Load tasks call delete themselves once their asset arrives,
 * which chains the queue. Tasks added with add must call delete themselves for the queue to
 * advance.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TaskAsset
{
	// 実際に流してる命令
    private List<VoidCallback> taskList = new List<VoidCallback>();
	
	// 命令発射してく
	public void add(VoidCallback func)
	{
		taskList.Add(func);
	}
	
	public void addLoadTask(LoadAssetBundle.AssetBundleType type, string assetName, Action<UnityEngine.Object> func)
	{
		VoidCallback task = delegate()
		{
			SceneBase.loadAssetbundle.loadAsset(type, assetName, delegate(UnityEngine.Object obj) {
				Debug.Log (obj);
				func(obj);
				delete ();
			}, true);
		};
		taskList.Add(task);
	}
	
	// 一回の処理終わるたびに消す
	// 登録したdelegateを実行する
	public void delete()
	{
		Debug.Log("task:delete:"+taskList.Count);
		if(taskList.Count > 0)
		{
			taskList.RemoveAt(0);
			if(taskList.Count > 0)
			{
				taskList[0]();
			}
		}
	}

    /// <summary>
    /// 先頭のタスクを実行する
    /// </summary>
    public void exec()
    {
		if(taskList.Count > 0)
		{
			taskList[0]();
		}
    }
}
