/*
 * Offers one-time coin rewards for following the game on four social channels. Start reads each
 * channel's claimed flag from SaveManager state, where 3 means claimed, and shows either the
 * pressed button with a claimed message or the active button with the reward amount. Each public
 * Wait method schedules its matching private handler two seconds later. That handler checks the
 * flag again, swaps the buttons, adds the reward to money, records the claim through SaveManager
 * and refreshes the garage money text.
 */
using UnityEngine;
using UnityEngine.UI;

//Controller for askings user to follow on social media
public class GiftButton : MonoBehaviour {

	[HeaderAttribute("Gift Panel")]
	public GameObject GiftPanel;

	[HeaderAttribute("No Internet Panel")]
	public GameObject noInternetPanel;

	[HeaderAttribute("YouTube")]
	public Text textSmallYT;
	public GameObject youtubeButtonPressed;
	public GameObject youtubeButton;

	[HeaderAttribute("Instagram")]
	public Text textSmallINST;
	public GameObject instagramButtonPressed;
	public GameObject instagramButton;

	[HeaderAttribute("Facebook")]
	public Text textSmallFB;
	public GameObject facebookButtonPressed;
	public GameObject facebookButton;

	[HeaderAttribute("Twitter")]
	public Text textSmallTW;
	public GameObject twitterButtonPressed;
	public GameObject twitterButton;

	[HeaderAttribute("Reward for each action")]
	public int YouTubeReward = 5000;
	/// <summary>
	/// Each amount is added to money once per channel; these defaults apply unless changed in the
	/// Inspector.
	/// </summary>
	public int InstagramReward = 2000;
	public int FBReward = 2000;
	public int TwitterReward = 2000;

	// Use this for initialization
	void Start () {
		// Only this panel is null-checked; the other fields used here must be assigned in the
		// Inspector.
		if (noInternetPanel) {
			noInternetPanel.SetActive (false);
		}

		if (SaveManager.Instance.state.youtubeButtonPressed == 3) {
			youtubeButton.SetActive (false);
			youtubeButtonPressed.SetActive (true);
			textSmallYT.text = "You have already claimed your reward";
		} else {
			youtubeButton.SetActive (true);
			youtubeButtonPressed.SetActive (false);
			// The color and bold tags are rich text, so the label shows the amount, 5000 by
			// default, in bold lime.
			textSmallYT.text = "Subscribe us to earn <color=lime><b> "+YouTubeReward+" </b></color> game coins";
		}

		if (SaveManager.Instance.state.instagramButtonPressed == 3) {
			instagramButton.SetActive (false);
			instagramButtonPressed.SetActive (true);
			textSmallINST.text = "You have already claimed your reward";
		} else {
			instagramButton.SetActive (true);
			instagramButtonPressed.SetActive (false);
			textSmallINST.text = "Follow us to earn <color=lime><b> "+InstagramReward+" </b></color> game coins";
		}

		if (SaveManager.Instance.state.facebookButtonPressed == 3) {
			facebookButton.SetActive (false);
			facebookButtonPressed.SetActive (true);
			textSmallFB.text = "You have already claimed your reward";
		} else {
			facebookButton.SetActive (true);
			facebookButtonPressed.SetActive (false);
			textSmallFB.text = "Like us to earn <color=lime><b> "+FBReward+" </b></color> game coins";
		}

		if (SaveManager.Instance.state.twitterButtonPressed == 3) {
			twitterButton.SetActive (false);
			twitterButtonPressed.SetActive (true);
			textSmallTW.text = "You have already claimed your reward";
		} else {
			twitterButton.SetActive (true);
			twitterButtonPressed.SetActive (false);
			textSmallTW.text = "Follow us to earn <color=lime><b> "+TwitterReward+" </b></color> game coins";
		}
	}

	public void ShowGiftPanel(){
		//First Check if user has internet or not
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			noInternetPanel.SetActive (true);
		} else {
			GiftPanel.SetActive (true);
		}
	}

	public void YoutubeButtonClickedWait(){
		//wait for some time before granting the reward
		Invoke("YoutubeButtonClicked",2f);
	}

	public void InstagramButtonClickedWait(){
		//wait for some time before granting the reward
		Invoke("InstagramButtonClicked",2f);
	}

	public void FacebookButtonClickedWait(){
		//wait for some time before granting the reward
		Invoke("FacebookButtonClicked",2f);
	}

	public void TwitterButtonClickedWait(){
		//wait for some time before granting the reward
		Invoke("TwitterButtonClicked",2f);
	}

	/// <summary>
	/// Money is added before the SaveManager call, which is expected to persist it together with
	/// the claimed flag. A second tap within the delay finds the flag set and pays nothing more.
	/// </summary>
	void YoutubeButtonClicked(){
		if (SaveManager.Instance.state.youtubeButtonPressed == 3) {
			return;
		}
		youtubeButton.SetActive (false);
		youtubeButtonPressed.SetActive (true);
		textSmallYT.text = "You have already claimed your reward";
		SaveManager.Instance.state.money += YouTubeReward;
		SaveManager.Instance.OnClickYoutubeButtonPressed ();
		UpdateMoney ();
	}

	/// <summary>
	/// Same flow as the YouTube handler, using the Instagram flag, InstagramReward and the
	/// Instagram save call.
	/// </summary>
	void InstagramButtonClicked(){
		if (SaveManager.Instance.state.instagramButtonPressed == 3) {
			return;
		}
		instagramButton.SetActive (false);
		instagramButtonPressed.SetActive (true);
		textSmallINST.text = "You have already claimed your reward";
		SaveManager.Instance.state.money += InstagramReward;
		SaveManager.Instance.OnClickInstagramButtonPressed ();
		UpdateMoney ();
	}

	void FacebookButtonClicked(){
		if (SaveManager.Instance.state.facebookButtonPressed == 3) {
			return;
		}
		facebookButton.SetActive (false);
		facebookButtonPressed.SetActive (true);
		textSmallFB.text = "You have already claimed your reward";
		SaveManager.Instance.state.money += FBReward;
		SaveManager.Instance.OnClickFacebookButtonPressed ();
		UpdateMoney ();
	}

	void TwitterButtonClicked(){
		if (SaveManager.Instance.state.twitterButtonPressed == 3) {
			return;
		}
		twitterButton.SetActive (false);
		twitterButtonPressed.SetActive (true);
		textSmallTW.text = "You have already claimed your reward";
		SaveManager.Instance.state.money += TwitterReward;
		SaveManager.Instance.OnClickTwitterButtonPressed();
		UpdateMoney ();
	}

	/// <summary>
	/// Shared by all four handlers so the garage money label shows the new total right after a
	/// claim.
	/// </summary>
	void UpdateMoney(){
		//update money in garage
		UpdateMoneyGarage.Instance.UpdateMoneyText ();
	}

}
