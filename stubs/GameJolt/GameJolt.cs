// Stand-in for the Game Jolt API and its sign-in UI (a sign-in service, not rebuilt; not Game Jolt's code).
// ShowSignIn opens the dialog; the host answers it with SignIn: a user name and a game token, both
// needed for a user to be signed in.
using System;

namespace GameJolt.API.Core {
}

namespace GameJolt.API.Objects {
	public class User {
		public string Name;
	}
}

namespace GameJolt.API {
	public class Manager {
		public static Manager Instance = new Manager();
		public Objects.User CurrentUser;
	}
}

namespace GameJolt.UI {
	public class Manager {
		public static Manager Instance = new Manager();
		Action<bool> dialog;

		public void ShowSignIn (Action<bool> callback) {
			dialog = callback;
		}

		// Answers the open dialog; false when none is open.
		public bool SignIn (string userName, string token) {
			Action<bool> callback = dialog;
			if (callback == null) {
				return false;
			}
			dialog = null;
			bool success = userName != "" && token != "";
			API.Manager.Instance.CurrentUser = success ? new API.Objects.User { Name = userName } : null;
			callback(success);
			return true;
		}
	}
}
