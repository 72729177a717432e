/*
 * Turns clicks on on-screen buttons into game actions. Each frame it casts a ray from the UI
 * camera through the mouse and picks the action by the name of the collider hit. Shooting goes to
 * a GunHanddle, and pause and reset go to the GAMEStates on the same object.
 */
using UnityEngine;

public class ButtonsRaycasting : MonoBehaviour {
	Ray ray;
	RaycastHit hit;

	public Camera uicam;

	public GameObject cam1;
	public GameObject cam2;
	public GameObject cam3;
	/// <summary>
	/// Static so other scripts can see a shot was fired; this class only ever sets it to true.
	/// </summary>
	public static bool isShoot;

	private GunHanddle gunHanddle;

	void Start()
	{
		gunHanddle = FindObjectOfType<GunHanddle>();
	}
	// Update is called once per frame
	void Update ()
	{
		ray = uicam.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast(ray,out hit)) {
			// Actions fire on release; the press branch below only tints the button.
			if(Input.GetMouseButtonUp(0))
			{
				ButtonSelector(hit.collider.name,false);
				if(hit.collider.name == "shoot")
				{
					gunHanddle.Shoot();
					isShoot = true;
				}
				if(hit.collider.name == "camera")
				{
					// Cycles cam1, cam2, cam3, then back to cam1; if none is active, the last
					// branch turns cam1 on.
					if(cam1.activeSelf)
					{
						cam1.SetActive(false);
						cam2.SetActive(true);
					}
					else if(cam2.activeSelf)
					{
						cam2.SetActive(false);
						cam3.SetActive(true);
					}
					else
					{
						cam3.SetActive(false);
						cam1.SetActive(true);
					}
				}
				if(hit.collider.name == "rate")
				{
					Application.OpenURL("market://details?id=com.dalvotra.commandofpsattack");
				}

				if(hit.collider.name == "resume")
				{
					GetComponent<GAMEStates>().ispause(false);
					AdController.initAdWithSectionId("YOUR_AD_SECTION_ID",AdController.TYPE_DISPLAY);
					AdController.loadAd();
				}
				if(hit.collider.name == "restart")
				{
					// The kill count and pause flag are static and would survive the reload, so
					// they are cleared first.
					GetComponent<GAMEStates>().resetvalue();
					Application.LoadLevel(Application.loadedLevelName);
					Ads_Manager.ShowInterstitial();
				}
				if(hit.collider.name == "menu")
				{
					GetComponent<GAMEStates>().resetvalue();
					Application.LoadLevel("MenuScene");
					Ads_Manager.ShowInterstitial();
				}
				if(hit.collider.name == "pause")
				{
					GetComponent<GAMEStates>().ispause(true);
					Ads_Manager.ShowInterstitial();
				}
				if(hit.collider.name == "next")
				{
					Ads_Manager.ShowInterstitial();
					GetComponent<GAMEStates>().resetvalue();
					Application.LoadLevel(Application.loadedLevel+1);
				}
			}
			if(Input.GetMouseButtonDown(0))
			{
				ButtonSelector(hit.collider.name,true);
			}
		}
	}

	void ButtonSelector(string go, bool a)
	{
		// Press tints the named object gray and release tints it white; objects without a
		// SpriteRenderer are left unchanged.
		SpriteRenderer gocol = GameObject.Find(go).GetComponent<SpriteRenderer> ();
		if(gocol != null)
		{
			if(a)
			{
				gocol.color = Color.gray;
			}
			else
			{
				gocol.color = Color.white;
			}
		}
	}
}
