/// <summary>
/// Everything SaveManager keeps between launches. For the mission arrays and the flags, 3 means
/// done (or initialized) and 0 not.
/// </summary>
public class SaveState {

	public int money;

	public int[] checkpointsMission;
	public int checkPointsMissionsInitialized;

	public int[] collectCoinsMission;
	public int collectCoinsMissionsInitialized;

	public int youtubeButtonPressed;
	public int instagramButtonPressed;
	public int facebookButtonPressed;
	public int twitterButtonPressed;
}
