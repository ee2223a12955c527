/*
 * Cache of loaded asset-bundle objects, kept in one lazily created shared instance and keyed by
 * path. Register and RegisterNoCache load the asset on a miss and pass the cached object to the
 * callback; on a hit they call the callback at once. Deregister and Refresh only drop dictionary
 * entries.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ObjectManager {

	private Dictionary<string, UnityEngine.Object> _objectList;
	
	public ObjectManager () {
		_objectList = new Dictionary<string, UnityEngine.Object>();
	}
	
	private static ObjectManager _objectManager = null; //シングルトンパターンのインスタンス
	public static ObjectManager GetInstance(){
		if(_objectManager == null){			
			_objectManager = new ObjectManager();
		}
		return _objectManager;
	}
	
	public void Register(LoadAssetBundle.AssetBundleType type, string filePath, Action<UnityEngine.Object> func) {
		if (!_objectList.ContainsKey (filePath)) {
			// On a miss the callback runs later, after loading. If the load returns null, the
			// callback is never called.
			SceneBase.loadAssetbundle.loadAsset(type, filePath, (UnityEngine.Object obj) => {
				if(obj != null){
					// This is checked again because two requests for one path can both miss and
					// both start loading. The first result stored is kept, and both callers
					// receive that object.
					if (!_objectList.ContainsKey (filePath)) {
						_objectList.Add (filePath, obj);
					}
					
					func(_objectList[filePath]);
				}
			}, true);
		} else {
			func(_objectList[filePath]);
		}
	}

	public void RegisterNoCache(LoadAssetBundle.AssetBundleType type, string bundleName, string fileName, Action<UnityEngine.Object> func) {
		// The key joins the bundle and file names, so "ui" and "icon" give "ui/icon". Deregister
		// must be called with this combined key.
		string cachePath = bundleName + "/" + fileName;
		Debug.Log("RegisterNoCache:"+cachePath);
		if (!_objectList.ContainsKey (cachePath)) {
			SceneBase.loadAssetbundle.loadAssetNoCache(type, bundleName, (UnityEngine.Object obj) => {
				if(obj != null){
					if (!_objectList.ContainsKey (cachePath)) {
						_objectList.Add (cachePath, obj);
					}
					
					func(_objectList[cachePath]);
				}
			}, true, fileName);
		} else {
			func(_objectList[cachePath]);
		}
	}

	public void Deregister(string registerName) {
		if (_objectList.ContainsKey (registerName)) {
			_objectList.Remove(registerName);
		}
	}
	
	public void Deregister(string[] registerNameList) {
		foreach (string registerName in registerNameList) {
			if (_objectList.ContainsKey (registerName)) {
				_objectList.Remove(registerName);
			}
		}
	}

	public void Refresh() {
		_objectList.Clear ();
	}

}
