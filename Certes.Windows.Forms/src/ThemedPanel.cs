/*
 * Panel with a transparent background so a themed parent shows through it, as ThemedLabel does
 * for labels.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Certes.Windows.Forms
{
	public class ThemedPanel : Panel
	{
		public ThemedPanel() : base()
		{
			BackColor = Color.Transparent;
		}
	}
}
