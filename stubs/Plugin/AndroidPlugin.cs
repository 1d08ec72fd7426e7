// Stand-in for the mobile plugin (AndroidPlugin): store type, ads, game services, cloud state and billing.
// Nothing native exists here: each outside action prints one "[plugin] " line, and the answers reach the
// registered EventHandler on a later frame, as the native side's messages would.
using System;
using System.Collections.Generic;
using System.IO;

namespace AndroidPlugin {
	public static class Core {
		private static EventHandler handler;
		private static List<Action<EventHandler>> pending = new List<Action<EventHandler>>();

		public static void RegisterEventHandler(EventHandler h) {
			handler = h;
		}

		/// <summary>
		/// GAME_STORE=amazon makes this the Amazon store build.
		/// </summary>
		public static bool IsAmazon() {
			return string.Equals(Environment.GetEnvironmentVariable("GAME_STORE"), "amazon", StringComparison.OrdinalIgnoreCase);
		}

		internal static void Print(string t) {
			Console.WriteLine("[plugin] " + t);
		}

		/// <summary>
		/// Queues an answer for the handler; PluginScript delivers the queue once a frame.
		/// </summary>
		internal static void Post(Action<EventHandler> answer) {
			pending.Add(answer);
		}

		/// <summary>
		/// Answers queued while delivering wait for the next frame. Without a handler they are lost.
		/// </summary>
		internal static void Deliver() {
			if (pending.Count == 0) return;
			List<Action<EventHandler>> now = pending;
			pending = new List<Action<EventHandler>>();
			foreach (Action<EventHandler> answer in now) {
				if (handler != null) answer(handler);
			}
		}

		/// <summary>
		/// A file kept beside the PlayerPrefs file (GAME_PREFS, default game.prefs).
		/// </summary>
		internal static string FileBeside(string extension) {
			string prefs = Environment.GetEnvironmentVariable("GAME_PREFS");
			if (string.IsNullOrEmpty(prefs)) prefs = "game.prefs";
			return prefs + extension;
		}
	}

	public static class Adskit {
		public static void showInterstitialAd(int index) {
			Core.Print("interstitial " + index);
		}

		/// <summary>
		/// The rewarded video: there is none to play, so it is reported closed at once.
		/// </summary>
		public static void showVideoAd(int index) {
			Core.Print("rewarded video " + index + ": nothing to play");
			Core.Post(h => h.Adskit_onVideoClosed(index));
		}
	}

	public static class GameServices {
		private static bool signedIn = false;

		public static bool isSignedIn() {
			return signedIn;
		}

		/// <summary>
		/// The Amazon build has no game services to sign in to.
		/// </summary>
		public static void signIn() {
			if (Core.IsAmazon()) {
				Core.Print("game services sign in: not available");
				Core.Post(h => h.GameServices_onSignInFailed());
				return;
			}
			signedIn = true;
			Core.Print("game services sign in");
			Core.Post(h => h.GameServices_onSignInSucceeded());
		}

		public static void signOut() {
			signedIn = false;
			Core.Print("game services sign out");
		}

		/// <summary>
		/// The services file holds "achievement<TAB>id" and "score<TAB>leaderboard<TAB>best" lines.
		/// </summary>
		private static List<string> Sent() {
			string path = Core.FileBeside(".services");
			return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
		}

		internal static void Unlock(string id) {
			List<string> lines = Sent();
			string line = "achievement\t" + id;
			if (lines.Contains(line)) return;
			lines.Add(line);
			File.WriteAllLines(Core.FileBeside(".services"), lines);
		}

		/// <summary>
		/// A leaderboard keeps the best score sent.
		/// </summary>
		internal static void Score(int leaderboard, int score) {
			List<string> lines = Sent();
			string key = "score\t" + leaderboard + "\t";
			int i = lines.FindIndex(l => l.StartsWith(key));
			if (i >= 0 && int.Parse(lines[i].Substring(key.Length)) >= score) return;
			if (i >= 0) lines[i] = key + score;
			else lines.Add(key + score);
			File.WriteAllLines(Core.FileBeside(".services"), lines);
		}

		internal static void Save(byte[] data) {
			File.WriteAllBytes(Core.FileBeside(".cloud"), data);
		}

		public static class AppState {
			/// <summary>
			/// Hands back the saved cloud bytes, null when nothing was saved.
			/// </summary>
			public static void load(int stateKey) {
				string path = Core.FileBeside(".cloud");
				byte[] data = File.Exists(path) ? File.ReadAllBytes(path) : null;
				Core.Print("cloud load " + stateKey + ": " + (data == null ? "nothing saved" : data.Length + " bytes"));
				Core.Post(h => h.GameServices_onStateLoaded(0, stateKey, data));
			}
		}

		public static class Achievements {
			public class Achievement {
				public enum State { UNLOCKED }

				public string name;
				public State state;
			}

			/// <summary>
			/// Hands back every achievement sent so far, all unlocked.
			/// </summary>
			public static void load() {
				List<Achievement> data = new List<Achievement>();
				foreach (string line in Sent()) {
					if (line.StartsWith("achievement\t")) {
						Achievement a = new Achievement();
						a.name = line.Substring("achievement\t".Length);
						a.state = Achievement.State.UNLOCKED;
						data.Add(a);
					}
				}
				Core.Print("achievements load: " + data.Count);
				Core.Post(h => h.GameServices_onAchievementsLoaded(0, data));
			}
		}
	}

	public static class Inapp {
		/// <summary>
		/// Billing answers unpaid; only a test's own call sets this to make a purchase complete.
		/// </summary>
		public static bool answerPaid = false;

		private static List<PurchaseDetails> paid = new List<PurchaseDetails>();
		private static int tokens = 0;

		public class ProductDetails {
			public string productId;
			public string price;
		}

		/// <summary>
		/// purchaseState "0" is purchased, "1" cancelled, "2" refunded.
		/// </summary>
		public class PurchaseDetails {
			public string productId;
			public string purchaseState;
			public string purchaseToken;
			public bool verified;
		}

		/// <summary>
		/// The store's price list: a product id (or the start of one) and its price; the first match wins.
		/// </summary>
		private static readonly string[][] prices = {
			new string[] { "com.renrivan.game.std2.imageall", "$4.99" },
			new string[] { "com.renrivan.game.std2.image", "$0.99" },
		};

		internal static void QueryPrices(List<string> productIds) {
			List<ProductDetails> data = new List<ProductDetails>();
			foreach (string id in productIds) {
				foreach (string[] p in prices) {
					if (id != null && id.StartsWith(p[0])) {
						ProductDetails d = new ProductDetails();
						d.productId = id;
						d.price = p[1];
						data.Add(d);
						break;
					}
				}
			}
			Core.Print("store prices: " + data.Count + " products");
			Core.Post(h => h.Inapp_onProductDetails(data));
		}

		internal static void Purchase(string productId) {
			PurchaseDetails d = new PurchaseDetails();
			d.productId = productId;
			d.verified = true;
			d.purchaseState = answerPaid ? "0" : "1";
			d.purchaseToken = answerPaid ? "token." + (++tokens) : string.Empty;
			if (answerPaid) paid.Add(d);
			Core.Print("purchase " + productId + ": " + (answerPaid ? "paid" : "not paid"));
			Core.Post(h => h.Inapp_onPurchase(d));
		}

		internal static void Restore() {
			List<PurchaseDetails> data = new List<PurchaseDetails>(paid);
			Core.Print("restore purchases: " + data.Count);
			Core.Post(h => h.Inapp_onPurchaseDetails(data));
		}

		public static void consumePurchase(string purchaseToken) {
			paid.RemoveAll(d => d.purchaseToken == purchaseToken);
			Core.Print("consume purchase " + purchaseToken);
		}
	}
}
