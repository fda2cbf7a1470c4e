using UnityEngine;

/// <summary>
/// On an avatar: the point that the camera orbits.
/// </summary>
public class PointRotatoinCamera : MonoBehaviour {

	public Transform PointRotation;
}
