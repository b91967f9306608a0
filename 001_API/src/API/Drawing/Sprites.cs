/*
 * Lightweight FrameworkElements that draw themselves directly in OnRender. Each property setter
 * invalidates the visual, so the next render picks up the new value. TextSprite builds a
 * FormattedText in a fixed font on every measure and every render, and it highlights its
 * background while the mouse is over it. RectangleBoard and ImageViewer fill their explicit Width
 * and Height, and CheckSelectButton draws a fixed 16×16 box.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Moe_Dun2.API {
	public sealed class TextSprite : FrameworkElement {
		private static readonly Typeface font = new Typeface("MS Gothic");

		private bool isMouseEnter;

		private string text;
		private double fontSize;
		private Brush brush;
		private Brush mouseEnterBrush;

		public string Text {
			get { return this.text; }
			set {
				this.InvalidateVisual();
				this.text = value;
			}
		}
		public double FontSize {
			get { return this.fontSize; }
			set {
				this.InvalidateVisual();
				this.fontSize = value;
			}
		}
		public Brush Brush {
			get { return this.brush; }
			set {
				this.InvalidateVisual();
				this.brush = value;
			}
		}
		public Brush MouseEnterBrush {
			get { return this.mouseEnterBrush; }
			set {
				this.InvalidateVisual();
				this.mouseEnterBrush = value;
			}
		}

		public TextSprite() {
			this.MouseEnter += (sender, e) => {
				this.CheckEnterBrushDrawing(true);
			};
			this.MouseLeave += (sender, e) => {
				this.CheckEnterBrushDrawing(false);
			};
		}

		/// <summary>
		/// Stores the hover state and forces a redraw, since OnRender reads isMouseEnter to decide
		/// whether to paint the highlight.
		/// </summary>
		private void CheckEnterBrushDrawing(bool flag) {
			this.isMouseEnter = flag;
			this.InvalidateVisual();
		}

		/// <summary>
		/// The desired size is the text's own extent and ignores availableSize; with no text, or a
		/// font size of zero or below, it is 0×0.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize) {
			var formattedText = this.CreateFormattedText();

			return formattedText == null ? new Size() : new Size(formattedText.Width, formattedText.Height);
		}

		protected override void OnRender(DrawingContext drawingContext) {
			var formattedText = this.CreateFormattedText();

			if (formattedText == null)
				return;

			if (this.isMouseEnter) {
				// The highlight is drawn before the text so that it sits behind it and covers
				// exactly the text's bounds.
				drawingContext.DrawRectangle(this.MouseEnterBrush, null, new Rect(0, 0, formattedText.Width, formattedText.Height));
			}

			drawingContext.DrawText(formattedText, new Point());
		}

		FormattedText CreateFormattedText() {
			var culture = CultureInfo.CurrentCulture;
			var typeface = font;
			var text = this.Text;
			var brush = this.Brush;
			var fontSize = this.FontSize;

			FormattedText result = null;
			// Null text or a font size of zero or below yields null, which both MeasureOverride
			// and OnRender treat as nothing to draw.
			if (text != null && fontSize > 0.0) {
				result = new FormattedText(text, culture, System.Windows.FlowDirection.LeftToRight, typeface, fontSize, brush);
			}
			return result;
		}
	}

	public sealed class RectangleBoard : FrameworkElement {
		private Brush brush;
		private Pen pen;

		public Brush Brush {
			get { return this.brush; }
			set {
				this.InvalidateVisual();
				this.brush = value;
			}
		}
		public Pen Pen {
			get { return this.pen; }
			set {
				this.InvalidateVisual();
				this.pen = value;
			}
		}

		public RectangleBoard() {

		}

		protected override void OnRender(DrawingContext drawingContext) {
			var origin = new Point();
			// Uses the Width and Height properties rather than the arranged size, so they must be
			// set for the rectangle to have an extent.
			var size = new Size(this.Width, this.Height);
			var rect = new Rect(origin, size);

			drawingContext.DrawRectangle(this.brush, this.Pen, rect);
		}

	}

	public sealed class ImageViewer : FrameworkElement {
		private BitmapSource source;

		public BitmapSource Source {
			get { return this.source; }
			set {
				this.InvalidateVisual();
				this.source = value;
			}
		}

		public ImageViewer() {

		}

		protected override void OnRender(DrawingContext drawingContext) {
			var rect = new Rect(0.0, 0.0, this.Width, this.Height);

			if (this.Source != null) {
				drawingContext.DrawImage(this.Source, rect);
			} else {
				// With no Source, a Wheat-coloured placeholder fills the same area.
				drawingContext.DrawRectangle(Brushes.Wheat, null, rect);
			}
		}
	}

	public sealed class CheckSelectButton : FrameworkElement {
		private bool isChecked;

		public bool IsChecked {
			get {
				return this.isChecked;
			}
			set {
				this.isChecked = value;

				this.InvalidateVisual();
			}
		}

		public CheckSelectButton() {
			
		}

		protected override void OnRender(DrawingContext drawingContext) {
			drawingContext.DrawRectangle(Brushes.White, null, new Rect(0, 0, 16, 16));

			if (this.IsChecked) {
				// An ellipse of radius 8 centred at (8,8) exactly fills the 16×16 square.
				drawingContext.DrawEllipse(Brushes.DeepPink, null, new Point(8, 8), 8, 8);
			}
		}
	}
}
