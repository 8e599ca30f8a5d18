/*
 * Tests of the Windows Forms library's controls, run under Xvfb with Mono's visual-style engine
 * (MONO_VISUAL_STYLES=gtkplus), as .ci/run runs them. They share one class so that xunit runs them
 * one after another on one thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Certes.Windows.Forms;
using Xunit;

namespace Certes.Tests
{
	/// <summary>
	/// The tests build the library's controls directly, without showing a form, and reach their
	/// protected members through reflection or a subclass. They cover the editor toolbar's button
	/// order and formatting commands, the Ctrl+B shortcut, the check box's state names, themed and
	/// unthemed drawing, and how ThemeForXP treats plain and themed controls. Xunit creates a new
	/// instance for each test, so the constructor enables visual styles before every test.
	/// </summary>
	public class FormsTests
	{
		public FormsTests()
		{
			Application.EnableVisualStyles();
		}

		[Fact]
		public void EditorToolBarHoldsItsButtonsInPositionOrder()
		{
			ToolBar toolBar = ToolBarOf(new RichTextBoxEx());

			// Nulls mark separators; each other entry is the tag the button at that index must
			// carry.
			string[] expected = { "Cut", "Copy", "Paste", null, "Bold", "Italic", "Underline", null,
				"AlignLeft", "AlignCenter", "AlignRight", null, "BulletList", "IndentDecrease", "IndentIncrease" };
			Assert.Equal(expected.Length, toolBar.Buttons.Count);
			for (int i = 0; i < expected.Length; i++)
			{
				ToolBarButton button = toolBar.Buttons[i];
				if (expected[i] == null)
				{
					Assert.Equal(ToolBarButtonStyle.Separator, button.Style);
					continue;
				}
				// A Parent equal to the toolbar shows the button was really attached, which is why
				// ToolBarEx adds all buttons again instead of inserting one.
				Assert.Same(toolBar, button.Parent);
				Assert.Equal(expected[i], button.Tag);
				Assert.False(string.IsNullOrEmpty(button.ToolTipText));
				// ImageIndex must point into the toolbar's own ImageList; a button given no image
				// would keep its default index and fail here.
				Assert.Equal(new Size(16, 16), toolBar.ImageList.Images[button.ImageIndex].Size);
			}
			// With these two flags the editor has a single child, while the default editor has at
			// least two, the second holding the toolbar.
			Assert.Single(new RichTextBoxEx(false, true).Controls.Cast<Control>());
		}

		[Fact]
		public void ToolBarPlacesButtonsByPositionWhateverTheOrderOfCalls()
		{
			ToolBarEx toolBar = new ToolBarEx();
			// No image is given here, so the bitmap passed to AddToolBarButton is the one shown.
			ToolBarButton late = ToolBarEx.CreateNewToolBarButton(null, "late");
			ToolBarButton early = ToolBarEx.CreateNewToolBarButton(null, "early");

			// Calls come as positions 20, 10 and 2; InsertAtPosition walks past positions less
			// than or equal to the new one, so 10 lands at index 0 before 20, then 2 at index 0,
			// giving early, separator, late.
			toolBar.AddToolBarButton(late, new Bitmap(16, 16), Color.White, "late", 20);
			toolBar.AddToolBarButtonSeparator(10);
			toolBar.AddToolBarButton(early, new Bitmap(16, 16), Color.White, "early", 2);

			Assert.Same(early, toolBar.Buttons[0]);
			Assert.Equal(ToolBarButtonStyle.Separator, toolBar.Buttons[1].Style);
			Assert.Same(late, toolBar.Buttons[2]);
		}

		[Fact]
		public void ToolBarClicksFormatTheSelectionAndMarkDirty()
		{
			RichTextBoxEx editor = new RichTextBoxEx();
			ToolBar toolBar = ToolBarOf(editor);
			editor.TextBox.Text = "Hello";
			editor.TextBox.SelectAll();

			// Click raises the toolbar's own click handling, so the editor reacts as to a real
			// click.
			Click(toolBar, "Bold");
			Assert.True(editor.TextBox.SelectionFont.Bold);
			Assert.True(editor.IsDirty);

			// Clearing the flag before each command shows that each command sets it itself.
			editor.IsDirty = false;
			Click(toolBar, "AlignCenter");
			Assert.Equal(HorizontalAlignment.Center, editor.TextBox.SelectionAlignment);
			Assert.True(editor.IsDirty);

			editor.IsDirty = false;
			// The test expects one decrease from 5 to end at exactly 0.
			editor.TextBox.SelectionIndent = 5;
			Click(toolBar, "IndentDecrease");
			Assert.Equal(0, editor.TextBox.SelectionIndent);
			Assert.True(editor.IsDirty);
		}

		[Fact]
		public void ControlBReleasedInTheEditorTogglesBold()
		{
			RichTextBoxEx editor = new RichTextBoxEx();
			editor.TextBox.Text = "Hello";
			editor.TextBox.SelectAll();

			// OnKeyUp is protected, so reflection raises only the key release on the inner text
			// box; no key press is sent.
			typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(editor.TextBox, new object[] { new KeyEventArgs(Keys.Control | Keys.B) });

			Assert.True(editor.TextBox.SelectionFont.Bold);
			Assert.True(editor.IsDirty);
		}

		[Fact]
		public void CheckBoxStateFollowsHoverPressAndCheck()
		{
			StateCheckBox checkBox = new StateCheckBox();
			Assert.Equal("UNCHECKEDNORMAL", checkBox.State);

			checkBox.PointerEnter();
			Assert.Equal("UNCHECKEDHOT", checkBox.State);

			// Checked is set while the button is still down, so the pressed state must win over
			// hot.
			checkBox.Press();
			checkBox.Checked = true;
			Assert.Equal("CHECKEDPRESSED", checkBox.State);

			checkBox.PointerLeave();
			Assert.Equal("CHECKEDHOT", checkBox.State);

			// Disabled outranks both the check and the mouse state.
			checkBox.Enabled = false;
			Assert.Equal("CHECKEDDISABLED", checkBox.State);
		}

		[Fact]
		public void ThemedCheckBoxDrawsTheGlyphAndUnthemedPaintsStock()
		{
			// The same checked control is drawn once with the theme and once without.
			Bitmap themed = Draw(new ThemedCheckBox(true));
			Bitmap stock = Draw(new ThemedCheckBox(false));

			// The theme's glyph frames the strip left of the caption, and nothing is painted
			// behind it; a stock check box fills its back colour.
			Assert.True(themed.GetPixel(0, 8).GetBrightness() < 0.5f);
			Assert.Equal(0, themed.GetPixel(59, 16).A);
			Assert.Equal(SystemColors.Control.ToArgb(), stock.GetPixel(59, 16).ToArgb());
		}

		[Fact]
		public void GroupBoxAndTabPageFollowTheTheme()
		{
			ThemedGroupBox themed = new ThemedGroupBox(true);
			// FlatStyle.Standard keeps the control's own painting, whereas FlatStyle.System hands
			// drawing to the system.
			Assert.Equal(FlatStyle.Standard, themed.FlatStyle);
			Assert.Equal(Color.Transparent, themed.BackColor);

			ThemedGroupBox plain = new ThemedGroupBox(false);
			Assert.Equal(FlatStyle.System, plain.FlatStyle);
			Assert.Equal(Control.DefaultBackColor, plain.BackColor);

			// An unthemed tab page takes this fixed light colour, while a themed one must differ
			// from it.
			Assert.Equal(SystemColors.ControlLightLight, new ThemedTabPage(false).BackColor);
			Assert.NotEqual(SystemColors.ControlLightLight, new ThemedTabPage(true).BackColor);
		}

		[Fact]
		public void ThemeForXPSetsSystemStyleOnPlainButtonsOnly()
		{
			// A manifest is written beside the test executable before ThemeForXP runs and deleted
			// in finally only if this test created it, so an existing manifest is overwritten but
			// stays on disk.
			string manifest = Application.ExecutablePath + ".manifest";
			bool created = !File.Exists(manifest);
			File.WriteAllText(manifest, "<assembly xmlns=\"urn:schemas-microsoft-com:asm.v1\" manifestVersion=\"1.0\" />");
			try
			{
				Panel panel = new Panel();
				Button button = new Button();
				ThemedCheckBox checkBox = new ThemedCheckBox(true);
				panel.Controls.Add(button);
				panel.Controls.Add(checkBox);

				ThemeForXP.ThemeControlForXP(panel);

				// The plain Button is switched to FlatStyle.System while the themed check box
				// keeps Standard, which its own drawing needs.
				Assert.Equal(FlatStyle.System, button.FlatStyle);
				Assert.Equal(FlatStyle.Standard, checkBox.FlatStyle);
			}
			finally
			{
				if (created)
				{
					File.Delete(manifest);
				}
			}
		}

		private static ToolBar ToolBarOf(RichTextBoxEx editor)
		{
			// Relies on the editor's layout: its second child holds the toolbar as its first
			// control.
			return (ToolBar)editor.Controls[1].Controls[0];
		}

		private static void Click(ToolBar toolBar, string id)
		{
			foreach (ToolBarButton button in toolBar.Buttons)
			{
				// Calling Equals on the id rather than on Tag copes with separators, whose Tag is
				// null.
				if (id.Equals(button.Tag))
				{
					// Every button with a matching tag is clicked, not just the first.
					typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(toolBar, new object[] { new ToolBarButtonClickEventArgs(button) });
				}
			}
		}

		private static Bitmap Draw(ThemedCheckBox checkBox)
		{
			checkBox.Text = "Check";
			checkBox.Checked = true;
			checkBox.Size = new Size(60, 17);
			// A new Bitmap starts fully transparent, so any pixel the control leaves unpainted
			// keeps alpha 0.
			Bitmap bitmap = new Bitmap(60, 17);
			checkBox.DrawToBitmap(bitmap, new Rectangle(0, 0, 60, 17));
			return bitmap;
		}

		/// <summary>
		/// Reaches the protected state name and mouse handlers of ThemedCheckBox.
		/// </summary>
		private class StateCheckBox : ThemedCheckBox
		{
			public StateCheckBox() : base(true)
			{
			}

			public string State { get { return ModeName; } }

			public void PointerEnter() { OnMouseEnter(EventArgs.Empty); }

			public void Press() { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)); }

			public void PointerLeave() { OnMouseLeave(EventArgs.Empty); }
		}
	}
}
