// STAND-IN for the Unity engine, which can't run here: loading scenes by name or build index over
// the list of scene names that the host sets (Unity's build settings). Progress rises over a few
// frames to 0.9, then the load is done and that scene is the active one. No objects are rebuilt.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static List<string> scenesInBuild = new List<string> ();
		static int active;

		public static Scene GetActiveScene ()
		{
			return new Scene { name = scenesInBuild[active], buildIndex = active };
		}

		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			return LoadSceneAsync (scenesInBuild.IndexOf (sceneName));
		}

		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex)
		{
			AsyncOperation load = new AsyncOperation ();
			Engine.Start (null, Load (load, sceneBuildIndex));
			return load;
		}

		static IEnumerator Load (AsyncOperation load, int sceneBuildIndex)
		{
			while (load.progress < 0.9f) {
				yield return null;
				load.progress = System.Math.Min (load.progress + 0.3f, 0.9f);
			}
			yield return null;
			active = sceneBuildIndex;
			load.isDone = true;
		}
	}
}
