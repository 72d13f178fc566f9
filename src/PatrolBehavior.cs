using UnityEngine;

/// <summary>
/// A fireman's patrol. CharacterManager enables it once the firemen change state.
/// </summary>
public class PatrolBehavior : MonoBehaviour {
}
