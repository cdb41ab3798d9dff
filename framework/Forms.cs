/*
 * Master-detail list of documents. The upper grid shows rows of FormsObjectID; the lower grid
 * shows rows of DetailsObjectID whose MasterField equals the current document's id. LoadList
 * refills both grids on load, refresh, delete and check, and whenever focus enters the split
 * container. Changing the selected document refills only the details. Subclasses set the object
 * ids before loading and override CallFormEditor, with CanBeUnChecked and DeleteData as further
 * hooks.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DbCommon;
using SystemFramework;

namespace CommonForms
{
	/// <summary>
	/// 单据列表：上方为系统对象 FormsObjectID 的单据，下方为所选单据在 DetailsObjectID 中的明细。
	/// 工具栏：0 新增，1 修改，2 删除，3 审核/反审核，4 打印，5 分隔，6 刷新，7 分隔，8 退出。
	/// </summary>
	public class Forms : Form
	{
		public enum FormEditStatuses
		{
			Create = 1
		}

		protected int FormsObjectID;
		protected int DetailsObjectID;
		protected int ModuleID;
		protected int ReportID;
		protected UserPermissions Permissions = new UserPermissions();
		protected ToolBar toolBar1;
		private DataGridView gridForms;
		private DataGridView gridDetails;
		/// <summary>
		/// Replaced on every LoadList and null until the first one; SelectionChanged checks for
		/// this.
		/// </summary>
		private clsSystemObjects forms;
		/// <summary>
		/// Read once, when first needed, and reused after that.
		/// </summary>
		private clsSystemObjects details;

		public Forms()
		{
			gridForms = ObjectList.NewGrid(false);
			gridForms.DoubleClick += new EventHandler(gridForms_DoubleClick);
			gridForms.SelectionChanged += new EventHandler(gridForms_SelectionChanged);
			gridDetails = ObjectList.NewGrid(false);
			SplitContainer split = new SplitContainer();
			split.Dock = DockStyle.Fill;
			split.Orientation = Orientation.Horizontal;
			split.Panel1.Controls.Add(gridForms);
			split.Panel2.Controls.Add(gridDetails);
			split.Enter += new EventHandler(split_Enter);
			toolBar1 = new ToolBar();
			toolBar1.Buttons.AddRange(new ToolBarButton[] {
				ObjectList.Button("btnNew_Text", "new"), ObjectList.Button("btnModify_Text", "modify"),
				ObjectList.Button("btnDelete_Text", "delete"), ObjectList.Button("btnCheck_Text", "check"),
				ObjectList.Button("btnPrint_Text", "print"), ObjectList.Button("", ""),
				ObjectList.Button("btnRefresh_Text", "refresh"), ObjectList.Button("", ""),
				ObjectList.Button("btnExit_Text", "exit")});
			toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(toolBar1_ButtonClick);
			Controls.Add(split);
			Controls.Add(toolBar1);
		}

		protected static SystemFramework.Dictionary.Dictionary Dictionary
		{
			get { return Texts.Dictionary; }
		}

		/// <summary>
		/// 所选单据的 id，无单据时为 0。
		/// </summary>
		protected int FormID
		{
			get
			{
				int[] ids = ObjectList.SelectedIDs(gridForms, false);
				return ids.Length == 0 ? 0 : ids[0];
			}
		}

		protected virtual void CallFormEditor(short EditingStatus, int formsObjectID)
		{
		}

		protected virtual bool CanBeUnChecked(int formID)
		{
			return true;
		}

		/// <summary>
		/// Deletes the current document; the overload below issues the statements.
		/// </summary>
		protected virtual void DeleteData()
		{
			DeleteData(FormID);
		}

		/// <summary>
		/// 删除单据：先删明细，后删表头。
		/// </summary>
		protected virtual void DeleteData(int formID)
		{
			details.ExecuteNonQuery("delete from " + details.TableName + " where " + details.MasterField + "=@p0", formID);
			forms.ExecuteNonQuery("delete from " + forms.TableName + " where id=@p0", formID);
		}

		protected override void OnLoad(EventArgs e)
		{
			// Print is at index 4 in this toolbar.
			toolBar1.Buttons[4].Visible = ReportID != 0;
			LoadList();
			base.OnLoad(e);
		}

		/// <summary>
		/// 回到列表时（焦点回到两个表格之一）重新读取，使编辑窗体保存的结果显示出来。
		/// Mono 在最大化的子窗体关闭后不引发 Activated。
		/// </summary>
		private void split_Enter(object sender, EventArgs e)
		{
			LoadList();
		}

		private void LoadList()
		{
			// Fill keeps the previously current document selected while it still exists, so the
			// details stay on the same document.
			forms = ObjectList.Fill(gridForms, FormsObjectID, "");
			LoadDetails();
		}

		private void LoadDetails()
		{
			if(details == null)
				details = ObjectList.Get(DetailsObjectID);
			// With no current document FormID is 0, and the details are filtered on a master field
			// of 0.
			ObjectList.Fill(gridDetails, details, details.MasterField + "=@p0", FormID);
		}

		private void gridForms_SelectionChanged(object sender, EventArgs e)
		{
			// Selection can change while the upper grid is first filled, before forms is set.
			// Skipping at that point is harmless, because LoadList loads the details right
			// afterwards.
			if(forms != null)
				LoadDetails();
		}

		private void gridForms_DoubleClick(object sender, EventArgs e)
		{
			if(FormID != 0)
				CallFormEditor(0, FormsObjectID);
		}

		private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			switch(e.Button.Tag.ToString())
			{
				case "new":
					CallFormEditor(1, FormsObjectID);
					break;
				case "modify":
					if(FormID != 0)
						CallFormEditor(2, FormsObjectID);
					break;
				case "delete":
					if(FormID == 0)
						return;
					if(MessageBox.Show("确定要删除当前单据吗?", "操作询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
						return;
					DeleteData();
					LoadList();
					break;
				case "check":
					if(FormID == 0 || !CanBeUnChecked(FormID))
						return;
					// abs(checked-1) flips the flag: 1 becomes 0 and 0 becomes 1. The current user
					// is recorded as checker, with @p0 bound to the id and @p1 to the user.
					// CanBeUnChecked is asked in both directions here.
					forms.ExecuteNonQuery("update " + forms.TableName + " set checked=abs(checked-1),checker=@p1 where id=@p0", FormID, Global.UserID);
					LoadList();
					break;
				case "print":
					PrintingForm.Preview(this, ReportID, forms.GetReportSQL());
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
