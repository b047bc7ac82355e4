// STAND-IN for the Unity engine, which can't run here: the plain components and engine services
// the scripts use (colliders, camera, canvas, sound, colours, log, inspector attributes, network).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class Camera : Behaviour
	{
	}

	public class Canvas : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		// No sound here: playing only records that it played.
		public void Play ()
		{
			isPlaying = true;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public record struct Color (float r, float g, float b, float a)
	{
		public static Color white { get { return new Color (1f, 1f, 1f, 1f); } }
		public static Color yellow { get { return new Color (1f, 0.92f, 0.016f, 1f); } }
		public static Color green { get { return new Color (0f, 1f, 0f, 1f); } }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		// Reachable unless the host sets it otherwise.
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}
}
