/*
 * Draws a check box through the operating system's visual theme when the application is themed and
 * the caller asked for theming, and uses stock painting otherwise. The mouse handlers track hover
 * and press flags. ModeName combines those flags with the check state into a theme state name, and
 * painting uses that name for both the glyph and the text colour. Partial repaints try to redraw
 * only the innermost child control that wholly covers the invalidated area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Certes.Windows.Forms
{
	public class ThemedCheckBox : CheckBox
	{
		private const int GLYPHSIZE = 14;

		/// <summary>
		/// Fixed at construction; UseTheme also requires the application to be themed at the moment
		/// it is read.
		/// </summary>
		readonly bool _useTheme = true;

		// State data for our custom mouse handling
		private int string_width = -1;
		private bool is_hot = false, is_pressed = false;

		public bool UseTheme
		{
			get
			{
				return UXThemeWrapper.IsAppThemed() && _useTheme;
			}
		}

		public ThemedCheckBox(bool useTheme)
			: base()
		{
			_useTheme = useTheme;

			// just needed for alpha-blended label background
			if (UseTheme)
				base.BackColor = Color.Transparent; 
		}

		/// <summary>
		/// Pressed and hovered together give a PRESSED state, and either one alone gives HOT, so a
		/// press dragged off the control shows HOT. Indeterminate maps to MIXED, and a disabled
		/// control is always DISABLED whatever the mouse flags say.
		/// </summary>
		protected string ModeName
		{
			get
			{
				// Figure out the correct theme state to draw the checkbox in
				if (this.Enabled)
				{
					if (is_pressed && is_hot)
					{
						switch (CheckState)
						{
							case CheckState.Checked:
								return "CHECKEDPRESSED";
							case CheckState.Unchecked:
								return "UNCHECKEDPRESSED";
							default:
								return "MIXEDPRESSED";
						}
					}

					if (is_hot || is_pressed)
					{
						switch (CheckState)
						{
							case CheckState.Checked:
								return "CHECKEDHOT";
							case CheckState.Unchecked:
								return "UNCHECKEDHOT";
							default:
								return "MIXEDHOT";
						}
					}

					switch (CheckState)
					{
						case CheckState.Checked:
							return "CHECKEDNORMAL";
						case CheckState.Unchecked:
							return "UNCHECKEDNORMAL";
						default:
							return "MIXEDNORMAL";
					}
				}

				switch (CheckState)
				{
					case CheckState.Checked:
						return "CHECKEDDISABLED";
					case CheckState.Unchecked:
						return "UNCHECKEDDISABLED";
					default:
						return "MIXEDDISABLED";
				}
			}
		}

		/// <summary>
		/// Falls back to black when theming is off or the theme lookup fails.
		/// </summary>
		public Color TextColor
		{
			get
			{
				int red, green, blue;

				if (UseTheme && UXThemeWrapper.GetTextColor("BUTTON", "CHECKBOX", ModeName, out red, out green, out blue))
				{
					return Color.FromArgb(red, green, blue);
				}

				return Color.Black;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (UseTheme)
			{
				int left = (int)e.Graphics.VisibleClipBounds.Left;
				int top = (int)e.Graphics.VisibleClipBounds.Top;
				int width = (int)e.Graphics.VisibleClipBounds.Width;
				int height = (int)e.Graphics.VisibleClipBounds.Height;

				// A clip smaller than the control is first offered to the child search. If no
				// child wholly contains it, the whole control is repainted.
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

		// Now we provide minimal mouse handling so that when the user presses the mouse down and slides it off the
		// checkbox the button drawing updates correctly
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (UseTheme)
			{
				is_pressed = true;
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (UseTheme)
			{
				is_pressed = false;
				Invalidate();
			}
		}


		// Mouse highlighting code
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (UseTheme)
			{
				// The control is hot only while the pointer is inside its bounds. Invalidating
				// only when the flag changes avoids a repaint on every move.
				bool mouseover = (e.X >= 0) && (e.X < Width) && (e.Y >= 0) && (e.Y < Height);

				if (is_hot != mouseover)
				{
					is_hot = mouseover;
					Invalidate();
				}
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (UseTheme)
			{
				is_hot = true;
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (UseTheme)
			{
				is_hot = false;
				Invalidate();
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

		/// <summary>
		/// Draws the parent background, then the glyph in a 14-pixel-wide strip at the left edge.
		/// The caption starts at x 14 and is centred vertically: with Height 17 and font height 13,
		/// the text top is (17 - 13) / 2 = 2.
		/// </summary>
		private void ThemedPaintBackground(Graphics graphics, int ox, int oy, int dx, int dy)
		{
			// Figure out the current height of the caption text
			int textHeight = this.Font.Height;
			int textWidth = this.GetCaptionWidth(graphics);

			IntPtr HDC = graphics.GetHdc();

			try
			{
				UXThemeWrapper.DrawThemeParentBackground(this.Handle, HDC, ox, oy, dx, dy);
				UXThemeWrapper.DrawBackground("BUTTON", "CHECKBOX", ModeName, HDC, 0, 0, GLYPHSIZE, Height, ox, oy, dx, dy);
			}
			catch
			{
				// In case we are not welcomed by the calls above
			}
			finally
			{
				// The device context must be released before DrawString, since the Graphics cannot
				// draw while its HDC is held.
				graphics.ReleaseHdc(HDC);
			}
			using (SolidBrush brush = new SolidBrush(TextColor))
				graphics.DrawString(this.Text, this.Font, brush, GLYPHSIZE, (Height - textHeight) / 2f);
			if (Focused)
			{
				// The focus rectangle starts one pixel right of the glyph and extends one pixel
				// above and below the text.
				Rectangle rc = new Rectangle(GLYPHSIZE + 1, ((Height - textHeight) / 2) - 1, Width - (GLYPHSIZE + 1),
											 textHeight + 2);
				ControlPaint.DrawFocusRectangle(graphics, rc);
			}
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
