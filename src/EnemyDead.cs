/*
 * Adds ScoreAdd points through the scene's GameManager when the killer carries a PlayerManager,
 * then runs the base death handling.
 */
using UnityEngine;

public class EnemyDead : FlightOnDead {

	public int ScoreAdd = 250;
	
	// Use this for initialization
	void Start () {
	
	}
	public override void OnDead (GameObject killer)
	{
		if (killer && killer.gameObject.GetComponent<PlayerManager>()) 
		{
			GameManager gm = (GameManager)FindObjectOfType(typeof(GameManager));
			gm.AddScore(ScoreAdd);
		}
		
		base.OnDead (killer);
	}
	
}
