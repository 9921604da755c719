using UnityEngine;

/// <summary>
/// Heals the hero by a share of maxEnergy on touch (0.25 gives a quarter back).
/// </summary>
public class HealthPack : MonoBehaviour
{
	public float healthPercentageRecovered = 0.25f;
}
