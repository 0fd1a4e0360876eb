using UnityEngine;

/// <summary>
/// Holds the left and right light objects as two arrays assigned in the inspector.
/// </summary>
public class LightManager : MonoBehaviour
{
    public GameObject[] LightLeft;
    public GameObject[] LightRight;
}
