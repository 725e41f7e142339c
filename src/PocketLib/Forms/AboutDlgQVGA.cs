/*
 * Builds a fixed 240 by 120 dialog with the name in bold centred type, the version below it and an
 * OK button. The button both sets DialogResult.OK and is the AcceptButton, so a click or Enter
 * ends a modal ShowDialog. The title bar also shows the name.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PocketLib.Forms
{
	/// <summary>
	/// Shows a program's name and version on a 240-pixel-wide screen; OK closes it.
	/// </summary>
	public class AboutDlgQVGA : Form
	{
		public AboutDlgQVGA(string name, string version)
		{
			Label nameLabel = new Label();
			nameLabel.Text = name;
			nameLabel.Font = new Font(FontFamily.GenericSansSerif, 10F, FontStyle.Bold);
			nameLabel.TextAlign = ContentAlignment.MiddleCenter;
			nameLabel.Bounds = new Rectangle(8, 16, 224, 24);

			Label versionLabel = new Label();
			versionLabel.Text = version;
			versionLabel.TextAlign = ContentAlignment.MiddleCenter;
			versionLabel.Bounds = new Rectangle(8, 48, 224, 20);

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			// Centred: 80 + 80 / 2 = 120, half of the 240-pixel client width.
			okButton.Bounds = new Rectangle(80, 84, 80, 24);

			Controls.Add(nameLabel);
			Controls.Add(versionLabel);
			Controls.Add(okButton);
			AcceptButton = okButton;
			Text = name;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(240, 120);
		}
	}
}
