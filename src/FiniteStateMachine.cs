using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A character's states by name. Only one state is current: SetState runs the old state's exit and
/// the new one's enter, and Update runs the current state's update with its time counted up.
/// </summary>
public class FiniteStateMachine : MonoBehaviour {
	public delegate void StateEnterCallback();
	public delegate void StateUpdateCallback();
	public delegate void StateExitCallback();

	public class State {
		public string name;
		/// <summary>
		/// Seconds spent in the state since it was last entered (game time).
		/// </summary>
		public float time;
		public AnimationState animationState;
		public float animationSpeed = 1f;
		public float animationFade;
		public bool animationLoop;

		public StateEnterCallback enterCallback;
		public StateUpdateCallback updateCallback;
		public StateExitCallback exitCallback;

		/// <summary>
		/// Any callback may be null.
		/// </summary>
		public State(string name, StateEnterCallback enter, StateUpdateCallback update, StateExitCallback exit) {
			this.name = name;
			enterCallback = enter;
			updateCallback = update;
			exitCallback = exit;
		}

		/// <summary>
		/// The clip cross-faded to whenever the state is entered. An enter callback may assign it,
		/// since the fade starts after that callback.
		/// </summary>
		public void AssignAnimationState(AnimationState state, float speed, float fade, bool loop) {
			animationState = state;
			animationSpeed = speed;
			animationFade = fade;
			animationLoop = loop;
		}

		/// <summary>
		/// Seconds the assigned clip takes at its speed (0 with no clip).
		/// </summary>
		public float animationLength {
			get { return animationState != null ? animationState.length / animationSpeed : 0f; }
		}
	}

	private Dictionary<string, State> states = new Dictionary<string, State>();
	private State _currentState;
	private Animation _cachedAnimation;

	public Dictionary<string, State> States {
		get { return states; }
	}

	public State currentState {
		get { return _currentState; }
	}

	public void AddState(State state) {
		states[state.name] = state;
	}

	/// <summary>
	/// Leaves the current state and enters the named one; null leaves every state. Asking for the
	/// state already current does nothing unless reenter is true, which exits and enters it again.
	/// While the exit callback runs, currentState is still the state being left.
	/// </summary>
	public void SetState(string name, bool reenter) {
		State next = name != null ? states[name] : null;
		if (next == _currentState && !reenter) {
			return;
		}

		if (_currentState != null && _currentState.exitCallback != null) {
			_currentState.exitCallback();
		}
		_currentState = next;
		if (next == null) {
			return;
		}

		next.time = 0f;
		if (next.enterCallback != null) {
			next.enterCallback();
		}
		// The enter callback may have moved on to another state already.
		if (next == _currentState) {
			PlayAnimation(next);
		}
	}

	void PlayAnimation(State state) {
		if (state.animationState == null) {
			return;
		}
		if (_cachedAnimation == null) {
			_cachedAnimation = GetComponent<Animation>();
		}
		state.animationState.speed = state.animationSpeed;
		state.animationState.wrapMode = state.animationLoop ? WrapMode.Loop : WrapMode.ClampForever;
		// Starts the clip over, so a state entered again plays it from the beginning.
		state.animationState.time = 0f;
		_cachedAnimation.CrossFade(state.animationState.name, state.animationFade);
	}

	void Update() {
		if (_currentState == null) {
			return;
		}
		_currentState.time += Time.deltaTime;
		if (_currentState.updateCallback != null) {
			_currentState.updateCallback();
		}
	}
}
