/*
 * Shows a modal list of a system object's rows, filtered by an optional condition. It returns the
 * ids of the selected rows, or null when cancelled; double-clicking a row confirms.
 */
using System;
using System.Windows.Forms;

namespace CommonForms
{
	/// <summary>
	/// 选择窗体：列出系统对象中符合条件的行，返回所选行的 id；取消时返回 null。
	/// </summary>
	public class Selector : Form
	{
		private DataGridView grid;
		private Button btnConfirm;
		private Button btnCancel;

		public Selector()
		{
			grid = ObjectList.NewGrid(true);
			grid.DoubleClick += new EventHandler(grid_DoubleClick);
			btnConfirm = new Button();
			btnConfirm.Text = Texts.Dictionary["btnConfirm_Text"];
			btnConfirm.DialogResult = DialogResult.OK;
			btnCancel = new Button();
			btnCancel.Text = Texts.Dictionary["btnCancel_Text"];
			btnCancel.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 34;
			buttons.Controls.AddRange(new Control[] {btnCancel, btnConfirm});
			Controls.Add(grid);
			Controls.Add(buttons);
			AcceptButton = btnConfirm;
			CancelButton = btnCancel;
			StartPosition = FormStartPosition.CenterParent;
			Width = 700;
			Height = 450;
		}

		public int[] LoadForm(int objectID, string filter)
		{
			return LoadForm(objectID, filter, false);
		}

		/// <summary>
		/// singleSelect 为真时只能选一行；args 依次绑定到条件中的 @p0、@p1……
		/// </summary>
		public int[] LoadForm(int objectID, string filter, bool singleSelect, params object[] args)
		{
			// The grid is built multi-select, and single select switches that off.
			grid.MultiSelect = !singleSelect;
			// The grid makes its columns only once the dialog is shown.
			Load += delegate { ObjectList.Fill(grid, objectID, filter, args); };
			if(ShowDialog() != DialogResult.OK)
				return null;
			// Reads every selected row, so single select gives at most one id. With nothing
			// selected the result is an empty array, not null.
			return ObjectList.SelectedIDs(grid, true);
		}

		private void grid_DoubleClick(object sender, EventArgs e)
		{
			// Setting DialogResult closes the modal dialog as if confirm had been pressed.
			DialogResult = DialogResult.OK;
		}
	}
}
