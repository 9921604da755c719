using UnityEngine;

/// <summary>
/// Shows the number of the wave that starts and plays the wave counter toggles under it, then hides
/// itself.
/// </summary>
public class WaveIntroPanel : GUIPanelBase
{
	public UILabel waveLabel;
	public WaveCounter waveCounter;

	// The toggles of WaveCounter are all gone about 6 seconds after Animate.
	public float showSeconds = 6f;

	public void AnimateWaveCounter(int wave)
	{
		Activate(0);

		waveLabel.text = Language.Get("GAMEPLAY_WAVE") + " " + wave.ToString();

		// Toggles left from the last wave go before the new ones are made.
		waveCounter.Clear();
		waveCounter.Animate(wave, MonoSingleton<WaveManager>.Instance.GetTotalWaveNumber());

		Deactivate(showSeconds);
	}
}
