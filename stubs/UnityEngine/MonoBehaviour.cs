// STAND-IN for the Unity engine, which can't run here: MonoBehaviour with its messages, coroutines
// and Invoke, Time, and the frames. The host (example, tests) runs frames with the stand-in's own
// Engine.Run(seconds), at the fixed frame time Engine.frameTime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		bool awoken;
		bool started;

		bool running { get { return enabled && gameObject && gameObject.activeInHierarchy; } }

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Start (this, routine);
		}

		// Calls the method by name after delay seconds of scaled time.
		public void Invoke (string methodName, float delay)
		{
			StartCoroutine (InvokeLater (methodName, delay));
		}

		IEnumerator InvokeLater (string methodName, float delay)
		{
			yield return new WaitForSeconds (delay);
			Call (methodName);
		}

		internal void Wake ()
		{
			if (!awoken) {
				awoken = true;
				Call ("Awake");
			}
			if (enabled) {
				Call ("OnEnable");
			}
		}

		internal void Frame (bool update)
		{
			if (!running) {
				return;
			}
			if (!started) {
				started = true;
				Call ("Start");
			} else if (update) {
				Call ("Update");
			}
		}

		// A message is called only on classes that declare it.
		internal void Call (string methodName, params object[] args)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke (this, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Engine
	{
		public const float frameTime = 0.02f;

		static float time;			// scaled time since launch
		static int frame;
		static readonly List<Routine> routines = new List<Routine> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int resumeFrame;
			public float resumeTime;
		}

		// Runs frames for the given seconds of real time: Start, then Update on each running script,
		// then the coroutines that are due.
		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / frameTime); i++) {
				frame++;
				Time.deltaTime = frameTime * Time.timeScale;
				time += Time.deltaTime;
				MonoBehaviour[] scripts = GameObject.scene.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
				foreach (MonoBehaviour script in scripts) {
					script.Frame (false);
				}
				foreach (MonoBehaviour script in scripts) {
					script.Frame (true);
				}
				foreach (Routine routine in routines.ToArray ()) {
					if (routine.owner != null && !(routine.owner.gameObject && routine.owner.gameObject.activeInHierarchy)) {
						routines.Remove (routine);		// deactivating an object stops its coroutines
					} else if (frame >= routine.resumeFrame && time + 0.001f >= routine.resumeTime) {
						routines.Remove (routine);
						Step (routine);
					}
				}
			}
		}

		// Runs the routine up to its first yield now, as StartCoroutine does; owner null for the
		// engine's own work.
		internal static void Start (MonoBehaviour owner, IEnumerator body)
		{
			Step (new Routine { owner = owner, body = body });
		}

		static void Step (Routine routine)
		{
			if (routine.body.MoveNext ()) {
				WaitForSeconds wait = routine.body.Current as WaitForSeconds;
				routine.resumeFrame = frame + 1;
				routine.resumeTime = time + (wait == null ? 0f : wait.seconds);
				routines.Add (routine);
			}
		}
	}
}
