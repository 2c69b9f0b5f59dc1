/*
 * Spawns a spotlight ahead of the player each time the player's z position moves more than 1000
 * past the last spawn mark.
 */
using UnityEngine;

public class SpotlightGenerator : MonoBehaviour {

	public GameObject spotlight;
	public GameObject player;

	float geneflag;
	float pregeneflag;
	float posx;
	float rangex;
	float between;

	// Use this for initialization
	void Start () {
		geneflag = 0f;
		pregeneflag = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		geneflag = player.transform.position.z;

		between = 1000f;

		// Example: with the mark at 0 and the player at 1000.5, a spotlight is placed at z 2000
		// and the mark moves to 1000.5.
		if (geneflag - pregeneflag > between) {
			GameObject clone = Instantiate(spotlight);
			clone.transform.position = new Vector3 (0f, 30f, pregeneflag + 2000f);

			pregeneflag = geneflag;
		}


	}

}
