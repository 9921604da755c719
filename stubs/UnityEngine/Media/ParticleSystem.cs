// Stand-in for Unity's ParticleSystem (UnityEngine): no drawing; it counts live particles (Unity's default emission
// rate and lifetime, bursts from Emit) in Time.time, worked out when read.
using System.Collections.Generic;

namespace UnityEngine {
	public class ParticleSystem : Component {
		// Unity's defaults for a new system, which plays on awake and loops.
		const float emissionRate = 10f, startLifetime = 5f;
		const int maxParticles = 1000;
		public bool enableEmission = true;
		bool started, playing;
		float playStart, lastSync, emitCarry;
		List<float> deaths = new List<float>();

		// Brings the particles up to Time.time: continuous emission while playing, expiry of the old.
		void Sync() {
			float now = Time.time;
			if (!started) { started = true; playing = true; playStart = lastSync = now; }
			if (playing && enableEmission) {
				float from = Mathf.Max(lastSync, playStart);
				if (now > from) {
					emitCarry += (now - from) * emissionRate;
					int n = (int)emitCarry;
					emitCarry -= n;
					for (int i = 1; i <= n; i++) Add(from + (now - from) * i / n);
				}
			}
			lastSync = now;
			deaths.RemoveAll(d => d <= now);
		}
		void Add(float birth) { if (deaths.Count < maxParticles) deaths.Add(birth + startLifetime); }

		public int particleCount { get { Sync(); return deaths.Count; } }

		IEnumerable<ParticleSystem> Targets() { return GetComponentsInChildren<ParticleSystem>(); }
		public void Play() {
			foreach (ParticleSystem p in Targets()) {
				p.Sync();
				if (!p.playing) { p.playing = true; p.playStart = p.lastSync = Time.time; p.emitCarry = 0f; }
			}
		}
		// Emission stops; live particles finish their lives.
		public void Stop() { foreach (ParticleSystem p in Targets()) { p.Sync(); p.playing = false; } }
		public void Emit(int count) {
			Sync();
			for (int i = 0; i < count; i++) Add(Time.time);
		}
	}
}
