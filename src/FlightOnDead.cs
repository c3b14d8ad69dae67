using UnityEngine;

public class FlightOnDead : MonoBehaviour {

	// A flight that dies is removed from the scene.
	public virtual void OnDead (GameObject killer)
	{
		Destroy (gameObject);
	}
	
}
