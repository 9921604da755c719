/// <summary>
/// Base for hero FSM states. Subclasses must set hero in their constructor, because this base never
/// assigns it.
/// </summary>
public abstract class StateHeroBase
{
    protected Hero hero;

    /// <summary>
    /// Called per entering the state
    /// </summary>
    public virtual void OnEnter() {}

    /// <summary>
    /// Called per every frame
    /// </summary>
    public virtual void OnUpdate() {}

    /// <summary>
    /// Called per existing the state
    /// </summary>
    public virtual void OnExit() {}
}
