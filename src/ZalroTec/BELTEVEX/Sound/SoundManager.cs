/*
 * Plays background music, sound effects and voices from one persistent object, created on the
 * first GetInstance call. A BGM change waits for the fade-out: FadePlayBGM stores the next track,
 * and Update starts it once the player stops. Sound effects share up to eight players, reusing
 * idle ones and otherwise cutting off the one at a rotating index. Voices are clips registered by
 * path and played on one AudioSource per key, and finished sources are cleared when a new key
 * needs one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZalroTec.BELTEVEX.Sound
{
	/// <summary>
	/// BGM・SE・ボイスの再生を管理する. シーンをまたいで残るオブジェクトに付き、毎フレーム BGM のフェードを進める.
	/// BGM は BGMPlayer 1つで、切り替え時は今の BGM をフェードアウトしてから次をフェードインする.
	/// SE は SEPlayer を使い回し、ボイスはアセットバンドルから登録されたクリップをキーごとの AudioSource で鳴らす.
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		private const int SE_PLAYER_MAX = 8;

		private static SoundManager _instance;

		private BGMPlayer _bgmPlayer = new BGMPlayer();
		private string _nextBGMPath;		// フェードアウト後に流すBGM
		private float _nextBGMFadeTime;
		private float _nextBGMVolume;

		private List<SEPlayer> _sePlayers = new List<SEPlayer>();
		private int _seIndex;
		private Dictionary<string, AudioClip> _seClips = new Dictionary<string, AudioClip>();

		private Dictionary<string, AudioClip> _voiceClips = new Dictionary<string, AudioClip>();
		private Dictionary<string, AudioSource> _voiceSources = new Dictionary<string, AudioSource>();

		public static SoundManager GetInstance()
		{
			// Created lazily and marked DontDestroyOnLoad, so playback continues across scene
			// loads. A SoundManager placed in a scene is never stored in _instance.
			if (_instance == null)
			{
				GameObject soundObject = new GameObject("SoundManager");
				DontDestroyOnLoad(soundObject);
				_instance = soundObject.AddComponent<SoundManager>();
			}
			return _instance;
		}

		/// <summary>
		/// 今のBGMをフェードアウトしてから、BGMをフェードインで流す. (同じBGMかどうかは UtilSound.bgmID で見ている)
		/// </summary>
		public void FadePlayBGM(string path, float fadeOutTime, float fadeInTime, float volume)
		{
			// While music plays, the new track is queued and the current one fades out. Update
			// starts the queued track when IsPlaying turns false.
			if (_bgmPlayer.IsPlaying())
			{
				_nextBGMPath = path;
				_nextBGMFadeTime = fadeInTime;
				_nextBGMVolume = volume;
				_bgmPlayer.StopBGM(fadeOutTime);
			}
			else
			{
				// Clearing the queue keeps a pending track from starting after this one.
				_nextBGMPath = null;
				StartBGM(path, fadeInTime, volume);
			}
		}

		/// <summary>
		/// フェードなしでBGMを流す.
		/// </summary>
		public void PlayBGM(string path, float volume)
		{
			_nextBGMPath = null;

			if (_bgmPlayer.IsPlaying())
			{
				_bgmPlayer.GetAudioSource().Stop();
			}
			StartBGM(path, 0.0f, volume);
		}

		private void StartBGM(string path, float fadeInTime, float volume)
		{
			_bgmPlayer.Load(path, volume);
			_bgmPlayer.PlayBGM(fadeInTime);
		}

		/// <summary>
		/// BGMの音量を変える. 切り替え待ちならその次のBGMの音量.
		/// </summary>
		public void SetVolumeBGM(float volume)
		{
			// During a switch, the change applies to the queued track and leaves the fading one
			// alone.
			if (_nextBGMPath != null)
			{
				_nextBGMVolume = volume;
			}
			else if (_bgmPlayer.GetAudioSource() != null)
			{
				_bgmPlayer.SetVolume(volume);
			}
		}

		public void StopBGM()
		{
			_nextBGMPath = null;
			_bgmPlayer.StopBGM();
		}

		/// <summary>
		/// 毎フレーム: BGMのフェードを進め、フェードアウトが終わったら次のBGMを流す.
		/// </summary>
		public void Update()
		{
			_bgmPlayer.Update(Time.deltaTime);
			// The queued track starts on the first Update in which the fading source no longer
			// plays.
			if (_nextBGMPath != null && !_bgmPlayer.IsPlaying())
			{
				StartBGM(_nextBGMPath, _nextBGMFadeTime, _nextBGMVolume);
				_nextBGMPath = null;
			}

			foreach (SEPlayer sePlayer in _sePlayers)
			{
				sePlayer.Update(Time.deltaTime);
			}
		}

		/// <summary>
		/// SEを鳴らす. 鳴り終わったプレイヤーを使い回し、全部鳴っていれば一番古いものを止めて使う.
		/// </summary>
		public void PlaySE(string path, float volume)
		{
			// An idle player is preferred. A new one is created only while fewer than eight exist.
			SEPlayer sePlayer = _sePlayers.Find(player => !player.IsPlaying());
			if (sePlayer == null && _sePlayers.Count < SE_PLAYER_MAX)
			{
				sePlayer = new SEPlayer(path, _seClips);
				_sePlayers.Add(sePlayer);
			}
			else
			{
				if (sePlayer == null)
				{
					// With all eight busy, the rotating index picks the player to cut: 0 first,
					// then 1, wrapping back to 0 after 7.
					sePlayer = _sePlayers[_seIndex];
					_seIndex = (_seIndex + 1) % SE_PLAYER_MAX;
					sePlayer.GetAudioSource().Stop();
				}
				sePlayer.Load(path);
			}

			// A player without an AudioSource is skipped without sound.
			if (sePlayer.GetAudioSource() != null)
			{
				sePlayer.SetVolume(volume);
				sePlayer.PlaySE();
			}
		}

		/// <summary>
		/// アセットバンドルから読んだボイスをパスで登録する.
		/// </summary>
		public void RegisterAssetBundleVoice(string path, Object clip)
		{
			// Registering a path again replaces its clip. A non-AudioClip object is stored as
			// null.
			_voiceClips[path] = clip as AudioClip;
		}

		/// <summary>
		/// 登録済みのボイスをキー(キャラID)の AudioSource で鳴らす. 同じキーで鳴っているボイスは差し替える.
		/// </summary>
		public void PlayVoice(string key, string path, float volume)
		{
			AudioClip clip;
			// Voices must be registered through RegisterAssetBundleVoice first. A path stored as
			// null is also rejected here.
			if (!_voiceClips.TryGetValue(path, out clip) || clip == null)
			{
				Debug.Log("Voice: " + path + " is not found.");
				return;
			}

			AudioSource source = GetVoiceAudioSource(key);
			if (source == null)
			{
				// 鳴り終わったボイスの AudioSource を片付けてから作る
				foreach (string finishedKey in new List<string>(_voiceSources.Keys))
				{
					if (!IsPlayVoice(finishedKey))
					{
						Destroy(_voiceSources[finishedKey]);
						_voiceSources.Remove(finishedKey);
					}
				}
				source = gameObject.AddComponent<AudioSource>();
				_voiceSources[key] = source;
			}

			// Stopping first lets a new line on the same key cut off the old one.
			source.Stop();
			source.clip = clip;
			source.volume = Mathf.Clamp(volume, 0.0f, 1.0f);
			source.Play();
		}

		public AudioSource GetVoiceAudioSource(string key)
		{
			AudioSource source;
			_voiceSources.TryGetValue(key, out source);
			return source;
		}

		public bool IsPlayVoice(string key)
		{
			AudioSource source = GetVoiceAudioSource(key);
			return source != null && source.isPlaying;
		}
	}
}
