/*
 * Modal picker whose caller reads the public listBox's SelectedIndex after ShowDialog returns OK.
 * The presets come first and File... is the last item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// Picks one of the six presets kept in the speakers, or a file (index eTSPresets.Preset7).
	/// </summary>
	public class Recall : Form
	{
		public ListBox listBox = new ListBox();

		public Recall()
		{
			Text = "Recall Preset";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(200, 176);

			listBox.Location = new Point(12, 12);
			listBox.Size = new Size(176, 120);
			listBox.IntegralHeight = false;
			// Adds one item for each value from Preset1 up to but not including Preset7, labelled
			// with the value plus one. The File item's index comes right after them.
			for (int i = (int)eTSPresets.Preset1; i < (int)eTSPresets.Preset7; i++)
				listBox.Items.Add("Preset " + (i + 1));
			listBox.Items.Add("File...");
			listBox.SelectedIndex = 0;
			Controls.Add(listBox);

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(32, 142);
			ok.Size = new Size(75, 24);
			Controls.Add(ok);

			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(113, 142);
			cancel.Size = new Size(75, 24);
			Controls.Add(cancel);

			// Enter and Escape close the dialog with OK and Cancel through the buttons'
			// DialogResult.
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}
}
