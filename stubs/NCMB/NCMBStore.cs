// Stand-in for the NCMB mobile backend's server: all records in one JSON file, named by the
// NCMB_STORE environment variable (default ncmb-store.json), read and written on each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace NCMB {
	// One saved record: its class name, objectId and fields.
	internal class NCMBRecord {
		public string className { get; set; }
		public string objectId { get; set; }
		public Dictionary<string, object> fields { get; set; }
	}

	internal static class NCMBStore {
		static string Path() {
			string path = Environment.GetEnvironmentVariable("NCMB_STORE");
			return string.IsNullOrEmpty(path) ? "ncmb-store.json" : path;
		}

		// With no network every call fails, as the backend can't be reached.
		public static void Reach() {
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				throw new NCMBException("no network");
			}
		}

		// A missing file is an empty store; an unreadable or corrupt one is an error.
		public static List<NCMBRecord> Load() {
			Reach();
			try {
				if (!File.Exists(Path())) {
					return new List<NCMBRecord>();
				}
				List<NCMBRecord> records = JsonSerializer.Deserialize<List<NCMBRecord>>(File.ReadAllText(Path()));
				foreach (NCMBRecord record in records) {
					// Field values come back as JSON: numbers as long if whole, else double.
					Dictionary<string, object> fields = new Dictionary<string, object>();
					foreach (KeyValuePair<string, object> pair in record.fields) {
						JsonElement value = (JsonElement)pair.Value;
						long whole;
						if (value.ValueKind == JsonValueKind.Number) {
							fields[pair.Key] = value.TryGetInt64(out whole) ? (object)whole : value.GetDouble();
						} else {
							fields[pair.Key] = value.ValueKind == JsonValueKind.String ? value.GetString() : null;
						}
					}
					record.fields = fields;
				}
				return records;
			} catch (Exception e) {
				throw new NCMBException("store can't be read: " + e.Message);
			}
		}

		public static void Write(List<NCMBRecord> records) {
			Reach();
			try {
				File.WriteAllText(Path(), JsonSerializer.Serialize(records, new JsonSerializerOptions { WriteIndented = true }));
			} catch (Exception e) {
				throw new NCMBException("store can't be written: " + e.Message);
			}
		}
	}
}
