using UnityEngine;

public class MissionTimerPanel : MonoBehaviour
{
    public UILabel minutesLabel;
    public UILabel secondsLabel;
    public UILabel millisecondsLabel;

    /// <summary>
    /// 125.37 seconds shows 2 : 05 : 37; the last field is hundredths, not milliseconds.
    /// </summary>
    public void UpdateTimer(float remainingSecons)
    {
        int minutes = (int) remainingSecons / 60;
        int seconds = (int) remainingSecons - (60 * minutes);
        int milliseconds = (int)((remainingSecons - (int)remainingSecons) * 100);

        minutesLabel.text = minutes.ToString();
        secondsLabel.text = seconds.ToString("D2");
        millisecondsLabel.text = milliseconds.ToString("D2");
    }
}
