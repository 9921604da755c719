/*
 * Pulls objects tagged "ScorePickup" inside this trigger toward its position. Gravity is turned
 * off on entry, a forward acceleration of 20 is applied each physics step while inside, and
 * gravity returns on exit.
 */
using UnityEngine;

public class ScorePickupMagnet : MonoBehaviour
{
	void OnTriggerEnter( Collider other )
	{
		if( other.CompareTag( "ScorePickup" ) )
		{
			other.attachedRigidbody.useGravity = false;
		}
	}
	void OnTriggerStay( Collider other )
	{
		if( other.CompareTag( "ScorePickup" ) )
		{
			// Move towards hero
			other.transform.LookAt(transform.position);
			other.attachedRigidbody.AddForce( other.transform.forward * 20.0f, ForceMode.Acceleration );
		}
	}
	void OnTriggerExit( Collider other )
	{
		if( other.CompareTag( "ScorePickup" ) )
		{
			other.attachedRigidbody.useGravity = true;
		}
	}
}
