/*
 * Base form for a document with a header and detail rows; subclasses implement the virtual hooks.
 * The public LoadForm stores the mode, document id, report and permissions, then shows the form.
 * OnLoad runs the setup hooks and then Reload, which calls the parameterless LoadForm,
 * LoadDetails, InitGrid and ChangeToolbarStatus in that order. Save, cancel, delete, check and
 * navigation all end in a Reload that sets EditingStatus and FormID first. OldFormID holds the
 * document that cancel returns to, and 0 there makes cancel close the form.
 */
using System;
using System.Windows.Forms;
using DbCommon;
using SystemFramework;

namespace CommonForms
{
	/// <summary>
	/// 单据编辑窗体：表头与明细。EditingStatus：0 浏览，1 新增，其它为修改。
	/// 以浏览方式打开而未指定单据时显示末张单据，没有单据时新增。
	/// 工具栏：0 新增，1 修改，2 删除，3 分隔，4 保存，5 取消，6 分隔，7 审核/反审核，8 分隔，
	/// 9 首张，10 上张，11 下张，12 末张，13 分隔，14 打印，15 分隔，16 退出；子类的按钮加在其后。
	/// </summary>
	public class FormEditor : Form
	{
		/// <summary>
		/// Named values for EditingStatus 0 and 1; ODBAccess.EditStatus repeats the same two
		/// values.
		/// </summary>
		public class EDITINGSTATUS
		{
			public const int ViewOnly = 0;
			public const int NewRecord = 1;
		}

		public class ODBAccess
		{
			public class EditStatus
			{
				public const int BrowseStatus = 0;
				public const int AddStatus = 1;
			}
		}

		/// <summary>
		/// Print uses this system object to find the report query.
		/// </summary>
		public int FormsObjectID;
		public int ModuleID;
		protected int FormID;
		protected int OldFormID;
		protected int EditingStatus;
		protected int ReportID;
		protected UserPermissions Permissions;
		protected ToolBar toolBar1;

		public FormEditor()
		{
			toolBar1 = new ToolBar();
			toolBar1.Buttons.AddRange(new ToolBarButton[] {
				ObjectList.Button("btnNew_Text", "new"), ObjectList.Button("btnModify_Text", "modify"),
				ObjectList.Button("btnDelete_Text", "delete"), ObjectList.Button("", ""),
				ObjectList.Button("btnSave_Text", "save"), ObjectList.Button("btnCancel_Text", "cancel"),
				ObjectList.Button("", ""), ObjectList.Button("btnCheck_Text", "check"), ObjectList.Button("", ""),
				ObjectList.Button("btnFirst_Text", "first"), ObjectList.Button("btnPrev_Text", "prev"),
				ObjectList.Button("btnNext_Text", "next"), ObjectList.Button("btnLast_Text", "last"),
				ObjectList.Button("", ""), ObjectList.Button("btnPrint_Text", "print"), ObjectList.Button("", ""),
				ObjectList.Button("btnExit_Text", "exit")});
			toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(toolBar1_ButtonClick);
			Controls.Add(toolBar1);
		}

		protected static SystemFramework.Dictionary.Dictionary Dictionary
		{
			get { return Texts.Dictionary; }
		}

		public void LoadForm(int editingStatus, int formID, int reportID, UserPermissions permissions)
		{
			EditingStatus = editingStatus;
			FormID = formID;
			OldFormID = formID;
			ReportID = reportID;
			Permissions = permissions;
			Show();
		}

		protected virtual void InitUI() {}
		protected virtual void DoSomething() {}
		protected virtual void InitCustomizedToolbarButtons() {}
		/// <summary>
		/// This parameterless overload is the hook that loads the header for FormID. The public
		/// overload above only stores its arguments.
		/// </summary>
		protected virtual void LoadForm() {}
		protected virtual void LoadDetails() {}
		protected virtual void InitGrid() {}
		protected virtual bool FormIsChecked() { return false; }
		protected virtual bool CanBeUnChecked() { return true; }
		protected virtual void CheckForm() {}
		protected virtual void DeleteData() {}
		/// <summary>
		/// Direction is 0 first, 1 prev, 2 next or 3 last. Return 0 when there is no such document.
		/// </summary>
		protected virtual int GetNextFormID(int Direction) { return 0; }
		protected virtual bool IsValidated() { return true; }
		protected virtual bool SaveData() { return true; }

		protected override void OnLoad(EventArgs e)
		{
			toolBar1.Buttons[14].Visible = ReportID != 0;
			InitUI();
			DoSomething();
			InitCustomizedToolbarButtons();
			// When browsing with no document given, the last one is shown (direction 3). If none
			// exists, FormID stays 0 and the Reload below starts a new document in mode 1.
			if(EditingStatus == 0 && FormID == 0)
				OldFormID = FormID = GetNextFormID(3);
			Reload(FormID == 0 ? 1 : EditingStatus, FormID);
			base.OnLoad(e);
		}

		protected virtual void ChangeToolbarStatus()
		{
			bool browsing = EditingStatus == 0;
			// The check button's caption follows the loaded document: it shows the un-check text
			// while FormIsChecked is true. The method is virtual, so subclasses can set their own
			// button states.
			toolBar1.Buttons[7].Text = Dictionary[FormIsChecked() ? "btnUnCheck_Text" : "btnCheck_Text"];
			for(int i = 0 ; i < toolBar1.Buttons.Count ; i ++)
				toolBar1.Buttons[i].Enabled = browsing;
			toolBar1.Buttons[4].Enabled = !browsing;
			toolBar1.Buttons[5].Enabled = !browsing;
		}

		private void Reload(int status, int formID)
		{
			EditingStatus = status;
			FormID = formID;
			// Header first, then details, then grid setup, so InitGrid always sees the loaded
			// details.
			LoadForm();
			LoadDetails();
			InitGrid();
			ChangeToolbarStatus();
		}

		protected virtual void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			string tag = e.Button.Tag.ToString();
			switch(tag)
			{
				case "new":
					Reload(1, 0);
					break;
				case "modify":
					if(FormID != 0)
						Reload(2, FormID);
					break;
				case "delete":
					if(FormID == 0)
						return;
					if(MessageBox.Show("确定要删除当前单据吗?", "操作询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
						return;
					// DeleteData returns nothing to test. Afterwards the form moves to the next
					// document, or else the previous one, or closes when neither exists.
					DeleteData();
					int next = GetNextFormID(2);
					if(next == 0)
						next = GetNextFormID(1);
					if(next == 0)
					{
						Close();
						return;
					}
					OldFormID = next;
					Reload(0, next);
					break;
				case "save":
					if(!IsValidated())
						return;
					if(!SaveData())
					{
						MessageBox.Show("保存失败!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					// FormID is read after SaveData, so an id assigned during the save is kept.
					OldFormID = FormID;
					Reload(0, FormID);
					break;
				case "cancel":
					// OldFormID is 0 when the form opened on a new document and nothing was saved,
					// so cancel has nothing to return to and closes.
					if(OldFormID == 0)
						Close();
					else
						Reload(0, OldFormID);
					break;
				case "check":
					if(FormID == 0)
						return;
					// A checked document goes on only if CanBeUnChecked allows it. CheckForm is
					// called in both directions, and the subclass decides what it changes.
					if(FormIsChecked() && !CanBeUnChecked())
						return;
					CheckForm();
					Reload(0, FormID);
					break;
				case "print":
					string sql = ObjectList.Get(FormsObjectID).GetReportSQL();
					// Same narrowing as in Editor: " and " when "where" occurs after position 0 of
					// the report SQL, otherwise " where ".
					PrintingForm.Preview(this, ReportID, sql + (sql.IndexOf("where", 0) > 0 ? " and " : " where ") + "id=@p0", FormID);
					break;
				case "first":
				case "prev":
				case "next":
				case "last":
					// 编辑中不离开当前单据（JobForm 自设按钮状态，编辑时上张仍可按）。
					if(EditingStatus != 0)
						break;
					int id = GetNextFormID(Array.IndexOf(new string[] {"first", "prev", "next", "last"}, tag));
					if(id != 0)
					{
						OldFormID = id;
						Reload(0, id);
					}
					break;
				case "exit":
					Close();
					break;
			}
		}
	}
}
