/*
 * On the frame detonate is set, finds the colliders within radius and pushes each one tagged Enemy
 * away through its CharacterBase impact.
 */
using UnityEngine;

public class Explosive : MonoBehaviour {
	public float radius;
	public float force;
	public float upwardsForce;
	public float maxDamage;
	public float minDamage;
	public bool detonate;
	
	private void Update(){
		if(detonate){
			// Clearing the flag first makes each set trigger a single detonation.
			detonate = false;
			Detonate();
		}
	}
	
	private void Detonate(){
		Debug.Log("Detonated");
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);
	    foreach(Collider c in hitColliders){
			if(c.gameObject.CompareTag("Enemy")){
				Debug.Log("FoundEnemy");
				// Measuring from two units below the centre tilts every push upward.
				Vector3 dir = c.transform.position - (transform.position - Vector3.up * 2);
				c.GetComponent<CharacterBase>().AddImpact(dir, force);
			}
		}
	}
}
