// Stand-ins for the vehicle assets: the AI vehicle controller (who drives it) and the bike's parts
// (its driver). No driving is simulated.
using UnityEngine;

public enum VehicleStatus { Player, AI }

public class AIVehicle : MonoBehaviour
{
    public VehicleStatus vehicleStatus;
}

public class BikeComponents : MonoBehaviour
{
    public GameObject driver;
}
