using UnityEngine;

public class GameManager : MonoBehaviour {

	public int score;

	// The best score that Main shows is kept at the highest score reached.
	public void AddScore (int add)
	{
		score += add;
		if (score > PlayerPrefs.GetInt ("BestScore")) {
			PlayerPrefs.SetInt ("BestScore", score);
			PlayerPrefs.Save ();
		}
	}
	
}
