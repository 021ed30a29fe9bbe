/*
 * An empty MonoBehaviour: it declares nothing, so attaching it adds no behaviour.
 */
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
}
