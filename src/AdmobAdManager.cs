using System;
using UnityEngine;
using GoogleMobileAds.Api;
using GameControl;

// The banner and full screen ads, on the scene's "AdmobAdvertisements" object. When a full screen
// ad that was offered for a hint closes, the hint is shown; then the next one is loaded.
public class AdmobAdManager : MonoBehaviour
{
	public string bannerAdUnitId;
	public string interstitialAdUnitId;

	private BannerView _bannerView;
	private InterstitialAd _interstitial;

	void Start () {
		RequestAds ();
	}

	public void RequestAds () {
		_bannerView = new BannerView (bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
		_bannerView.LoadAd (new AdRequest.Builder ().Build ());
		_bannerView.Hide ();
		RequestInterstitial ();
	}

	private void RequestInterstitial () {
		_interstitial = new InterstitialAd (interstitialAdUnitId);
		_interstitial.OnAdClosed += HandleInterstitialClosed;
		_interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void ShowBanner () {
		_bannerView.Show ();
	}

	public void HideBanner () {
		_bannerView.Hide ();
	}

	public bool IsInterstitialLoaded () {
		return _interstitial.IsLoaded ();
	}

	public void ShowInterstitial () {
		_interstitial.Show ();
	}

	private void HandleInterstitialClosed (object sender, EventArgs args) {
		Prompter.PrompterManager prompterManager = GameController.GetInstance ().prompterManager;
		if (prompterManager.HasToShowTheHintAfterFullScreenAdIsClosed ()) {
			prompterManager.ShowTheHint ();
		}
		RequestInterstitial ();
	}
}
