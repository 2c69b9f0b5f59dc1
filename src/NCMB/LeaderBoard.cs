using System.Collections.Generic;

namespace NCMB
{
		/// <summary>
		/// The top of the ranking, read from the SushiScore records that SaveScore.save writes.
		/// </summary>
		public class LeaderBoard
		{
				// 上位ランカー。取得するまではnull
				public List<Rankers> topRankers = null;

				// スコアの高い順に100件取得する
				public void fetchTopRankers ()
				{
						NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("SushiScore");
						query.OrderByDescending ("score");
						query.Limit = 100;
						query.FindAsync ((List<NCMBObject> objList, NCMBException e) => {
								// An error leaves the list as it was.
								if (e == null) {
										List<Rankers> list = new List<Rankers> ();
										foreach (NCMBObject obj in objList) {
												int s = System.Convert.ToInt32 (obj ["score"]);
												string n = System.Convert.ToString (obj ["name"]);
												list.Add (new Rankers (s, n));
										}
										topRankers = list;
								}
						});
				}
		}
}
