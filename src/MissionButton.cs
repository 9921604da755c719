/*
 * A single mission button: SetInfo fills in its image, localized title, lock icon, medals out of
 * 15, high score and dimming. Clicking an unlocked button stores its index under the "Mission"
 * PlayerPrefs key and opens room selection. showingRooms is reset in OnEnable, so only the first
 * click goes through while the button stays enabled.
 */
using UnityEngine;

public class MissionButton : MonoBehaviour
{
    const int MAX_MEDALS_PER_MISSION = 15;

    public UISprite mainSprite;
    public UILabel levelNumberLabel;
    public UISprite lockSprite;
    public UILabel medalsLabel;
    public UILabel highScoreLabel;
    public UISprite dimmerSprite;
    public UITexture missionImageTexture;

    private int index;
    private bool unlocked;
    bool showingRooms;

    void OnEnable()
    {
        showingRooms = false;
    }

    public void SetInfo(Texture missionTexture, int index, int medals, int highScore, bool unlocked)
    {
        this.index = index;
        this.unlocked = unlocked;

        missionImageTexture.mainTexture = missionTexture;
        // The index is zero-based, so the title shows index + 1. The object name uses "{0:00}",
        // giving "03" for index 3.
        levelNumberLabel.text = string.Format(Language.Get("MISSION_BUTTON_TITLE"), index + 1);
        name = string.Format("{0:00}", index);
        lockSprite.gameObject.SetActive(!unlocked);

        medalsLabel.text =  medals.ToString() + "/" + MAX_MEDALS_PER_MISSION.ToString();
        highScoreLabel.text = highScore.ToString();
        // Unlocked buttons get a clear overlay, while locked ones get half-transparent black.
        dimmerSprite.color = (this.unlocked) ? Color.clear : new Color(0, 0, 0, 0.5f);
    }

    void OnClick()
    {
        if (unlocked && !showingRooms)
        {
            // The mission index is stored before room selection opens, so room selection can read
            // which mission was chosen.
            PlayerPrefs.SetInt("Mission", index);
            MonoSingleton<GUIManager>.Instance.ShowRoomSelect();
            showingRooms = true;
        }
    }
}
