/*
 * Base form for editing one record at a time; subclasses supply the behaviour through virtual
 * hooks. LoadForm stores the mode, object, report, record id and permissions, then shows the form.
 * OnLoad runs InitUI, DoSomething, InitCustomizedToolbarButtons and LoadData in that order. Each
 * toolbar action that changes the record or mode ends in Reload, which sets EditingStatus and ID
 * before calling LoadData and resetting the buttons, so LoadData can read both. OldID remembers
 * the record that cancel returns to.
 */
using System;
using System.Windows.Forms;
using DbCommon;
using SystemFramework;

namespace CommonForms
{
	/// <summary>
	/// 基础资料编辑窗体。EditingStatus：0 浏览，1 新增，其它为修改。
	/// 工具栏：0 新增，1 修改，2 删除，3 分隔，4 保存，5 取消，6 分隔，7 打印，8 分隔，
	/// 9 首条，10 上条，11 下条，12 末条，13 分隔，14 退出。
	/// </summary>
	public class Editor : Form
	{
		public class OperationType
		{
			public const int Attribute = 0;
			public const int Add = 1;
		}

		protected int ID;
		/// <summary>
		/// Updated on save, on navigation and after a delete, but not on new or modify. This lets
		/// cancel go back to the record shown before editing began.
		/// </summary>
		protected int OldID;
		protected int EditingStatus;
		protected int ObjectID;
		protected int ReportID;
		protected int ModuleID;
		protected UserPermissions Permissions;
		protected string Caption;
		protected ToolBar toolBar1;

		public Editor()
		{
			toolBar1 = new ToolBar();
			toolBar1.Buttons.AddRange(new ToolBarButton[] {
				ObjectList.Button("btnNew_Text", "new"), ObjectList.Button("btnModify_Text", "modify"),
				ObjectList.Button("btnDelete_Text", "delete"), ObjectList.Button("", ""),
				ObjectList.Button("btnSave_Text", "save"), ObjectList.Button("btnCancel_Text", "cancel"),
				ObjectList.Button("", ""), ObjectList.Button("btnPrint_Text", "print"), ObjectList.Button("", ""),
				ObjectList.Button("btnFirst_Text", "first"), ObjectList.Button("btnPrev_Text", "prev"),
				ObjectList.Button("btnNext_Text", "next"), ObjectList.Button("btnLast_Text", "last"),
				ObjectList.Button("", ""), ObjectList.Button("btnExit_Text", "exit")});
			toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(toolBar1_ButtonClick);
			Controls.Add(toolBar1);
		}

		protected static SystemFramework.Dictionary.Dictionary Dictionary
		{
			get { return Texts.Dictionary; }
		}

		public void LoadForm(int editingStatus, int objectID, int reportID, int id, UserPermissions permissions, int moduleID)
		{
			EditingStatus = editingStatus;
			ObjectID = objectID;
			ReportID = reportID;
			ID = id;
			OldID = id;
			Permissions = permissions;
			ModuleID = moduleID;
			Show();
		}

		protected virtual void InitUI() {}
		protected virtual void DoSomething() {}
		protected virtual void InitCustomizedToolbarButtons() {}
		protected virtual void LoadData() {}
		protected virtual bool IsValidated() { return true; }
		protected virtual bool SaveData() { return true; }
		/// <summary>
		/// Direction is the index of first, prev, next or last (0 to 3). A return of 0 means there
		/// is no such record, and the form stays where it is.
		/// </summary>
		protected virtual int GetNextID(int Direction) { return 0; }

		/// <summary>
		/// 记录的简要说明，用于删除时的询问。
		/// </summary>
		protected virtual string GetBrief() { return "当前记录"; }

		protected override void OnLoad(EventArgs e)
		{
			// In this toolbar print is at index 7; it is hidden when no report is assigned.
			toolBar1.Buttons[7].Visible = ReportID != 0;
			InitUI();
			DoSomething();
			InitCustomizedToolbarButtons();
			LoadData();
			ChangeToolbarStatus();
			base.OnLoad(e);
		}

		private void ChangeToolbarStatus()
		{
			// While browsing, every button is on except save and cancel. While editing, only save
			// and cancel are on, so the user has to finish or abandon the edit first.
			bool browsing = EditingStatus == 0;
			for(int i = 0 ; i < toolBar1.Buttons.Count ; i ++)
				toolBar1.Buttons[i].Enabled = browsing;
			toolBar1.Buttons[4].Enabled = !browsing;
			toolBar1.Buttons[5].Enabled = !browsing;
		}

		private void Reload(int status, int id)
		{
			EditingStatus = status;
			ID = id;
			LoadData();
			ChangeToolbarStatus();
		}

		private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			string tag = e.Button.Tag.ToString();
			switch(tag)
			{
				case "new":
					// New sets ID to 0, so LoadData starts from no record.
					Reload(1, 0);
					break;
				case "modify":
					if(ID != 0)
						Reload(2, ID);
					break;
				case "delete":
					Delete();
					break;
				case "save":
					if(!IsValidated())
						return;
					if(!SaveData())
					{
						MessageBox.Show("保存失败!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					// SaveData can change ID, so OldID is copied after it returns.
					OldID = ID;
					Reload(0, ID);
					break;
				case "cancel":
					// Goes back to the last saved or browsed record, in browse mode.
					Reload(0, OldID);
					break;
				case "print":
					string sql = ObjectList.Get(ObjectID).GetReportSQL();
					// Narrows the report query to this record: " and id=@p0" is appended when
					// "where" occurs after position 0, otherwise " where id=@p0". The match is
					// case-sensitive.
					PrintingForm.Preview(this, ReportID, sql + (sql.IndexOf("where", 0) > 0 ? " and " : " where ") + "id=@p0", ID);
					break;
				case "first":
				case "prev":
				case "next":
				case "last":
					// The tag's position in this array gives the direction: first 0, prev 1, next
					// 2, last 3.
					int id = GetNextID(Array.IndexOf(new string[] {"first", "prev", "next", "last"}, tag));
					if(id != 0)
					{
						OldID = id;
						Reload(0, id);
					}
					break;
				case "exit":
					Close();
					break;
			}
		}

		private void Delete()
		{
			if(ID == 0)
				return;
			if(MessageBox.Show("确定要删除 " + GetBrief() + " 吗?", "操作询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			clsSystemObjects so = ObjectList.Get(ObjectID);
			if(so.ExecuteNonQuery("delete from " + so.TableName + " where id=@p0", ID) != 0)
			{
				MessageBox.Show("删除失败!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// After a delete the form moves to the next record (2), or else the previous one (1).
			// If neither exists, the form closes.
			int id = GetNextID(2);
			if(id == 0)
				id = GetNextID(1);
			if(id == 0)
			{
				Close();
				return;
			}
			OldID = id;
			Reload(0, id);
		}
	}
}
