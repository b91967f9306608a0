/*
 * Hosts the game's WPF scene inside a fixed-size WinForms window and drives it from a timer. The
 * single Instance builds the form first, then a child HwndSource parented to the form's handle,
 * then the timer. Run shows the form modally. While the timer is enabled, each tick checks the
 * screenshot key and forwards OnTick to the current Scene. Closing the form forwards
 * OnGameClosing, and a Scene is sized to the window's client area.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Moe_Dun2.Config;

namespace Moe_Dun2.API {
	public sealed class Display {
		public static Display Instance = new Display();

		const string screenShotName = "ss.png";

		internal const int Width = 730;
		internal const int Height = 500;

		Form form;
		HwndSource hwnd;
		DispatcherTimer timer;

		Display() {
			form = CreateForm(Width, Height);
			// CreateHwnd reads the form field rather than its handle argument, so the form must
			// already be assigned here.
			hwnd = CreateHwnd(Width, Height, form.Handle);
			timer = CreateTimer();
		}

		Form CreateForm(int width, int height) {
			var form = new Form();

			form.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
			form.ClientSize = new System.Drawing.Size(width, height);
			form.FormBorderStyle = FormBorderStyle.FixedSingle;
			form.MaximizeBox = false;


			return form;
		}

		HwndSource CreateHwnd(int width, int height, IntPtr handle) {
			var param = new HwndSourceParameters(null, width, height) {
				ParentWindow = form.Handle,
				WindowStyle = 1342177280
			};

			return new HwndSource(param);
		}

		DispatcherTimer CreateTimer() {
			var timer = new DispatcherTimer();

			// 33 ms gives roughly 30 ticks per second (1000 / 33 ≈ 30.3).
			timer.Interval = TimeSpan.FromMilliseconds(33.0);

			return timer;
		}

		public string Title {
			set {
				form.Text = value;
			}
		}

		public Scene Scene {
			get {
				return hwnd.RootVisual as Scene;
			}
			set {
				hwnd.RootVisual = value;
			}
		}

		public void Run() {
			if (hwnd.IsDisposed)
				return;

			timer.Tick += (sender, e) => {
				this.TimerEvent();
			};

			form.FormClosing += (sender, e) => {
				this.Scene.OnGameClosing();
			};

			timer.IsEnabled = true;

			form.ShowDialog();

			timer.IsEnabled = false;
		}

		void TimerEvent() {
			// Only the StartPress edge triggers a shot, so holding the key saves one image rather
			// than one per tick.
			if (KeyState.ScreenShotKey.GetResult() == KeyStateResult.StartPress) {
				this.CreateScreenShot();
			}

			this.Scene.OnTick();
		}

		public void CreateScreenShot() {
			// FileMode.Create overwrites ss.png, relative to the current working directory, on
			// each shot.
			using (var stream = new FileStream(screenShotName, FileMode.Create)) {
				var image = new RenderTargetBitmap(Width, Height, 96.0, 96.0, PixelFormats.Default);
				var encode = new PngBitmapEncoder();

				image.Render(this.Scene);

				encode.Frames.Add(BitmapFrame.Create(image));
				encode.Save(stream);
			}
		}
	}

	public class Scene : Canvas {
		protected Scene() {
			RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
			RenderOptions.SetBitmapScalingMode(this, BitmapScalingMode.NearestNeighbor);
			this.CacheMode = new BitmapCache(1.0);
			this.Background = Brushes.Black;
			this.Width = Display.Width;
			this.Height = Display.Height;
		}

		protected internal virtual void OnTick() {}
		protected internal virtual void OnGameClosing() { }
	}
}
