/*
 * Splits the remaining seconds into minutes, two-digit seconds and two-digit hundredths of a
 * second.
 */
using UnityEngine;

public class MissionTimerPanel : MonoBehaviour
{
    public UILabel minutesLabel;
    public UILabel secondsLabel;
    public UILabel millisecondsLabel;

    public void UpdateTimer(float remainingSeconds)
    {
        int minutes = (int) remainingSeconds / 60;
        int seconds = (int) remainingSeconds - (60 * minutes);
        // The fraction is truncated, not rounded. For example, 75.5 gives minutes 1, seconds "15"
        // and hundredths "50".
        int hundredths = (int)((remainingSeconds - (int)remainingSeconds) * 100);

        minutesLabel.text = minutes.ToString();
        secondsLabel.text = seconds.ToString("D2");
        millisecondsLabel.text = hundredths.ToString("D2");
    }
}
