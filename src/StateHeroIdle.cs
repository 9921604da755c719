/*
 * Entering idle calls SwitchIdleWalkRunAnimation with 0, the weapon's handling type name and
 * controllerEnabled[1].
 */
using UnityEngine;

public class StateHeroIdle : StateHeroBase
{
	public StateHeroIdle(Hero hero)
	{
		this.hero = hero;
	}

	public override void OnEnter()
	{
		hero.SwitchIdleWalkRunAnimation(0.0f, hero.currentWeapon.handlingType.ToString(), hero.controllerEnabled[1]);
	}
};
