/*
 * Entry point: runs the main form's message loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace PocketRackO {
	internal static class Program {
		
		[MTAThread]
		private static void Main() {
			Application.Run(new RackOMainForm());
		}	
	}
}
