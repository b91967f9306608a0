/*
 * Turns a polled key-down check into edge states, remembering across calls whether the key was
 * already down.
 */
using System.Windows.Input;
using Moe_Dun2.Config;

namespace Moe_Dun2.API {
	public sealed class KeyState {
		internal static readonly KeyState ScreenShotKey = new KeyState(ConfigData.Instance.ScreenShotKey);

		private bool isPress;

		private Key key;

		private KeyState(Key key) {
			this.key = key;
		}


		public KeyStateResult GetResult() {
			var result = KeyStateResult.NoPress;

			// For example, down, down, up across three calls gives StartPress, Pressing, NoPress.
			if (Keyboard.IsKeyDown(this.key)) {
				if (isPress) {
					result = KeyStateResult.Pressing;
				} else {
					result = KeyStateResult.StartPress;
				}
				isPress = true;
			} else {
				result = KeyStateResult.NoPress;
				isPress = false;
			}

			return result;
		}
	}

	public enum KeyStateResult {
		NoPress,
		StartPress,
		Pressing
	}
}
