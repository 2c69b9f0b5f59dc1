using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject player;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		//カメラ設定
		var playerpos = player.transform.position;
		// Keeps the camera 4 units up and 6 units behind the player, following x.
		transform.position = new Vector3(playerpos.x, 4.0f, playerpos.z - 6);

	}
}
