// Stand-in for Unity's legacy Animation, AnimationClip, AnimationState and WrapMode (UnityEngine): no poses, only
// which clips play, their times, speeds and cross-fade weights, all worked out from Time.time when read.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationClip : Object {
		public float length;
		public float frameRate = 30f;
		public WrapMode wrapMode;

		public AnimationClip() { }
		// A blank clip of the given length, for the host's placeholders.
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		// time = baseTime + (Time.time - stamp) * speed while enabled.
		float baseTime, stamp, m_Speed = 1f;
		bool m_Enabled;
		float weightFrom, weightTo, fadeStart, fadeLength;
		bool stopWhenFaded;

		internal AnimationState(string name, AnimationClip clip, WrapMode wrapMode) { this.name = name; this.clip = clip; this.wrapMode = wrapMode; }

		public float length { get { return clip != null ? clip.length : 0f; } }
		float RawTime { get { return m_Enabled ? baseTime + (Time.time - stamp) * m_Speed : baseTime; } }
		void Rebase() { baseTime = RawTime; stamp = Time.time; }

		// A clip that does not repeat stops (and rewinds) at its end; a faded-out state stops when the fade ends.
		void Refresh() {
			if (!m_Enabled) return;
			if (stopWhenFaded && Time.time >= fadeStart + fadeLength) { Stop(); return; }
			if (wrapMode != WrapMode.Once && wrapMode != WrapMode.Default) return;
			float t = RawTime;
			if (m_Speed >= 0f ? t >= length : t <= 0f) Stop();
		}
		internal void Stop() { m_Enabled = false; baseTime = 0f; weightFrom = weightTo = 0f; fadeLength = 0f; stopWhenFaded = false; }
		internal void Fade(float target, float length, bool stopAtEnd) {
			weightFrom = weight;
			weightTo = target;
			fadeStart = Time.time;
			fadeLength = length;
			stopWhenFaded = stopAtEnd;
		}

		public bool enabled {
			get { Refresh(); return m_Enabled; }
			set { Refresh(); if (value == m_Enabled) return; Rebase(); m_Enabled = value; }
		}
		public float time {
			get { Refresh(); return RawTime; }
			set { baseTime = value; stamp = Time.time; }
		}
		public float normalizedTime {
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
		public float speed {
			get { return m_Speed; }
			set { Rebase(); m_Speed = value; }
		}
		public float normalizedSpeed {
			get { return m_Speed * length; }
			set { speed = length > 0f ? value / length : value; }
		}
		public float weight {
			get {
				Refresh();
				if (fadeLength <= 0f) return weightTo;
				return Mathf.Lerp(weightFrom, weightTo, (Time.time - fadeStart) / fadeLength);
			}
			set { weightFrom = weightTo = value; fadeLength = 0f; stopWhenFaded = false; }
		}
	}

	public class Animation : Behaviour, IEnumerable {
		public AnimationClip clip;
		public bool playAutomatically = true;
		public bool animatePhysics;
		WrapMode m_WrapMode;
		List<AnimationState> states = new List<AnimationState>();

		List<AnimationState> States {
			get {
				if (clip != null && Find(states, clip.name) == null) states.Add(new AnimationState(clip.name, clip, StateWrap(clip)));
				return states;
			}
		}
		WrapMode StateWrap(AnimationClip c) { return m_WrapMode != WrapMode.Default ? m_WrapMode : c.wrapMode; }
		static AnimationState Find(List<AnimationState> list, string name) {
			foreach (AnimationState s in list) if (s.name == name) return s;
			return null;
		}

		public AnimationState this[string name] { get { return Find(States, name); } }
		public WrapMode wrapMode {
			get { return m_WrapMode; }
			set { m_WrapMode = value; foreach (AnimationState s in States) s.wrapMode = value; }
		}
		public bool isPlaying { get { foreach (AnimationState s in States) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }
		public int GetClipCount() { return States.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }

		public void AddClip(AnimationClip clip, string newName) {
			RemoveClip(newName);
			states.Add(new AnimationState(newName, clip, StateWrap(clip)));
		}
		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip clip) { states.RemoveAll(s => s.clip == clip); }

		AnimationState Get(string name) {
			AnimationState s = this[name];
			if (s == null) Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
			return s;
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		// Stops the others (same layer or all) and plays from the state's current time (0 unless it was playing).
		public bool Play(string animation, PlayMode mode) {
			AnimationState s = Get(animation);
			if (s == null) return false;
			foreach (AnimationState o in States) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.Stop();
			s.weight = 1f;
			s.enabled = true;
			return true;
		}

		public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
		// Fades the state in and the others (same layer or all) out over fadeLength; they stop when faded out.
		public void CrossFade(string animation, float fadeLength, PlayMode mode) {
			if (fadeLength <= 0f) { Play(animation, mode); return; }
			AnimationState s = Get(animation);
			if (s == null) return;
			foreach (AnimationState o in States)
				if (o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer)) o.Fade(0f, fadeLength, true);
			if (!s.enabled) { s.weight = 0f; s.enabled = true; }
			s.Fade(1f, fadeLength, false);
		}

		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		public void Blend(string animation, float targetWeight, float fadeLength) {
			AnimationState s = Get(animation);
			if (s == null) return;
			if (!s.enabled) { s.weight = 0f; s.enabled = true; }
			s.Fade(targetWeight, fadeLength, false);
		}

		public void Stop() { foreach (AnimationState s in States) s.Stop(); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.Stop(); }
		public void Rewind() { foreach (AnimationState s in States) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		public void Sample() { }
	}
}
