// Stand-in for the Unity engine's legacy animation and audio: clips play on the simulated clock,
// crossfades blend out the old states, a clip's events are sent to the animated GameObject at
// their time, and a played audio clip is reported to the host as "sound: NAME".
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName = string.Empty;
		public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;
	}

	public sealed class AnimationClip : Object
	{
		public float length;
		public float frameRate = 60f;
		readonly List<AnimationEvent> clipEvents = new List<AnimationEvent>();

		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }

		public AnimationEvent[] events { get { return clipEvents.ToArray(); } }
		public void AddEvent(AnimationEvent animationEvent)
		{
			clipEvents.Add(animationEvent);
			clipEvents.Sort((a, b) => a.time.CompareTo(b.time));
		}
	}

	public sealed class AnimationState
	{
		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }
		public AnimationClip clip { get; private set; }
		public string name { get; private set; }
		public float speed = 1f;
		public float time;
		public float weight;
		public bool enabled;
		public float length { get { return clip.length; } }
		internal float fadeSpeed;
	}

	public sealed class Animation : Behaviour, IEnumerable, ITicked
	{
		[NonSerialized] readonly List<AnimationState> states = new List<AnimationState>();
		/// <summary>The default clip.</summary>
		public AnimationClip clip;

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState(clip, newName));
		}

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			// Ignores mode, stops every other state, and restarts the clip even when it is
			// playing. Unity stops only the same layer and does not rewind a playing clip.
			foreach (AnimationState s in states) if (s != state) s.enabled = false;
			Start(state, 1f, 0f);
			return true;
		}

		/// <summary>The new state fades in over fadeLength while every other playing state fades out and then stops.</summary>
		public void CrossFade(string name, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState state = this[name];
			if (state == null) return;
			float fade = fadeLength > 0 ? 1f / fadeLength : float.MaxValue;
			foreach (AnimationState s in states) if (s != state && s.enabled) s.fadeSpeed = -fade;
			Start(state, state.enabled ? state.weight : 0f, fade);
		}

		void Start(AnimationState state, float weight, float fadeSpeed)
		{
			state.enabled = true;
			state.time = 0f;
			state.weight = fadeSpeed == 0f ? 1f : weight;
			state.fadeSpeed = fadeSpeed;
			foreach (AnimationEvent e in state.clip.events) if (e.time <= 0f) Fire(e);
		}

		void Fire(AnimationEvent e) { if (!destroyed) gameObject.SendMessage(e.functionName, null, e.messageOptions); }

		void ITicked.Tick(float deltaTime)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				float before = s.time;
				s.time += deltaTime * s.speed;
				s.weight = Mathf.Clamp01(s.weight + s.fadeSpeed * deltaTime);
				foreach (AnimationEvent e in s.clip.events)
					if (e.time > before && e.time <= s.time && s.enabled) Fire(e);
				if (s.time >= s.length || (s.fadeSpeed < 0 && s.weight <= 0f)) s.enabled = false;
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { if (clip != null) Host.Report("sound", clip.name); }
	}
}
