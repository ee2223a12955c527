/*
 * In Awake, queues a TaskAsset task that loads the background sprite chosen in HomeData, and marks
 * the task done once the sprite is assigned.
 */
using UnityEngine;

public class HomeBg : MonoBehaviour
{
	private SpriteRenderer sRenderer;

	void Awake() {
		sRenderer = GetComponent<SpriteRenderer>();
		var task = new TaskAsset();
		//	タスク開始
		task.add (() => {
			Util.getHomeBgSprite (LoadDataBase<HomeData>.Instance.backGroundData.BgSpriteId, (obj) => {
				sRenderer.sprite = obj;
				// タスク完了
				task.delete();
			});
		});
		task.exec();
	}
}
