/*
 * Drives a chasing object along z behind the player, placing it at z -517 at start and setting its
 * Rigidbody velocity each frame from addspeed. Once per second, addspeed moves toward the player's
 * best observed speed. The static StopCube and RestartCube methods change the shared cubestopflag:
 * 1 halts the object, 2 marks it as stopped, 3 resumes it at 80% of the best speed, and 4
 * continues the chase.
 */
using UnityEngine;

public class CubeOverController : MonoBehaviour {

	public static Rigidbody rb;
	public static float speed;	//画面に表示される速度
	static float addspeed;	//加算速度
	float maxspeed;	//最高速度
	float timer;	//時間設定
	int timecount;	//1秒ごとの計算
	public GameObject cubeover;	//プレイヤーの後ろを追いかけるオブジェクト
	public GameObject player;	//プレイヤーの情報取得
	static float spz;
	public static int cubestopflag;	//速度加算をストップさせる変数
	float pspeed;	//cubeover追い付き用、プレイヤーの速度取得
	float pmax;	//cubeover追い付き用、プレイヤーの最高速度
	float dist;	//cubeOverとプレイヤーの距離

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody>();

		//CubeOverの移動初期設定
		timer = 0;
        addspeed = 101.0f;
        speed = 0.0f;
		timecount = 0;
		cubeover.transform.position = new Vector3 (0,0,-517);
		maxspeed = PlayerController.ReturnTopspeed ();	//プレイヤー追い付き用の設定
		cubestopflag = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		dist = player.transform.position.z - cubeover.transform.position.z;	//プレイヤーとオブジェクトの距離取得

		//毎秒ごとの速度加算
		if(timer >= 1){
			if(cubestopflag == 0 || cubestopflag == 4){
				timecount++;	//オブジェクトの最低速度を固定
			// The fourth tick lowers the starting speed of 101 to 80. From the fifth tick on, the
			// speed follows the player: a new best of 200 within 500 units gives 0.95 × 200 = 190.
			if(timecount == 4){addspeed = 80;}
			if(timecount >= 5){
				//プレイヤーが高速のとき、最高速度の手前まで速度プラス
				pspeed = PlayerController.ReturnPlayerSpeed();
				if(addspeed <= maxspeed - 5 && pspeed > 150f){
					if(dist > 300){addspeed += 0.8f;}else{addspeed += 0.3f;}
				}
				if(pmax < pspeed){
					pmax = pspeed;
					if(dist < 500 && addspeed < pmax){
						if(pspeed < 150f){
							addspeed = pmax *0.75f;
						}else{
							addspeed = pmax *0.95f;
						}
					}else{addspeed = pmax *0.99f;}
				}
			}
					// The timer resets only in states 0 and 4, so it keeps growing while the
					// object is stopped, and the first tick after a restart fires at once.
					timer = 0;
				}
		}

		rb.velocity = new Vector3 (0, 0, addspeed);	//オブジェクトに速度加算

		//速度加算をストップ（false）
		if(cubestopflag == 1){
			if(rb.velocity.z > 0){
				rb.velocity = new Vector3 (0, 0, 0);	//速度加算でストップ
			}
		}

		//完全ストップ(0,0,0)
		if(cubestopflag == 1){
			if(rb.velocity.z == 0){cubestopflag = 2;}
		}

		//スタート（true）
		if(cubestopflag == 3){
			addspeed = pmax *0.80f;
			cubestopflag = 4;
		}

		speed = rb.velocity.z * 2.0f;	//画面に表示される速度（プレイヤーと連動）

		spz = rb.velocity.z;
	}

	//画面表示用の速度取得
	public static float GetCubeSpeed(){
		return speed;
	}

	public static void StopCube(){
		cubestopflag = 1;	//0で速度加算、1で速度加算ストップ
        addspeed = 0;
	}

	public static void RestartCube(){
		cubestopflag = 3;	//true
	}
}
