/*
 * Shows the total time and total error count kept by HUD, then waits one second and starts a new
 * game through InGame.
 */
using UnityEngine;
public class EndGame : Stage
{
    public static EndGame I;
    public EndGame() { I = this; }

    public override void OnEnter()
    {
        this.Find<UILabel>("LBL Total Time").text = HUD.I.TotalTime().ShowTime();
        this.Find<UILabel>("LBL Total Errors").text = "" + HUD.I.nb_total_errors + " errors";
        StartCoroutine( ExitSoon() );
    }

    public System.Collections.IEnumerator ExitSoon ()
    {
        yield return new WaitForSeconds(1);
        InGame.I.NewGame();
    }
}
