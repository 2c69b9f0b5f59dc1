/*
 * Destroys its game object once it falls behind the main camera's z position.
 */
using UnityEngine;

public class AccItemDelete : MonoBehaviour {

	
	void Start () {
		
	}
	
	
	void Update () {
		if(transform.position.z < Camera.main.transform.position.z){
			Destroy(this.gameObject);
		}
	}
}
