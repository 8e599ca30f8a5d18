/*
 * Sets FlatStyle.System on button controls throughout a form or control tree, either when a form
 * loads or on demand through ThemeControlForXP.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace Certes.Windows.Forms
{	
	public class ThemeForXP : Component
	{
		private Form m_frmForm;
		public Form Window
		{
			get
			{
				return m_frmForm;
			}
			// Each assignment subscribes OnLoad to the new form's Load event.
			set
			{
				m_frmForm = value;
				m_frmForm.Load += new EventHandler(OnLoad);
			}
		}

		public ThemeForXP(Form fWindow)
		{
			Window = fWindow;
		}

		private void OnLoad(object sender, EventArgs e)
		{
			// Runs only when the OS version is 5.1 or later and a manifest file sits beside the
			// executable.
			if (Environment.OSVersion.Version >= new Version(5, 1) && File.Exists(Application.ExecutablePath + ".manifest"))
			{
				for (int x = 0; x < m_frmForm.Controls.Count; x++)
				{
					RecursivelyFormatForWinXP(m_frmForm.Controls[x]);
				}
			}
		}

		/// <summary>
		/// Sets every control directly derived from ButtonBase to FlatStyle.System,
		/// walking the whole control tree.
		/// </summary>
		private static void RecursivelyFormatForWinXP(Control control)
		{

			// Matches only types whose immediate base is ButtonBase, so classes derived further
			// down are left alone.
			if (control.GetType().BaseType == typeof(ButtonBase))
				((ButtonBase)control).FlatStyle = FlatStyle.System;

			for (int x = 0; x < control.Controls.Count; x++)
			{
				if (control.Controls[x].GetType().BaseType == typeof(ButtonBase))
					((ButtonBase)control.Controls[x]).FlatStyle = FlatStyle.System;

				if (control.Controls.Count > 0)
				{
					RecursivelyFormatForWinXP(control.Controls[x]);
				}
			}
		}

		public static void ThemeControlForXP(Control control)
		{
			if (Environment.OSVersion.Version >= new Version(5, 1) && File.Exists(Application.ExecutablePath + ".manifest"))
			{
				for (int x = 0; x < control.Controls.Count; x++)
				{
					RecursivelyFormatForWinXP(control.Controls[x]);
				}
			}
		}
	}
}
