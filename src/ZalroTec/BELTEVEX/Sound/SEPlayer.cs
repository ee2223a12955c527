/*
 * Plays a single sound effect clip through its own AudioSource, using a small state machine like
 * the BGM player's but without fades. Clips are cached in a dictionary supplied by the caller, so
 * several players can share loads, and Load picks the clip and resets to Wait. Playing returns to
 * Wait once the source stops, but only when Update(dt) is called. PlaySE is ignored while the
 * player is still in Playing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZalroTec.BELTEVEX.Sound
{
	/// <summary>
	/// SEを再生するクラス
	/// </summary>
	public class SEPlayer : SoundPlayer
	{
		private SEState _state;
		private Dictionary<string, AudioClip> _audioClips;

		/// <summary>
		/// SEの再生状態パターンの基底クラスです.
		/// </summary>
		private class SEState
		{
			protected SEPlayer _sePlayer;
			
			public SEState(SEPlayer sePlayer)
			{
				_sePlayer = sePlayer;
			}
			
			public virtual void PlaySE(){}
			
			public virtual void PauseSE(){}
			
			public virtual void StopSE(){}
			
			public virtual void Update(float dt){}
		}

		/// <summary>
		/// SEを再生していない状態です.
		/// </summary>
		private class Wait : SEState
		{
			public Wait(SEPlayer sePlayer) : base(sePlayer){}
			
			public override void PlaySE()
			{
				_sePlayer.ChangeState(new Playing(_sePlayer));
			}
		}
		
		/// <summary>
		/// SEを再生中
		/// </summary>
		private class Playing : SEState
		{
			public Playing(SEPlayer sePlayer) : base(sePlayer)
			{
				if(!_sePlayer.IsPlaying())
				{
					_sePlayer.GetAudioSource().Play();
				}
			}
			
			public override void PauseSE()
			{
				_sePlayer.ChangeState(new Pause(_sePlayer, this));
			}
			
			public override void StopSE()
			{
				_sePlayer.GetAudioSource().Stop();
				_sePlayer.ChangeState(new Wait(_sePlayer));
			}

			public override void Update(float dt)
			{
				// 鳴り終わったら再生待ちに戻る
				if(!_sePlayer.IsPlaying())
				{
					_sePlayer.ChangeState(new Wait(_sePlayer));
				}
			}
		}
		
		/// <summary>
		/// 一時停止中.
		/// </summary>
		private class Pause : SEState
		{
			private SEState _preState;
			public Pause(SEPlayer sePlayer, SEState preState) : base(sePlayer)
			{
				_preState = preState;
				_sePlayer.GetAudioSource().Pause();
			}
			
			public override void StopSE()
			{
				_sePlayer.GetAudioSource().Stop();
				_sePlayer.ChangeState(new Wait(_sePlayer));
			}
			
			public override void PlaySE()
			{
				// Resuming reinstates the same Playing object, so its constructor does not run
				// again and the source is restarted here.
				_sePlayer.ChangeState(_preState);
				_sePlayer.GetAudioSource().Play();
			}
		}
		//*****************************************************
		//*****************************************************

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="filePath">File path.</param>
		public SEPlayer(string filePath, Dictionary<string, AudioClip> audioClips)
		{
			_audioClips = audioClips;
			Load(filePath);
		}

		/// <summary>
		/// ロードする.
		/// あらかじめファイルパスを指定しておくことで
		/// PlaySe(filePath)ではなくて
		/// PlaySe()
		/// で再生できます.
		/// </summary>
		/// <param name="filePath">File path.</param>
		public void Load(string filePath)
		{
			AudioClip audioClip;

			// A failed load is cached too, as null, so a missing path is not looked up again but
			// is reported on every Load.
			if (!_audioClips.ContainsKey(filePath))
			{
				audioClip = Resources.Load(filePath) as AudioClip;
				_audioClips.Add(filePath, audioClip);
			}
			else
			{
				audioClip = _audioClips[filePath];
			}

			if(audioClip != null)
			{
				// 初だったら再生用のゲームオブジェクトを生成
				if(!_gameObject)
				{

					// This object is created once per player and, unlike the BGM player's, is not
					// kept across scene loads.
					_gameObject = new GameObject("SEPlayer");
					_audioSource = _gameObject.AddComponent<AudioSource>();
				}
				
				_audioSource.clip = audioClip;
				// The state resets to Wait whenever a clip is found, discarding any current state.
				_state = new Wait(this);
			}
			else 
			{
				Debug.Log("SE:" + filePath + "is not found.");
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
		/// SEを再生.
		/// ロード時に指定したSEファイルを再生.
		/// </summary>
		public void PlaySE()
		{
			if(_audioSource != null)
			{
				// If no clip has ever been found there is no source, and the call does nothing.
				_state.PlaySE();
			}
		}

		/// <summary>
		/// SE再生状態を変化させる.
		/// </summary>
		/// <param name="state">State.</param>
		private void ChangeState(SEState state)
		{
			_state = state;
		}
	}
}
