/*
 * Gathers the PatrolWaypoint components under this object and sorts them by object name, so names
 * set the patrol order; it also runs in edit mode.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PatrolZone : MonoBehaviour {

  	[System.NonSerialized]
    public List<PatrolWaypoint> waypoints = new List<PatrolWaypoint>();
	
    static int CompareByName(PatrolWaypoint A, PatrolWaypoint B) {
        // Names compare as strings, so "10" sorts before "2".
        return A.name.CompareTo(B.name);
    }
	
    void Awake() {
		waypoints = new List<PatrolWaypoint>(GetComponentsInChildren<PatrolWaypoint>());
        waypoints.Sort(CompareByName);
    }
}
