// STAND-IN for the traffic asset's vehicle, which can't be had here: only who drives it, which the
// mission triggers read from a vehicle's root object.
using UnityEngine;

public enum VehicleStatus { AI, Player }

public class AIVehicle : MonoBehaviour
{
	public VehicleStatus vehicleStatus;
}
