/*
 * Keeps a sign-in button label and two service buttons in step with the Android game-services
 * sign-in state. Start finds the buttons and label by name and sets their first state. On a first
 * game while signed out, it also calls D.GameServices. It then wires each click to a D call.
 * Update calls Switch every frame, which applies the same rule again so that later sign-ins and
 * sign-outs show up: when signed in, the label asks to disconnect and both buttons get state 0.
 * When signed out, the label asks to connect and both buttons get state 2.
 */
using UnityEngine;

public class GooglePlus : MonoBehaviour {

	private ButtonSprite connexion;
	private ButtonSprite achievements;
	private ButtonSprite leaderboard;
	
	private UILabel lbl_connexion;
	
	void Start () {
		connexion = SuckLess.Find<ButtonSprite>(this, "BTN G+ Connexion");
		achievements = SuckLess.Find<ButtonSprite>(this,"BTN G+ Achievements");
		leaderboard = SuckLess.Find<ButtonSprite>(this,"BTN G+ Leaderboard");
		
		lbl_connexion = SuckLess.Find<UILabel> (this, "lbl_g+_login");

		if (AndroidPlugin.GameServices.isSignedIn()){
			// Button states change here only when the label is being rewritten, so if the label
			// already matches, the states wait for Switch to correct them.
			if(lbl_connexion.text != TextManager.translate["res_google_disconnect"]){
				lbl_connexion.text = TextManager.translate["res_google_disconnect"];
			
				achievements.state = 0;
				leaderboard.state = 0;
			}
		} else {
			if(lbl_connexion.text != TextManager.translate["res_google_connect"]){
				lbl_connexion.text = TextManager.translate["res_google_connect"];
				
				achievements.state = 2;
				leaderboard.state = 2;
			}
			
			// This branch is only reached while signed out, so the argument passed is always true.
			if (MagmaMenu.I.first_game.Value)
				D.GameServices(!AndroidPlugin.GameServices.isSignedIn());
		}

		// Acts as a toggle: passes true while signed out and false while signed in.
		connexion.gameObject.OnClick ().Run += () => {
				D.GameServices(!AndroidPlugin.GameServices.isSignedIn());
			};
		
		achievements.gameObject.OnClick().Run += () => {
				D.Achievements();
			};
		
		leaderboard.gameObject.OnClick().Run += () => {
				D.Leaderboard();
			};
	}
	
	void Update () {
		Switch();
	}
	
	void Switch(){
		if (AndroidPlugin.GameServices.isSignedIn()){
			if(lbl_connexion.text != TextManager.translate["res_google_disconnect"]){
				lbl_connexion.text = TextManager.translate["res_google_disconnect"];
			}

			if(achievements.state == 2){
				achievements.state = 0;
			}
			
			if(leaderboard.state == 2){
				leaderboard.state = 0;
			}
		} else {
			if(lbl_connexion.text != TextManager.translate["res_google_connect"]){
				lbl_connexion.text = TextManager.translate["res_google_connect"];
			}

			if(achievements.state != 2){
				achievements.state = 2;
			}
			
			if(leaderboard.state != 2){
				leaderboard.state = 2;
			}
		}
	}

}
