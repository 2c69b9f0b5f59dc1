/*
 * Stores one score as an NCMB object of class SushiScore, with one field per argument, saves it,
 * then returns the object's ObjectId as read after Save.
 */
using UnityEngine;

public class SaveScore : MonoBehaviour
{
		// オブジェクトの保存を行う
		// @param[in] name
		// @param[in] score
		public string save (string name, int score, float speed, float distance, int mychr, int level, string language)
		{
				NCMB.NCMBObject sushiScore = new NCMB.NCMBObject ("SushiScore");
				sushiScore ["name"] = name;
				sushiScore ["score"] = score; 
				sushiScore ["speed"] = speed;
				sushiScore ["distance"] = distance;
				sushiScore ["mychr"] = mychr;
				sushiScore ["level"] = level;
				sushiScore ["language"] = language;
				sushiScore.Save ();
				return sushiScore.ObjectId;
		}
}
