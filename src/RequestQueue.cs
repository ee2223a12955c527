/*
 * A first-in, first-out list of request hashtables, plus a side list of failed requests. While use
 * is true the front entry counts as in progress, so a PUSH_FRONT request goes in behind it rather
 * than displacing it. pop removes the front entry. Failed requests parked with setRequestError are
 * re-queued one at a time by retry, oldest first. reset leaves the failed list untouched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * Requestが多すぎるとサーバー側で処理が実行されないので、RequestをCacheしてくれるやつ
 */
[Serializable]
public class RequestQueue  {

	/** リクエストのキュー */
	private List<Hashtable> requestQueue;
	/** 巻き戻し用のリクエストのキュー */
	private List<Hashtable> errorRequest;
	/** キューを使用中かどうかのフラグ */
	private bool usingFlag;
	
	/**
	 * コンストラクタ
	 */
	public RequestQueue() {
		requestQueue = new List<Hashtable>();
		errorRequest = new List<Hashtable>();
	}
	
	/**
	 * キューがからであるかどうかのフラグ
	 */
	public bool empty {
		get{ return requestQueue.Count == 0; }
	}

	/**
	 * エラーによってスタックしたリクエストの数
	 */
	public int errorCount {
		get {
			return errorRequest.Count;
		}
	}

	/**
	 * リクエストが中断前かどうか
	 */
	public bool use {
		get{ return usingFlag; }
		// This can only become true while the queue has items; setting true on an empty queue
		// leaves it false.
		set{ usingFlag = value && !empty; }
	}

	/**
	 * 先頭の要素
	 */
	public Hashtable front {
		get{
			if (requestQueue.Count == 0) {
				return null;
			}
			return requestQueue[0];
		}
	}
	
	/**
	 * リクエストを入れるメソッド。
	 */
	public void push(Hashtable request) {
		bool pushFront = false;
		// The value is cast to bool, so a PUSH_FRONT entry of another type throws
		// InvalidCastException.
		if(request.ContainsKey("PUSH_FRONT"))pushFront = (bool)request["PUSH_FRONT"];

		if( pushFront )
		{
			/* queueの先頭にねじり込む */
			if( usingFlag ){
				// Placed second so the running front request keeps its place: [A (running), B]
				// becomes [A, new, B].
				requestQueue.Insert(1, request);
			}else{
				requestQueue.Insert(0, request);
			}
		}
		else
		{
			requestQueue.Add( request );
		}
	}
	
	/**
	 * キューをリセットするメソッド（使用中のフラグも戻す）
	 */
	public void reset() {
		usingFlag = false;
		requestQueue.Clear();
	}

	/**
	 * 先頭のリクエストをリストから取り出す
	 */
	public void pop() {
		if (requestQueue.Count > 0) {
			requestQueue.RemoveAt (0);
		}
	}

	/**
	 * エラー時のリクエストを掴み直す
	 */
	public void setRequestError(Hashtable request) {
		errorRequest.Add (request);
	}

	/**
	 * エラー時のリクエストのリトライ
	 */
	public void retry(){
		if (errorRequest.Count > 0) {
			Hashtable target = errorRequest[0];
			// Goes through push, so a retried request flagged PUSH_FRONT jumps ahead again.
			push(target);
			errorRequest.RemoveAt(0);
		}
	}

	/**
	 * リクエストをハッシュキーから探す
	 */
	public Hashtable find(string hashKey, object param) {
		if (empty) {
			return null;
		}
		foreach (Hashtable hash in requestQueue) {
			// Equals compares by value, so boxed integers with the same number match.
			if (hash.ContainsKey(hashKey) && hash[hashKey].Equals(param)) {
				return hash;
			}
		}
		return null;
	}
}
