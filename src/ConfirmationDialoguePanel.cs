/*
 * Shows a two-choice dialogue whose four texts are looked up by key through Language.Get when the
 * panel info refreshes, and forwards its accept and reject buttons to caller-supplied delegates.
 * SetStringKeys must run before that refresh so the labels show the intended keys.
 */
using UnityEngine;

public class ConfirmationDialoguePanel : GUIPanelBase
{
    public UILabel titleLabel;
    public UILabel messageLabel;
    
    public UILabel acceptLabel;
    public UILabel rejectLabel;
    
    string titleKey;
    string messageKey;
    string acceptKey;
    string rejectKey;
    
    public SimpleDelegate acceptDelegate;
    public SimpleDelegate rejectDelegate;
    
    public void SetStringKeys(string titleKey, string messageKey, string acceptKey, string rejectKey)
    {
        // Only the keys are stored here; the labels change on the next UpdatePanelInfo.
        this.titleKey = titleKey;
        this.messageKey = messageKey;
        this.acceptKey = acceptKey;
        this.rejectKey = rejectKey;
    }
    
    protected override void UpdatePanelInfo()
    {
        titleLabel.text = Language.Get(titleKey);
        messageLabel.text = Language.Get(messageKey);
        
        acceptLabel.text = Language.Get(acceptKey);
        rejectLabel.text = Language.Get(rejectKey);
    }
    
    public void Accept()
    {
        // The panel does not close itself, so the delegate decides what follows.
        acceptDelegate();
    }
    
    public void Reject()
    {
        rejectDelegate();
    }
}
