/*
 * Handles a GUIText button that is drawn half transparent and turns opaque while hovered. A click
 * quits to scene 0, opens the leaderboard, posts the survival score and then opens the
 * leaderboard, or reloads the current scene, chosen by the first set flag in that order.
 */
using UnityEngine;

public class gui_GameButton : MonoBehaviour {
	
	public bool isQuit;
	public bool leaderboard;
	public bool submit;
	GUIText _gt;
	
	// Use this for initialization
	void Start () {
		_gt = GetComponent<GUIText>();
		_gt.color -= new Color(0, 0, 0, 0.5f);
	}
	
	void OnMouseEnter(){
		_gt.color += new Color(0, 0, 0, 0.5f);
	}
	
	void OnMouseExit(){
		_gt.color -= new Color(0, 0, 0, 0.5f);
	}

    void ShowLeaderboard() {

        Idnet.I.Leaderboard();
    }

    void PostScore() {

        if (!Idnet.User.LoggedIn())
        {
            return;
        }

        int score = GameObject.Find("SurvivalManager").GetComponent<SurvivalCounter>().score;
        Idnet.I.PostHighscore(score, null);
    }

	void OnMouseDown(){
        // Clicks are ignored while Idnet.I.IsShowingGui() returns true.
        if (!Idnet.I.IsShowingGui())
        {
            if (isQuit)
            {
                Application.LoadLevel(0);
            }
            else if (leaderboard)
            {
                ShowLeaderboard();
            }
            else if (submit)
            {
                PostScore();
                ShowLeaderboard();
            }
            else {
                Application.LoadLevel(Application.loadedLevel);
            }
        }
	}
}
