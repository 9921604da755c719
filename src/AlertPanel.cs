using UnityEngine;

/// <summary>
/// A message with one button, which closes it.
/// </summary>
public class AlertPanel : GUIPanelBase
{
	public UILabel titleLabel;
	public UILabel messageLabel;
	public UILabel buttonLabel;

	string titleKey;
	string messageKey;
	string buttonKey;

	/// <summary>
	/// Keys are only stored here and resolved through Language.Get when the panel is shown.
	/// </summary>
	public void SetStringKeys(string titleKey, string messageKey, string buttonKey)
	{
		this.titleKey = titleKey;
		this.messageKey = messageKey;
		this.buttonKey = buttonKey;
	}

	protected override void UpdatePanelInfo()
	{
		titleLabel.text = Language.Get(titleKey);
		messageLabel.text = Language.Get(messageKey);
		buttonLabel.text = Language.Get(buttonKey);
	}

	/// <summary>
	/// Wired to the panel's button.
	/// </summary>
	public void Close()
	{
		Deactivate(0);
	}
}
