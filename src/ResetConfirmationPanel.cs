/*
 * Switches between two mutually exclusive views: the confirmation asking whether to reset, and the
 * dialogue shown while resetting. Each method shows one view and hides the other.
 */
using UnityEngine;

public class ResetConfirmationPanel : MonoBehaviour
{
    public UISprite resetConfirmationPanel;
    public UISprite resetDialogue;

    public void ShowConfirmationDialogue()
    {
        resetConfirmationPanel.gameObject.SetActive(true);
        resetDialogue.gameObject.SetActive(false);
    }

    public void ShowResettingDialogue()
    {
        resetConfirmationPanel.gameObject.SetActive(false);
        resetDialogue.gameObject.SetActive(true);
    }
}
