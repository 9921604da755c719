// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions (UnityEngine): coroutines run by
// the frame loop (EngineHost), Invoke in scaled time, AsyncOperation for LoadLevelAsync.
using System;
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		// Runs the routine at once up to its first yield; the frame loop resumes it.
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine == null) return null;
			if (destroyed || go.destroyed || !go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { routine = routine, owner = this };
			EngineHost.coroutines.Add(c);
			c.Advance();
			return c;
		}
		public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }

		public void Invoke(string methodName, float time) {
			EngineHost.invokes.Add(new EngineHost.Invocation { target = this, method = methodName, due = EngineHost.time + time, frame = Time.frameCount });
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine; yielding it makes the caller wait until it ends.
	public sealed class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		object waitFor;
		double until;
		int frame;

		internal bool Ready {
			get {
				if (Time.frameCount <= frame) return false;
				if (waitFor is WaitForSeconds) return EngineHost.time >= until;
				if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
				if (waitFor is AsyncOperation) return ((AsyncOperation)waitFor).isDone;
				if (waitFor is WWW) return ((WWW)waitFor).isDone;
				return true;
			}
		}

		internal void Advance() {
			try {
				if (!routine.MoveNext()) { done = true; return; }
			} catch (Exception e) {
				Debug.LogError(e.ToString());
				done = true;
				return;
			}
			waitFor = routine.Current;
			frame = Time.frameCount;
			if (waitFor is WaitForSeconds) until = EngineHost.time + ((WaitForSeconds)waitFor).seconds - 1e-6;
		}
	}

	// Progress of Application.LoadLevelAsync: stops at 0.9 until allowSceneActivation.
	public class AsyncOperation : YieldInstruction {
		internal string level;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; }
		internal AsyncOperation() { allowSceneActivation = true; }
	}
}
