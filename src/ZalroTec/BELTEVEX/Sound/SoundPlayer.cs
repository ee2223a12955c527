/*
 * Base class for the BGM and SE players, holding the AudioSource that subclasses set up. GetVolume
 * and SetVolume need that source to exist, while IsPlaying treats a missing source as not playing.
 */
using UnityEngine;

namespace ZalroTec.BELTEVEX.Sound
{
	/// <summary>
	/// 音を鳴らすゲームオブジェクトとAudioSourceを持つ、BGMPlayer と SEPlayer の基底クラス.
	/// </summary>
	public class SoundPlayer
	{
		protected GameObject _gameObject;
		protected AudioSource _audioSource;

		public AudioSource GetAudioSource()
		{
			return _audioSource;
		}

		public float GetVolume()
		{
			return _audioSource.volume;
		}

		/// <summary>
		/// 音量を設定. AudioSource と同じく 0～1 に収める.
		/// </summary>
		public void SetVolume(float volume)
		{
			// For example, 1.4 is stored as 1 and -0.2 as 0.
			_audioSource.volume = Mathf.Clamp(volume, 0.0f, 1.0f);
		}

		public bool IsPlaying()
		{
			return _audioSource != null && _audioSource.isPlaying;
		}
	}
}
