/*
 * A short knockback state. AddImpact stores a horizontal push, OnUpdate decays it into
 * hero.impactForce and returns to Idle after 0.25 seconds, and OnExit clears the force.
 */
using UnityEngine;

public class StateHeroHit : StateHeroBase
{
	private const float HIT_DURATION = 0.25f;
    private Vector3 impact = Vector3.zero;

	static string[] gruntSFXNames = new string[] { "Male_LS_K_Grunt01",
                                                   "Male_LS_K_Grunt02",
                                                   "Male_LS_K_Grunt03",
                                                   "Male_LS_K_Grunt04",
                                                   "Male_LS_K_Grunt05",
                                                   "Male_LS_K_Grunt06",
                                                   "Male_LS_K_Grunt07",
                                                   "Male_LS_K_Grunt08",
                                                   "Male_LS_K_Grunt09"
                                                 };
	private static UniqueRandomSequence gruntSFXIndex = new UniqueRandomSequence( gruntSFXNames.Length, false );

    public StateHeroHit(Hero hero)
    {
        this.hero = hero;
    }
    public override void OnEnter()
    {
		// Random.Range with ints returns 0 to 99, so values 81 to 99 play a grunt on about 19% of
		// hits.
		if( Random.Range( 0, 100 ) > 80 )
			AudioManager.PlaySFX( gruntSFXNames[ gruntSFXIndex.nextValue ], hero.gameObject, 1.0f, 1.0f + Random.Range( -0.15f,0.15f ), 0, false );
    }
    public override void OnUpdate()
    {
		if (hero.cachedFSM.currentState.time > HIT_DURATION)
		{
			hero.cachedFSM.SetState( "Idle", false );
		}
		// The lerp factor grows with state time, so the push shrinks faster each frame and reaches
		// zero by 0.25 seconds.
		impact = Vector3.Lerp( impact, Vector3.zero, hero.cachedFSM.currentState.time / HIT_DURATION );
		hero.impactForce = impact;
    }
    public override void OnExit()
    {
        hero.impactForce = Vector3.zero;
    }
    public void AddImpact( Vector3 direction, float force )
    {
        // The vertical part is dropped, and the new push replaces any earlier one: direction
        // (3,1,4) becomes (0.6,0,0.8), and force 60 with mass 2 gives (18,0,24).
        direction.y = 0;
		impact = direction.normalized * force / hero.mass;
    }
};
