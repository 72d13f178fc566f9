using UnityEngine;

/// <summary>
/// A generation point. PointController enables it when its object becomes active.
/// </summary>
public class GeneratePoints : MonoBehaviour {
}
