/*
 * Syncs progress with a cloud save through PluginScript: saveData flattens coins, per-level state
 * and difficulty unlocks into a pipe-separated UTF-8 string, and dataReceived parses a downloaded
 * copy, merges it into local state and saves the merged result back. With no cloud data it simply
 * uploads the local state. Level and difficulty entries are only ever unlocked or raised, while
 * coins follow whichever side has more purchases.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Text;

public class CloudManager : MonoBehaviour {

	private static CloudManager _instance;
	
	public PlayerPreference purchaseCount;
	public PlayerPreferenceBool firstGame;
	public PlayerPreferenceBool neverAsk;

	private ShopList shopList;
	private ShopList privateZoneList;

	public int shopPrice;
	
	public static CloudManager Instance {
		get { return _instance; }
	}

	/// <summary>
	/// The first instance becomes Instance and survives scene loads, and any later copy destroys
	/// itself and its GameObject.
	/// </summary>
	void Awake() {
		if (_instance != null && _instance != this) {
			Destroy(this); 
			Destroy(gameObject); 
			return;
		}else{
			_instance = this;
		}
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start () {
		PluginScript.Instance.initCloud();
	}

	// Update is called once per frame
	void Update () {
	}

	public void saveData(){

		string dataSaved = "";

        // For one level with three spots and one mode with two difficulties the output is
        // coins,3,120|level,0,1,5,1/0/1|diff,0,1/0. Each level segment ends with a pipe, while
        // difficulty segments are only separated by one.
        dataSaved += "coins," + purchaseCount.val + "," + Pref.I.Money.Value + "|";

		for (int i=0; i < Loader.I.levels.Length;++i){
			dataSaved += "level," + i + ",";
			dataSaved += (Loader.I.levels[i].available.Value) ? "1" : "0";
			dataSaved += ","; 
			dataSaved += Loader.I.levels[i].nb_played.Value;
			dataSaved += ",";
			for(int j = 0; j < Loader.I.levels[i].found_spots.Length; ++j){
				dataSaved += (Loader.I.levels[i].found_spots[j].Value) ? "1" : "0";
				if (j < Loader.I.levels[i].found_spots.Length - 1){
					dataSaved += "/";
				}
			}

			dataSaved += "|";
		}

        var mode = DDOL_Mode.Instance.GetComponent<ModeScreen>();
		for(int i=0 ; i < mode.unlocked.Length; ++i){
			dataSaved += "diff," + i + ",";
			for(int j = 0; j < mode.unlocked[i].Length; ++j){
				dataSaved += (mode.unlocked[i][j].Value) ? "1" : "0";
				if (j < mode.unlocked[i].Length - 1){
					dataSaved += "/";
				}
			}
			if (i < mode.unlocked.Length - 1){
				dataSaved += "|";
			}
		}

		byte[] toSave = Encoding.UTF8.GetBytes(dataSaved);

		PluginScript.Instance.saveDataForCloud(toSave);

	}

	public void dataReceived(byte[] data){
		
		if (data == null){
			saveData();
		}
		else
		{
			string myData = Encoding.UTF8.GetString(data);
			// If mode.unlocked is empty the string ends in a pipe, which gives a trailing empty
			// entry that matches no case.
			string[] newData = myData.Split("|".ToCharArray());

			// These lists are resolved before the loop because every level entry flagged available
			// refreshes both of them.
			privateZoneList = Main.private_zone.Find<ShopList>("Panel My Images");
			shopList = Main.shop.Find<ShopList>("Slideshow");


			for(int i=0; i < newData.Length; ++i){

				string[] dataPart = newData[i].Split(",".ToCharArray());

				switch(dataPart[0]){ // switch on the part type data
				case "coins" :
					if (int.Parse(dataPart[1]) >= purchaseCount.val){ // compare the number of bought images
						if (int.Parse(dataPart[1]) > purchaseCount.val || (int.Parse(dataPart[1]) == purchaseCount.val && int.Parse(dataPart[2]) > Pref.I.Money.Value)){ // if number of purchase is higher or number of coins higher, save it
							Pref.I.Money.Value = int.Parse(dataPart[2]);
						}
						// This line runs only when the cloud purchase count is at least the local
						// one, so the count never decreases.
						purchaseCount.val = int.Parse(dataPart[1]);
                        Achievements.I.nb_images_bought.Value = purchaseCount.val;
					}
					else{
						
					}
					break;
				case "level":
					int nb = int.Parse(dataPart[1]); // which level
					// The field layout is index, available flag, times played, then the
					// slash-separated found flags.
					string[] spot_data = dataPart[4].Split("/".ToCharArray()); // which spot

					if (int.Parse(dataPart[2]) == 1){
						Loader.I.levels[nb].available.Value =  true; // unlock level if unlocked in the saved data
						privateZoneList.Refresh();
						shopList.Refresh();
					}

					if (int.Parse(dataPart[3]) > Loader.I.levels[nb].nb_played.Value){
						Loader.I.levels[nb].nb_played.Value = int.Parse(dataPart[3]); // get the number of time played
					}
					else{
					}

					for(int j = 0; j < spot_data.Length; ++j){
						if (int.Parse(spot_data[j]) == 1){ // if the spot was found, save it
							Loader.I.levels[nb].found_spots[j].Value = true;
							// The special spot is matched by comparing its name with the spot
							// index as text.
							if (j.ToString() == Loader.I.levels[nb].special_spot_name){
								Loader.I.levels[nb].special_spot.Value = 1;
							}
						}
						else{}
					}

					break;
				case "diff":
					int modeID = int.Parse(dataPart[1]);
					string[] difficulty = dataPart[2].Split("/".ToCharArray());
                    var mode = DDOL_Mode.Instance.GetComponent<ModeScreen>();

					// Difficulties only get unlocked, never relocked. The mode id indexes the
					// unlocked table directly.
					for(int j=0; j < difficulty.Length; ++j){
						if (int.Parse(difficulty[j]) == 1){
							mode.unlocked[modeID][j].Value = true;
						}
						else{}
					}
				break;
				}
			}

			// Uploads the merged state so the cloud copy gains anything that only this device had.
			saveData();
		}
	}
}
