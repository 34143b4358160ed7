/*
 * Counts timeLeft down each frame and shows it rounded to whole seconds; when it drops below zero
 * it freezes time, frees the cursor, shows MissionComplete and removes itself so this happens
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSurviveByTime : MonoBehaviour {

	public float timeLeft;
	public GameObject MissionComplete;
	public GameObject MissionObjGui;
	
	Text MissionObjectivesText;
	
	// Use this for initialization
	void Start () 
	{
			MissionObjGui.GetComponent<Text>().text = timeLeft + " seconds remains";
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeLeft -= Time.deltaTime;
		MissionObjGui.GetComponent<Text>().text = Mathf.Round(timeLeft) + " seconds remains";

		if(timeLeft < 0.0f)
		{
			Time.timeScale = 0.0f;
			Screen.lockCursor = false;

			MissionComplete.SetActive(true);
			Destroy(this);
		}
	}
}
