using System;
using System.Windows.Forms;

namespace dalveTra
{
	/// <summary>
	/// Starts the registration dialog.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new frmRegistry());
		}
	}
}
