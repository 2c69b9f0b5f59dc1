using UnityEngine;

public class Score : MonoBehaviour
{
		public GUIText scoreGUIText;
		public GUIText saveScoreGUIText;

		private int score;
		private string ScoreKey = "Score";
			
		// Use this for initialization
		void Start ()
		{
				Initialize ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				scoreGUIText.text = score.ToString (); 
		}
		
		// 初期化
		void Initialize ()
		{
				score = 0;
		}

		// 加算
		public void AddPoint (int point)
		{
				score = score + point;	
		}
			
		// セーブ
		public void Save ()
		{
				// Overwrites the single "Score" key with the current score, not the best one, then
				// resets it to zero.
				PlayerPrefs.SetInt (ScoreKey, score);
				PlayerPrefs.Save ();
				Initialize ();
		}
}
