// Stand-in for the Unity engine: audio that plays nothing but reports and keeps time, Animator parameters, legacy Animation clip times and events.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// Placeholder clips last one second of game time unless the host says otherwise.
		public float length { get; set; } = 1f;
	}

	// Plays nothing: Play reports "play <clip> vol <volume>" as [sound]; the clip counts as
	// playing until its length has passed in game time (always, when looping).
	public sealed class AudioSource : Behaviour
	{
		// A copy made by Instantiate is not playing.
		[NonSerialized] float _startTime;
		[NonSerialized] float _pausedAt = -1f;
		[NonSerialized] bool _playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return _playing && (loop || clip == null || Time.time - _startTime < clip.length); }
		}

		public void Play()
		{
			EngineHost.Report("sound", "play " + (clip != null ? clip.name : "none") + " vol " + volume.ToString("0.##", CultureInfo.InvariantCulture));
			// After Pause the clip goes on from where it stopped.
			_startTime = _pausedAt >= 0f ? Time.time - _pausedAt : Time.time;
			_pausedAt = -1f;
			_playing = true;
		}

		public void Pause()
		{
			if (!isPlaying) return;
			_pausedAt = Time.time - _startTime;
			_playing = false;
		}

		public void Stop()
		{
			_playing = false;
			_pausedAt = -1f;
		}

		// Nothing is heard, so the output is silence.
		public void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		// True for the full path ("Base Layer.catHome") or the bare state name ("catHome").
		public bool IsName(string name)
		{
			return state != null && (state == name || state.EndsWith("." + name) || name.EndsWith("." + state));
		}
	}

	// Keeps its parameters and the current state; the state changes only through Play
	// (the host sets the entry state of the controller with it, as the controller asset would).
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
		string _state = "";

		public float speed { get; set; } = 1f;

		public bool GetBool(string name) { object v; return _parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetBool(string name, bool value) { _parameters[name] = value; }
		public void Play(string stateName) { _state = stateName; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo() { state = _state }; }
	}

	public sealed class AnimationClip : Object
	{
		// Seconds; 0 means "until the clip's last event".
		public float length { get; set; }
	}

	public sealed class AnimationState
	{
		internal string clipName;
		internal float length;
		internal bool playing;
		internal float lastTime;
		float _time;

		public float speed { get; set; } = 1f;

		// Setting the time jumps: events between the old and the new time do not fire.
		public float time
		{
			get { return _time; }
			set { _time = value; lastTime = value; }
		}

		internal void Advance(float dt) { _time += dt * speed; }
	}

	// Legacy Animation: clip times advance in game time while playing; when a playing clip passes
	// the time of an event registered with EngineHost.AddClipEvent, SendMessage(function) goes to
	// this GameObject. A clip stops (time back to 0) at its length.
	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

		// The default clip (the inspector's "Animation" field), set by the host.
		public AnimationClip clip { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!_states.TryGetValue(name, out state))
				{
					state = new AnimationState() { clipName = name };
					_states[name] = state;
				}
				return state;
			}
		}

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation)
		{
			foreach (AnimationState other in _states.Values) if (other.clipName != animation) other.playing = false;
			AnimationState state = this[animation];
			if (!state.playing) state.time = 0f;
			state.length = clip != null && clip.name == animation && clip.length > 0f ? clip.length : 0f;
			if (state.length <= 0f)
			{
				foreach (EngineHost.ClipEvent e in EngineHost.ClipEvents(animation)) state.length = Math.Max(state.length, e.time);
			}
			state.playing = true;
			return true;
		}

		void Update()
		{
			foreach (AnimationState state in new List<AnimationState>(_states.Values))
			{
				if (!state.playing) continue;
				float from = state.lastTime;
				state.Advance(Time.deltaTime);
				float to = state.time;
				state.lastTime = to;
				foreach (EngineHost.ClipEvent e in EngineHost.ClipEvents(state.clipName))
				{
					if (e.time >= from && e.time < to || (to >= state.length && e.time == state.length && from < to)) gameObject.SendMessage(e.function);
				}
				if (to >= state.length)
				{
					state.playing = false;
					state.time = 0f;
				}
			}
		}
	}
}
