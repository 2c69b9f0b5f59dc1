// Stand-in for the NCMB mobile backend SDK: the error handed to callbacks.
using System;

namespace NCMB {
	public class NCMBException : Exception {
		public NCMBException(string message) : base(message) {
		}
	}
}
