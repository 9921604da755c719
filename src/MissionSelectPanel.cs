/*
 * Fills the mission buttons created by the base class. Mission i covers rooms i*5 up to (i*5)+5,
 * and UserDataManager returns a score and a medal count for that range. These are summed across
 * all missions into totals shown against 15 medals per mission.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionSelectPanel : LevelSelectorPanelBase
{
    const int ROOMS_PER_MISSION = 5;
    const int MAX_MEDALS_PER_MISSION = 15;

    public UILabel totalScoreLabel;
    public UILabel totalStarsLabel;

    public List<Texture> textureList;

    protected override void UpdatePanelInfo()
    {
        float totalScore = 0;
        float totalMedals = 0;

        for (int i = 0; i < buttons.Count; i++)
        {
            // Mission 2, for example, asks for rooms 10 to 15. results[0] is used as the score and
            // results[1] as the medal count.
            List<int> results = MonoSingleton<UserDataManager>.Instance.GetScoreValues(i * ROOMS_PER_MISSION, (i * ROOMS_PER_MISSION) + ROOMS_PER_MISSION);

            // First level is always unlocked
            buttons[i].GetComponent<MissionButton>().SetInfo(textureList[i], i, results[1], results[0], i == 0);

            totalScore += results[0];
            totalMedals += results[1];
        }
        totalScoreLabel.text = totalScore.ToString();
        // The maximum is 15 per button, so 8 missions show "x/120".
        totalStarsLabel.text = string.Format("{0}/{1}", totalMedals.ToString(), (MAX_MEDALS_PER_MISSION * buttons.Count).ToString());
    }

    protected override void OnActivate()
    {
        FlurryAnalytics.Instance().LogTimedEvent("Event_User_Viewed_MissionSelect");
    }

    protected override void OnDeactivate()
    {
        FlurryAnalytics.Instance().EndTimedEvent("Event_User_Viewed_MissionSelect");
    }
}
