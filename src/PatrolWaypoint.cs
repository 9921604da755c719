using UnityEngine;

/// <summary>
/// Marks a point of a PatrolZone. It holds no data: the zone orders its waypoints by object name.
/// </summary>
public class PatrolWaypoint : MonoBehaviour
{
}
