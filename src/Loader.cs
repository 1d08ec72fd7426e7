using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level catalogue, read at Awake from Resources/levels (one line per level: picture name, in-app
/// id, index of the special spot, 1 when free), and the choice of the level of the next round.
/// Lives on the persistent levels object; the first instance wins.
/// </summary>
public class Loader : MonoBehaviour {

	public const int NB_SPOTS = 10;

	public static Loader I;

	public class Level {
		public int index;
		public string atlas;
		public Texture background;
		public string inappID;
		public string price = string.Empty;
		public int cost;
		public string special_spot_name;

		public Persistant_bool available;
		public Persistant_int nb_played;
		public Persistant_int best_stars;
		public Persistant_int special_spot;
		public Persistant_bool[] found_spots;
	}

	public Level[] levels;

	// -1 lets NextLevel choose; otherwise the index of the level of the next round.
	public int hack_force_level = -1;
	public bool is_replay;
	public int previous_index = -1;

	void Awake() {
		if (I != null && I != this) {
			Destroy(this);
			return;
		}
		I = this;

		TextAsset data = Resources.Load("levels", typeof(TextAsset)) as TextAsset;
		List<Level> all = new List<Level>();
		foreach (string raw in data.text.Split('\n')) {
			string line = raw.Trim();
			if (line.Length == 0) continue;
			// Example: "theater,com.renrivan.game.std2.image001,4,1".
			string[] infos = line.Split(',');
			Level level = new Level();
			level.index = all.Count;
			level.atlas = infos[0].Trim();
			level.inappID = infos[1].Trim();
			level.special_spot_name = infos[2].Trim();

			string key = "level_" + level.index + "_";
			level.available = Memory.Get(key + "available", infos[3].Trim() == "1");
			level.nb_played = Memory.Get(key + "nb_played", 0);
			level.best_stars = Memory.Get(key + "best_stars", 0);
			level.special_spot = Memory.Get(key + "special_spot", 0);
			level.found_spots = new Persistant_bool[NB_SPOTS];
			for (int j = 0; j < NB_SPOTS; j++) {
				level.found_spots[j] = Memory.Get(key + "found_" + j, false);
			}

			// Named after its file, as the layout's background layer names its image.
			level.background = Resources.Load("Pictures/" + level.atlas, typeof(Texture)) as Texture;

			all.Add(level);
		}
		levels = all.ToArray();
	}

	/// <summary>
	/// Null when no level has this in-app id.
	/// </summary>
	public Level FindLevel(string identifier) {
		foreach (Level level in levels) {
			if (level.inappID == identifier) {
				return level;
			}
		}
		return null;
	}

	/// <summary>
	/// The forced level when hack_force_level is set (the setting is used up), otherwise one of the
	/// available levels at random. previous_index keeps the answer.
	/// </summary>
	public Level NextLevel() {
		int index = hack_force_level;
		hack_force_level = -1;

		if (index < 0 || index >= levels.Length) {
			List<Level> owned = new List<Level>();
			foreach (Level level in levels) {
				if (level.available.Value) {
					owned.Add(level);
				}
			}
			index = 0;
			if (owned.Count > 0) {
				int r = (int)(Random.value * owned.Count);
				if (r >= owned.Count) r = owned.Count - 1;
				index = owned[r].index;
			}
		}

		previous_index = index;
		return levels[index];
	}
}
