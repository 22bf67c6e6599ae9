using UnityEngine;
using UnityEngine.Advertisements;
using GameControl;
using Menu;

// The rewarded ads, on the scene's "UnityAdvertisements" object; it also keeps the game's view of
// the network up to date. A rewarded ad watched to the end gives the hint.
public class UnityAdManager : MonoBehaviour
{
	public string gameId;
	public string rewardedPlacementId;

	void Start () {
		Advertisement.Initialize (gameId);
	}

	void Update () {
		GameController.GetInstance ().SetIsConnectedToInternet (Application.internetReachability != NetworkReachability.NotReachable);
	}

	public bool IsReadyRewarded () {
		return Advertisement.IsReady (rewardedPlacementId);
	}

	public void ShowRewardedAd () {
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;
		Advertisement.Show (rewardedPlacementId, options);
	}

	private void HandleShowResult (ShowResult result) {
		MenuNavigator.GetInstance ().SwitchToMenu (MenuNavigator.MenuTypes.toolBarMenu);
		if (ShowResult.Finished == result) {
			GameController.GetInstance ().prompterManager.ShowTheHint ();
		}
	}
}
