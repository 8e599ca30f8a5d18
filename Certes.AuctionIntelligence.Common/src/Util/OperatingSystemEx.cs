/*
 * Answers questions about the operating system the process runs on, read from
 * Environment.OSVersion when the object is created.
 */
using System;

namespace Certes.Util
{
	public class OperatingSystemEx
	{
		private OperatingSystem _os = Environment.OSVersion;

		/// <summary>
		/// Windows 95, 98 and Me report the Win32Windows platform; every other system does not.
		/// </summary>
		public bool IsWin9x
		{
			get { return _os.Platform == PlatformID.Win32Windows; }
		}
	}
}
