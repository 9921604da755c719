// Stand-in for Unity's legacy Animation, AnimationClip, AnimationState and WrapMode (UnityEngine): no poses, only
// which clips play, their times, speeds and cross-fades, all worked out from Time.time when read.
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Loop = 2, ClampForever = 8 }

	public class AnimationClip : Object {
		public float length;

		// A blank clip of the given length, for the host's placeholders.
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState {
		public string name;
		AnimationClip clip;
		public WrapMode wrapMode;
		// time = baseTime + (Time.time - stamp) * speed while enabled.
		float baseTime, stamp, m_Speed = 1f;
		bool m_Enabled;
		float fadeEnd;
		bool stopWhenFaded;

		internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }

		public float length { get { return clip != null ? clip.length : 0f; } }
		float RawTime { get { return m_Enabled ? baseTime + (Time.time - stamp) * m_Speed : baseTime; } }
		void Rebase() { baseTime = RawTime; stamp = Time.time; }

		// A clip that does not repeat stops (and rewinds) at its end; a faded-out state stops when the fade ends.
		void Refresh() {
			if (!m_Enabled) return;
			if (stopWhenFaded && Time.time >= fadeEnd) { Stop(); return; }
			if (wrapMode != WrapMode.Default) return;
			float t = RawTime;
			if (m_Speed >= 0f ? t >= length : t <= 0f) Stop();
		}
		void Stop() { m_Enabled = false; baseTime = 0f; stopWhenFaded = false; }
		internal void FadeOut(float length) { fadeEnd = Time.time + length; stopWhenFaded = true; }

		public bool enabled {
			get { Refresh(); return m_Enabled; }
			set { Refresh(); stopWhenFaded = false; if (value == m_Enabled) return; Rebase(); m_Enabled = value; }
		}
		public float time {
			get { Refresh(); return RawTime; }
			set { baseTime = value; stamp = Time.time; }
		}
		public float speed {
			get { return m_Speed; }
			set { Rebase(); m_Speed = value; }
		}
	}

	public class Animation : Behaviour {
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] {
			get {
				foreach (AnimationState s in states) if (s.name == name) return s;
				return null;
			}
		}
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public void AddClip(AnimationClip clip, string newName) {
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState(newName, clip));
		}

		// Plays the state on from its current time and fades the others out over fadeLength; they stop when faded out.
		public void CrossFade(string animation, float fadeLength) {
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return; }
			foreach (AnimationState o in states)
				if (o != s && o.enabled) o.FadeOut(fadeLength);
			s.enabled = true;
		}
	}
}
