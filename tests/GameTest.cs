using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a first launch of the example's scene, with nothing saved, online and videos
/// watched, and drives it with the example's commands.
/// </summary>
public abstract class GameTest
{
	protected GameScene scene;

	protected GameTest ()
	{
		PlayerPrefs.DeleteAll ();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Advertisements.Instance.videoReady = true;
		Advertisements.Instance.videoWatched = true;
		Relaunch ();
	}

	protected void Relaunch ()
	{
		scene = new GameScene ();
	}

	protected void Do (params string[] lines)
	{
		foreach (string line in lines) {
			scene.Do (line);
		}
	}

	protected T Get<T> (string name) where T : Component
	{
		return scene.objects[name].GetComponent<T> ();
	}

	protected string Text (string name)
	{
		return Get<Text> (name).text;
	}

	protected bool Shown (string name)
	{
		return scene.objects[name].activeInHierarchy;
	}

	protected static SaveState Saved { get { return SaveManager.Instance.state; } }
}
