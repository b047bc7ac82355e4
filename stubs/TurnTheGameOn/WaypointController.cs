// STAND-IN for the waypoint-arrow asset (TurnTheGameOn.ArrowWaypointer), which can't be had here:
// written from its callers. A controller holds its waypoints in order; the player reaching the next
// one switches it off, moves nextWP on and invokes that waypoint's event.
using UnityEngine;
using UnityEngine.Events;

namespace TurnTheGameOn.ArrowWaypointer
{
	public class WaypointController : MonoBehaviour
	{
		public Waypoint[] waypoints;

		// 0 while no waypoint is reached, then the 1-based number of the waypoint now targeted.
		public int nextWP;

		public int TotalWaypoints { get { return waypoints.Length; } }

		public void ResetMission ()
		{
			nextWP = 0;
			foreach (Waypoint waypoint in waypoints) {
				waypoint.gameObject.SetActive (true);
			}
		}

		internal void Reached (Waypoint waypoint)
		{
			int index = System.Array.IndexOf (waypoints, waypoint);
			if (index == System.Math.Max (nextWP - 1, 0)) {
				waypoint.gameObject.SetActive (false);
				nextWP = index + 2;
				waypoint.onReached.Invoke ();
			}
		}
	}

	public class Waypoint : MonoBehaviour
	{
		public WaypointController controller;
		public UnityEvent onReached = new UnityEvent ();

		void OnTriggerEnter (Collider obj)
		{
			if (obj.gameObject.tag == "Player") {
				controller.Reached (this);
			}
		}
	}
}
