/*
 * Toolbar whose buttons carry an id and an image from the toolbar's own ImageList, and are kept in
 * the order of the positions they are added with, whatever order the calls come in.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Certes.Windows.Forms
{
	public class ToolBarEx : ToolBar
	{
		/// <summary>
		/// The position of each button in Buttons, index for index.
		/// </summary>
		private List<int> _positions = new List<int>();

		public ToolBarEx() : base()
		{
			ImageList = new ImageList();
		}

		/// <summary>
		/// A button shows an image only through a toolbar's ImageList, so a given image waits in
		/// Tag until AddToolBarButton is called without one of its own.
		/// </summary>
		public static ToolBarButton CreateNewToolBarButton(Image image, string toolTipText)
		{
			ToolBarButton button = new ToolBarButton();
			button.ToolTipText = toolTipText;
			button.Tag = image;
			return button;
		}

		/// <summary>
		/// Shows the image with transparentColor made transparent and keeps the id in Tag.
		/// </summary>
		public void AddToolBarButton(ToolBarButton button, Bitmap image, Color transparentColor, string id, int position)
		{
			Image shown = (image != null) ? image : button.Tag as Image;
			if (shown != null)
			{
				button.ImageIndex = ImageList.Images.Add(shown, transparentColor);
			}
			button.Tag = id;
			InsertAtPosition(button, position);
		}

		public void AddToolBarButtonSeparator(int position)
		{
			ToolBarButton separator = new ToolBarButton();
			separator.Style = ToolBarButtonStyle.Separator;
			InsertAtPosition(separator, position);
		}

		/// <summary>
		/// Places the button after every one added with a lower or equal position.
		/// </summary>
		private void InsertAtPosition(ToolBarButton button, int position)
		{
			int index = 0;
			while (index < _positions.Count && _positions[index] <= position)
			{
				index++;
			}
			_positions.Insert(index, position);

			// Mono's Buttons.Insert does not give the button its toolbar, which then never lays
			// it out, so the buttons are added again in their new order.
			List<ToolBarButton> buttons = new List<ToolBarButton>();
			foreach (ToolBarButton added in Buttons)
			{
				buttons.Add(added);
			}
			buttons.Insert(index, button);
			Buttons.Clear();
			Buttons.AddRange(buttons.ToArray());
		}
	}
}
