using UnityEngine;
using System.Collections;

public class BeamController : MonoBehaviour {

	float posz;	//ビームの座標
	float startposz;	//ビームの発射座標
	GameObject player;	//プレイヤーの座標を取得
	float posx;	//ビームの左右座標
	float plusamount;	//ビームの射程距離（プラス量）

	// Use this for initialization
	void Start () {
		//ビームの初期設定
		player = GameObject.Find("Player");
		posz = 0.0f;
		// The lane is fixed at launch, so the beam does not follow later sideways moves.
		posx = player.transform.position.x;
		startposz = player.transform.position.z + 5;
		plusamount = 2;
	}
	
	// Update is called once per frame
	void Update () {
		//ビームをプレイヤーの前方に生成・発射する
		posz = posz + plusamount;
		// The start point is re-read every frame, so posz is an offset ahead of the moving player.
		startposz = player.transform.position.z + 5;
		transform.position = new Vector3(posx,0.5f,startposz + posz);

		//ビームが射程距離外のときに終了する
		if(posz >= 200f){
			Destroy(this.gameObject);
		}
	}

	//ビームがオブジェクトに当たったとき
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "ObsObj")
		{
			//下の処理を実行
			plusamount = 0f;	//ビーム射程距離を0にして動きを止める
			GameObject.Find("Explosion01b").GetComponent<ParticleSystem>().Play();	//エフェクト再生
			transform.localScale = new Vector3(0f, 0f, 0f);	//ビームオブジェクトを消す
			StartCoroutine("WaitDes");	//待機処理を呼び出し
		}
	}

	//ビームオブジェクトが消えた時に、1.5秒後にビームオブジェクトを射程距離外にして破棄させる
	IEnumerator WaitDes(){
		yield return new WaitForSeconds (1.5f);
		// Jumping to the range limit makes the next Update destroy the beam.
		posz = 200f;
		plusamount = 2f;
	}
}
