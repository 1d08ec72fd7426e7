// Stand-in for the mobile plugin: the cross-promotion overlays and the plugin's namespaces the game imports.
using UnityEngine;

namespace Prime31 { }
namespace PluginSpecificClasses { }
namespace MagmaPluginWrapping_PluginProps { }

/// <summary>
/// The cross-promotion overlay, which never opens here.
/// </summary>
public class FHFFC {
	public static readonly FHFFC Instance = new FHFFC();

	public bool mmusiaIsOpen = false;
}

/// <summary>
/// The "app of the day" promotion: absent unless a scene holds one.
/// </summary>
public class AppOfTheDayU5 : MonoBehaviour {
	private static AppOfTheDayU5 instance;

	public static AppOfTheDayU5 Instance {
		get { return instance; }
	}

	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		if (instance == this) instance = null;
	}

	public void AppOfTheDayReady(string key) {
		AndroidPlugin.Core.Print("app of the day ready " + key);
	}
}
