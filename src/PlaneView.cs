/*
 * Once the scene's "BackgroundPlane" object exists, sets its sprite from planes by level, cycling
 * every six levels, then stops checking. Levels 1 and 7 share index 0. Out-of-range or negative
 * indexes, such as the -1 from level 0, fall back to 0.
 */
using UnityEngine;
using GameControl;

public class PlaneView : MonoBehaviour 
{
	public Sprite[] planes;

	private bool backgroundSetSucess;

	// Use this for initialization
	void Start () 
	{
		backgroundSetSucess = false;
	}

	// Update is called once per frame
	void Update () 
	{

		if(backgroundSetSucess) 
		{
			return;
		}

		GameObject plane = GameObject.Find("BackgroundPlane");

		if(null != plane)
		{
			int currentLevel = GameController.GetInstance().levelManager.GetCurrentLevel();
			int planeIndex = (currentLevel -1) % 6;

			if(planeIndex >= planes.Length ||  planeIndex < 0) 
			{
				planeIndex = 0;
			}

			plane.GetComponent<SpriteRenderer> ().sprite = planes [planeIndex];
			backgroundSetSucess = true;
		}
	
	}
}
