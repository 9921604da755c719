/// <summary>
/// How a weapon is held. The names prefix the character animation clips (e.g. "PistolStrafeLeft").
/// </summary>
public enum EWeaponType {
	Pistol,
	Rifle,
}
