/// <summary>
/// Base for enemy FSM states. Subclasses must set enemy in their constructor, because this base
/// never assigns it.
/// </summary>
public abstract class EnemyStateBase {
	protected EnemyBase enemy;

	/// <summary>
	/// Called per entering the state
	/// </summary>
	public virtual void OnEnter() {}

	/// <summary>
	/// Called per every frame
	/// </summary>
	public virtual void OnUpdate() {}

	/// <summary>
	/// Called per exiting the state
	/// </summary>
	public virtual void OnExit() {}
}
