/*
 * Shows the tutorial for five seconds on the first run only and records that run; later runs
 * destroy it at once.
 */
using UnityEngine;

public class Tut : MonoBehaviour {

	public Transform tutorial;
	// Use this for initialization
	void Start () {
		if (!PlayerPrefs.HasKey("Tutorial"))
		{
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.Save();
			tutorial.gameObject.SetActive(true);
			Invoke("endtut", 5f);
		}
		else
		{
			endtut();
		}
	}
	
	void endtut()
	{
		Destroy(tutorial.gameObject);
	}
	
}
