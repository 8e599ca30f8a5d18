/*
 * Form that applies ThemeForXP button styling to its controls when it loads.
 */
using System.Windows.Forms;

namespace Certes.Windows.Forms
{
	public class ThemedForm : Form
	{
		private ThemeForXP _themeForXP;

		public ThemedForm() : base()
		{
			_themeForXP = new ThemeForXP(this);
		}
	}
}
