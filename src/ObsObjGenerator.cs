/*
 * Runs a timed difficulty schedule and spawns obstacles ahead of the player. Update advances a run
 * timer and switches to hard, very hard and nightmare rules at 30, 90 and 120 seconds. It fades
 * the main light toward darker colors just before 60, 90 and 120 seconds, and pops a zone banner
 * in and out a second after each. Each time the player's z moves more than 500 past the last spawn
 * point, it places obstacles and shadows 1000 units ahead of that point. loopcount and count are
 * shared by the light fades and banner animations, so the resets between phases matter.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObsObjGenerator : MonoBehaviour {
	public GameObject obsobjPrefab;			//	オブジェクト取得
	public GameObject obsobjPrefabmove;		//	動くオブジェクト取得
	public GameObject knife;				//	空からナイフ
	public GameObject shadow;				//	影
	public GameObject player;				//	Player取得

	/// <summary>
	/// geneflag is the player's z this frame; pregeneflag is the player's z at the last spawn and
	/// anchors where the next batch goes.
	/// </summary>
	private float geneflag, pregeneflag;
	private float posx, posy, rangex;
	private float mintimer;

	private bool hardmode, veryhard, nightmare;

	/// <summary>
	/// A second obstacle beside a side one appears only if a random value in [0,1] exceeds this: 1
	/// blocks it, 0.8 gives about a 20% chance, and 0 makes it nearly certain.
	/// </summary>
	private float genrate;	//	２つ出る確率（hardmode時）

	public Light mainlight;
	/// <summary>
	/// lr/lg/lb is the light color being faded; sets 1 to 4 are the fade keyframes, and set 1 is
	/// the light's starting color.
	/// </summary>
	private float lr,lg,lb;
	private float lr1,lg1,lb1;
	private float lr2,lg2,lb2;
	private float lr3,lg3,lb3;
	private float lr4,lg4,lb4;

	/// <summary>
	/// loopcount gathers seconds between animation steps and count tallies fade steps; every phase
	/// reuses both.
	/// </summary>
	private float loopcount;
	private int count;

	public GameObject zoneText;
	public GameObject zoneDisp;
	/// <summary>
	/// Current vertical scale of the zone banner, from 0 (flat) to 1 (full height).
	/// </summary>
	private float scy;

	// Use this for initialization
	void Start () {
		geneflag = 0f;
		pregeneflag = 0f;

		mintimer = 0f;

		hardmode = false;
		veryhard = false;
		nightmare = false;

		genrate = 1f;

		lr = mainlight.color.r;
		lg = mainlight.color.g;
		lb = mainlight.color.b;
		lr1 = mainlight.color.r;
		lg1 = mainlight.color.g;
		lb1 = mainlight.color.b;
		lr2 = (16f/255f);
		lg2 = (12f/255f);
		lb2 = (10f/255f);
		lr3 = (15f/255f);
		lg3 = (5f/255f);
		lb3 = (110f/255f);
		lr4 = (70f/255f);
		lg4 = (5f/255f);
		lb4 = (30f/255f);

		loopcount = 0;
		count = 0;

		zoneDisp.SetActive(false);
		scy = 0f;
	}

	// Update is called once per frame
	void Update () {
		//> タイマーカウント
		if (CubeOverController.cubestopflag != 2) {
			// The run timer holds while CubeOverController.cubestopflag equals 2, so every timed
			// phase below pauses with it.
			mintimer += Time.deltaTime;
		}

		//> 30秒からハードモード
		if (mintimer >= 30f && hardmode == false) {
			hardmode = true;
			genrate = 0.8f;
		}

		//<58秒から60秒まで
		if (mintimer > 58f && mintimer < 60f && count < 31) {
			loopcount += Time.deltaTime;
			if(loopcount >= 0.1f) {
				// Each 0.1 s step moves the color 1/30 of the way from keyframe 1 to keyframe 2;
				// for example, a red of 1.0 falls by (1 - 16/255)/30 ≈ 0.031 per step.
				lr -= (lr1-lr2) / 30;
				lg -= (lg1-lg2) / 30;
				lb -= (lb1-lb2) / 30;
				loopcount = 0;
				count += 1;
			}
			mainlight.color = new Color(lr,lg,lb,1.0f);
		}

		//> 60秒からトンネル
		if (mintimer >= 60f && mintimer < 60.1f) {
			// With genrate at 0 almost any random draw passes, so side obstacles nearly always get
			// a centre partner from here on; count and loopcount are cleared for the banner and
			// the next fade.
			genrate = 0f;

			count = 0;
			loopcount = 0;
		}

		//< トンネルのエリアの説明
		if (mintimer >= 61 && mintimer < 62f) {
			loopcount += Time.deltaTime;
			zoneDisp.SetActive(true);

			// The banner grows by 0.1 in height every 0.05 s, reaching full size in about 10
			// steps, or half a second.
			if (loopcount >= 0.05f && scy < 1f) {
				scy += 0.1f;
				zoneDisp.transform.localScale = new Vector3(1f,scy,1f);
				loopcount = 0;
			}
		}
		if (mintimer >= 63 && mintimer < 64f) {
			loopcount += Time.deltaTime;

			if (loopcount >= 0.05f && scy > 0f) {
				scy -= 0.1f;
				// The clamp keeps float drift from pushing the scale below zero.
				if (scy < 0f) {
					scy = 0f;
				}
				zoneDisp.transform.localScale = new Vector3(1f,scy,1f);
				loopcount = 0;
			}
		}
		if (mintimer >= 64f && mintimer < 64.1f) {
			zoneDisp.SetActive(false);
			loopcount = 0;
		}

		//>90秒までに暗くする
		geneflag = player.transform.position.z;
		// The second fade, from keyframe 2 to 3, depends on count having been reset at 60 s.
		if (mintimer > 88f && mintimer < 90f && count < 31) {
			loopcount += Time.deltaTime;
			if(loopcount >= 0.1f) {
				lr -= (lr2-lr3) / 30;
				lg -= (lg2-lg3) / 30;
				lb -= (lb2-lb3) / 30;
				loopcount = 0;
				count += 1;
			}
			mainlight.color = new Color(lr,lg,lb,1.0f);
		}

		//>Very Hardから
		if (mintimer >= 90f && veryhard == false) {
			veryhard = true;
			// This reset gives the fade at 118 s its own step budget.
			count = 0;
			loopcount = 0;
			zoneText.GetComponent<Text>().text = "VERY HARD ZONE";
		}

		if (mintimer >= 91f && mintimer < 92f) {
			loopcount += Time.deltaTime;
			zoneDisp.SetActive(true);

			if (loopcount >= 0.05f && scy < 1f) {
				scy += 0.1f;
				zoneDisp.transform.localScale = new Vector3(1f,scy,1f);
				loopcount = 0;
			}
		}

		if (mintimer >= 93 && mintimer < 94f) {
			loopcount += Time.deltaTime;

			if (loopcount >= 0.05f && scy > 0f) {
				scy -= 0.1f;
				if (scy < 0f) {
					scy = 0f;
				}
				zoneDisp.transform.localScale = new Vector3(1f,scy,1f);
				loopcount = 0;
			}
		}

		if (mintimer >= 94f && mintimer < 94.1f) {
			zoneDisp.SetActive(false);
			loopcount = 0;
		}

		//<118秒～120秒にかけて暗く
		if (mintimer > 118f && mintimer < 120f && count < 31) {
			loopcount += Time.deltaTime;
			if(loopcount >= 0.1f) {
				// The third fade runs from keyframe 3 to keyframe 4.
				lr -= (lr3-lr4) / 30;
				lg -= (lg3-lg4) / 30;
				lb -= (lb3-lb4) / 30;
				loopcount = 0;
				count += 1;
			}
			mainlight.color = new Color(lr,lg,lb,1.0f);
		}

		//>Nightmareから
		if (mintimer >= 120f && nightmare == false) {
			nightmare = true;
			zoneText.GetComponent<Text>().text = "NIGHTMARE ZONE";
		}

		if (mintimer >= 121f && mintimer < 122f) {
			loopcount += Time.deltaTime;
			zoneDisp.SetActive(true);

			if (loopcount >= 0.05f && scy < 1f) {
				scy += 0.1f;
				zoneDisp.transform.localScale = new Vector3(1f,scy,1f);
				loopcount = 0;
			}
		}

		if (mintimer >= 123 && mintimer < 124f) {
			loopcount += Time.deltaTime;

			if (loopcount >= 0.05f && scy > 0f) {
				scy -= 0.1f;
				if (scy < 0f) {
					scy = 0f;
				}
				zoneDisp.transform.localScale = new Vector3(1f,scy,1f);
				loopcount = 0;
			}
		}

		if (mintimer >= 124f && mintimer < 124.1f) {
			zoneDisp.SetActive(false);
			loopcount = 0;
		}

		geneflag = player.transform.position.z;
		// For example, with pregeneflag at 0 and the player at z 501, obstacles go to z 1000,
		// shadows to 999.5, and pregeneflag becomes 501.
		if (geneflag - pregeneflag > 500) {

			rangex = Random.Range (-1f, 1f);					// ランダムの値を取得

			// Before hard mode, one obstacle goes in a lane picked from rangex: below -0.5 it goes
			// left (-5), above 0.5 right (5), otherwise centre, roughly 25/50/25.
			if (hardmode == false) {
				posx = 0;

				GameObject prefab = Instantiate (obsobjPrefab);	// 障害物を発射地点に生成する
				GameObject shad = Instantiate (shadow);	// 影を発射地点に生成する

				if (rangex < -0.5f) {
					posx = -5f;
				} else if (rangex > 0.5f) {
					posx = 5f;
				}

				prefab.transform.position = new Vector3 (posx, -0.75f, pregeneflag + 1000f);	// 障害物を発射地点に生成する
				shad.transform.position = new Vector3 (posx, -0.7f, pregeneflag + 1000f-0.5f);	// 影を発射地点に生成する
			} else {
				GameObject prefab1 = Instantiate (obsobjPrefab);	// 障害物１つ目を発射地点に生成する
				GameObject prefab2 = Instantiate (obsobjPrefab);	// 障害物２つ目を発射地点に生成する
				GameObject prefab3 = Instantiate (obsobjPrefabmove);// 移動する障害物を発射地点に生成する
				GameObject shad1 = Instantiate (shadow);			// 影１つ目を発射地点に生成する
				GameObject shad2 = Instantiate (shadow);			// 影２つ目を発射地点に生成する
				GameObject shad3 = Instantiate (shadow);			// 影３つ目を発射地点に生成する

				// Hard mode splits rangex into thirds: the outer thirds give a side obstacle with
				// a possible centre partner; the middle third gives the moving obstacle once very
				// hard is on, otherwise obstacles on both sides.
				if (rangex < -0.33f) {
					prefab1.transform.position = new Vector3 (-5f, -0.75f, pregeneflag + 1000f);	// 障害物１つ目を発射地点に生成する
					shad1.transform.position = new Vector3 (-5f, -0.7f, pregeneflag + 1000f-0.5f);	// 影１つ目を発射地点に生成する
					if (Random.Range(0f,1f) > genrate) {
						prefab2.transform.position = new Vector3 (0f, -0.75f, pregeneflag + 1000f);	// 障害物２つ目を発射地点に生成する
						shad2.transform.position = new Vector3 (0f, -0.7f, pregeneflag + 1000f-0.5f);	// 影２つ目を発射地点に生成する
					}
				} else if (rangex > 0.33f) {
					prefab1.transform.position = new Vector3 (5f, -0.75f, pregeneflag + 1000f);	// 障害物１つ目を発射地点に生成する
					shad1.transform.position = new Vector3 (5f, -0.7f, pregeneflag + 1000f-0.5f);	// 影１つ目を発射地点に生成する
					if (Random.Range(0f,1f) > genrate) {
						prefab2.transform.position = new Vector3 (0f, -0.75f, pregeneflag + 1000f);	// 障害物２つ目を発射地点に生成する
						shad2.transform.position = new Vector3 (0f, -0.7f, pregeneflag + 1000f-0.5f);	// 影２つ目を発射地点に生成する
					}
				} else if (veryhard == true) {
					prefab3.transform.position = new Vector3 (0f, -0.75f, pregeneflag + 1000f);	// 動く障害物を発射地点に生成する
				} else {
					prefab1.transform.position = new Vector3 (-5f, -0.75f, pregeneflag + 1000f);		// 障害物１つ目を発射地点に生成する
					prefab2.transform.position = new Vector3 (5f, -0.75f, pregeneflag + 1000f);		// 障害物２つ目を発射地点に生成する

					shad1.transform.position = new Vector3 (-5f, -0.7f, pregeneflag + 1000f-0.5f);	// 影１つ目を発射地点に生成する
					shad2.transform.position = new Vector3 (5f, -0.7f, pregeneflag + 1000f-0.5f);	// 影２つ目を発射地点に生成する
				}

				if (nightmare == true) {
					// In nightmare a knife is also dropped from 50 units up, 200 units nearer than
					// the obstacles, in a lane chosen with ±0.4 cut-offs (about 30/40/30).
					GameObject prefabknife = Instantiate (knife);	// 空からナイフ生成する
					rangex = Random.Range (-1f, 1f);				// ランダムの値を取得
					posx = 0f;
					if (rangex < -0.4f) {
						posx = -5f;
					} else if (rangex > 0.4f) {
						posx = 5f;
					}
					prefabknife.transform.position = new Vector3 (posx, 50f, pregeneflag + 1000f-200f);	// 空からナイフ生成する
				}


			}

			// The next spawn is anchored on the player's position now, not on the previous spawn
			// spot.
			pregeneflag = geneflag;
		}
	}
}
