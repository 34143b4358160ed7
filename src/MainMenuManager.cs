/*
 * Runs the main menu: Awake initialises Idnet and tries an automatic login that greets the player
 * by nickname, and the public methods serve as UI button handlers for layers, quality, Idnet
 * screens, quitting and scene loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour 
{
    public GameObject[] MenuLayers;
    public int MenuLayerCurent;
    public GameObject name;

    // Use this for initialization
    void Awake()
    {
        Idnet.I.Initialize("YOUR_IDNET_APP_ID", false);


        // On success the Login object is hidden by name; GameObject.Find only sees active objects,
        // so it must still be active at that point.
        Idnet.I.AutoLogin((user, autoLoginException) => {
            if (autoLoginException != null) {
                name.GetComponent<Text>().text = "Welcome, stranger";
            }
            else if (Idnet.User.LoggedIn())
            {
                name.GetComponent<Text>().text = "Welcome, " +  Idnet.User.Current.Nickname;
                GameObject.Find("Login").SetActive(false);
            }
        });
    }

    void Start()
    {
        ShowLayer(0);
    }

    public void ChangeQuality( string qua ) {
		
		// Unknown strings leave the quality level unchanged.
		if (qua == "low")
			QualitySettings.SetQualityLevel(0);
		
		if (qua == "good")
			QualitySettings.SetQualityLevel(1);
		
		if (qua == "high")
			QualitySettings.SetQualityLevel(2);
    }

    public void ShowAchievements()
    {
        Idnet.I.ListAchievements();
    }

    public void ShowLeaderboard()
    {
       Idnet.I.Leaderboard();
    }

    public void LoginRegister()
    {
        Idnet.I.LoginRegister((loginRegisterException) => {

            if (Idnet.User.LoggedIn())
            {
                name.GetComponent<Text>().text = "Welcome, " +  Idnet.User.Current.Nickname;
                GameObject.Find("Login").SetActive(false);
            }

        });
    }

    public void ShowLayer(int Layer)
    {
        // Every layer is hidden before the chosen one is shown, so exactly one is active; an index
        // outside MenuLayers throws.
        foreach (GameObject _LayerChild in MenuLayers)
        {
            _LayerChild.SetActive(false);
        }
		
		MenuLayerCurent = Layer;
		MenuLayers[MenuLayerCurent].SetActive(true);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
	
	public void LoadLevel (string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
}
