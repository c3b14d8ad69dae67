using UnityEngine;

// Marks the player's object, so that EnemyDead can tell the player's kills.
public class PlayerManager : MonoBehaviour {

}
