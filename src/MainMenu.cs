/*
 * Sets the coin balance to zero if it is missing, and loads the scene whose name a button passes.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if (PlayerPrefs.HasKey ("Coin")) {
				
		} else {
			PlayerPrefs.SetInt("Coin", 0);
			PlayerPrefs.Save();
		}
	}

	public void LevelSellect(string map)
	{
		Application.LoadLevel (map);
	}

}
