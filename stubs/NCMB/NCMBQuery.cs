// Stand-in for the NCMB mobile backend SDK: a query over one class of the local store.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NCMB {
	public class NCMBQuery<T> where T : NCMBObject {
		string className;
		Dictionary<string, double> greaterThan = new Dictionary<string, double>();
		string orderKey;

		public NCMBQuery(string className) {
			this.className = className;
		}

		// At most this many records are found; 0 means no limit.
		public int Limit { get; set; }

		public void WhereGreaterThan(string key, object value) {
			greaterThan[key] = Convert.ToDouble(value);
		}

		public void OrderByDescending(string key) {
			orderKey = key;
		}

		// Counts every match, whatever the limit.
		public void CountAsync(NCMBCountCallback callback) {
			List<NCMBRecord> found;
			try {
				found = Match();
			} catch (NCMBException e) {
				callback(0, e);
				return;
			}
			callback(found.Count, null);
		}

		public void FindAsync(NCMBQueryCallback<T> callback) {
			List<NCMBRecord> found;
			try {
				found = Match();
			} catch (NCMBException e) {
				callback(null, e);
				return;
			}
			IEnumerable<NCMBRecord> result = found;
			if (orderKey != null) {
				result = result.OrderByDescending(r => Number(r, orderKey));
			}
			if (Limit > 0) {
				result = result.Take(Limit);
			}
			callback(result.Select(r => (T)NCMBObject.FromRecord(r)).ToList(), null);
		}

		List<NCMBRecord> Match() {
			return NCMBStore.Load().Where(r => r.className == className
				&& greaterThan.All(c => Number(r, c.Key) > c.Value)).ToList();
		}

		// A field as a number; a missing or non-number field matches nothing and sorts last.
		static double Number(NCMBRecord record, string key) {
			object value;
			if (record.fields.TryGetValue(key, out value) && (value is long || value is double)) {
				return Convert.ToDouble(value);
			}
			return double.NegativeInfinity;
		}
	}
}
