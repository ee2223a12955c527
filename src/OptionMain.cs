/*
 * Options screen. The sliders show the saved BGM, SE and voice volumes as 0–1 values converted
 * from the 0–100 integers in PlayerPrefs. BGM is saved and applied as soon as its drag ends, and
 * all three values are saved on destroy. The sound-test methods write the current SE or voice
 * value to PlayerPrefs before playing a sample.
 */
using UnityEngine;

public class OptionMain : MonoBehaviour {

	public OptionSoundSlider		bgmVolumeSlider; // BGM音楽ボリームのスライダー
	public OptionSoundSlider		seVolumeSlider; // 効果音のスライダー 
	public OptionSoundSlider		voiceVolumeSlider; // Voiceのスライダー

	public const int DEFAULT_BGM_VOLUME = 100;
	public const int DEFAULT_SE_VOLUME = 100;
	public const int DEFAULT_VOICE_VOLUME = 100;
	
	/// <summary>
	/// 初期化
	/// </summary>
	void Start () {
		// サウンドのデフォルト値を初期化
		bgmVolumeSlider.Value = PlayerPrefs.GetInt("bgmVolume", DEFAULT_BGM_VOLUME) / 100.0f;
		seVolumeSlider.Value = PlayerPrefs.GetInt("seVolume", DEFAULT_SE_VOLUME) / 100.0f;
		voiceVolumeSlider.Value = PlayerPrefs.GetInt("voiceVolume", DEFAULT_VOICE_VOLUME) / 100.0f;

		// BGMのスライダーが、ドラッグ終了した時の音量保持と音量を上げる処理を追加
		bgmVolumeSlider.OnDragFinished += ()=>{
			// The cast truncates, so a slider value of 0.257 is saved as 25.
			PlayerPrefs.SetInt("bgmVolume", (int)(100 * bgmVolumeSlider.Value));
			UtilSound.updateVolumeBGM();
		};
	}

	/// <summary>
	/// オブジェクトの破棄
	/// </summary>
	void OnDestroy () {
		PlayerPrefs.SetInt("bgmVolume", (int)(100 * bgmVolumeSlider.Value));
		PlayerPrefs.SetInt("seVolume", (int)(100 * seVolumeSlider.Value));
		PlayerPrefs.SetInt("voiceVolume", (int)(100 * voiceVolumeSlider.Value));
		PlayerPrefs.Save();

		//UTAGE内のサウンドメソッドを呼び出して起動毎に確実に設定する。
		UtilSound.setUtageVolume();
		// Applies the BGM volume after all three values have been written and saved.
		UtilSound.updateVolumeBGM();
	}
	
	/// <summary>
	/// 効果音の音量調節時、ボタンを押した時の音が鳴る処理（サウンドテスト）
	/// </summary>
	public void SoundTestSe() {
		PlayerPrefs.SetInt("seVolume", (int)(100 * seVolumeSlider.Value));
		UtilSound.playVolumeSE(SEConst.SE_BUTTON_SHORT);
	}

	/// <summary>
	/// Voiceの音量調節時、Voiceの方との被りを防ぐための制御を含んだ音が再生される処理（サウンドテスト）
	/// </summary>
	public void SoundTestVoice() {
		PlayerPrefs.SetInt("voiceVolume", (int)(100 * voiceVolumeSlider.Value));

		// Titleの冬桃の返答ボイスを再生
		UtilSound.playVolumeVoice(VoiceConst.VOICE_TITLE, 3, false);
	}

}
