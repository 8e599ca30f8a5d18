/*
 * Small drawing helpers shared by the themed controls.
 */
using System;
using System.Drawing;

namespace Certes.Windows.Forms
{
	public class HelperTools
	{
		/// <summary>
		/// The width in pixels that DrawString gives the text in that font, measured from the left
		/// edge to the right edge of its last character, without the padding MeasureString adds.
		/// </summary>
		public static int MeasureDisplayStringWidth(Graphics graphics, string text, Font font)
		{
			if (string.IsNullOrEmpty(text))
			{
				return 0;
			}

			StringFormat format = new StringFormat();
			format.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, text.Length) });
			RectangleF layout = new RectangleF(0, 0, float.MaxValue, float.MaxValue);
			Region[] regions = graphics.MeasureCharacterRanges(text, font, layout, format);

			return (int)Math.Ceiling(regions[0].GetBounds(graphics).Right);
		}
	}
}
