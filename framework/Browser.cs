/*
 * Shows the rows of one system object in a read-only grid, with a toolbar whose buttons are told
 * apart by their tag strings. Subclasses set ObjectID, ModuleID and ReportID before the form
 * loads, and override CallEditor to open an editor. The list reloads on load, on refresh, after a
 * delete and each time the grid gets focus, so edits saved in an editor show up here. The
 * clsSystemObjects returned by the last fill is kept for delete and print.
 */
using System;
using System.Windows.Forms;
using DbCommon;
using SystemFramework;

namespace CommonForms
{
	/// <summary>
	/// 基础资料列表：显示系统对象 ObjectID 的各行，新增、修改时调用 CallEditor 打开编辑窗体。
	/// 工具栏：0 新增，1 修改，2 删除，3 打印，4 分隔，5 刷新，6 分隔，7 退出。
	/// </summary>
	public class Browser : Form
	{
		protected int ObjectID;
		protected int ModuleID;
		protected int ReportID;
		protected UserPermissions Permissions = new UserPermissions();
		protected ToolBar toolBar1;
		private DataGridView grid;
		/// <summary>
		/// Metadata from the most recent LoadList; delete reads its table name and print reads its
		/// report query. It stays null until the first load.
		/// </summary>
		private clsSystemObjects systemObject;

		public Browser()
		{
			// A single-select grid, so ID only ever reads the current row.
			grid = ObjectList.NewGrid(false);
			grid.DoubleClick += new EventHandler(grid_DoubleClick);
			grid.Enter += new EventHandler(grid_Enter);
			toolBar1 = new ToolBar();
			// The order of these buttons fixes the indexes used elsewhere; for example, index 3 is
			// print, which OnLoad hides when there is no report.
			toolBar1.Buttons.AddRange(new ToolBarButton[] {
				ObjectList.Button("btnNew_Text", "new"), ObjectList.Button("btnModify_Text", "modify"),
				ObjectList.Button("btnDelete_Text", "delete"), ObjectList.Button("btnPrint_Text", "print"),
				ObjectList.Button("", ""), ObjectList.Button("btnRefresh_Text", "refresh"),
				ObjectList.Button("", ""), ObjectList.Button("btnExit_Text", "exit")});
			toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(toolBar1_ButtonClick);
			Controls.Add(grid);
			Controls.Add(toolBar1);
		}

		/// <summary>
		/// 当前行的 id，无行时为 0。
		/// </summary>
		protected int ID
		{
			get
			{
				int[] ids = ObjectList.SelectedIDs(grid, false);
				return ids.Length == 0 ? 0 : ids[0];
			}
		}

		/// <summary>
		/// Hook for subclasses. The first argument is 0 on double-click, 1 for new and 2 for
		/// modify. The base does nothing.
		/// </summary>
		protected virtual void CallEditor(int EditingStatus, int moduleID)
		{
		}

		protected virtual void InitCustomizedToolbarButtons()
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			// This runs before InitCustomizedToolbarButtons, so indexes 0 to 7 still refer to the
			// built-in buttons.
			toolBar1.Buttons[3].Visible = ReportID != 0;
			InitCustomizedToolbarButtons();
			LoadList();
			base.OnLoad(e);
		}

		/// <summary>
		/// 回到列表时（焦点回到表格）重新读取，使编辑窗体保存的结果显示出来。
		/// Mono 在最大化的子窗体关闭后不引发 Activated。
		/// </summary>
		private void grid_Enter(object sender, EventArgs e)
		{
			LoadList();
		}

		private void LoadList()
		{
			systemObject = ObjectList.Fill(grid, ObjectID, "");
		}

		private void grid_DoubleClick(object sender, EventArgs e)
		{
			// When there is no current row, ID is 0 and no editor opens.
			if(ID != 0)
				CallEditor(0, ModuleID);
		}

		private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			switch(e.Button.Tag.ToString())
			{
				case "new":
					CallEditor(1, ModuleID);
					break;
				case "modify":
					if(ID != 0)
						CallEditor(2, ModuleID);
					break;
				case "delete":
					if(ID == 0)
						return;
					if(MessageBox.Show("确定要删除当前记录吗?", "操作询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
						return;
					// ExecuteNonQuery returns 1 when any exception occurs, and that case shows the
					// failure message. The list is reloaded whether the delete worked or not.
					if(systemObject.ExecuteNonQuery("delete from " + systemObject.TableName + " where id=@p0", ID) != 0)
						MessageBox.Show("删除失败!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
					LoadList();
					break;
				case "print":
					PrintingForm.Preview(this, ReportID, systemObject.GetReportSQL());
					break;
				case "refresh":
					LoadList();
					break;
				case "exit":
					Close();
					break;
			}
		}
	}
}
