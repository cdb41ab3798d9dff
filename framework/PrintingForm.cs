/*
 * Previews report rows in a grid, with a label above it that lists parameter text. Preview runs
 * the query with bound arguments and shows the form as a child of the owner's MDI parent. LoadForm
 * returns -2 when there is no data.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DbCommon;

namespace CommonForms
{
	/// <summary>
	/// 报表预览：列出报表的数据行及其参数。报表的排版与打印设备不在此程序中，这里只作简单预览。
	/// LoadForm 返回 0 表示报表就绪，-2 表示数据源错误。
	/// </summary>
	public class PrintingForm : Form
	{
		private DataGridView grid;
		private Label lblParameters;

		public PrintingForm()
		{
			grid = ObjectList.NewGrid(false);
			lblParameters = new Label();
			lblParameters.Dock = DockStyle.Top;
			Controls.Add(grid);
			Controls.Add(lblParameters);
			Width = 700;
			Height = 450;
		}

		public int LoadForm(int reportID, string sql, params string[] args)
		{
			// This overload binds no arguments, so sql must already be complete.
			DataSet ds = new clsDbCommon().GetCachedDataset(sql);
			if(ds == null)
				return -2;
			return LoadForm(reportID, ds.Tables[0], args);
		}

		public int LoadForm(int reportID, DataTable data, string[] args)
		{
			if(data == null)
				return -2;
			Text = reportID.ToString();
			lblParameters.Text = String.Join("    ", args);
			grid.DataSource = data;
			return 0;
		}

		/// <summary>
		/// 列表与编辑窗体工具栏的打印：预览报表 reportID 的行。
		/// </summary>
		internal static void Preview(Form owner, int reportID, string sql, params object[] args)
		{
			PrintingForm f = new PrintingForm();
			DataSet ds = new clsDbCommon().GetCachedDataset(sql, args);
			// The owner's caption becomes the parameter line. On failure the form, never shown, is
			// closed and nothing appears.
			if(f.LoadForm(reportID, ds == null ? null : ds.Tables[0], new string[] {owner.Text}) != 0)
			{
				f.Close();
				return;
			}
			f.MdiParent = owner.MdiParent;
			f.Show();
		}
	}
}
