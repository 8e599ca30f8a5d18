/*
 * Group box that, when themed, paints its frame and caption through the visual theme and switches
 * FlatStyle and back colour to match the current theme mode. Painting works as in ThemedCheckBox:
 * a partial clip goes to the innermost child that covers it, and otherwise the whole box is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Certes.Windows.Forms
{
	public class ThemedGroupBox : GroupBox
	{
		readonly bool _useTheme = true;

		// State data for our custom mouse handling
		private int string_width = -1;

		public bool UseTheme
		{
			get
			{
				return UXThemeWrapper.IsAppThemed() && _useTheme;
			}
		}

		public Color TextColor
		{
			get
			{
				int red, green, blue;

				// Always asks the theme for the NORMAL group box colour, falling back to black
				// when the lookup fails.
				if (UXThemeWrapper.GetTextColor("BUTTON", "GROUPBOX", "NORMAL", out red, out green, out blue))
				{
					return Color.FromArgb(red, green, blue);
				}

				return Color.Black;
			}
		}

		public ThemedGroupBox(bool useTheme) : base()
		{
			_useTheme = useTheme;

			UpdateThemeMode();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (UseTheme)
			{
				int left = (int)e.Graphics.VisibleClipBounds.Left;
				int top = (int)e.Graphics.VisibleClipBounds.Top;
				int width = (int)e.Graphics.VisibleClipBounds.Width;
				int height = (int)e.Graphics.VisibleClipBounds.Height;

				if (left != 0 || top != 0 || width != Width || height != Height)
				{
					if (PaintChildrenBackground(e.Graphics, this, new Rectangle(left, top, width, height)))
						return;
				}

				ThemedPaintBackground(e.Graphics, 0, 0, Width, Height);
			}
			else
				base.OnPaint(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);

			if (UseTheme) string_width = -1;
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			if (UseTheme) string_width = -1;
		}

		protected override void WndProc(ref Message message)
		{
			if (_useTheme)
			{
				// Checked whenever theming was requested, so that styles switched on or off are
				// followed: this message reapplies the theme settings before the base handler
				// runs, and all other messages go straight to the base handler.
				if (message.Msg == 0x31A)
					UpdateThemeMode();
			}

			base.WndProc(ref message);
		}

		/// <summary>
		/// Themed mode uses Standard style with a transparent back colour so the theme drawing
		/// shows. Otherwise the system draws the box with the default back colour.
		/// </summary>
		private void UpdateThemeMode()
		{
			if (UseTheme)
			{
				FlatStyle = FlatStyle.Standard;
				this.BackColor = Color.Transparent;
			}
			else
			{
				this.BackColor = DefaultBackColor;
				FlatStyle = FlatStyle.System;
			}
		}

		// Our new function to paint the children background to make this
		// control look reasonable inside a tab control.
		private bool PaintChildrenBackground(Graphics graphics, Control control, Rectangle rect)
		{
			foreach (Control child in control.Controls)
			{
				Rectangle childRect = new Rectangle(child.Location, child.Size);

				if (childRect.Contains(rect))
				{
					Rectangle newRect = rect;
					newRect.Offset(-child.Left, -child.Top);

					if (PaintChildrenBackground(graphics, child, newRect))
						return true;

					ThemedPaintBackground(graphics, child.Left, child.Top, child.Width, child.Height);
					return true;
				}
			}

			return false;
		}

		private void ThemedPaintBackground(Graphics graphics, int ox, int oy, int dx, int dy)
		{
			// Figure out the current height of the caption text
			int textHeight = this.Font.Height;
			int textWidth = GetCaptionWidth(graphics) + 2;
			IntPtr HDC = graphics.GetHdc();

			try
			{
				// The frame starts half a text height down so its top edge runs through the
				// caption; with font height 14 it begins at y 7 and is 7 pixels shorter than the
				// control. The parent background is then painted over the caption area from x 7,
				// two pixels wider than the text. This erases the frame behind the caption before
				// the text is drawn there.
				UXThemeWrapper.DrawBackground("BUTTON", "GROUPBOX", "NORMAL", HDC, 0, textHeight / 2, Width, Height - (textHeight / 2), ox, oy, dx, dy);
				UXThemeWrapper.DrawThemeParentBackground(Handle, HDC, ox + 7, oy, textWidth, textHeight);
			}
			catch
			{
				// In case we are not welcomed by the calls above
			}
			finally
			{
				graphics.ReleaseHdc(HDC);
			}

			using (SolidBrush brush = new SolidBrush(TextColor))
				graphics.DrawString(Text, Font, brush, 7, 0);
		}

		private int GetCaptionWidth(Graphics graphics)
		{
			if (string_width == -1)
			{
				string_width = HelperTools.MeasureDisplayStringWidth(graphics, Text, Font);
			}

			return string_width;
		}
	}
}
