// Stand-in for the NCMB mobile backend SDK: one record of a class, saved to the local store.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NCMB {
	public class NCMBObject {
		string className;
		Dictionary<string, object> fields = new Dictionary<string, object>();

		public NCMBObject(string className) {
			this.className = className;
		}

		// Set when the record is first saved.
		public string ObjectId { get; private set; }

		public object this[string key] {
			get { return fields[key]; }
			set { fields[key] = value; }
		}

		// No callback here, so a failure is only printed.
		public void Save() {
			try {
				Write();
			} catch (NCMBException e) {
				Debug.Log("[NCMB] save failed: " + e.Message);
			}
		}

		// Adds the record, or replaces it when saved before.
		internal void Write() {
			List<NCMBRecord> records = NCMBStore.Load();
			string id = ObjectId ?? Guid.NewGuid().ToString("N");
			records.RemoveAll(r => r.objectId == id);
			records.Add(new NCMBRecord { className = className, objectId = id, fields = new Dictionary<string, object>(fields) });
			NCMBStore.Write(records);
			ObjectId = id;
		}

		// A new object holding a stored record.
		internal static NCMBObject FromRecord(NCMBRecord record) {
			NCMBObject obj = record.className == "user" ? new NCMBUser() : new NCMBObject(record.className);
			obj.ObjectId = record.objectId;
			obj.fields = record.fields;
			return obj;
		}
	}
}
