/*
 * Adds one point through GamePlaying when the player's center reaches this obstacle's z, and
 * destroys the obstacle once the player is over 10 units past it.
 */
using UnityEngine;

public class ObstacleDestroyer : MonoBehaviour {

	public GameObject Player_Center;
    public GameObject Player;
    private GamePlaying gamePlaying;
	private float Player_z, My_z;
	private bool passed = false;

	// Use this for initialization
	void Start () {
        gamePlaying = Player.GetComponent<GamePlaying>();
	}
	
	// Update is called once per frame
	void Update () {
		Player_z = Player_Center.transform.position.z;
		My_z = this.transform.position.z;
		if (Player_z >= My_z) {
			// passed keeps the award to one per obstacle, although the check runs every frame.
			if (passed == false) {
				gamePlaying.ScoreCountUp ();
				passed = true;
			}
		}
		if ((Player_z - My_z) > 10) {
			Destroy (this.gameObject);
		}
	}
}
