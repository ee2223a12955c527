/*
 * Plays one looping background clip through a persistent AudioSource, with optional fade in and
 * fade out, using a small state machine. Load fetches the clip, creates the source object once and
 * resets to the Wait state. The public play, pause and stop calls forward to the current state,
 * which swaps itself for the next one through ChangeState. Fades advance only inside Update(dt),
 * so the owner has to call it with the elapsed time each frame, and every public call does nothing
 * while no source exists.
 */
using UnityEngine;

namespace ZalroTec.BELTEVEX.Sound
{
	public class BGMPlayer : SoundPlayer
	{
		/// <summary>
		/// 現在の状態
		/// </summary>
		private BGMState _state;

		/// <summary>
		/// BGMのフェードイン時間設定
		/// </summary>
		private float _fadeInTime;

		/// <summary>
		/// BGMのフェードアウト時間設定
		/// </summary>
		private float _fadeOutTime;
		
		/// <summary>
		/// BGM再生の制御を司るステートパターンの基底クラスです.
		/// </summary>
		private class BGMState
		{
			protected BGMPlayer _bgmPlayer;
			
			public BGMState(BGMPlayer bgmPlayer)
			{
				_bgmPlayer = bgmPlayer;
			}

			public virtual void PlayBGM(){}
			
			public virtual void PauseBGM(){}
			
			public virtual void StopBGM(){}

			public virtual void Update(float dt){}
		}

		/// <summary>
		/// BGMが流れていない状態です.
		/// </summary>
		private class Wait : BGMState
		{
			public Wait(BGMPlayer bgmPlayer) : base(bgmPlayer){}

			public override void PlayBGM()
			{
				// A fade time of 0 or less skips the fade and starts playing at the current
				// volume.
				if(_bgmPlayer.GetFadeInTime() > 0)
				{
					_bgmPlayer.ChangeState(new FadeIn(_bgmPlayer));
				}
				else
				{
					_bgmPlayer.ChangeState(new Playing(_bgmPlayer));
				}
			}
		}

		/// <summary>
		/// BGMがフェードイン中の状態です.
		/// </summary>
		private class FadeIn : BGMState
		{
			private float _initVolume;
			private float _time;

			public FadeIn(BGMPlayer bgmPlayer) : base(bgmPlayer)
			{
				// The volume at entry becomes the fade target, and the fade then starts from
				// silence.
				_initVolume = bgmPlayer.GetVolume();
				_time = 0.0f;
				_bgmPlayer.SetVolume(0.0f);
				_bgmPlayer.GetAudioSource().Play();
			}

			public override void PauseBGM()
			{
				_bgmPlayer.ChangeState(new Pause(_bgmPlayer, this));
			}

			public override void StopBGM()
			{
				_bgmPlayer.ChangeState(new FadeOut(_bgmPlayer));
			}

			public override void Update(float dt)
			{
				_time += dt;
				// This is a linear ramp: a target of 0.8 with a 2 second fade gives 0.2 after 0.5
				// seconds, and once the elapsed time reaches the fade time the exact target is
				// set.
				_bgmPlayer.SetVolume(_initVolume * (_time/_bgmPlayer.GetFadeInTime()));
				if(_time >= _bgmPlayer.GetFadeInTime())
				{
					_bgmPlayer.SetVolume(_initVolume);
					_bgmPlayer.ChangeState(new Playing(_bgmPlayer));
				}
			}
		}
		
		/// <summary>
		/// BGMを流している状態です.
		/// </summary>
		private class Playing : BGMState
		{
			public Playing(BGMPlayer bgmPlayer) : base(bgmPlayer)
			{
				// The source is started only if it is not already sounding, so arriving from
				// FadeIn does not restart the clip.
				if(!_bgmPlayer._audioSource.isPlaying)
				{
					_bgmPlayer.GetAudioSource().Play();
				}
			}

			public override void PauseBGM()
			{
				_bgmPlayer.ChangeState(new Pause(_bgmPlayer, this));
			}
			
			public override void StopBGM()
			{
				_bgmPlayer.ChangeState(new FadeOut(_bgmPlayer));
			}

			public override void Update(float dt)
			{
				// ループ再生でいいのでやりません.
			}
		}

		/// <summary>
		/// 一時停止中の状態です.
		/// </summary>
		private class Pause : BGMState
		{
			/// <summary>
			/// Resuming reinstates this same state object, so a paused fade continues from its
			/// elapsed time.
			/// </summary>
			private BGMState _preState;
			
			public Pause(BGMPlayer bgmPlayer, BGMState preState) : base(bgmPlayer)
			{
				_preState = preState;
				_bgmPlayer.GetAudioSource().Pause();
				Debug.Log("Pause:" + _bgmPlayer.GetVolume());
			}

			/// <summary>
			/// Stopping while paused is immediate, with no fade.
			/// </summary>
			public override void StopBGM()
			{
				_bgmPlayer.GetAudioSource().Stop();
				_bgmPlayer.ChangeState(new Wait(_bgmPlayer));
			}
			
			public override void PlayBGM()
			{
				_bgmPlayer.ChangeState(_preState);
				_bgmPlayer.GetAudioSource().Play();
			}
		}
		
		/// <summary>
		/// BGMがフェードアウト中の状態です.
		/// </summary>
		private class FadeOut : BGMState
		{
			private float _initVolume;
			private float _time;

			public FadeOut(BGMPlayer bgmPlayer) : base(bgmPlayer)
			{
				_initVolume = _bgmPlayer.GetVolume();
				_time = 0.0f;
			}

			public override void PauseBGM()
			{
				_bgmPlayer.ChangeState(new Pause(_bgmPlayer, this));
			}
			
			public override void Update(float dt)
			{
				_time += dt;
				
				// Volume falls linearly from the entry value: 1.0 over 2 seconds is 0.75 after 0.5
				// seconds.
				_bgmPlayer.SetVolume(_initVolume * (1.0f - _time/_bgmPlayer.GetFadeOutTime()));

				if(_time >= _bgmPlayer.GetFadeOutTime())
				{
					// After stopping, the entry volume is restored so the next play starts at the
					// level it had before the fade.
					_bgmPlayer.SetVolume(0.0f);
					_bgmPlayer.GetAudioSource().Stop();
					_bgmPlayer.SetVolume(_initVolume);
					_bgmPlayer.ChangeState(new Wait(_bgmPlayer));
				}
			}
		}

		//***************************************************************
		//***************************************************************
		public BGMPlayer(){}

		/// <summary>
		/// コンストラクタで初期化する場合はこれ.
		/// Load関数を呼ぶ必要がない.
		/// </summary>
		/// <param name="fileName">FileName.</param>
		/// <param name="volume">Volume.</param>
		public BGMPlayer(string fileName, float volume)
		{
			Load(fileName, volume);
		}

		/// <summary>
		/// ロードする関数(後で初期化する場合)
		/// </summary>
		/// <param name="fileName">FileName.</param>
		/// <param name="volume">Volume.</param>
		public void Load(string fileName, float volume)
		{
			// If the clip is missing nothing changes, so an earlier source and state stay as they
			// were.
			AudioClip audioClip = Resources.Load(fileName) as AudioClip;
			if(audioClip != null)
			{
				// 初だったら再生用のゲームオブジェクトを生成
				if(!_gameObject)
				{
					_gameObject = new GameObject("BGMPlayer");
					// The source object survives scene loads and is created only on the first
					// successful load.
					GameObject.DontDestroyOnLoad(_gameObject);
					_audioSource = _gameObject.AddComponent<AudioSource>();
				}
				
				_audioSource.clip = audioClip;
				_audioSource.loop = true;
				// Any earlier state is dropped here, even during playback.
				_state = new Wait(this);
				_audioSource.volume = volume;
			}
			else 
			{
				Debug.Log("BGM: " + fileName + " is not found.");
			}
		}
		
		/// <summary>
		/// BGMを再生.
		/// </summary>
		public void PlayBGM()
		{
			if(_audioSource != null)
			{
				_state.PlayBGM();
			}
		}
		
		/// <summary>
		/// フェードインつきでBGMを再生.
		/// </summary>
		/// <param name="fadeTime">Fade time.</param>
		public void PlayBGM(float fadeTime)
		{
			if(_audioSource != null)
			{
				_fadeInTime = fadeTime;
				// The fade time is stored before forwarding; PlayBGM() without an argument reuses
				// the last value stored here, which is 0 until one is set.
				_state.PlayBGM();
			}
		}
		
		/// <summary>
		/// BGMを一時停止.
		/// </summary>
		public void PauseBGM()
		{
			if(_audioSource != null)
			{
				// Wait has no pause or stop behaviour, so these calls are ignored when nothing is
				// playing.
				_state.PauseBGM();
			}
		}
		
		/// <summary>
		/// BGMを停止.
		/// フェードアウトはなし.
		/// </summary>
		public void StopBGM()
		{
			if(_audioSource != null)
			{
				// With a fade time of 0, the stop condition in FadeOut holds on the first Update,
				// so playback actually stops on the next Update rather than at this call.
				_fadeOutTime = 0;
				_state.StopBGM();
			}
		}
		
		/// <summary>
		/// フェードアウトありでBGMを停止.
		/// </summary>
		/// <param name="fadeTime">フェード時間</param>
		public void StopBGM(float fadeTime)
		{
			if(_audioSource != null)
			{
				_fadeOutTime = fadeTime;
				_state.StopBGM();
			}
		}

		/// <summary>
		/// 毎フレーム処理.
		/// </summary>
		/// <param name="dt">Dt.</param>
		public void Update(float dt)
		{
			if(_audioSource != null)
			{
				_state.Update(dt);
			}
		}

		/// <summary>
		/// BGMのフェードイン設定時間を返す.
		/// </summary>
		/// <returns>The fade in time.</returns>
		public float GetFadeInTime()
		{
			return _fadeInTime;
		}

		/// <summary>
		/// BGMのフェードアウト設定時間を返す.
		/// </summary>
		/// <returns></returns>
		public float GetFadeOutTime()
		{
			return _fadeOutTime;
		}

		/// <summary>
		/// BGMの再生状態を変化させる.
		/// </summary>
		/// <param name="state"></param>
		private void ChangeState(BGMState state)
		{
			_state = state;
		}
	}
}
