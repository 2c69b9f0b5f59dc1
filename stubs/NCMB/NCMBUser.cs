// Stand-in for the NCMB mobile backend SDK: user sign-up, log-in and log-out against the
// local store (class "user"; the password is kept as given).
namespace NCMB {
	public class NCMBUser : NCMBObject {
		// The logged-in user, null when none.
		internal static NCMBUser currentUser;

		public NCMBUser() : base("user") {
		}

		public string UserName {
			get { return (string)this["userName"]; }
			set { this["userName"] = value; }
		}

		public string Email {
			get { return (string)this["mailAddress"]; }
			set { this["mailAddress"] = value; }
		}

		public string Password {
			get { return (string)this["password"]; }
			set { this["password"] = value; }
		}

		// Refuses a name already taken; else saves the user and logs in.
		public void SignUpAsync(NCMBCallback callback) {
			try {
				if (Find(UserName) != null) {
					throw new NCMBException("user name already taken: " + UserName);
				}
				Write();
			} catch (NCMBException e) {
				callback(e);
				return;
			}
			currentUser = this;
			callback(null);
		}

		// Refuses an unknown name or a wrong password.
		public static void LogInAsync(string name, string password, NCMBCallback callback) {
			NCMBUser user;
			try {
				user = Find(name);
			} catch (NCMBException e) {
				callback(e);
				return;
			}
			if (user == null) {
				callback(new NCMBException("unknown user: " + name));
			} else if (user.Password != password) {
				callback(new NCMBException("wrong password for " + name));
			} else {
				currentUser = user;
				callback(null);
			}
		}

		public static void LogOutAsync(NCMBCallback callback) {
			try {
				NCMBStore.Reach();
			} catch (NCMBException e) {
				callback(e);
				return;
			}
			currentUser = null;
			callback(null);
		}

		// The stored user of that name, or null.
		static NCMBUser Find(string name) {
			foreach (NCMBRecord record in NCMBStore.Load()) {
				if (record.className == "user" && (string)record.fields["userName"] == name) {
					return (NCMBUser)FromRecord(record);
				}
			}
			return null;
		}
	}
}
