/*
 * Wraps a RichTextBox in a themed panel and, optionally, a 24-pixel toolbar docked above it.
 * Toolbar clicks and Ctrl key releases become formatting commands on the current selection. Both
 * input paths send font changes through ChangeFontStyle, which rebuilds the selection font with
 * one style flag flipped. Alignment, bullets and indentation go straight to the RichTextBox
 * selection properties. Every click or key release sets the shared dirty flag, which callers read
 * or reset through IsDirty.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Certes.AuctionIntelligence.Common.ResX;

namespace Certes.Windows.Forms
{
	public class RichTextBoxEx : ThemedPanel
	{
		private const Keys KEY_CUT = Keys.X;
		private const Keys KEY_COPY = Keys.C;
		private const Keys KEY_PASTE = Keys.V;

		private const Keys KEY_BOLD = Keys.B;
		private const Keys KEY_ITALIC = Keys.I;
		private const Keys KEY_UNDERLINE = Keys.U;

		#region Class Constants
		// Default constants used to change the padding of any pre-defined
		// control panels.
		private const int CONST_DOCKPADDING_DEFAULT = 3;

		// Default indent constant value
		private const int CONST_INDENT_DEFAULT = 10;
		/// <summary>
		/// Integer division: 10 - 10/3 = 10 - 3 = 7 pixels for the bullet indent. The hanging
		/// indent uses the same 7, doubled to 14 when applied.
		/// </summary>
		private const int CONST_BULLET_INDENT_DEFAULT = CONST_INDENT_DEFAULT - (CONST_INDENT_DEFAULT / 3);
		private const int CONST_HANGING_INDENT_DEFAULT = CONST_INDENT_DEFAULT - (CONST_INDENT_DEFAULT / 3);
		#endregion Class Constants

		#region ToolBarButtons

		/// <summary>
		/// Kept as fields because ToolBar_ButtonClicked tells buttons apart by reference against
		/// these instances.
		/// </summary>
		private ToolBarButton _tbbCut;
		private ToolBarButton _tbbCopy;
		private ToolBarButton _tbbPaste;

		private ToolBarButton _tbbBold;
		private ToolBarButton _tbbItalic;
		private ToolBarButton _tbbUnderline;

		private ToolBarButton _tbbBulletList;
		private ToolBarButton _tbbIndentIncrease;
		private ToolBarButton _tbbIndentDecrease;

		private ToolBarButton _tbbAlignLeft;
		private ToolBarButton _tbbAlignCenter;
		private ToolBarButton _tbbAlignRight;
		#endregion ToolBarButtons

		#region Properties
		// Adding public accessors to all private elements
		public RichTextBox TextBox { get { return _rtxt; } }
		#endregion Properties

		#region Variables

		/// <summary>
		/// Shared by all instances. Images and button ids come from the first manager, tool tip
		/// text from the second.
		/// </summary>
		private static ResourceManager _rmResources = ResourceLoader.Resources;
		private static ResourceManager _rmIntlResources = ResourceLoader.IntlResources;
		
		private ToolBarEx _toolBar = new ToolBarEx();

		/// <summary>
		/// Created in InitializeUI; every formatting command acts on its current selection.
		/// </summary>
		private RichTextBox _rtxt = null;
		private bool _enableHotKeys = true;
		private bool _showToolBar = true;
		/// <summary>
		/// Pixels added or removed per indent click. It is read at click time, so a changed value
		/// applies to the next click.
		/// </summary>
		private int _indentDistance = CONST_INDENT_DEFAULT;
		/// <summary>
		/// Set by any toolbar click or key release in the editor and never cleared here; callers
		/// reset it through IsDirty.
		/// </summary>
		private bool _isDirty = false;

		#endregion Variables

		#region Public Accessors

		public int IndentDistance
		{
			get { return _indentDistance; }
			set { _indentDistance = value; }
		}

		public bool ShowToolBar { get { return _showToolBar; } set { _showToolBar = value; } }
		public bool EnableHotKeys { get { return _enableHotKeys; } set { _enableHotKeys = value; } }

		public bool IsDirty { get { return _isDirty; } set { _isDirty = value; } }

		#endregion Public Accessors

		public RichTextBoxEx() : this(true, true)
		{
		}

		public RichTextBoxEx(bool showToolBar, bool enableHotKeys)
		{
			InitializeUI(showToolBar, enableHotKeys);
		}

		#region Initialize

		/// <summary>
		/// Builds the editor first so it exists before any toolbar or key handler refers to it. The
		/// editor sits in its own Fill-docked panel, and the toolbar, if requested, is added
		/// afterwards and docks at the top.
		/// </summary>
		private void InitializeUI(bool showToolBar, bool enableHotKeys)
		{
			// Initialize RichTextBox component
			_rtxt = new RichTextBox();
			_rtxt.Dock = DockStyle.Fill;
			_rtxt.ShowSelectionMargin = true;
			_rtxt.AcceptsTab = true;
			_rtxt.AllowDrop = true;
			_rtxt.Font = new Font("Verdana", 8);

			ThemedPanel panel = new ThemedPanel();
			panel.Dock = DockStyle.Fill;
			panel.Controls.AddRange(new Control[] { _rtxt });
			Controls.Add(panel);

			// Create ToolBar

			if(showToolBar)
			{
				InitializeToolBar();
			}

			if(enableHotKeys)
			{
				// Handling KeyUp means the RichTextBox has already processed the key down before
				// the shortcut formatting runs.
				_rtxt.KeyUp += new KeyEventHandler(RichTextBox_KeyUp);
			}
		}

		// Initialize ToolBar and ToolBarButtons
		private void InitializeToolBar()
		{
			ThemedPanel panel = new ThemedPanel();

			// Buttons start with only a tool tip; their images are passed when each one is added
			// to the toolbar below.
			_tbbCut = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.CutToolTip"));
			_tbbCopy = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.CopyToolTip"));
			_tbbPaste = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.PasteToolTip"));
			_tbbBold = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.BoldToolTip"));
			_tbbItalic = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.ItalicToolTip"));
			_tbbUnderline = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.UnderlineToolTip"));
			_tbbBulletList = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.BulletListToolTip"));
			_tbbAlignLeft = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.AlignLeftToolTip"));
			_tbbAlignCenter = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.AlignCenterToolTip"));
			_tbbAlignRight = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.AlignRightToolTip"));
			_tbbIndentIncrease = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.IndentIncreaseToolTip"));
			_tbbIndentDecrease = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.IndentDecreaseToolTip"));
			
			// Toolbar Properties
			_toolBar.Divider = false;
			_toolBar.Dock = DockStyle.Fill;

			// Added in the order clipboard, character style, alignment, then bullets and
			// indentation, with a separator between groups.
			_toolBar.AddToolBarButton(_tbbCut, (Bitmap)_rmResources.GetObject("Cut16"), Color.White, _rmResources.GetString("ToolBar.Cut.Id"), 2);
			_toolBar.AddToolBarButton(_tbbCopy, (Bitmap)_rmResources.GetObject("Copy16"), Color.White, _rmResources.GetString("ToolBar.Copy.Id"), 4);
			_toolBar.AddToolBarButton(_tbbPaste, (Bitmap)_rmResources.GetObject("Paste16"), Color.Black, _rmResources.GetString("ToolBar.Paste.Id"), 6);

			_toolBar.AddToolBarButtonSeparator(10);

			_toolBar.AddToolBarButton(_tbbBold, (Bitmap)_rmResources.GetObject("Bold16"), Color.White, _rmResources.GetString("ToolBar.Bold.Id"), 12);
			_toolBar.AddToolBarButton(_tbbItalic, (Bitmap)_rmResources.GetObject("Italic16"), Color.White, _rmResources.GetString("ToolBar.Italic.Id"), 14);
			_toolBar.AddToolBarButton(_tbbUnderline, (Bitmap)_rmResources.GetObject("Underline16"), Color.White, _rmResources.GetString("ToolBar.Underline.Id"), 16);
				
			_toolBar.AddToolBarButtonSeparator(20);

			_toolBar.AddToolBarButton(_tbbAlignLeft, (Bitmap)_rmResources.GetObject("AlignLeft16"), Color.White, _rmResources.GetString("ToolBar.AlignLeft.Id"), 22);
			_toolBar.AddToolBarButton(_tbbAlignCenter, (Bitmap)_rmResources.GetObject("AlignCenter16"), Color.White, _rmResources.GetString("ToolBar.AlignCenter.Id"), 24);
			_toolBar.AddToolBarButton(_tbbAlignRight, (Bitmap)_rmResources.GetObject("AlignRight16"), Color.White, _rmResources.GetString("ToolBar.AlignRight.Id"), 26);
				
			_toolBar.AddToolBarButtonSeparator(30);

			_toolBar.AddToolBarButton(_tbbBulletList, (Bitmap)_rmResources.GetObject("BulletList16"), Color.White, _rmResources.GetString("ToolBar.BulletList.Id"), 32);
			_toolBar.AddToolBarButton(_tbbIndentDecrease, (Bitmap)_rmResources.GetObject("IndentDecrease16"), Color.White, _rmResources.GetString("ToolBar.IndentDecrease.Id"), 34);
			_toolBar.AddToolBarButton(_tbbIndentIncrease, (Bitmap)_rmResources.GetObject("IndentIncrease16"), Color.White, _rmResources.GetString("ToolBar.IndentIncrease.Id"), 36);

			// Added to Controls after the Fill panel, so Windows Forms docks it first and the
			// editor fills the space below its 24 pixels.
			panel.Dock = DockStyle.Top;
			panel.Height = 24;
			panel.Controls.Add(_toolBar);
			Controls.Add (panel);

			_toolBar.ButtonClick += new ToolBarButtonClickEventHandler(ToolBar_ButtonClicked);
		}

		#endregion Initialize

		#region Events
		/// <summary>
		/// Matches the clicked button by reference against the stored fields. A button that matches
		/// none does nothing but still marks the content dirty. Exceptions from any action are
		/// swallowed, so a failed clipboard or formatting call does not leave the event.
		/// </summary>
		private void ToolBar_ButtonClicked(object sender, ToolBarButtonClickEventArgs e)
		{
			ToolBarButton tbb = e.Button;
			
			try
			{
				if(tbb.Equals(_tbbBold))
				{
					ChangeFontStyle(FontStyle.Bold);
				}
				else if(tbb.Equals(_tbbItalic))
				{
					ChangeFontStyle(FontStyle.Italic);
				}
				else if(tbb.Equals(_tbbUnderline))
				{
					ChangeFontStyle(FontStyle.Underline);
				}
				else if(tbb.Equals(_tbbAlignLeft))
				{
					_rtxt.SelectionAlignment = HorizontalAlignment.Left;
				}
				else if(tbb.Equals(_tbbAlignCenter))
				{
					_rtxt.SelectionAlignment = HorizontalAlignment.Center;
				}
				else if(tbb.Equals(_tbbAlignRight))
				{
					_rtxt.SelectionAlignment = HorizontalAlignment.Right;
				}
				else if(tbb.Equals(_tbbCut))
				{
					_rtxt.Cut();
				}
				else if(tbb.Equals(_tbbCopy))
				{
					_rtxt.Copy();
				}
				else if(tbb.Equals(_tbbPaste))
				{
					_rtxt.Paste();
				}
				else if(tbb.Equals(_tbbBulletList))
				{
					// Toggles bullets for the selection, then sets the bullet indent to 7 and the
					// hanging indent to 14 pixels, whichever way the toggle went.
					_rtxt.SelectionBullet = !_rtxt.SelectionBullet;

					_rtxt.BulletIndent = CONST_BULLET_INDENT_DEFAULT;
					_rtxt.SelectionHangingIndent = CONST_HANGING_INDENT_DEFAULT * 2;
				}
				else if(tbb.Equals(_tbbIndentIncrease))
				{
					_rtxt.SelectionIndent += IndentDistance;
				}
				else if(tbb.Equals(_tbbIndentDecrease))
				{
					// Clamps at zero: an indent of 5 with distance 10 gives -5, so 0 is set.
					int indent = _rtxt.SelectionIndent - IndentDistance;
					_rtxt.SelectionIndent = (indent > 0) ? indent : 0;
				}
			}
			catch{}

			_isDirty = true;
		}

		private void RichTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.Control)
			{
				switch(e.KeyCode)
				{
					case KEY_BOLD:
					{
						ChangeFontStyle(FontStyle.Bold);
						break;
					}
					case KEY_ITALIC:
					{
						_rtxt.Undo();
						ChangeFontStyle(FontStyle.Italic);
						break;
					}
					case KEY_UNDERLINE:
					{
						ChangeFontStyle(FontStyle.Underline);
						break;
					}
					case KEY_PASTE:
					{
						break;
					}
					case KEY_COPY:
					{
						break;
					}
					case KEY_CUT:
					{
						break;
					}
				}
			}

			_isDirty = true;
		}
		#endregion Events

		#region Internal Methods

		/// <summary>
		/// Flips one style flag on the selection font while keeping the other three, then assigns a
		/// new Font with the same family and size. For a bold, underlined selection and toggleStyle
		/// Bold, the result is Regular | Underline. Any other FontStyle value leaves the flags as
		/// they were and reapplies the same style.
		/// </summary>
		private void ChangeFontStyle(FontStyle toggleStyle)
		{
			// RichTextBox returns null here when the selection spans more than one font, so mixed
			// selections are left unchanged.
			if(_rtxt.SelectionFont == null)
			{
				return;
			}

			// Store all original styles
			bool Bold = _rtxt.SelectionFont.Bold;
			bool Italic = _rtxt.SelectionFont.Italic;
			bool Strikeout = _rtxt.SelectionFont.Strikeout;
			bool Underline = _rtxt.SelectionFont.Underline;

			// Toggle/Update New Style
			switch(toggleStyle)
			{
				case FontStyle.Bold:
				{
					Bold = !Bold;
					break;
				}
				case FontStyle.Italic:
				{
					Italic = !Italic;
					break;
				}
				case FontStyle.Strikeout:
				{
					Strikeout = !Strikeout;
					break;
				}
				case FontStyle.Underline:
				{
					Underline = !Underline;
					break;
				}
				default:
				{
					break;
				}
			}

			// Build
			FontStyle newStyle = FontStyle.Regular;

			if(Bold)
			{
				newStyle = newStyle | FontStyle.Bold;
			}
			if(Italic)
			{
				newStyle = newStyle | FontStyle.Italic;
			}
			if(Strikeout)
			{
				newStyle = newStyle | FontStyle.Strikeout;
			}
			if(Underline)
			{
				newStyle = newStyle | FontStyle.Underline;
			}

			// Reads SelectionFont again for family and size; it is non-null here because of the
			// null check at the top.
			_rtxt.SelectionFont = new Font(_rtxt.SelectionFont.FontFamily, _rtxt.SelectionFont.Size, newStyle);
		}

		#endregion Internal Methods
	}
}
