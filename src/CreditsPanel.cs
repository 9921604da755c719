/*
 * Scrolls the credits upward while the panel is shown and logs a timed analytics event that runs
 * from activation to deactivation.
 */
using UnityEngine;

public class CreditsPanel : GUIPanelBase 
{
    private const float DURATION = 10.0f;

    public Transform creditsPivot;

    static AnimationCurve scrollSpeedCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.1f, 1f), new Keyframe(0.9f, 1f), new Keyframe(1f,0f));

    protected override void UpdatePanelInfo() {
        // Resetting to local y -400 makes every opening start from the same point before the tween
        // moves to local y 3740 over 40 seconds at constant speed.
        creditsPivot.localPosition = new Vector3(0,-400f,0);
        iTween.MoveTo(creditsPivot.gameObject, iTween.Hash("y",3740,"time", 40, "islocal",true, "easetype","linear"));
    }    
    
    public void Close()
    {
        // Stops the tween so it does not keep moving the hidden pivot.
        iTween.Stop(creditsPivot.gameObject);
        Deactivate();
    }
    
    protected override void OnActivate()
    {
        FlurryAnalytics.Instance().LogTimedEvent("Event_User_Viewed_Credits");
    }
    
    protected override void OnDeactivate()
    {
        FlurryAnalytics.Instance().EndTimedEvent("Event_User_Viewed_Credits");
    }
}
