/*
 * Example host of both libraries: a themed form whose themed tab page holds a group box with a
 * check box, a label showing a site's currency from the Common library, a plain button and the rich
 * text editor with its toolbar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Certes.AuctionIntelligence.Common;
using Certes.Windows.Forms;

namespace Certes.Example
{
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();

			ThemedCheckBox checkBox = new ThemedCheckBox(true);
			checkBox.Text = "Themed check box";
			checkBox.SetBounds(10, 20, 150, 17);

			ThemedGroupBox groupBox = new ThemedGroupBox(true);
			groupBox.Text = "Group box";
			groupBox.SetBounds(10, 10, 200, 50);
			groupBox.Controls.Add(checkBox);

			ThemedLabel label = new ThemedLabel();
			label.Text = "Currency of " + CommonConstants.EBAY_SITE_UK + ": " + CommonConstants.GetCurrencyForEbaySite(EbaySite.UK);
			label.SetBounds(220, 30, 200, 17);

			Button button = new Button();
			button.Text = "Button";
			button.SetBounds(10, 70, 75, 23);

			RichTextBoxEx editor = new RichTextBoxEx();
			editor.SetBounds(10, 100, 460, 220);

			ThemedTabPage page = new ThemedTabPage(true);
			page.Text = "Page";
			page.Controls.AddRange(new Control[] { groupBox, label, button, editor });

			TabControl tabControl = new TabControl();
			tabControl.Dock = DockStyle.Fill;
			tabControl.TabPages.Add(page);

			ThemedForm form = new ThemedForm();
			form.Text = "Certes example";
			form.ClientSize = new Size(490, 360);
			form.Controls.Add(tabControl);
			Application.Run(form);
		}
	}
}
