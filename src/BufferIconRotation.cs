/*
 * Steps the object's z rotation by angleDelta degrees each time timeStep seconds elapse.
 */
using UnityEngine;

public class BufferIconRotation : MonoBehaviour {

	public float angleDelta;
	public float timeStep;
	
	private float timer;
	
	void Awake () {
		timer = timeStep;
	}
		
	void Update () {
		timer -= Time.deltaTime;
		if( timer <= 0 ) {
			timer += timeStep;
			transform.Rotate( new Vector3( 0, 0, angleDelta ) );
		}
	}
}
