// Stand-in for the mobile plugin (AndroidPlugin): the callbacks the plugin answers through; the game overrides them.
using System.Collections.Generic;

namespace AndroidPlugin {
	public abstract class EventHandler {
		public virtual void Adskit_onInterstitialAdLoaded(int index) { }
		public virtual void Adskit_onInterstitialAdClosed(int index) { }
		public virtual void Adskit_onVideoLoaded(int index) { }
		public virtual void Adskit_onVideoClosed(int index) { }
		public virtual void Adskit_onVideoReward(int index) { }
		public virtual void Adskit_onVideoAdFailedToLoad(int index) { }
		public virtual void Adskit_onVideoAdLeftApplication(int index) { }
		public virtual void Adskit_onVideoAdOpened(int index) { }
		public virtual void Adskit_onVideoStarted(int index) { }
		public virtual void Mmusia_AppOfTheDayReady(string key) { }
		public virtual void GameServices_onSignInFailed() { }
		public virtual void GameServices_onSignInSucceeded() { }
		public virtual void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data) { }
		public virtual void GameServices_onAchievementsLoaded(int statusCode, List<GameServices.Achievements.Achievement> data) { }
		public virtual void Inapp_onProductDetails(List<Inapp.ProductDetails> data) { }
		public virtual void Inapp_onPurchaseDetails(List<Inapp.PurchaseDetails> data) { }
		public virtual void Inapp_onPurchase(Inapp.PurchaseDetails data) { }
	}
}
