/*
 * Provides a WinForms editor for one process form: a header record in production_processforms and
 * its detail rows in production_processformdetails, shown in a DevExpress grid. It plugs into
 * FormEditor by overriding hooks to load, validate, save, delete, navigate, and toggle the checked
 * state of the record identified by FormID. The header combos are filled from the database first,
 * and LoadForm then selects entries by matching their ComboItem values. Grid rows are filled by
 * looking up job form details, either by typing a job or material number or by choosing from a
 * selection dialog. Every grid method addresses columns by index, so all of them depend on the
 * column order of the LoadDetails query.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using SystemFramework;
using DbCommon;
using CommonForms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;


namespace Production
{
	public class ProcessForm : FormEditor
	{
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Holds the detail rows. Its view's columns are reached by position everywhere: 0 id, 1
		/// sno, 2 jobno, 3 materialno, 4 materialname, 5 wpname, 6 quantity, 7 begindate, 8
		/// finishdate, 9 jobdetailid.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Panel panel3;
		private DevExpress.XtraEditors.DateEdit dteFormDate;
		/// <summary>
		/// Disabled in the designer, so it only displays the state set by LoadForm. Item 0 means
		/// checked and item 1 means unchecked.
		/// </summary>
		private DevExpress.XtraEditors.RadioGroup rbgChecked;
		private System.Windows.Forms.Label lblChecked;
		private System.Windows.Forms.Label lblWorkCenters;
		private System.Windows.Forms.Label lblFormDate;
		/// <summary>
		/// Shows the form number. GetNextFormID reads this text as the anchor for previous and next
		/// navigation.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit txtFromNO;
		private System.Windows.Forms.Label lblFormNO;
		private System.Windows.Forms.Label lblDescription;
		/// <summary>
		/// Items are ComboItem objects whose Value is the work center id as text. SaveData and
		/// ribe_ButtonClick read it from SelectedItem.
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit cbeWorkCenters;
		private System.Windows.Forms.Label lblFormTypes;
		private DevExpress.XtraEditors.ComboBoxEdit cbeFormTypes;
		private DevExpress.XtraEditors.MemoEdit mmeDescription;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ProcessForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Fills both header combos. LoadForm can only select a work center or form type that is
		/// already in these lists; if a list is empty, the selection stays at -1 and IsValidated
		/// rejects the save.
		/// </summary>
		protected override void DoSomething()
		{
			LoadWorkCenters();
			LoadFormNOPrefixes();
		}
		private void LoadFormNOPrefixes()
		{
			// Loads only prefixes of form type 'B' for the current company. Each row becomes a
			// ComboItem with formname as its text and id as its value; SaveData later sends that
			// value as the form type.
			string strSql = "select * from production_formnoprefixes where formtype='B' and companyid=" + Global.CompanyID.ToString();
			clsDbCommon db  = new clsDbCommon();
			DataSet ds = db.GetCachedDataset(strSql);
			// A null dataset leaves the list unchanged without any message.
			if(ds == null) return;
			for(int i = 0;i<ds.Tables[0].Rows.Count;i++)
			{
				ComboItem ci = new ComboItem(ds.Tables[0].Rows[i]["formname"].ToString(),ds.Tables[0].Rows[i]["id"].ToString());
				this.cbeFormTypes.Properties.Items.Add(ci);
			}       
		}

		/// <summary>
		/// initial the specification controls
		/// </summary>
		protected override void InitUI()
		{
			// Labels get localized text from Dictionary, followed by a colon.
			lblFormNO.Text = Dictionary["ProcessFormNO"] + ":";
			lblFormDate.Text = Dictionary["FormDate"] + ":";
			lblWorkCenters.Text = Dictionary["WorkCenters"] + ":";
			lblChecked.Text = Dictionary["FormStatus"] + ":";
			lblDescription.Text = Dictionary["Description"] + ":";

			// The index order matters: LoadForm selects index 0 for a checked record and index 1
			// for any other.
			rbgChecked.Properties.Items[0].Description = Dictionary["Checked"] + ":";
			rbgChecked.Properties.Items[1].Description = Dictionary["UnChecked"] + ":";
		}

		/// <summary>
		/// bind the form data from database 
		/// </summary>
		protected override void LoadForm()
		{
			// Binds the header record for FormID. When no row matches, the editor switches to add
			// mode and clears the fields.
			string strSql = "select * from production_processforms where id=" + FormID.ToString();
			clsDbCommon db  = new clsDbCommon();
			DataSet ds = db.GetCachedDataset(strSql);
			if(ds == null) return;
			// With no row found, EditingStatus becomes AddStatus, so the next SaveData inserts
			// through the stored procedure instead of updating.
			if(ds.Tables[0].Rows.Count == 0) 
			{
				EditingStatus = ODBAccess.EditStatus.AddStatus;
				txtFromNO.Text = "";
				cbeFormTypes.SelectedIndex = -1;
				cbeWorkCenters.SelectedIndex = -1;
				mmeDescription.Text = "";
				dteFormDate.EditValue = DateTime.Now;
              
			}
			else
			{
				// A date that cannot be parsed, including an empty value, falls back to the
				// current time rather than failing the load.
				DateTime formdate;
				try
				{
					formdate = DateTime.Parse(ds.Tables[0].Rows[0]["formdate"].ToString());
				}
				catch
				{
					formdate = DateTime.Now;
				}
				txtFromNO.Text = ds.Tables[0].Rows[0]["formno"].ToString();
				dteFormDate.EditValue = formdate;
				// Reset first, so that a stored work center id missing from the list leaves
				// nothing selected.
				this.cbeWorkCenters.SelectedIndex = -1;
				for(int i = 0;i<cbeWorkCenters.Properties.Items.Count;i++)
				{
					// The match compares text: the ComboItem value against the workcenterID column
					// as a string.
					if((cbeWorkCenters.Properties.Items[i] as ComboItem).Value == ds.Tables[0].Rows[0]["workcenterID"].ToString())
					{
						this.cbeWorkCenters.SelectedIndex = i;
						break;
					}
				}

				// A boolean column converts to "True" or "False", so lowercasing lets "true"
				// match. Any other text, including empty, selects unchecked.
				if(ds.Tables[0].Rows[0]["checked"].ToString().ToLower() == "true")
				{
					rbgChecked.SelectedIndex = 0;
				}
				else
				{
					rbgChecked.SelectedIndex = 1;
				}

				for(int i = 0;i<cbeFormTypes.Properties.Items.Count;i++)
				{
					// The stored formtype is matched against the prefix ids loaded by
					// LoadFormNOPrefixes.
					if((cbeFormTypes.Properties.Items[i] as ComboItem).Value.ToString() == ds.Tables[0].Rows[0]["formtype"].ToString())
					{
						this.cbeFormTypes.SelectedIndex = i;
						break;
					}
				}

				mmeDescription.Text = ds.Tables[0].Rows[0]["description"].ToString();
			}
        
		}

		/// <summary>
		/// bind the form detail data from database
		/// </summary>
		protected override void LoadDetails()
		{
			
			// The select list fixes the grid's column positions; reordering it would break
			// InitGrid, SaveData, the date handlers and the lookups, which all use indexes 0 to 9.
			// Left joins keep detail rows even when the job, material or procedure is missing.
			string strSql ="select a.id,a.sno,f.formno as jobno,d.materialno,d.materialname,e.wpname,a.quantity,a.begindate,a.finishdate,a.jobdetailid from production_processformdetails a left join production_jobformdetails b on a.jobdetailid=b.id left join production_jobmrps c on b.jobmrpid=c.id left join pbom_materials d on c.materialid=d.id left join engineering_workingprocedures e on b.wpid=e.id left join production_jobforms f on c.jobid=f.id"
				+" where a.formid=" + FormID.ToString() + " order by a.sno";
			clsDbCommon db  = new clsDbCommon();
			DataSet ds = db.GetCachedDataset(strSql);
			// Binds the first table directly to the grid, so the grid edits that DataTable.
			this.gridControl1.DataSource = ds.Tables[0];

			// The job number and material number columns get button editors. Both buttons open the
			// same selection dialog, and each editor has its own validating handler.
			RepositoryItemButtonEdit ribe=new RepositoryItemButtonEdit();
 
			RepositoryItemButtonEdit ribe1=new RepositoryItemButtonEdit();
 
			this.gridView1.Columns[2].ColumnEdit=ribe;
			this.gridView1.Columns[3].ColumnEdit=ribe1;
 
			ribe.ButtonClick+=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(ribe_ButtonClick);
			ribe1.ButtonClick+=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(ribe_ButtonClick);

			// Each handler treats its own editor's text as a different lookup key and takes the
			// other key from the focused row.
			ribe.Validating+=new System.ComponentModel.CancelEventHandler(ribe_Validating);
			ribe1.Validating+=new System.ComponentModel.CancelEventHandler(ribe1_Validating);

			// The date editors on columns 7 and 8 copy a chosen date into other rows that still
			// lack one.
			RepositoryItemDateEdit repositoryItemDateEdit1=new RepositoryItemDateEdit();
 
			this.gridView1.Columns[7].ColumnEdit=repositoryItemDateEdit1;
			repositoryItemDateEdit1.EditValueChanged+=new EventHandler(rideProcessDate_EditValueChanged);

			RepositoryItemDateEdit repositoryItemDateEdit2=new RepositoryItemDateEdit();
 
			this.gridView1.Columns[8].ColumnEdit=repositoryItemDateEdit2;
			repositoryItemDateEdit2.EditValueChanged+=new EventHandler(rideDeliveryDate_EditValueChanged);


		 
		}

		/// <summary>
		/// Copies the chosen begin date into every row that has a job detail id (column 9) but an
		/// empty begin date (column 7). The loop visits indexes 0 to RowCount-2; for example, with
		/// RowCount 4 it visits rows 0, 1 and 2.
		/// </summary>
		private void rideProcessDate_EditValueChanged(object sender,EventArgs e)
		{
			DateTime date=DateTime.Parse((sender as DevExpress.XtraEditors.DateEdit).EditValue.ToString());
			for(int i=0;i<this.gridView1.RowCount-1;i++)
			{
				if(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[9]).ToString()!="" && this.gridView1.GetRowCellValue (i,this.gridView1.Columns[7]).ToString()=="")
					this.gridView1.SetRowCellValue(i,this.gridView1.Columns[7],date);
			}
		}


		/// <summary>
		/// Same as the begin date handler, but it fills empty delivery dates in column 8.
		/// </summary>
		private void rideDeliveryDate_EditValueChanged(object sender,EventArgs e)
		{
			DateTime date=DateTime.Parse((sender as DevExpress.XtraEditors.DateEdit).EditValue.ToString());
			for(int i=0;i<this.gridView1.RowCount-1;i++)
			{
				if(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[9]).ToString()!="" && this.gridView1.GetRowCellValue (i,this.gridView1.Columns[8]).ToString()=="")
					this.gridView1.SetRowCellValue(i,this.gridView1.Columns[8],date);
			}
		}

 

		/// <summary>
		/// Hides the row id (0) and the job detail id (9). Both stay in the data because SaveData
		/// reads them to decide between insert and update and to link each row to its job detail.
		/// </summary>
		protected override void InitGrid()
		{
			
			this.gridView1.Columns[0].Visible = false;
			this.gridView1.Columns[9].Visible = false;

			this.gridView1.Columns[1].OptionsColumn.AllowEdit = true;
			
			this.gridView1.Columns[3].OptionsColumn.AllowEdit = true;
			// Material name and procedure name are read only here, because GetJobDetail and
			// ribe_ButtonClick fill them from the job lookup.
			this.gridView1.Columns[4].OptionsColumn.AllowEdit = false;
			this.gridView1.Columns[5].OptionsColumn.AllowEdit = false;

			this.gridView1.Columns[1].Width = 40;
			this.gridView1.Columns[2].Width = 100;
			this.gridView1.Columns[3].Width = 100;
			this.gridView1.Columns[4].Width = 250;
			this.gridView1.Columns[5].Width = 100;
			this.gridView1.Columns[6].Width = 80;
			this.gridView1.Columns[7].Width = 80;
			this.gridView1.Columns[8].Width = 80;

			this.gridView1.Columns[1].Caption = Dictionary["SNO"];
			this.gridView1.Columns[2].Caption = Dictionary["JobNO"];
			this.gridView1.Columns[3].Caption = Dictionary["MaterialNO"];
			this.gridView1.Columns[4].Caption = Dictionary["MaterialName"];
			this.gridView1.Columns[5].Caption = Dictionary["WPName"];
			this.gridView1.Columns[6].Caption = Dictionary["ProcessQty"];
			this.gridView1.Columns[7].Caption = Dictionary["ProcessDate"];
			this.gridView1.Columns[8].Caption = Dictionary["DeliveryDate"];
         
		}

		/// <summary>
		/// retrieving row is checked or not, return is checked
		/// </summary>
		/// <returns></returns>
		protected override bool FormIsChecked()
		{
			// Counts a failed query (a null dataset) as checked. A missing row means the form is
			// not checked.
			string strSql = "select id from production_processForms where id=" + FormID.ToString() + " and checked=1";
			clsDbCommon db  = new clsDbCommon();
			DataSet ds = db.GetCachedDataset(strSql);
			if(ds == null) return true;
			if(ds.Tables[0].Rows.Count == 0) return false;
			return true;
        
		}
		/// <summary>
		/// Allows unchecking only when no material requisition, material return or workshop
		/// delivery detail refers to any of this form's detail rows. The three checks run in that
		/// order, and the first hit shows a warning and returns false.
		/// </summary>
		protected override bool CanBeUnChecked()
		{
			string strSql = "";
			clsDbCommon db  = new clsDbCommon();
			strSql = "select id from stock_batchmaterialrequisitiondetails where processitemid in (select id from production_processformdetails where formid=" + FormID.ToString() + ")";
			DataSet ds = db.GetCachedDataset(strSql);
			// A failed query also blocks unchecking, with a warning.
			if(ds == null) 
			{
				MessageBox.Show("系统遇到异常,审核失败!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			if(ds.Tables[0].Rows.Count>0)
			{
				MessageBox.Show("已有领料发生,不可反审!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}

			strSql = "select id from stock_batchmaterialreturndetails where processitemid in (select id from production_processformdetails where formid=" + FormID.ToString() + ")";
			ds = db.GetCachedDataset(strSql);
			if(ds == null) 
			{
				MessageBox.Show("系统遇到异常,审核失败!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			if(ds.Tables[0].Rows.Count>0)
			{
				MessageBox.Show("已有退料发生,不可反审!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}

			strSql = "select id from stock_workshopdeliverydetails where processitemid in (select id from production_processformdetails where formid=" + FormID.ToString() + ")";
			ds = db.GetCachedDataset(strSql);
			if(ds == null) 
			{
				MessageBox.Show("系统遇到异常,审核失败!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			if(ds.Tables[0].Rows.Count>0)
			{
				MessageBox.Show("已有缴库发生,不可反审!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}

			return true;

		}
		/// <summary>
		/// toggles the checked status of the form unless it has finishing items
		/// </summary>
		protected override void CheckForm()
		{
			string strSql = "";
			clsDbCommon db  = new clsDbCommon();
			// Counts finishing form details linked to this form's detail rows. A null or empty
			// result returns without doing anything.
			strSql = "select count(*) from production_finishingformdetails where processformdetailid in (select id from production_processformdetails where formid=" + FormID.ToString() + ")";
			DataSet ds = db.GetCachedDataset(strSql);
			if(ds == null) return;
			if(ds.Tables[0].Rows.Count == 0) return;
			// Any count other than "0" shows the localized error and leaves the state unchanged.
			if(ds.Tables[0].Rows[0][0].ToString() != "0") 
			{
				MessageBox.Show(Dictionary["Msg_ProcessFromHasFinishingItems"],Dictionary["Cap_OperationTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);

			}
			else
			{
				// abs(checked-1) flips the flag: 1 becomes 0 and 0 becomes 1. The same statement
				// records the current user and the database time as checker and check date,
				// whichever direction the flip goes.
				strSql = "update production_processforms set checked=abs(checked-1),checkeddate=getdate(),checker=" + Global.UserID.ToString() + " where id=" + FormID.ToString();
				db.ExecuteNonQuery(strSql);
			}
		}

		/// <summary>
		/// delete the form, when press the delete button
		/// </summary>
		protected override void DeleteData()
		{
			// Detail rows are deleted before the header, both in one batch sent through a single
			// ExecuteNonQuery call.
			string strSql = "delete from production_processformdetails where formid=" + FormID.ToString() + ";"
				+ "delete from production_processforms where id=" + FormID.ToString();
			clsDbCommon db  = new clsDbCommon();
			db.ExecuteNonQuery(strSql);
         
		}

		/// <summary>
		/// retrieving the FormID according to its position in the content table 
		/// </summary>
		/// <param name="Direction">0:first record,1:prev record,2:next record,3:last</param>
		/// <returns></returns>
		protected override int GetNextFormID(int Direction)
		{
			// Navigates by the order of formno, not by id. Single quotes in the current number are
			// doubled before it is put in the literal. The result is 0 when nothing is found, the
			// query fails, or the id cannot be converted.
			int id = 0;
			string strSql = "";
			string strFormNO = txtFromNO.Text.Replace("'","''");
			clsDbCommon db = new clsDbCommon();
			switch(Direction)
			{
				case 0:
					strSql = "select top 1 id from production_processforms order by formno asc";
					break;
				case 1:
					// The comparison is on text. For example, "10" sorts before "9", so the
					// previous form of "9" can be "10".
					strSql = "select top 1 id from production_processforms where formno<'" + strFormNO + "' order by formno desc";
					break;
				case 2:
					strSql = "select top 1 id from production_processforms where formno>'" + strFormNO + "' order by formno asc";
					break;   
				case 3:
					strSql = "select top 1 id from production_processforms order by formno desc";
					break;   
			}
			DataSet ds = db.GetCachedDataset(strSql);
			if(ds == null) return 0;
			if(ds.Tables[0].Rows.Count == 0) return 0;
			try
			{
				id = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
			}
			catch
			{
				id = 0;
			}
			return id;
        
		}
        
		/// <summary>
		/// validating before saving data
		/// </summary>
		/// <returns></returns>
		protected override bool IsValidated()
		{
			// Requires a form type and a work center before saving. Each check shows its own
			// message and stops at the first failure.
			if(cbeFormTypes.SelectedIndex == -1)
			{
				MessageBox.Show("请选择单据类型!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}
			if(cbeWorkCenters.SelectedIndex == -1)
			{
				MessageBox.Show("请选择加工单位!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}

			return true;
		}

		/// <summary>
		/// saving the form's data
		/// </summary>
		protected override bool SaveData()
		{
			string strSql = "";

			// The date is written as year-month-day without zero padding; March 7 becomes Y-3-7.
			DateTime formdate = DateTime.Parse(dteFormDate.EditValue.ToString());
			clsDbCommon db  = new clsDbCommon();
			if(cbeWorkCenters.SelectedIndex<0)
			{
				return false;
			}
			// Add mode calls the insertprocessform procedure with form type, date, work center,
			// user and description. The first cell of its result set is taken as the new id, and
			// any failure to read it aborts the save before detail rows are written.
			if(EditingStatus == ODBAccess.EditStatus.AddStatus)
			{
				strSql = "execute insertprocessform " + (cbeFormTypes.SelectedItem as ComboItem).Value + ",'"
					+ formdate.Year.ToString() + "-" + formdate.Month.ToString() + "-" + formdate.Day.ToString() + "',"
					+ (cbeWorkCenters.SelectedItem as ComboItem).Value 
					+ "," + Global.UserID.ToString() + ",'"
					+ mmeDescription.Text.Replace("'","''") + "'";
				DataSet ds = db.GetCachedDataset(strSql);
				if(ds == null) return false;
				if(ds.Tables[0].Rows.Count == 0) return false;
				try
				{
					FormID = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
				}
				catch
				{
					return false;
				}
				// FormID and OldFormID are kept equal after an insert so the editor refers to the
				// new record.
				OldFormID = FormID;
			}
			else
			{
				strSql = "update production_processforms set formdate='" + formdate.Year.ToString() + "-" + formdate.Month.ToString() + "-" + formdate.Day.ToString() 
					+ "',workcenterid=" + (cbeWorkCenters.SelectedItem as ComboItem).Value 
					+ ",modifier=" + Global.UserID.ToString() + ",modifieddate=getdate(),description='" + mmeDescription.Text.Replace("'","''") 
					+ "',formtype=" + (cbeFormTypes.SelectedItem as ComboItem).Value
					+ " where id=" + FormID.ToString();
				// Any nonzero value from this ExecuteNonQuery aborts the save before detail rows
				// are written; the code treats 0 as success.
				if(db.ExecuteNonQuery(strSql)!=0)
					return false;
			}
			// Appends a grid row before the loop. Rows whose job detail id converts to 0 are
			// skipped, so an empty row adds nothing.
			this.gridView1.AddNewRow();
			for(int i=0;i<this.gridView1.RowCount;i++)
			{
				double dQuantity=0;
				string strSno="";
				int iActualProcessFormDetailID;

				try
				{
					// An id of 0, or one that cannot be converted as on rows not yet stored,
					// selects an insert. A positive id selects an update of that detail row.
					iActualProcessFormDetailID=Convert.ToInt32(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[0]).ToString());
				}
				catch
				{
					iActualProcessFormDetailID=0;
				}
                
				int iJobFormDetailID;

				try
				{
					iJobFormDetailID=Convert.ToInt32(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[9]).ToString());
				}
				catch
				{
					iJobFormDetailID=0;
				}

				DateTime begindate;
				try
				{
					begindate= DateTime.Parse(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[7]).ToString());					
				}
				catch
				{
					// A missing or unreadable begin or finish date becomes two days from now.
					begindate = System.DateTime.Now.AddDays(2);					
				}
				DateTime finishdate;
				try
				{
					finishdate= DateTime.Parse(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[8]).ToString());					
				} 
				catch 
				{
					finishdate = System.DateTime.Now.AddDays(2);					
				}

				try
				{
					// An unreadable quantity stays 0 and is still saved.
					dQuantity= Convert.ToDouble(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[6]).ToString()); 
				}
				catch
				{}
				try
				{
					strSno=this.gridView1.GetRowCellValue(i,this.gridView1.Columns[1]).ToString().Replace("'","''");
				}
				catch
				{}
				// An empty sequence number becomes the row position padded to four digits; row
				// index 2 gives "0003".
				if(strSno=="") strSno = String.Format("{0,4:0000}",i+1);
				// Only rows linked to a job detail are written. Each statement runs on its own,
				// and its result is not checked.
				if(iJobFormDetailID!=0)
				{
					if(iActualProcessFormDetailID==0)
						strSql = "insert into production_processformdetails(sno,formid,jobdetailid,quantity,begindate,finishdate) values('" + strSno + "'," + FormID.ToString() + "," + iJobFormDetailID.ToString()+ "," + dQuantity.ToString() + ",'" + begindate.Year.ToString() + "-" + begindate.Month.ToString() + "-" + begindate.Day.ToString() + "','" + finishdate.Year.ToString() + "-" + finishdate.Month.ToString() + "-" + finishdate.Day.ToString() +"')";
					else
						strSql="update production_processformdetails set sno='"+strSno+ "',jobdetailid=" + iJobFormDetailID.ToString() + ",quantity="+dQuantity.ToString()+",begindate='"+begindate.Year.ToString() + "-" + begindate.Month.ToString() + "-" + begindate.Day.ToString() +"',finishdate='"+finishdate.Year.ToString() + "-" + finishdate.Month.ToString() + "-" + finishdate.Day.ToString() +"' where id="+iActualProcessFormDetailID;
					db.ExecuteNonQuery(strSql);
				}
			}
			return true;
		}

		protected override void ChangeToolbarStatus()
		{
			// The grid is editable only outside browse mode. The Delete key handler checks the
			// same status.
			base.ChangeToolbarStatus ();

			if(EditingStatus == ODBAccess.EditStatus.BrowseStatus)
			{
				this.gridView1.OptionsBehavior.Editable = false;
			}
			else
			{
				this.gridView1.OptionsBehavior.Editable = true;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeWorkCenters.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dteFormDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbgChecked.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFromNO.Properties)).BeginInit();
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
			this.panel2.TabIndex = 14;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl1.EmbeddedNavigator
			// 
			this.gridControl1.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.First.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.Last.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.NextPage.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(766, 290);
			this.gridControl1.TabIndex = 14;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gridView1.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gridView1.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			this.gridView1.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			this.gridView1.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			this.gridView1.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gridView1.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gridView1.Appearance.ColumnFilterButtonActive.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			this.gridView1.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			this.gridView1.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
			this.gridView1.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gridView1.Appearance.Empty.BackColor2 = System.Drawing.Color.White;
			this.gridView1.Appearance.Empty.Options.UseBackColor = true;
			this.gridView1.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(227)), ((System.Byte)(245)));
			this.gridView1.Appearance.EvenRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(227)), ((System.Byte)(245)));
			this.gridView1.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.EvenRow.Options.UseBackColor = true;
			this.gridView1.Appearance.EvenRow.Options.UseBorderColor = true;
			this.gridView1.Appearance.EvenRow.Options.UseForeColor = true;
			this.gridView1.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gridView1.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gridView1.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.FilterCloseButton.Options.UseBackColor = true;
			this.gridView1.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			this.gridView1.Appearance.FilterCloseButton.Options.UseForeColor = true;
			this.gridView1.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gridView1.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.White;
			this.gridView1.Appearance.FilterPanel.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.FilterPanel.Options.UseBackColor = true;
			this.gridView1.Appearance.FilterPanel.Options.UseForeColor = true;
			this.gridView1.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gridView1.Appearance.FixedLine.Options.UseBackColor = true;
			this.gridView1.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			this.gridView1.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gridView1.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gridView1.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(129)), ((System.Byte)(171)), ((System.Byte)(177)));
			this.gridView1.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridView1.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gridView1.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gridView1.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gridView1.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.FooterPanel.Options.UseBackColor = true;
			this.gridView1.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.gridView1.Appearance.FooterPanel.Options.UseForeColor = true;
			this.gridView1.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(209)), ((System.Byte)(188)));
			this.gridView1.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(209)), ((System.Byte)(188)));
			this.gridView1.Appearance.GroupButton.Options.UseBackColor = true;
			this.gridView1.Appearance.GroupButton.Options.UseBorderColor = true;
			this.gridView1.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gridView1.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gridView1.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.GroupFooter.Options.UseBackColor = true;
			this.gridView1.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.gridView1.Appearance.GroupFooter.Options.UseForeColor = true;
			this.gridView1.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gridView1.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			this.gridView1.Appearance.GroupPanel.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gridView1.Appearance.GroupPanel.Options.UseForeColor = true;
			this.gridView1.Appearance.GroupRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gridView1.Appearance.GroupRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gridView1.Appearance.GroupRow.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.GroupRow.Options.UseBackColor = true;
			this.gridView1.Appearance.GroupRow.Options.UseBorderColor = true;
			this.gridView1.Appearance.GroupRow.Options.UseForeColor = true;
			this.gridView1.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gridView1.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gridView1.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.gridView1.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.gridView1.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.gridView1.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gridView1.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridView1.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(211)), ((System.Byte)(215)));
			this.gridView1.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(130)), ((System.Byte)(134)));
			this.gridView1.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridView1.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gridView1.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(197)), ((System.Byte)(180)));
			this.gridView1.Appearance.HorzLine.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gridView1.Appearance.HorzLine.Options.UseBackColor = true;
			this.gridView1.Appearance.HorzLine.Options.UseBorderColor = true;
			this.gridView1.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gridView1.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gridView1.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.OddRow.Options.UseBackColor = true;
			this.gridView1.Appearance.OddRow.Options.UseBorderColor = true;
			this.gridView1.Appearance.OddRow.Options.UseForeColor = true;
			this.gridView1.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(240)));
			this.gridView1.Appearance.Preview.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.gridView1.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(130)), ((System.Byte)(134)));
			this.gridView1.Appearance.Preview.Options.UseBackColor = true;
			this.gridView1.Appearance.Preview.Options.UseFont = true;
			this.gridView1.Appearance.Preview.Options.UseForeColor = true;
			this.gridView1.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gridView1.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.Row.Options.UseBackColor = true;
			this.gridView1.Appearance.Row.Options.UseForeColor = true;
			this.gridView1.Appearance.RowSeparator.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gridView1.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.White;
			this.gridView1.Appearance.RowSeparator.Options.UseBackColor = true;
			this.gridView1.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(201)), ((System.Byte)(207)));
			this.gridView1.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridView1.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gridView1.Appearance.TopNewRow.BackColor = System.Drawing.Color.White;
			this.gridView1.Appearance.TopNewRow.Options.UseBackColor = true;
			this.gridView1.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(197)), ((System.Byte)(180)));
			this.gridView1.Appearance.VertLine.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gridView1.Appearance.VertLine.Options.UseBackColor = true;
			this.gridView1.Appearance.VertLine.Options.UseBorderColor = true;
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsCustomization.AllowSort = false;
			this.gridView1.OptionsNavigation.AutoFocusNewRow = true;
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
			this.gridView1.OptionsView.EnableAppearanceOddRow = true;
			this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gridView1.OptionsView.ShowFilterPanel = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
			// 
			// panel3
			// 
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
			this.panel3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.panel3.Location = new System.Drawing.Point(0, 44);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(710, 96);
			this.panel3.TabIndex = 16;
			// 
			// lblFormTypes
			// 
			this.lblFormTypes.Location = new System.Drawing.Point(471, 4);
			this.lblFormTypes.Name = "lblFormTypes";
			this.lblFormTypes.Size = new System.Drawing.Size(84, 23);
			this.lblFormTypes.TabIndex = 60;
			this.lblFormTypes.Text = "单据类型:";
			this.lblFormTypes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbeFormTypes
			// 
			this.cbeFormTypes.EditValue = "";
			this.cbeFormTypes.Location = new System.Drawing.Point(559, 4);
			this.cbeFormTypes.Name = "cbeFormTypes";
			this.cbeFormTypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeFormTypes.Size = new System.Drawing.Size(136, 23);
			this.cbeFormTypes.TabIndex = 59;
			// 
			// cbeWorkCenters
			// 
			this.cbeWorkCenters.EditValue = "";
			this.cbeWorkCenters.Location = new System.Drawing.Point(559, 33);
			this.cbeWorkCenters.Name = "cbeWorkCenters";
			this.cbeWorkCenters.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeWorkCenters.Size = new System.Drawing.Size(136, 23);
			this.cbeWorkCenters.TabIndex = 26;
			// 
			// mmeDescription
			// 
			this.mmeDescription.EditValue = "";
			this.mmeDescription.Location = new System.Drawing.Point(84, 33);
			this.mmeDescription.Name = "mmeDescription";
			this.mmeDescription.Size = new System.Drawing.Size(376, 53);
			this.mmeDescription.TabIndex = 25;
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(4, 33);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(80, 23);
			this.lblDescription.TabIndex = 24;
			this.lblDescription.Text = "Description:";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dteFormDate
			// 
			this.dteFormDate.EditValue = new System.DateTime(2006, 9, 23, 0, 0, 0, 0);
			this.dteFormDate.Location = new System.Drawing.Point(324, 4);
			this.dteFormDate.Name = "dteFormDate";
			this.dteFormDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dteFormDate.Size = new System.Drawing.Size(136, 23);
			this.dteFormDate.TabIndex = 14;
			// 
			// rbgChecked
			// 
			this.rbgChecked.Location = new System.Drawing.Point(559, 63);
			this.rbgChecked.Name = "rbgChecked";
			this.rbgChecked.Properties.Appearance.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.rbgChecked.Properties.Appearance.Options.UseBackColor = true;
			this.rbgChecked.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rbgChecked.Properties.Enabled = false;
			this.rbgChecked.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
																											  new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "checked"),
																											  new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "unchecked")});
			this.rbgChecked.Size = new System.Drawing.Size(136, 24);
			this.rbgChecked.TabIndex = 20;
			// 
			// lblChecked
			// 
			this.lblChecked.Location = new System.Drawing.Point(471, 63);
			this.lblChecked.Name = "lblChecked";
			this.lblChecked.Size = new System.Drawing.Size(84, 23);
			this.lblChecked.TabIndex = 19;
			this.lblChecked.Text = "FormStatus:";
			this.lblChecked.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblWorkCenters
			// 
			this.lblWorkCenters.Location = new System.Drawing.Point(471, 33);
			this.lblWorkCenters.Name = "lblWorkCenters";
			this.lblWorkCenters.Size = new System.Drawing.Size(84, 23);
			this.lblWorkCenters.TabIndex = 17;
			this.lblWorkCenters.Text = "WorkCenters:";
			this.lblWorkCenters.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblFormDate
			// 
			this.lblFormDate.Location = new System.Drawing.Point(236, 4);
			this.lblFormDate.Name = "lblFormDate";
			this.lblFormDate.Size = new System.Drawing.Size(84, 23);
			this.lblFormDate.TabIndex = 16;
			this.lblFormDate.Text = "FormDate:";
			this.lblFormDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtFromNO
			// 
			this.txtFromNO.EditValue = "";
			this.txtFromNO.Location = new System.Drawing.Point(84, 4);
			this.txtFromNO.Name = "txtFromNO";
			this.txtFromNO.Size = new System.Drawing.Size(140, 23);
			this.txtFromNO.TabIndex = 15;
			// 
			// lblFormNO
			// 
			this.lblFormNO.Location = new System.Drawing.Point(4, 4);
			this.lblFormNO.Name = "lblFormNO";
			this.lblFormNO.Size = new System.Drawing.Size(80, 23);
			this.lblFormNO.TabIndex = 13;
			this.lblFormNO.Text = "FormNO:";
			this.lblFormNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ProcessForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(766, 437);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Name = "ProcessForm";
			this.Text = "ProcessForm";
			this.Load += new System.EventHandler(this.ProcessForm_Load);
			this.Resize += new System.EventHandler(this.ProcessForm_Resize);
			this.Controls.SetChildIndex(this.panel2, 0);
			this.Controls.SetChildIndex(this.panel3, 0);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeWorkCenters.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dteFormDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbgChecked.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFromNO.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		

		/// <summary>
		/// Column layout and captions are applied when the form loads.
		/// </summary>
		private void ProcessForm_Load(object sender, System.EventArgs e)
		{
			InitGrid();
		}
	
		/// <summary>
		/// initilaize workcenters
		/// </summary>
		private void LoadWorkCenters()
		{
			// Each work center shows as centerno->centername, sorted by centerno, with its id as
			// the value.
			string strSql = "select id,centerno+ '->' +centername as centerinfo from production_workcenters where companyid=" + Global.CompanyID.ToString() + " order by centerno";
			clsDbCommon db  = new clsDbCommon();
			DataSet ds = db.GetCachedDataset(strSql);
			if(ds == null) return;
			for(int i = 0;i<ds.Tables[0].Rows.Count;i++)
			{
				ComboItem ci = new ComboItem(ds.Tables[0].Rows[i]["centerinfo"].ToString(),ds.Tables[0].Rows[i]["id"].ToString());
				this.cbeWorkCenters.Properties.Items.Add(ci);
			}
         
		}

		/// <summary>
		/// Runs when the job number cell editor validates. Its text is the job number, and the
		/// material number comes from the focused row; quotes are doubled in both. A missing
		/// material cell leaves it empty.
		/// </summary>
		private void ribe_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string strJobNO="";
			string strMaterialNO="";
			strJobNO=(sender as DevExpress.XtraEditors.ButtonEdit).Text.Replace("'","''"); 
			try
			{
				strMaterialNO=this.gridView1.GetFocusedRowCellValue("materialno").ToString().Replace("'","''"); 
			}
			catch
			{}

			GetJobDetail(strJobNO,strMaterialNO);
		}

		/// <summary>
		/// The mirror of ribe_Validating: the editor's text is the material number, and the job
		/// number is read from the focused row.
		/// </summary>
		private void ribe1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string strJobNO="";
			string strMaterialNO="";
			strMaterialNO=(sender as DevExpress.XtraEditors.ButtonEdit).Text.Replace("'","''"); 
			try
			{
				strJobNO=this.gridView1.GetFocusedRowCellValue("jobno").ToString().Replace("'","''"); 
			}
			catch
			{}

			GetJobDetail(strJobNO,strMaterialNO);

		}
		/// <summary>
		/// Looks up the first job detail view row matching both numbers and fills the focused grid
		/// row from it. When no row matches, it returns and leaves the grid unchanged.
		/// </summary>
		private void GetJobDetail(string JobNO,string MaterialNO)
		{
			double dQtyUnDelivered=0;
			double dQtyDelivered=0;
			string strSql ="select * from production_jobformdetails_view where formno='" + JobNO + "' and Materialno='" + MaterialNO +"'";
			clsDbCommon db  = new clsDbCommon();
			DataSet ds = db.GetCachedDataset(strSql);
			if(ds == null) return;
			if(ds.Tables[0].Rows.Count == 0) return;


			try
			{
				dQtyUnDelivered=Convert.ToDouble(ds.Tables[0].Rows[0]["manufactureqty"].ToString());
			}
			catch
			{}
			try
			{
				dQtyDelivered=Convert.ToDouble(ds.Tables[0].Rows[0]["processedQty"].ToString());
			}
			catch
			{}

			// Open quantity is manufactureqty minus processedQty; 100 and 30 give 70. Either value
			// that cannot be read counts as 0.
			dQtyUnDelivered=dQtyUnDelivered-dQtyDelivered;
			// A negative handle means focus is not on a data row; moving back and then forward
			// changes the focus before the values are written to FocusedRowHandle.
			if(this.gridView1.FocusedRowHandle<0)
			{
				this.gridView1.MovePrev();
				this.gridView1.MoveNext();
			}
			// Fills job number, material, procedure, quantity, delivery date and the job detail
			// id. Column 9 is what SaveData stores as jobdetailid, and the begin date in column 7
			// is left as it was.
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[2],ds.Tables[0].Rows[0]["formno"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[3],ds.Tables[0].Rows[0]["materialno"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[4],ds.Tables[0].Rows[0]["materialname"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[5],ds.Tables[0].Rows[0]["wpname"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[6],dQtyUnDelivered.ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[8],ds.Tables[0].Rows[0]["deliverydate"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[9],ds.Tables[0].Rows[0]["ID"].ToString());
			

			

		}

		/// <summary>
		/// Opens the job detail selection for the chosen work center and writes each returned
		/// detail into consecutive grid rows, starting at the focused row. Without a work center it
		/// shows a message and does nothing.
		/// </summary>
		private void ribe_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			string strJobDetailIDs="";
			string strSql="";
			
			int iWorkCenterID=0;
			try
			{
				iWorkCenterID=Convert.ToInt32((cbeWorkCenters.SelectedItem as ComboItem).Value);
			}
			catch
			{}

			if(iWorkCenterID==0)
			{
				MessageBox.Show("请选择工作中心!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}

			// If no data row is focused, writing starts at the last row index.
			int FocusedRowPosition=this.gridView1.FocusedRowHandle;
			if(FocusedRowPosition<0)
			{
				FocusedRowPosition=this.gridView1.RowCount - 1 ;
			}
			if(this.gridView1.RowCount==1)
			{
				this.gridView1.AddNewRow();
			}

			SelectJobDetails selForm	= new SelectJobDetails();
			// Passes a filter on remaining quantity and the work center id. A null result means
			// nothing was chosen.
			int[] iIDs=selForm.LoadForm(7013,"manufactureqty-processedqty>0",iWorkCenterID);
			if(iIDs == null)
				return;
			for(int i=0;i<iIDs.Length;i++)
			{
				// Joins the returned ids with commas; [4, 7, 9] becomes "4,7,9" for the in clause.
				if(i<iIDs.Length-1)
				{
					strJobDetailIDs=strJobDetailIDs+ iIDs[i].ToString()+",";
				}
				else
				{
					strJobDetailIDs+=iIDs[i].ToString();
				}
			}
			
			
			strSql ="select * from production_jobformdetails_view where id in (" + strJobDetailIDs + ")";
			clsDbCommon db  = new clsDbCommon();
			DataSet ds = db.GetCachedDataset(strSql);
			if(ds == null) return;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// When the target row does not exist yet, a new row is appended and focus is moved
				// back and forward before values are written to it.
				if(!this.gridView1.IsValidRowHandle(FocusedRowPosition+i))
				{
					this.gridView1.AddNewRow();
					this.gridView1.MovePrev();
					this.gridView1.MoveNext();
				}
				double dQtyUnDelivered=0;
				double dQtyDelivered=0;
				try
				{
					dQtyUnDelivered=Convert.ToDouble(ds.Tables[0].Rows[i]["manufactureqty"].ToString());
				}
				catch
				{}
				try
				{
					dQtyDelivered=Convert.ToDouble(ds.Tables[0].Rows[i]["processedQty"].ToString());
				}
				catch
				{}
				dQtyUnDelivered=dQtyUnDelivered-dQtyDelivered;
				
				this.gridView1.SetRowCellValue(FocusedRowPosition+i,this.gridView1.Columns[2],ds.Tables[0].Rows[i]["formno"].ToString());
				this.gridView1.SetRowCellValue(FocusedRowPosition+i,this.gridView1.Columns[3],ds.Tables[0].Rows[i]["materialno"].ToString());
				this.gridView1.SetRowCellValue(FocusedRowPosition+i,this.gridView1.Columns[4],ds.Tables[0].Rows[i]["materialname"].ToString());
				this.gridView1.SetRowCellValue(FocusedRowPosition+i,this.gridView1.Columns[5],ds.Tables[0].Rows[i]["wpname"].ToString());
				// Quantity is the open amount, manufactureqty minus processedQty, computed the
				// same way as in GetJobDetail.
				this.gridView1.SetRowCellValue(FocusedRowPosition+i,this.gridView1.Columns[6],dQtyUnDelivered.ToString());
				this.gridView1.SetRowCellValue(FocusedRowPosition+i,this.gridView1.Columns[8],ds.Tables[0].Rows[i]["deliverydate"].ToString());
				this.gridView1.SetRowCellValue(FocusedRowPosition+i,this.gridView1.Columns[9],ds.Tables[0].Rows[i]["ID"].ToString());
			}

		}

		/// <summary>
		/// The Delete key works only outside browse mode and after a yes to the confirmation. A row
		/// with a stored id is deleted from the database at once, separately from SaveData; an
		/// unsaved row is only removed from the grid.
		/// </summary>
		private void gridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			int iRowID=0;
			if(e.KeyCode != System.Windows.Forms.Keys.Delete)
				return;

			if(EditingStatus != ODBAccess.EditStatus.BrowseStatus)
			{
				if(MessageBox.Show(Dictionary["Msg_DeletingDetailQuery"],Dictionary["Cap_OperationQuery"], MessageBoxButtons.YesNo,MessageBoxIcon.Question)	!= DialogResult.Yes)
				{
					return;
				}
				try
				{
					iRowID=Convert.ToInt32(this.gridView1.GetFocusedRowCellValue("id").ToString());
				}
				catch
				{}
				if(iRowID>0)
				{
					string strSql="delete from production_processformdetails where id="+ iRowID.ToString();
					clsDbCommon db  = new clsDbCommon();
					db.ExecuteNonQuery(strSql);
					this.gridView1.DeleteRow(this.gridView1.FocusedRowHandle);
				}
				else
				{

						this.gridView1.DeleteRow(this.gridView1.FocusedRowHandle);
				}
			}

		}

		/// <summary>
		/// Keeps the header panel 8 pixels narrower than the form whenever it is resized; any
		/// exception is ignored.
		/// </summary>
		private void ProcessForm_Resize(object sender, System.EventArgs e)
		{
			try
			{
				panel3.Width = this.Width - 8;
			}
			catch
			{
			}
		}

	}
}
