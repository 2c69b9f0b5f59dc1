/*
 * Spawns a pickup ahead of the player each time the player has moved more than 500 units along z
 * since the last spawn. Every tenth spawn may be the super prefab. Once breaktimer passes 60
 * seconds, other spawns sometimes use the break prefab.
 */
using UnityEngine;

public class AccItemGenerator : MonoBehaviour {
	//アクセルオブジェクト、ポジション、広さ・レンジ、生成間隔
	public GameObject accitemPrefab;
	public GameObject breakPrefab;
	public GameObject superPrefab;
	public GameObject player;
	float geneflag;
	float pregeneflag;
	float posx;
	float rangex;
	float speedj;
	float between;
	float breaktimer;
	int supercount;
	GameObject go;

	// Use this for initialization
	void Start () {
		geneflag = 0;
		pregeneflag = 0;
		supercount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		breaktimer = breaktimer + Time.deltaTime;

		geneflag = player.transform.position.z;
		speedj = player.GetComponent<Rigidbody>().velocity.z * 2;
		//アイテム生成間隔
		between = 500;
		if(geneflag - pregeneflag > between){
			supercount++;

			//アイテム生成処理
			if(supercount == 10){
				if(Random.Range(0,100) > 70){
					go = Instantiate(superPrefab);
				}else{
					go = Instantiate(accitemPrefab);
				}
				supercount = 0;
			}else if(breaktimer >= 60f && Random.Range(0,100) > 90){
				go = Instantiate(breakPrefab);
			}else{
				go = Instantiate(accitemPrefab);
			}

			rangex = Random.Range(-1.0f,1.0f);
			posx = 0.0f;
			// Chooses one of three lanes: x -5, 0 or 5.
			if(rangex < - 0.5f){
				posx = -5.0f;
			}else if(rangex > 0.5f){
				posx = 5.0f;
			}

			// The offset counts from the previous spawn marker, not the current position, so with
			// a marker of 0 and the player at 520 the item lands at z 1250.
			go.transform.position = new Vector3(posx,-0.68f,pregeneflag + 1250);
			pregeneflag = geneflag;
		}

	}
}
