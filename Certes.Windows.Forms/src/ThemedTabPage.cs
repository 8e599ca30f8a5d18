/*
 * Tab page that paints its background with the theme's tab body when themed, and with a light
 * system colour otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Certes.Windows.Forms
{
	public class ThemedTabPage : TabPage
	{
		readonly bool _useTheme = true;

		public bool UseTheme { get { return UXThemeWrapper.IsAppThemed() && _useTheme; } }

		public ThemedTabPage(bool useTheme) : base()
		{
			_useTheme = useTheme;

			// Read after _useTheme is set, so an unthemed application gets the light colour even
			// when theming was requested.
			if (!UseTheme)
				BackColor = SystemColors.ControlLightLight;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (UseTheme)
			{
				// Now deal with the fact that the clip rectangle may not be
				// the entire control.
				int left = (int)e.Graphics.VisibleClipBounds.Left;
				int top = (int)e.Graphics.VisibleClipBounds.Top;
				int width = (int)e.Graphics.VisibleClipBounds.Width;
				int height = (int)e.Graphics.VisibleClipBounds.Height;

				// For a partial clip, only the innermost child covering it is repainted. If no
				// child wholly contains it, the whole page is repainted.
				if (left != 0 || top != 0 || width != Width || height != Height)
				{
					if (PaintChildrenBackground(e.Graphics, this, new Rectangle(left, top, width, height), 0, 0))
						return;
				}

				ThemedPaintBackground(e.Graphics, 0, 0, Width, Height, 0, 0);
			}
			else
				base.OnPaintBackground(e);
		}

		// Our new function to paint the children background to make this
		// control look reasonable inside a tab control.
		private bool PaintChildrenBackground(Graphics graphics, Control control, Rectangle rect, int ofx, int ofy)
		{
			foreach (Control child in control.Controls)
			{
				Rectangle childRect = new Rectangle(child.Location, child.Size);

				if (childRect.Contains(rect))
				{
					Rectangle newRect = rect;
					newRect.Offset(-child.Left, -child.Top);

					// ofx and ofy hold the position of the control whose child is being painted.
					// The body texture is drawn at -ofx, -ofy so it lines up with the page's own.
					// A child at x 10 inside a group box at x 5 is painted with ofx 5.
					if (PaintChildrenBackground(graphics, child, newRect, ofx + child.Left, ofy + child.Top))
						return true;

					ThemedPaintBackground(graphics, child.Left, child.Top, child.Width, child.Height, ofx, ofy);
					return true;
				}
			}

			return false;
		}

		// A call to paint our background.
		private void ThemedPaintBackground(Graphics graphics, int ox, int oy, int dx, int dy, int ofx, int ofy)
		{
			IntPtr hdc = graphics.GetHdc();
			UXThemeWrapper.DrawBackground("TAB", "BODY", null, hdc, -ofx, -ofy, Width, Height, ox, oy, dx, dy);
			graphics.ReleaseHdc(hdc);
		}
	}
}
