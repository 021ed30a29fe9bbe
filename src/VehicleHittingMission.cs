using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Start runs once when enabled but has no steps.
/// </summary>
public class VehicleHittingMission : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }
}
