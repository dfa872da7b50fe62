namespace SMSSenderApplication.Core {
	/// <summary>
	/// Objective: to handle destination information for report
	/// </summary>
	public class SMSDestination {
		/// <summary>
		/// LoadReport reads this contact's fields, so it must be set before the report is shown.
		/// </summary>
		private Contact _Contact;
		/// <summary>
		/// Starts empty rather than null, so the report can show and compare it before any status
		/// is set.
		/// </summary>
		private string _Status = string.Empty;

		public SMSDestination() {
		}

		/// <summary>
		/// Returns and Sets destination status
		/// </summary>
		public string Status {
			get {
				return _Status;
			}
			set {
				_Status = value;
			}
		}

		/// <summary>
		/// Returns and Sets destination contact (and destination)
		/// </summary>
		public Contact Contact {
			get {
				return _Contact;
			}
			set {
				_Contact = value;
			}
		}
	}
}
