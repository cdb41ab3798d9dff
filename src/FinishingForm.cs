/*
 * Edits one finishing form: the overridden FormEditor hooks read and write the
 * production_finishingforms header and its production_finishingformdetails lines by FormID. The
 * detail query fixes the grid's column order, and every later method addresses columns by index.
 * Lines are filled through the button on the process form number column. SaveData writes the
 * header first, so a new form has its id before its lines are inserted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using SystemFramework;
using DbCommon;
using CommonForms;
using DevExpress.XtraEditors.Repository;


namespace Production
{
	/// <summary>
	/// 完工单：表头（单据类型、日期、工作中心、备注）及按已审加工单明细回报的完工数量。
	/// </summary>
	public class FinishingForm : FormEditor
	{
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Panel panel3;
		private DevExpress.XtraEditors.DateEdit dteFormDate;
		private DevExpress.XtraEditors.RadioGroup rbgChecked;
		private System.Windows.Forms.Label lblChecked;
		private System.Windows.Forms.Label lblWorkCenters;
		private System.Windows.Forms.Label lblFormDate;
		private DevExpress.XtraEditors.TextEdit txtFromNO;
		private System.Windows.Forms.Label lblFormNO;
		private System.Windows.Forms.Label lblDescription;
		private DevExpress.XtraEditors.ComboBoxEdit cbeWorkCenters;
		private System.Windows.Forms.Label lblFormTypes;
		private DevExpress.XtraEditors.ComboBoxEdit cbeFormTypes;
		private DevExpress.XtraEditors.MemoEdit mmeDescription;

		public FinishingForm()
		{
			InitializeComponent();
		}

		protected override void DoSomething()
		{
			LoadComboItems(cbeWorkCenters, "select id,centerno+ '->' +centername as text from production_workcenters where companyid=@p0 order by centerno");
			LoadComboItems(cbeFormTypes, "select id,formname as text from production_formnoprefixes where formtype='C' and companyid=@p0");
		}

		/// <summary>
		/// Appends one item per row, keeping the id as a string value; a null result adds nothing.
		/// </summary>
		private void LoadComboItems(DevExpress.XtraEditors.ComboBoxEdit cbe, string strSql)
		{
			DataSet ds = new clsDbCommon().GetCachedDataset(strSql, Global.CompanyID);
			if(ds == null) return;
			for(int i = 0;i<ds.Tables[0].Rows.Count;i++)
				cbe.Properties.Items.Add(new ComboItem(ds.Tables[0].Rows[i]["text"].ToString(),ds.Tables[0].Rows[i]["id"].ToString()));
		}

		/// <summary>
		/// Clears the selection first, so a value with no matching item leaves nothing selected; if
		/// several items match, the last one stays selected.
		/// </summary>
		private static void SelectComboItem(DevExpress.XtraEditors.ComboBoxEdit cbe, string value)
		{
			cbe.SelectedIndex = -1;
			for(int i = 0;i<cbe.Properties.Items.Count;i++)
				if((cbe.Properties.Items[i] as ComboItem).Value == value)
					cbe.SelectedIndex = i;
		}

		protected override void InitUI()
		{
			lblFormNO.Text = Dictionary["FinishingFormNO"] + ":";
			lblFormDate.Text = Dictionary["FormDate"] + ":";
			lblWorkCenters.Text = Dictionary["WorkCenters"] + ":";
			lblChecked.Text = Dictionary["FormStatus"] + ":";
			lblDescription.Text = Dictionary["Description"] + ":";

			rbgChecked.Properties.Items[0].Description = Dictionary["Checked"];
			rbgChecked.Properties.Items[1].Description = Dictionary["UnChecked"];
		}

		/// <summary>
		/// 读取表头；无此单据时为新增
		/// </summary>
		protected override void LoadForm()
		{
			// A null query result leaves the fields untouched; no row means FormID names no saved
			// form, so the editor switches to adding, with empty fields, today's date and
			// unchecked status.
			DataSet ds = new clsDbCommon().GetCachedDataset("select * from production_finishingforms where id=@p0", FormID);
			if(ds == null) return;
			if(ds.Tables[0].Rows.Count == 0)
			{
				EditingStatus = ODBAccess.EditStatus.AddStatus;
				txtFromNO.Text = "";
				cbeFormTypes.SelectedIndex = -1;
				cbeWorkCenters.SelectedIndex = -1;
				mmeDescription.Text = "";
				dteFormDate.EditValue = DateTime.Now;
				rbgChecked.SelectedIndex = 1;
				return;
			}
			DataRow row = ds.Tables[0].Rows[0];
			txtFromNO.Text = row["formno"].ToString();
			// A missing date shows today, and a later save then writes that date.
			dteFormDate.EditValue = row["formdate"] == DBNull.Value ? DateTime.Now : row["formdate"];
			SelectComboItem(cbeWorkCenters, row["workcenterid"].ToString());
			SelectComboItem(cbeFormTypes, row["formtype"].ToString());
			// The flag is compared through its lowered text, so Boolean true selects item 0
			// (checked), and anything else, DBNull included, selects item 1.
			rbgChecked.SelectedIndex = row["checked"].ToString().ToLower() == "true" ? 0 : 1;
			mmeDescription.Text = row["description"].ToString();
		}

		/// <summary>
		/// 读取明细：完工数量按加工单明细
		/// </summary>
		protected override void LoadDetails()
		{
			// Column indexes used elsewhere: 0 id, 1 sno, 2 processformno, 3 jobno, 4 materialno,
			// 5 materialname, 6 wpname, 7 processqty, 8 the finished quantity, 9
			// processformdetailid. The left join keeps lines whose process detail is missing from
			// the view.
			string strSql = "select a.id,a.sno,p.formno as processformno,p.jobno,p.materialno,p.materialname,p.wpname,p.quantity as processqty,a.quantity,a.processformdetailid"
				+ " from production_finishingformdetails a left join production_processformdetails_view p on a.processformdetailid=p.id where a.formid=@p0 order by a.sno";
			DataSet ds = new clsDbCommon().GetCachedDataset(strSql, FormID);
			if(ds == null) return;
			gridControl1.DataSource = ds.Tables[0];

			// Each load replaces column 2's editor with a new button editor that has its own
			// handler, so reloading does not stack handlers.
			RepositoryItemButtonEdit ribe = new RepositoryItemButtonEdit();
			gridView1.Columns[2].ColumnEdit = ribe;
			ribe.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(ribe_ButtonClick);
		}

		protected override void InitGrid()
		{
			// Runs only after data is bound; the id columns 0 and 9 are hidden, and the copied
			// columns 3 to 7 are read-only.
			if(gridControl1.DataSource == null) return;
			gridView1.Columns[0].Visible = false;
			gridView1.Columns[9].Visible = false;
			for(int i = 3;i<8;i++)
				gridView1.Columns[i].OptionsColumn.AllowEdit = false;

			// Entry 0 is a placeholder because the loop starts at 1; column 9 keeps its default
			// caption and width.
			string[] captions = {"", "SNO", "ProcessFormNO", "JobNO", "MaterialNO", "MaterialName", "WPName", "ProcessQty", "FinishedQty"};
			int[] widths = {0, 40, 90, 90, 100, 120, 100, 80, 80};
			for(int i = 1;i<captions.Length;i++)
			{
				gridView1.Columns[i].Caption = Dictionary[captions[i]];
				gridView1.Columns[i].Width = widths[i];
			}
		}

		/// <summary>
		/// 选择所选工作中心已审加工单中尚未完工的明细，自焦点行起填入
		/// </summary>
		private void ribe_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			if(cbeWorkCenters.SelectedIndex == -1)
			{
				MessageBox.Show("请选择工作中心!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			// Lists only checked details that still have quantity left after finished and
			// cancelled amounts, at the chosen work centre. False, as Suppliers passes for a
			// multiple choice, allows several picks, and null means the user cancelled.
			int[] iIDs = new Selector().LoadForm(7906, "checked=1 and quantity-finishedqty-canceledqty>0 and workcenterid=@p0", false, Convert.ToInt32((cbeWorkCenters.SelectedItem as ComboItem).Value));
			if(iIDs == null)
				return;
			// Picks overwrite the focused row and the rows after it; with no valid focus they
			// start at RowCount - 1.
			int row = gridView1.IsValidRowHandle(gridView1.FocusedRowHandle) ? gridView1.FocusedRowHandle : gridView1.RowCount - 1;
			clsDbCommon db = new clsDbCommon();
			for(int i = 0;i<iIDs.Length;i++)
			{
				DataSet ds = db.GetCachedDataset("select * from production_processformdetails_view where id=@p0", iIDs[i]);
				if(ds == null || ds.Tables[0].Rows.Count == 0) continue;
				DataRow r = ds.Tables[0].Rows[0];
				if(!gridView1.IsValidRowHandle(row))
					gridView1.AddNewRow();
				gridView1.SetRowCellValue(row, gridView1.Columns[2], r["formno"]);
				gridView1.SetRowCellValue(row, gridView1.Columns[3], r["jobno"]);
				gridView1.SetRowCellValue(row, gridView1.Columns[4], r["materialno"]);
				gridView1.SetRowCellValue(row, gridView1.Columns[5], r["materialname"]);
				gridView1.SetRowCellValue(row, gridView1.Columns[6], r["wpname"]);
				gridView1.SetRowCellValue(row, gridView1.Columns[7], r["quantity"]);
				// Proposes the remaining quantity: quantity 100, 60 finished and 10 cancelled
				// gives 30.
				gridView1.SetRowCellValue(row, gridView1.Columns[8], Convert.ToDecimal(r["quantity"]) - Convert.ToDecimal(r["finishedqty"]) - Convert.ToDecimal(r["canceledqty"]));
				// Column 9 holds the process detail id, which SaveData requires before it writes a
				// row.
				gridView1.SetRowCellValue(row, gridView1.Columns[9], r["id"]);
				row++;
			}
		}

		private void gridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Works only while editing; a saved line (one with an id) is deleted from the database
			// at once, whether or not the form is saved later.
			if(e.KeyCode != Keys.Delete || EditingStatus == ODBAccess.EditStatus.BrowseStatus)
				return;
			if(MessageBox.Show(Dictionary["Msg_DeletingDetailQuery"],Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			object id = gridView1.GetFocusedRowCellValue("id");
			if(id != null && id != DBNull.Value)
				new clsDbCommon().ExecuteNonQuery("delete from production_finishingformdetails where id=@p0", id);
			gridView1.DeleteRow(gridView1.FocusedRowHandle);
		}

		protected override bool FormIsChecked()
		{
			// A null query result counts as checked.
			DataSet ds = new clsDbCommon().GetCachedDataset("select id from production_finishingforms where id=@p0 and checked=1", FormID);
			return ds == null || ds.Tables[0].Rows.Count > 0;
		}

		protected override void CheckForm()
		{
			// abs(checked-1) turns 1 into 0 and 0 into 1, so the same call both checks and
			// unchecks, overwriting checkeddate and checker each time.
			new clsDbCommon().ExecuteNonQuery("update production_finishingforms set checked=abs(checked-1),checkeddate=getdate(),checker=@p1 where id=@p0", FormID, Global.UserID);
		}

		protected override void DeleteData()
		{
			new clsDbCommon().ExecuteNonQuery("delete from production_finishingformdetails where formid=@p0;delete from production_finishingforms where id=@p0", FormID);
		}

		/// <summary>
		/// 0 首张，1 上张，2 下张，3 末张，按单号；无则返回 0
		/// </summary>
		protected override int GetNextFormID(int Direction)
		{
			// Indexed by Direction, which must be 0 to 3; all four queries receive the current
			// form number, though only 1 and 2 use it, and neighbours are found by form number,
			// not by date.
			string[] strSql = {
				"select top 1 id from production_finishingforms order by formno asc",
				"select top 1 id from production_finishingforms where formno<@p0 order by formno desc",
				"select top 1 id from production_finishingforms where formno>@p0 order by formno asc",
				"select top 1 id from production_finishingforms order by formno desc"};
			DataSet ds = new clsDbCommon().GetCachedDataset(strSql[Direction], txtFromNO.Text);
			// 0 means there is no such form, e.g. when the next form is asked for from the last
			// one.
			if(ds == null || ds.Tables[0].Rows.Count == 0) return 0;
			return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
		}

		protected override bool IsValidated()
		{
			if(cbeFormTypes.SelectedIndex == -1)
			{
				MessageBox.Show("请选择单据类型!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}
			if(cbeWorkCenters.SelectedIndex == -1)
			{
				MessageBox.Show("请选择工作中心!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}
			return true;
		}

		protected override bool SaveData()
		{
			DateTime formdate = Convert.ToDateTime(dteFormDate.EditValue).Date;
			int formtype = Convert.ToInt32((cbeFormTypes.SelectedItem as ComboItem).Value);
			int workcenterid = Convert.ToInt32((cbeWorkCenters.SelectedItem as ComboItem).Value);
			clsDbCommon db = new clsDbCommon();
			if(EditingStatus == ODBAccess.EditStatus.AddStatus)
			{
				// The procedure's first returned cell is the new id; FormID and OldFormID take it
				// before any line is written with it.
				DataSet ds = db.GetCachedDataset("execute insertfinishingform @p0,@p1,@p2,@p3,@p4", formtype, formdate, workcenterid, Global.UserID, mmeDescription.Text);
				if(ds == null || ds.Tables[0].Rows.Count == 0) return false;
				FormID = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
				OldFormID = FormID;
			}
			else if(db.ExecuteNonQuery("update production_finishingforms set formdate=@p1,formtype=@p2,workcenterid=@p3,modifier=@p4,modifieddate=getdate(),description=@p5 where id=@p0",
				FormID, formdate, formtype, workcenterid, Global.UserID, mmeDescription.Text) != 0)
				return false;
			// Rows without a process detail id in column 9 are skipped, so blank rows are not
			// saved.
			for(int i = 0;i<gridView1.RowCount;i++)
			{
				object detailid = gridView1.GetRowCellValue(i, gridView1.Columns[9]);
				if(detailid == null || detailid == DBNull.Value) continue;
				object id = gridView1.GetRowCellValue(i, gridView1.Columns[0]);
				object quantity = gridView1.GetRowCellValue(i, gridView1.Columns[8]);
				string strSno = gridView1.GetRowCellValue(i, gridView1.Columns[1]).ToString();
				// A blank number becomes the 1-based row position in four digits: row index 4
				// gives 0005.
				if(strSno == "") strSno = String.Format("{0,4:0000}", i + 1);
				// A row with no id is inserted as a new line, otherwise the saved line is updated;
				// an empty quantity is written as 0.
				if(id == DBNull.Value)
					db.ExecuteNonQuery("insert into production_finishingformdetails(sno,formid,processformdetailid,quantity) values(@p0,@p1,@p2,@p3)", strSno, FormID, detailid, quantity == DBNull.Value ? 0 : quantity);
				else
					db.ExecuteNonQuery("update production_finishingformdetails set sno=@p0,processformdetailid=@p1,quantity=@p2 where id=@p3", strSno, detailid, quantity == DBNull.Value ? 0 : quantity, id);
			}
			return true;
		}

		protected override void ChangeToolbarStatus()
		{
			base.ChangeToolbarStatus();
			gridView1.OptionsBehavior.Editable = EditingStatus != ODBAccess.EditStatus.BrowseStatus;
		}

		private void InitializeComponent()
		{
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel3 = new System.Windows.Forms.Panel();
			this.lblFormTypes = new System.Windows.Forms.Label();
			this.cbeFormTypes = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cbeWorkCenters = new DevExpress.XtraEditors.ComboBoxEdit();
			this.mmeDescription = new DevExpress.XtraEditors.MemoEdit();
			this.lblDescription = new System.Windows.Forms.Label();
			this.dteFormDate = new DevExpress.XtraEditors.DateEdit();
			this.rbgChecked = new DevExpress.XtraEditors.RadioGroup();
			this.lblChecked = new System.Windows.Forms.Label();
			this.lblWorkCenters = new System.Windows.Forms.Label();
			this.lblFormDate = new System.Windows.Forms.Label();
			this.txtFromNO = new DevExpress.XtraEditors.TextEdit();
			this.lblFormNO = new System.Windows.Forms.Label();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Size = new System.Drawing.Size(766, 28);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Location = new System.Drawing.Point(0, 146);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(766, 290);
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsCustomization.AllowSort = false;
			this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
			// 
			// panel3
			// 
			this.panel3.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.lblFormTypes);
			this.panel3.Controls.Add(this.cbeFormTypes);
			this.panel3.Controls.Add(this.cbeWorkCenters);
			this.panel3.Controls.Add(this.mmeDescription);
			this.panel3.Controls.Add(this.lblDescription);
			this.panel3.Controls.Add(this.dteFormDate);
			this.panel3.Controls.Add(this.rbgChecked);
			this.panel3.Controls.Add(this.lblChecked);
			this.panel3.Controls.Add(this.lblWorkCenters);
			this.panel3.Controls.Add(this.lblFormDate);
			this.panel3.Controls.Add(this.txtFromNO);
			this.panel3.Controls.Add(this.lblFormNO);
			this.panel3.Location = new System.Drawing.Point(0, 44);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(758, 96);
			// 
			// lblFormTypes
			// 
			this.lblFormTypes.Location = new System.Drawing.Point(471, 4);
			this.lblFormTypes.Name = "lblFormTypes";
			this.lblFormTypes.Size = new System.Drawing.Size(84, 23);
			this.lblFormTypes.Text = "单据类型:";
			this.lblFormTypes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbeFormTypes
			// 
			this.cbeFormTypes.Location = new System.Drawing.Point(559, 4);
			this.cbeFormTypes.Name = "cbeFormTypes";
			this.cbeFormTypes.Size = new System.Drawing.Size(136, 23);
			// 
			// cbeWorkCenters
			// 
			this.cbeWorkCenters.Location = new System.Drawing.Point(559, 33);
			this.cbeWorkCenters.Name = "cbeWorkCenters";
			this.cbeWorkCenters.Size = new System.Drawing.Size(136, 23);
			// 
			// mmeDescription
			// 
			this.mmeDescription.Location = new System.Drawing.Point(84, 33);
			this.mmeDescription.Name = "mmeDescription";
			this.mmeDescription.Size = new System.Drawing.Size(376, 53);
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(4, 33);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(80, 23);
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dteFormDate
			// 
			this.dteFormDate.Location = new System.Drawing.Point(324, 4);
			this.dteFormDate.Name = "dteFormDate";
			this.dteFormDate.Size = new System.Drawing.Size(136, 23);
			// 
			// rbgChecked
			// 
			this.rbgChecked.Location = new System.Drawing.Point(559, 63);
			this.rbgChecked.Name = "rbgChecked";
			this.rbgChecked.Properties.Enabled = false;
			this.rbgChecked.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
																											  new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "checked"),
																											  new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "unchecked")});
			this.rbgChecked.Size = new System.Drawing.Size(136, 24);
			// 
			// lblChecked
			// 
			this.lblChecked.Location = new System.Drawing.Point(471, 63);
			this.lblChecked.Name = "lblChecked";
			this.lblChecked.Size = new System.Drawing.Size(84, 23);
			this.lblChecked.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblWorkCenters
			// 
			this.lblWorkCenters.Location = new System.Drawing.Point(471, 33);
			this.lblWorkCenters.Name = "lblWorkCenters";
			this.lblWorkCenters.Size = new System.Drawing.Size(84, 23);
			this.lblWorkCenters.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblFormDate
			// 
			this.lblFormDate.Location = new System.Drawing.Point(236, 4);
			this.lblFormDate.Name = "lblFormDate";
			this.lblFormDate.Size = new System.Drawing.Size(84, 23);
			this.lblFormDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtFromNO
			// 
			this.txtFromNO.Location = new System.Drawing.Point(84, 4);
			this.txtFromNO.Name = "txtFromNO";
			this.txtFromNO.Size = new System.Drawing.Size(140, 23);
			// 
			// lblFormNO
			// 
			this.lblFormNO.Location = new System.Drawing.Point(4, 4);
			this.lblFormNO.Name = "lblFormNO";
			this.lblFormNO.Size = new System.Drawing.Size(80, 23);
			this.lblFormNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FinishingForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(766, 437);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Name = "FinishingForm";
			this.Text = "FinishingForm";
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
