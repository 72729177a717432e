/*
 * Runs a level's end and pause state. Meeting the kill target or calling isfailed starts a
 * 120-frame delay, then the matching panel shows and the game freezes. The static pause flag sets
 * the time scale and volume every frame.
 */
using UnityEngine;

public class GAMEStates : MonoBehaviour {

	public GameObject failed;
	public GameObject pause;
	public GameObject player;
	public GameObject complete;
	public GameObject butttons;
	public GameObject loading;
	public static bool ispauseActive;
	public static int killedEnimies;
	public int tootalenemykill;
	public TextMesh killedEnemiestxt;
	public TextMesh totalkilledtxt;
	bool isfail;
	bool iscom;
	int counter1;

	
	// Use this for initialization
	void Start () 
	{
		counter1 = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Counts frames rather than scaled time, so it keeps going even when the time scale is 0;
		// starting from 1, the panel appears 119 frames later.
		if(counter1 >0)
		{
			counter1 ++;
			if(counter1 == 120)
			{
				counter1 = 0;
				ispauseActive = true;
				if(isfail)
				{
					failed.SetActive(true);
				}
				if(iscom)
				{
					complete.SetActive(true);
				}
			}
		}
		// Runs every frame while the target is met; the counter1 guard in isfinish ignores calls
		// while a delay is pending.
		if(tootalenemykill <= killedEnimies)
		{

			isfinish();
		}
		if(ispauseActive)
		{
			Time.timeScale = 0;
			AudioListener.volume = 0;
		}
		else
		{
			AudioListener.volume = 1;
			Time.timeScale = 1;

		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is ignored once a result panel is showing; otherwise visible buttons mean
			// pause and hidden buttons mean resume.
			if(failed.activeSelf == false && complete.activeSelf == false)
			{
			if(butttons.activeSelf)
			{
				ispause(true);
			}
			else
			{
				ispause(false);
			}
			}
		}
		killedEnemiestxt.text = killedEnimies.ToString();
		totalkilledtxt.text = tootalenemykill.ToString ();
	}

	public void ispause(bool a)
	{
		if(a)
		{
			butttons.SetActive(false);
			pause.SetActive(true);
			ispauseActive = true;
				player.SetActive(false);
		}
		else
		{
			butttons.SetActive(true);
			pause.SetActive(false);
			ispauseActive = false;
			player.SetActive(true);

		}
	}

	public void isfailed()
	{
		if(counter1 == 0)
		{
			butttons.SetActive(false);
			counter1 = 1;
			isfail = true;
			player.SetActive(false);
		}
	}

	public void isfinish()
	{
		if(counter1 == 0)
		{
		// "opl" keeps the highest build index reached: on index 3 with "opl" at 2, it becomes 3.
		if(Application.loadedLevelName != "Level10"
		    && PlayerPrefs.GetInt("opl") < Application.loadedLevel)
		   {
		   	PlayerPrefs.SetInt("opl", Application.loadedLevel);
		   }
			counter1 = 1;
			iscom = true;
			butttons.SetActive(false);
			player.SetActive(false);
		}
	}

    public void resetvalue()
    {
		// These statics outlive scene loads, so they must be cleared here before a reload.
		ispauseActive = false;
		loading.SetActive(true);
		killedEnimies = 0;
    }
}
