/*
 * Drives the player in a forward runner. Start chooses the character's stats and model from
 * PlayerPrefs and places the camera, and Update then reads each frame in order. Update eases the
 * camera in, shows the ready, go and continue-countdown texts, and turns taps and swipes into a
 * pending action in movedir. It then moves the player one lane, fades the push in vector.z into
 * force, clamps and decays speed, and shows warnings. OnTriggerEnter changes the push and lives
 * according to the tag it meets, and a fatal hit sets stopflag so Update runs a spin-down. Static
 * fields are read through the Return methods, and Continue resets them so Update's countdown
 * relaunches the run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
		/// <summary>
		/// Only z is used: a push that OnTriggerEnter raises or lowers and Update fades toward 0
		/// while applying it as force.
		/// </summary>
		public Vector3 vector;
		public float zspeed;
		public float xspeed;
		public float decspeedz;
		private Vector2 startPos;
		private Vector2 endPos;
		/// <summary>
		/// Number of one-unit steps in a lane change, so a change moves x by 5, for example from 0
		/// to 5.
		/// </summary>
		private	int movex = 5;
		public GameObject player;
		public GameObject playeranim;
		public GameObject limit;
		public GameObject redscreen;
		private	bool damageflag;
		private float damagetime;
		private float swipeLengthx;
		private float swipeLengthy;
		/// <summary>
		/// Current lane: 0 at x 0, 1 at x 5, 2 at x -5. Moving toward the edge the player already
		/// occupies is blocked.
		/// </summary>
		private int playerposx;
		private int loopcounter;
		private float jumpcounter;
		private bool pushflag;
		/// <summary>
		/// 0 means a beam may fire. After a shot it counts up from 1 by deltaTime and returns to 0
		/// at 3, so shots are about 2 seconds apart.
		/// </summary>
		private float beamcounter;
		public static int zandan;
		private Animator animator;
		public GameObject[] chr = new GameObject[30];
		public GameObject beamPrefab;
		AudioSource sound01;
		AudioSource sound02;
		AudioSource sound03;
		AudioSource sound04;
		AudioSource sound05;
		public GameObject tooslowText;
		public GameObject cubeOver;
		public GameObject dangerText;
		private float dangerdistance;
		public GameObject peffect;
		private BoxCollider b = new BoxCollider ();
		/// <summary>
		/// True once the player passes z 0 or Continue runs, and cleared during the game-over
		/// spin-down; gates touch reading, deceleration and warnings.
		/// </summary>
		private static bool inputflag;
		private float timer;
		public GameObject maincam;
		private float camposx;
		private float camposy;
		private float camposz;
		private float camrotx;
		private float camroty;
		private float camrotz;
		private float cx;
		private float cy;
		private float cz;
		private float camstartposx;
		private float camstartposy;
		private float camstartposz;
		private float camstartrotx;
		private float camstartroty;
		private float camstartrotz;
		private float camendposx;
		private float camendposy;
		private float camendposz;
		private float camendrotx;
		private float camendroty;
		private float camendrotz;
		private float crx;
		private float cry;
		private float crz;
		private float second;
		private float camcounter;
		private float camtimer;
		private bool camfix;
		/// <summary>
		/// Set by a fatal hit or the CubeOver and cleared only by Continue; blocks input and item
		/// pickups while Update spins the player down.
		/// </summary>
		private static bool stopflag;
		private static float stopcount;
		/// <summary>
		/// Captured from the speed every frame while not stopping, so the spin-down starts from the
		/// speed at the moment of the hit.
		/// </summary>
		private static float stopspeed;
		private float dectimer;
		public GameObject readyText;
		public GameObject goText;
		private float gotimer;
		/// <summary>
		/// Static so that the static Continue can restore the same character's beams and lives.
		/// </summary>
		private static int mychrno;
		public static float topspeed;
		/// <summary>
		/// Speed removed every 0.1 seconds while input is on.
		/// </summary>
		private float gensoku;
		/// <summary>
		/// Push added by an AccItem. A SuperAccItem adds twice this, and a BreakItem removes three
		/// quarters of it.
		/// </summary>
		private float kasoku;
		private float roty;
		/// <summary>
		/// Collider size read once in Start, so the z size can be rescaled from speed each frame
		/// without compounding.
		/// </summary>
		private float bcx;
		private float bcy;
		private float bcz;
		private static Rigidbody rigid = new Rigidbody ();
		public static int life = 3;
		private float camdivisor;
		private static float contspeed;
		/// <summary>
		/// 1 while the continue countdown runs, which also makes obstacles harmless. Set to 2 when
		/// the countdown ends or the CubeOver is hit.
		/// </summary>
		private static int contflag;
		/// <summary>
		/// 1 from Continue until the relaunch at 3 seconds, so the velocity is set only once.
		/// </summary>
		private static int contstart;
		private float conttimer;
		private float blinktimer;
		private float stoptimecount;
		public GameObject count3;
		public GameObject count2;
		public GameObject count1;
		private float looptimer;
		private	int releaseflag;
		public GameObject ps4;
		private ParticleSystem ps;
		private ParticleSystem.MainModule main;
		/// <summary>
		/// Tracks whether ps is playing, so Play and Stop are called only when speed crosses 375.
		/// </summary>
		private int pflag;
		private int swipecont;
		/// <summary>
		/// When 0, swipe length is measured while the button is held; otherwise it is measured only
		/// on release.
		/// </summary>
		private int flick;
		public GameObject pausePanel;
		/// <summary>
		/// Set on pause and on resume, so that the tap which closed the pause panel cancels the
		/// beam it would otherwise fire.
		/// </summary>
		private int pauseflag;
		private float spcont = 10f;
		/// <summary>
		/// Pending action: 0 none, 1 move right, 2 move left, 3 fire a beam.
		/// </summary>
		private static int movedir = 0;
		/// <summary>
		/// True while an action is pending; no new press or release is read until it clears.
		/// </summary>
		private static bool moveflag = false;
	
		void Start ()
		{
				rigid = GetComponent<Rigidbody> ();
				player = GameObject.Find ("Player");
				playeranim = GameObject.Find ("PlayerAnim");
				ps = GameObject.Find ("PartcleEmitter04").GetComponent<ParticleSystem> ();
				main = ps.main;

				// Launches at 100 forward, then clears vector.z so the same 100 is not applied
				// again as a push in Update.
				vector.z = 100;
				rigid.velocity = new Vector3 (0, 0, vector.z);
				vector.z = 0;
				jumpcounter = -1;
				beamcounter = 0f;
				// Needs at least five AudioSources on this object: accel, damage, beam, brake and
				// super accel, in that order.
				AudioSource[] sounds = GetComponents<AudioSource> ();
				sound01 = sounds [0];
				sound02 = sounds [1];
				sound03 = sounds [2];
				sound04 = sounds [3];
				sound05 = sounds [4];
				inputflag = false;
				movedir = 0;
				moveflag = false;
				timer = 0f;
				second = 0f;
				camstartposx = 7f;
				camstartposy = 40f;
				camstartposz = 3.5f;
				camposx = camstartposx;
				camposy = camstartposy;
				camposz = camstartposz;
				maincam.transform.localPosition = new Vector3 (camposx, camposy, camposz);
				camstartrotx = 25f;
				camstartroty = -130f;
				camstartrotz = 0f;
				camrotx = camstartrotx;
				camroty = camstartroty;
				camrotz = camstartrotz;
				maincam.transform.localEulerAngles = new Vector3 (camrotx, camroty, camrotz);
				camendposx = 0f;
				camendposy = 15.53f;
				camendposz = -5.0f;
				camendrotx = 12.2f;
				camendroty = 0f;
				camendrotz = 0f;
				camcounter = 0f;
				camtimer = 0f;
				camfix = false;
				cx = 0f;
				cy = 0f;
				cz = 0f;
				stopflag = false;
				stopcount = 50;
				stopspeed = 0;
				dectimer = 0f;
				gotimer = 0f;
				goText.SetActive (false);
				readyText.SetActive (false);
				// Any value without its own case, including 0 when the key is missing, uses chr[0]
				// with the default stats.
				mychrno = PlayerPrefs.GetInt ("MY CHR");
				switch (mychrno) {
				case 1:
						chr [0].SetActive (true);
						topspeed = 400;
						zandan = 3;
						gensoku = 0.25f;
						kasoku = 75f;
						life = 2;
						break;
				case 2:
						chr [1].SetActive (true);
						topspeed = 400.0f;
						zandan = 4;
						gensoku = 0.28f;
						kasoku = 78;
						life = 2;
						break;
				case 3:
						chr [2].SetActive (true);
						topspeed = 425f;
						zandan = 0;
						gensoku = 0.28f;
						kasoku = 78f;
						life = 3;
						break;
				case 4:
						chr [3].SetActive (true);
						topspeed = 450f;
						zandan = 5;
						gensoku = 0.3f;
						kasoku = 85f;
						life = 2;
						break;	
				case 5:
						chr [4].SetActive (true);
						topspeed = 450f;
						zandan = 5;
						gensoku = 0.29f;	
						kasoku = 83f;
						life = 2;
						break;
				case 6:
						chr [5].SetActive (true);
						topspeed = 500f;
						zandan = 6;
						gensoku = 0.32f;	
						kasoku = 90f;	
						life = 2;	
						break;
				case 7:
						chr [6].SetActive (true);
						topspeed = 500f;
						zandan = 6;
						gensoku = 0.3f;	
						kasoku = 87f;
						life = 2;
						break;
				case 8:
						chr [7].SetActive (true);
						topspeed = 550f;
						zandan = 7;
						gensoku = 0.32f;	
						kasoku = 95f;	
						life = 3;
						break;
				case 9:
						chr [8].SetActive (true);
						topspeed = 550f;
						zandan = 7;
						gensoku = 0.3f;	
						kasoku = 92f;
						life = 3;
						break;
				case 10:
						chr [9].SetActive (true);
						topspeed = 600f;
						zandan = 8;
						gensoku = 0.3f;
						kasoku = 98f;	
						life = 3;
						break;
				case 11:
						chr [10].SetActive (true);
						topspeed = 700f;
						zandan = 10;
						gensoku = 0.35f;	
						kasoku = 103f;	
						life = 3;
						break;
				case 12:
						chr [11].SetActive (true);
						topspeed = 430f;
						zandan = 5;
						gensoku = 0.25f;
						kasoku = 76f;
						life = 2;
				break;
				default:
						chr [0].SetActive (true);
						topspeed = 400f;
						zandan = 3;
						gensoku = 0.26f;
						kasoku = 76;
						life = 3;
						break;
				}
				bcx = player.GetComponent<BoxCollider> ().size.x;
				bcy = player.GetComponent<BoxCollider> ().size.y;
				bcz = player.GetComponent<BoxCollider> ().size.z;	
				contflag = 0;
				conttimer = 0f;
				blinktimer = 0f;
				count3.SetActive (false);
				count2.SetActive (false);
				count1.SetActive (false); 
				looptimer = 0f;
				releaseflag = 0;
				pflag = 0;
				swipecont = 0;
				flick = PlayerPrefs.GetInt ("FLICK");
				pauseflag = 0;
				contstart = 0;
		}
	
		void Update ()
		{ 
				if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown (KeyCode.Escape)) {
						Time.timeScale = 0f;
						pausePanel.SetActive (true);
						pauseflag = 1;
				}
				// Once the player reaches z 0, input turns on and GO shows until gotimer reaches
				// 1.5. When gotimer passes 2, this block stops running.
				if (player.transform.position.z >= 0 && gotimer < 2) {
						inputflag = true;
						goText.SetActive (true);
						gotimer += Time.deltaTime;
						if (gotimer >= 1.5f) {
								goText.SetActive (false);
						}
				}
				camdivisor = 14f;
				// After 1.5 seconds the camera moves a fourteenth of its remaining distance each
				// frame; for example y first goes from 40 by (15.53-40)/14, about -1.75.
				if (timer >= 1.5f) {
						if (camtimer < 3 && camcounter < 90) {
								cx = (camendposx - camposx) / camdivisor;
								camposx += cx;	
								cy = (camendposy - camposy) / camdivisor;
								camposy += cy;
								cz = (camendposz - camposz) / camdivisor;
								camposz += cz;
								crx = (camendrotx - camrotx) / camdivisor;
								camrotx += crx;
								cry = (camendroty - camroty) / camdivisor;
								camroty += cry;
								crz = (camendrotz - camrotz) / camdivisor;
								camrotz += crz;
						}
						camtimer += Time.deltaTime;	
						camcounter += 1; 
						maincam.transform.localPosition = new Vector3 (camposx, camposy, camposz);
						maincam.transform.localEulerAngles = new Vector3 (camrotx, camroty, camrotz);
				} 
				// camcounter counts frames, not time, and on frame 90 the camera snaps exactly to
				// the end pose.
				if (camcounter == 90 && !camfix) {
						maincam.transform.localPosition = new Vector3 (camendposx, camendposy, camendposz);
						maincam.transform.localEulerAngles = new Vector3 (camendrotx, camendroty, camendrotz);
						camfix = true; 
				}
				if (camtimer < 3) {
						if (camtimer >= 1f && camtimer < 2.9f) {
								readyText.SetActive (true);
						}
						if (camtimer >= 2.9f) {
								readyText.SetActive (false);
						}
				}
				timer += Time.deltaTime;
				// The countdown shows 3, 2 and 1 for a second each, then GO from 3 to 4 seconds.
				// The player blinks every 0.25 seconds after 3 seconds and is solid again after
				// 6.1.
				if (contflag == 1) {
						conttimer += Time.deltaTime;
						blinktimer += Time.deltaTime;
						if (conttimer < 1f) {
								count3.SetActive (true);
						}
						if (conttimer >= 1f && conttimer < 2f) {
								count3.SetActive (false);
								count2.SetActive (true);
						}
						if (conttimer >= 2f && conttimer < 3f) {
								count2.SetActive (false);
								count1.SetActive (true);
						}
						if (conttimer >= 3f && conttimer < 4f) {
								count1.SetActive (false);
								goText.SetActive (true);
								// Relaunches once at the saved speed, with a floor of 100.
								if (contstart == 1) {
										if (contspeed < 100)
												contspeed = 100;
										rigid.velocity = new Vector3 (0, 0, contspeed);
										CubeOverController.RestartCube ();
										contstart = 0;
								}
						}
						if (conttimer >= 4f) {
								goText.SetActive (false);
						}
						//Blinking timer
						if (conttimer > 3f) {
								if (blinktimer <= 0.25f) {
										playeranim.SetActive (true);
								} else {
										playeranim.SetActive (false);
										if (blinktimer > 0.5f) {
												blinktimer = 0.0f;
										}
								}
						}			
						if (conttimer > 6.1f) {
								contflag = 2;
								playeranim.SetActive (true);						
						}
				}
				if (inputflag == true) {
					if (stopflag == false) {
						if (movedir == 0) {
								// On Android, a drag adds up from the press point. Elsewhere,
								// horizontal drift under 150 pixels moves the start along, so only
								// a jump of more than 5 pixels within one frame counts as a swipe.
								if (Application.platform == RuntimePlatform.Android) {
										if (moveflag == false) {
												if (Input.GetMouseButtonDown (0)) {
														startPos = Input.mousePosition;
														pushflag = true;
												} else if (Input.GetMouseButton (0)) {
														if (flick == 0) {
																endPos = Input.mousePosition; 
																swipeLengthy = endPos.y - startPos.y;
																swipeLengthx = endPos.x - startPos.x;
														}
												} else if (Input.GetMouseButtonUp (0)) {
														releaseflag = 1;
														swipecont = 0;
														endPos = Input.mousePosition;
														swipeLengthy = endPos.y - startPos.y;
														swipeLengthx = endPos.x - startPos.x;
														// A release within 3 pixels of the press counts as a
														// tap and fires a beam, but only while beamcounter
														// is 0.
														if (System.Math.Abs (swipeLengthy) <= 3 && System.Math.Abs (swipeLengthx) <= 3 && beamcounter == 0) {
																moveflag = true;
																movedir = 3;
														}
														pushflag = false;
												}
										}
								} else {
										if (moveflag == false) {
												if (Input.GetMouseButtonDown (0)) {
														startPos = Input.mousePosition;
														pushflag = true;
														releaseflag = 0;
												} else if (Input.GetMouseButton (0)) {
														if (flick == 0) {
																endPos = Input.mousePosition; 
																swipeLengthy = endPos.y - startPos.y;
																swipeLengthx = endPos.x - startPos.x;
																if (System.Math.Abs (swipeLengthx) < 150) {
																		startPos.x = endPos.x;
																}
														}
												} else if (Input.GetMouseButtonUp (0)) {
														endPos = Input.mousePosition; 
														swipeLengthy = endPos.y - startPos.y;
														swipeLengthx = endPos.x - startPos.x;
														releaseflag = 1;
														swipecont = 0;
														if (System.Math.Abs (swipeLengthy) <= 4 && System.Math.Abs (swipeLengthx) <= 4 && beamcounter == 0) { 
																moveflag = true;
																movedir = 3;
														}
														pushflag = false;
												}
										}
								}
						}
					}
				}
				// A swipe of more than 5 pixels to the right moves the player unless it is already
				// in lane 1. Clearing the length and the start means the drag must travel another
				// 5 pixels before it moves again.
				if (swipeLengthx > 5.0f && playerposx != 1 && swipecont == 0) {
						moveflag = true;
						movedir = 1;
						swipeLengthx = 0;
						startPos = endPos;
				}
				if (swipeLengthx < -5.0f && playerposx != 2 && swipecont == 0) {
						moveflag = true;
						movedir = 2;
						swipeLengthx = 0;
						startPos = endPos;
				}
				// During the first 0.05 seconds of a continue, any pending action is dropped.
				if (contflag == 1 && conttimer < 0.05f) {
						movedir = 0;
						moveflag = false;
				}
				// A pending pause flag consumes this tap instead of firing.
				if (movedir == 3 && beamcounter == 0) {
						if (pauseflag == 1) {
								pauseflag = 0;
								movedir = 0;
								moveflag = false;
						} else {
								// With no beams left nothing spawns, but the cooldown still
								// starts.
								if (zandan > 0) {
										Instantiate (beamPrefab);
										sound03.PlayOneShot (sound03.clip);
										zandan--;
								}
								beamcounter = 1f;
								movedir = 0;
								moveflag = false;
						}
				}
				if (beamcounter >= 1) {
						beamcounter += Time.deltaTime;
						if (beamcounter >= 3) {
								beamcounter = 0;
						}
				}
				// Moves one unit after more than 0.015 seconds have passed, so a full lane change
				// takes at least 5 such intervals.
				if (movedir == 1 && playerposx != 1) {
						looptimer += Time.deltaTime;
						if (looptimer > 0.015f) {
								base.transform.position += new Vector3 (1f, 0f, 0); 
								loopcounter += 1;
								looptimer = 0;
						}
				}
				if (movedir == 2 && playerposx != 2) {
						looptimer += Time.deltaTime;
						if (looptimer > 0.015f) {
								base.transform.position += new Vector3 (-1f, 0f, 0); 
								loopcounter += 1;
								looptimer = 0;
						}
				}
				// After five steps the lane is read back from x within 0.01, so x 4.995 still
				// counts as lane 1.
				if (loopcounter >= movex) {
						if (base.transform.position.x >= 4.99) {
								playerposx = 1;
						}
						if (base.transform.position.x <= -4.99) {
								playerposx = 2;
						}
						if (base.transform.position.x < 0.01) {
								if (base.transform.position.x > -0.01) {
										playerposx = 0;
								}
						}
						movedir = 0;
						moveflag = false;
						loopcounter = 0;
						// After a release, a nearby start point is reset so leftover swipe length
						// cannot start another move.
						if (releaseflag == 1 && System.Math.Abs (startPos.x - endPos.x) < 250) {
								startPos = endPos;
								swipeLengthx = 0f;
								releaseflag = 0; 
						}
				}
				// vector.z is a push that fades every frame, by 4 from above and by 2 from below,
				// and stops at 0. An AccItem with kasoku 75 pushes 75, 71, 67 and so on down to 3.
				if (vector.z > 0) {
						vector.z = System.Math.Max (vector.z - 4, 0);
				} else if (vector.z < 0) {
						vector.z = System.Math.Min (vector.z + 2, 0);
				} else {
						vector.z = 0;
				}	
				rigid.AddForce (0, 0, vector.z);
				// Never lets the player roll backward.
				if (rigid.velocity.z < 0) {
						rigid.velocity = new Vector3 (0, 0, 0);
				} 
				// Stretches the collider's z size with speed, so that at speed 200 it is twice its
				// original length.
				player.GetComponent<BoxCollider> ().size = new Vector3 (bcx, bcy, bcz * rigid.velocity.z / 100f);
				// Caps speed at the character's topspeed and shows the limit indicator while
				// capped.
				if (rigid.velocity.z > topspeed) {
						rigid.velocity = new Vector3 (0, 0, topspeed);
						limit.SetActive (true);
				} else {
						limit.SetActive (false);
				}
				if (rigid.velocity.z > 375f) {
						ps4.SetActive (true);
						if (pflag == 0) {
								ps.Play ();
								pflag = 1;
						}
						// Particle size grows by 0.5 for every 200 above 375, so a speed of 575
						// gives 0.5.
						main.startSizeMultiplier = (rigid.velocity.z - 375f) / 200f * 0.5f;
				} else {
						ps4.SetActive (false);
						if (pflag == 1) {
								ps.Stop ();
								pflag = 0;
						}
				}	
				// Every 0.1 seconds gensoku is taken off the speed; with 0.25 that is about 2.5
				// per second. This also zeroes the vertical speed.
				if (inputflag == true) {
						decspeedz = rigid.velocity.z; 
						dectimer += Time.deltaTime;
						if (decspeedz > 0 && dectimer >= 0.1f) {
								decspeedz -= gensoku;
								if (decspeedz < 0) {
										decspeedz = 0;
								}
								rigid.velocity = new Vector3 (rigid.velocity.x, 0, decspeedz);
								dectimer = 0f;
						}
				}
				// Hides the red flash 0.2 seconds after DamageEffect shows it.
				if (damageflag == true) {
						damagetime += Time.deltaTime;
						if (damagetime >= 0.2f) {
								redscreen.SetActive (false);
								damageflag = false;
						}
				}
				dangerdistance = player.transform.position.z - cubeOver.transform.position.z;
				if (inputflag == true) {
						// Warns when twice the speed plus 20 is below the cube's speed; at speed
						// 100 a cube faster than 220 triggers the warning.
						if ((rigid.velocity.z * 2 + 20) < CubeOverController.GetCubeSpeed () && life != 0) {
								tooslowText.SetActive (true);
						} else {
								tooslowText.SetActive (false);
						}
						// Warns when the CubeOver is within 200 units, but only after 15 seconds.
						if (dangerdistance <= 200 && timer > 15f) {
								dangerText.SetActive (true);
						} else {
								dangerText.SetActive (false);
						}
				}
				// Each step of at least 0.01 seconds lowers stopcount and sets the speed to
				// stopspeed times (1 - 1/stopcount). From 300 this gives 150 at step 2 and 0 at
				// step 1, and the player turns 14.4 degrees per step.
				if (stopflag == true && stopcount > 0) {
						ps4.SetActive (false);
						inputflag = false;
						stoptimecount += Time.deltaTime;
						if (stoptimecount >= 0.01f) {
								stopcount -= 1;
								if (stopspeed - (stopspeed / stopcount) > 0) {
										rigid.velocity = new Vector3 (0, 0, (stopspeed - (stopspeed / stopcount)));
								} else {
										stopspeed = 0;
										rigid.velocity = new Vector3 (0, 0, 0);
								}
								roty += 14.4f;
								playeranim.transform.localEulerAngles = new Vector3 (0, roty, 0);  
								stoptimecount = 0f;
						}
				} else {
						stopspeed = rigid.velocity.z;
				}
		}
	
		void OnTriggerEnter (Collider other)
		{			
				// Items are ignored while stopped; each tag adds to or takes from vector.z, which
				// Update then fades.
				if (other.gameObject.tag == "AccItem" && stopflag == false) {
						sound01.PlayOneShot (sound01.clip);
						vector.z += kasoku;
						GameObject.Find ("PartcleEmitter01").GetComponent<ParticleSystem> ().Play ();
				}
				if (other.gameObject.tag == "SuperAccItem" && stopflag == false) {
						sound05.PlayOneShot (sound05.clip);
						vector.z += kasoku * 2;
						GameObject.Find ("PartcleEmitter03").GetComponent<ParticleSystem> ().Play ();
				}
				if (other.gameObject.tag == "BreakItem" && stopflag == false) {
						sound04.PlayOneShot (sound04.clip);
						vector.z -= kasoku * 0.75f;
						GameObject.Find ("PartcleEmitter02").GetComponent<ParticleSystem> ().Play ();
				}
				// Obstacles do no damage during the continue countdown. On the last life the
				// speed, with a floor of 150, is saved for Continue; otherwise the player is
				// pushed back by 80.
				if (other.gameObject.tag == "ObsObj" && stopflag == false && contflag != 1) {
						if (life == 1) {
								stopflag = true;
								float gameoverspeed = rigid.velocity.z;
								if (gameoverspeed <= 150) {
										gameoverspeed = 150f;
								}
								PlayerPrefs.SetFloat ("GAMEOVER SPEED", gameoverspeed);
						} else {
								vector.z -= 80;
						}
						life -= 1;
						DamageEffect ();
				}
				// The CubeOver ends the run immediately, whatever lives remain.
				if (other.gameObject.tag == "CubeOver" && stopflag == false) {
						stopflag = true;
						life = 0;
						DamageEffect ();
						contflag = 2;
				}
		}
		
		/// <summary>
		/// Sets pauseflag so that the tap on this button does not also fire a beam.
		/// </summary>
		public void resumeButton ()
		{
				pausePanel.SetActive (false);
				Time.timeScale = 1f;
				pauseflag = 1;
		}
		public void retireButton ()
		{
				pausePanel.SetActive (false);
				Time.timeScale = 1f;
				SceneManager.LoadScene ("TitleScene");
		}
		/// <summary>
		/// Shows the red flash, which Update hides after 0.2 seconds, then plays the damage sound
		/// and vibrates the device.
		/// </summary>
		private void DamageEffect ()
		{
				damageflag = true; 
				damagetime = 0f;
				redscreen.SetActive (true);
				sound02.PlayOneShot (sound02.clip);
				Handheld.Vibrate ();
		}
		private void TooSlow ()
		{		
				tooslowText.SetActive (true);						
		}
		public static int ReturnLife ()
		{
				return life;
		}
		public static int ReturnZandan ()
		{
				return zandan;
		}
	
		public static float ReturnTopspeed ()
		{
				return topspeed;
		}
		public static int ReturnContflag ()
		{
				return contflag;
		}
		public static bool ReturnStopflag ()
		{
				return stopflag;
		}
		/// <summary>
		/// Returns the speed captured in Update, which holds steady during the spin-down.
		/// </summary>
		public static float ReturnPlayerSpeed ()
		{
				return stopspeed;
		}
		/// <summary>
		/// Restores the character's beams and lives from the same table as Start, then turns on the
		/// countdown. Update relaunches at contspeed after 3 seconds.
		/// </summary>
		public static void Continue ()
		{
				contspeed = PlayerPrefs.GetFloat ("GAMEOVER SPEED");
				if (contspeed < 100)
						contspeed = 100;
				rigid.velocity = new Vector3 (0, 0, 0);
				stopflag = false;
				stopcount = 50;
				stopspeed = 0;
				switch (mychrno) {
				case 1:
						zandan = 3;
						life = 2;
						break;
				case 2:
						zandan = 4;
						life = 2;
						break;
				case 3:
						zandan = 0;
						life = 3;
						break;
				case 4:
						zandan = 5;
						life = 2;
						break;
				case 5:
						zandan = 5;
						life = 2;
						break;
				case 6:
						zandan = 6;
						life = 2;
						break;
				case 7:
						zandan = 6;
						life = 2;
						break;
				case 8:
						zandan = 7;
						life = 3;
						break;
				case 9:
						zandan = 7;
						life = 3;
						break;
				case 10:
						zandan = 8;
						life = 3;
						break;
				case 11:
						zandan = 10;
						life = 3;
						break;
				case 12:
						zandan = 5;
						life = 2;
						break;
				default:
						zandan = 3;
						life = 3;
						break;
				}
				inputflag = true;
				contflag = 1;
				contstart = 1;
		}

		/// <summary>
		/// Waits 0.01 seconds, then uses iTween to shake the camera by 0.5 in x and y for 0.1
		/// seconds.
		/// </summary>
		IEnumerator Screenshake ()  
		{
				yield return new WaitForSeconds (0.01f);
				iTween.ShakePosition (maincam, iTween.Hash ("x", 0.5f, "y", 0.5f, "time", 0.1f));              
		}                             
}
