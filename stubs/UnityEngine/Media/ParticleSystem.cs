// Stand-in for Unity's ParticleSystem (UnityEngine): no drawing; it counts live particles (emission rate, bursts
// from Emit, lifetimes) in Time.time, worked out when read.
using System.Collections.Generic;

namespace UnityEngine {
	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public float emissionRate = 10f;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public float startRotation;
		public Color startColor = Color.white;
		public float gravityModifier;
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float playbackSpeed = 1f;
		public int maxParticles = 1000;
		bool started, playing;
		float playStart, lastSync, emitCarry;
		List<float> deaths = new List<float>();

		// Brings the particles up to Time.time: continuous emission while playing, expiry of the old.
		void Sync() {
			float now = Time.time;
			if (!started) { started = true; playing = playOnAwake; playStart = lastSync = now; }
			if (playing && enableEmission && emissionRate > 0f) {
				float from = Mathf.Max(lastSync, playStart), to = loop ? now : Mathf.Min(now, End);
				if (to > from) {
					emitCarry += (to - from) * emissionRate * playbackSpeed;
					int n = (int)emitCarry;
					emitCarry -= n;
					for (int i = 1; i <= n; i++) Add(from + (to - from) * i / n);
				}
			}
			lastSync = now;
			deaths.RemoveAll(d => d <= now);
			if (playing && !loop && now >= End && deaths.Count == 0) playing = false;
		}
		float End { get { return playStart + duration / Mathf.Max(playbackSpeed, 1e-6f); } }
		void Add(float birth) { if (deaths.Count < maxParticles) deaths.Add(birth + startLifetime / Mathf.Max(playbackSpeed, 1e-6f)); }

		public bool isPlaying { get { Sync(); return playing; } }
		public int particleCount { get { Sync(); return deaths.Count; } }
		public float time {
			get {
				Sync();
				float t = (Time.time - playStart) * playbackSpeed;
				return !playing ? 0f : loop && duration > 0f ? Mathf.Repeat(t, duration) : Mathf.Min(t, duration);
			}
		}

		IEnumerable<ParticleSystem> Targets(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) {
			foreach (ParticleSystem p in Targets(withChildren)) {
				p.Sync();
				if (!p.playing) { p.playing = true; p.playStart = p.lastSync = Time.time; p.emitCarry = 0f; }
			}
		}
		// Emission stops; live particles finish their lives.
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Targets(withChildren)) { p.Sync(); p.playing = false; } }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (ParticleSystem p in Targets(withChildren)) { p.Sync(); p.deaths.Clear(); } }
		public void Emit(int count) {
			Sync();
			for (int i = 0; i < count; i++) Add(Time.time);
		}
	}
}
