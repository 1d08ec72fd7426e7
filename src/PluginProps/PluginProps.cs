/*
 * Enumerations and serializable data classes describing ad placement and size, calendar units,
 * purchase states, and achievement, leaderboard and in-app product entries with separate iOS and
 * Android identifiers; they hold no logic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PluginProps {
	/// <summary>
	/// Each value is a distinct power of two, so positions combine into one int by addition or
	/// bitwise OR.
	/// </summary>
	public enum AdPos {
		LEFT = 1,
		TOP = 2,
		RIGHT = 4,
		BOTTOM = 8,
		CENTER_VERTICAL = 16,
		CENTER_HORIZONTAL = 32,
		CENTER = 64,
	}

	public enum AdType {
		BANNER = 1,
		SQUARE = 2,
		LEADERBOARD = 3,
		LARGEBANNER = 4,
		SMARTBANNER = 5,
	}

	public enum AdUserType {
        BANNER = 1,
        SQUARE = 2,
    }

	/// <summary>
	/// Each member sums one vertical and one horizontal AdPos bit, e.g. TOPLEFT is 2 + 1 = 3 and
	/// BOTTOMRIGHT is 8 + 4 = 12; CENTER is 16 + 32 = 48, not AdPos.CENTER.
	/// </summary>
	public enum AdUserPos {
        TOPLEFT = (int)AdPos.TOP + (int)AdPos.LEFT,
        TOP = (int)AdPos.TOP + (int)AdPos.CENTER_HORIZONTAL,
        TOPRIGHT = (int)AdPos.TOP + (int)AdPos.RIGHT,
        LEFT = (int)AdPos.LEFT + (int)AdPos.CENTER_VERTICAL,
        CENTER = (int)AdPos.CENTER_VERTICAL + (int)AdPos.CENTER_HORIZONTAL,
        RIGHT = (int)AdPos.RIGHT + (int)AdPos.CENTER_VERTICAL,
        BOTTOMLEFT = (int)AdPos.BOTTOM + (int)AdPos.LEFT,
        BOTTOM = (int)AdPos.BOTTOM + (int)AdPos.CENTER_HORIZONTAL,
        BOTTOMRIGHT = (int)AdPos.BOTTOM + (int)AdPos.RIGHT,
    }

	/// <summary>
	/// Powers of two starting at 4, so units can be combined as flags.
	/// </summary>
	public enum CalendarUnit {
		Year = 4,
		Month = 8,
		Day = 16,
		Hour = 32,
		Minute = 64,
		Second = 128,
		Week = 256,
	}

	/**
	 * InApp Type define
	 */
	public enum InAppType {
		InAppNoPayment = 0,
		InAppNoWantToBuy = 1,
		InAppWantToBuy = 2,
		InAppFailed = 3, // Store에서 구매실패
		InAppRestored = 4,
		InAppRestoredFailed = 5,
		InAppBuyed = 6, // 서버에서 검증완료 후 구매완료
		InAppRefound = 7,
	}

	[System.Serializable]
	public class Achievement {
		public string idIOS;
		public string idAndroid;
	}

	[System.Serializable]
	public class Leaderboard {
		public string idIOS;
		public string idAndroid;
	}

	/// <summary>
	/// Serializable so Unity can store these public fields and show them in the Inspector.
	/// </summary>
	[System.Serializable]
	public class InApp {
		public string identifier;
		public string price;
		public bool consumable;
	}
}
