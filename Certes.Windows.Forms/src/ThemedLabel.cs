/*
 * Label with a transparent background and Standard flat style so themed parents show behind it.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Certes.Windows.Forms
{
	public class ThemedLabel : Label
	{
		public ThemedLabel() : base()
		{
			BackColor = Color.Transparent;
			FlatStyle = FlatStyle.Standard;
		}
	}
}
