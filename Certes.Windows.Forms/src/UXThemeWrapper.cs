/*
 * Reads and draws parts of the current visual style by the class, part and state names of the
 * theme API, through System.Windows.Forms.VisualStyles: Windows' theme on .NET, Mono's own
 * visual-style engine elsewhere. An element that the current style does not define draws nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Certes.Windows.Forms
{
	public class UXThemeWrapper
	{
		/// <summary>
		/// The check box states in the theme API's order, which numbers them from 1.
		/// </summary>
		private static readonly string[] _checkBoxStateNames = new string[]
		{
			"UNCHECKEDNORMAL", "UNCHECKEDHOT", "UNCHECKEDPRESSED", "UNCHECKEDDISABLED",
			"CHECKEDNORMAL", "CHECKEDHOT", "CHECKEDPRESSED", "CHECKEDDISABLED",
			"MIXEDNORMAL", "MIXEDHOT", "MIXEDPRESSED", "MIXEDDISABLED"
		};

		public static bool IsAppThemed()
		{
			return Application.RenderWithVisualStyles;
		}

		public static bool GetTextColor(string className, string partName, string stateName, out int red, out int green, out int blue)
		{
			red = green = blue = 0;
			VisualStyleRenderer renderer = CreateRenderer(className, partName, stateName);
			if (renderer == null)
			{
				return false;
			}

			Color color = renderer.GetColor(ColorProperty.TextColor);
			red = color.R;
			green = color.G;
			blue = color.B;
			return true;
		}

		public static void DrawBackground(string className, string partName, string stateName, IntPtr hdc, int x, int y, int width, int height, int clipX, int clipY, int clipWidth, int clipHeight)
		{
			VisualStyleRenderer renderer = CreateRenderer(className, partName, stateName);
			if (renderer != null)
			{
				renderer.DrawBackground(new HdcContext(hdc), new Rectangle(x, y, width, height), new Rectangle(clipX, clipY, clipWidth, clipHeight));
			}
		}

		/// <summary>
		/// What DrawParentBackground draws does not depend on the renderer's element, so any
		/// defined one serves.
		/// </summary>
		public static void DrawThemeParentBackground(IntPtr hwnd, IntPtr hdc, int x, int y, int width, int height)
		{
			VisualStyleRenderer renderer = CreateRenderer("BUTTON", "GROUPBOX", "NORMAL");
			if (renderer != null)
			{
				renderer.DrawParentBackground(new HdcContext(hdc), new Rectangle(x, y, width, height), Control.FromHandle(hwnd));
			}
		}

		/// <summary>
		/// Null when the application does not render with visual styles or the style lacks the
		/// element. Part numbers are the theme API's: CHECKBOX 3 and GROUPBOX 4 of BUTTON, BODY 10
		/// of TAB; NORMAL is state 1 and a part with a single state is state 0.
		/// </summary>
		private static VisualStyleRenderer CreateRenderer(string className, string partName, string stateName)
		{
			int part = 0;
			switch (partName)
			{
				case "CHECKBOX":
					part = 3;
					break;
				case "GROUPBOX":
					part = 4;
					break;
				case "BODY":
					part = 10;
					break;
			}
			int state = (stateName == "NORMAL") ? 1 : Array.IndexOf(_checkBoxStateNames, stateName) + 1;

			if (!IsAppThemed() || !VisualStyleRenderer.IsElementDefined(VisualStyleElement.CreateElement(className, part, state)))
			{
				return null;
			}
			return new VisualStyleRenderer(className, part, state);
		}

		/// <summary>
		/// Hands a device context handle on as it is. Mono's visual-style engine crashes on a
		/// Graphics made from the handle of a window's paint Graphics, but draws through the
		/// handle itself.
		/// </summary>
		private class HdcContext : IDeviceContext
		{
			private IntPtr _hdc;

			public HdcContext(IntPtr hdc)
			{
				_hdc = hdc;
			}

			public IntPtr GetHdc()
			{
				return _hdc;
			}

			public void ReleaseHdc()
			{
			}

			public void Dispose()
			{
			}
		}
	}
}
