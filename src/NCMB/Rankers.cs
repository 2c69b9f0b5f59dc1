/*
 * Holds one ranking entry, a score that can be changed later and a name fixed at construction, and
 * returns both as strings for display.
 */
namespace NCMB
{
		public class Rankers
		{
				/** ランキングへの保存データ **/
				// スコア 
				public int score { get; set; }
				// 名前
				public string name { get; private set; }
				// ランキングデータを作る
				public Rankers (int _score, string _name)
				{			
						score = _score;
						name = _name;
			
				}
				// 名前を返却する
				public string printname ()
				{
						return name;
				}
				// スコアを返却する
				public string printscore ()
				{
						return score.ToString ();
			
				}

		}
}
