/*
 * Edits one production job form: a header record plus four tabbed grids for its material lines,
 * linked sales-order lines, material plan and manufacturing-step details. It extends
 * CommonForms.FormEditor by overriding its hooks. DoSomething fills the pick lists, InitUI and
 * InitGrid set captions and columns, LoadForm and LoadDetails read rows for FormID, and SaveData,
 * DeleteData and CheckForm write them back. Custom toolbar buttons regenerate the material plan,
 * rebuild the step details from engineering BOM steps, and turn planned purchase quantities into a
 * purchase request. Most grid code addresses columns by position, so each loader's SELECT column
 * order is a contract with the code that reads and writes those cells.
 */
namespace Production {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using DevExpress.XtraGrid.Columns;
	using CommonForms;
	using SystemFramework;

	/// <summary>
	/// Summary description for JobForm.
	/// </summary>
	public class JobForm : CommonForms.FormEditor {
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Free text saved with the header; single quotes are doubled before it is put into SQL.
		/// </summary>
		private DevExpress.XtraEditors.MemoEdit mmeDescription;
		/// <summary>
		/// Bound by LoadWorkCenters to work-center rows, with the row id as SelectedValue; that
		/// value is written unquoted into SQL.
		/// </summary>
		private ComboBox cboWorkCenters;
		private DevExpress.XtraEditors.DateEdit dteFormDate;
		/// <summary>
		/// Display-only status (disabled in the designer): item 0 carries value 1 for a checked
		/// form and item 1 carries value 0.
		/// </summary>
		private DevExpress.XtraEditors.RadioGroup rbgChecked;
		private Label lblChecked;
		private Label lblWorkCenters;
		private Label lblFormDate;
		/// <summary>
		/// Shows the stored form number; SaveData never writes it, but GetNextFormID uses it as the
		/// ordering key for record navigation.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit txtFromNO;
		private Label lblFormNO;
		private Label lblStorehouses;
		/// <summary>
		/// Bound by LoadStorehouses, with the storehouse id as SelectedValue.
		/// </summary>
		private System.Windows.Forms.ComboBox cboStorehouses;
		/// <summary>
		/// Its pages are added in the order JobDetails, OrderDetails, Mrp, ProcessDetails, and
		/// InitUI relies on that order when it captions TabPages 0 to 3.
		/// </summary>
		private DevExpress.XtraTab.XtraTabControl JobFormDetails;
		private DevExpress.XtraTab.XtraTabPage JobDetails;
		private DevExpress.XtraTab.XtraTabPage Mrp;
		private DevExpress.XtraTab.XtraTabPage ProcessDetails;
		private DevExpress.XtraTab.XtraTabPage OrderDetails;
		private DevExpress.XtraGrid.GridControl gridJobDetails;
		/// <summary>
		/// Editable job lines; column positions follow the SELECT in LoadJobDetails.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView gvwJobDetails;
		private DevExpress.XtraGrid.GridControl gridOrderDetails;
		private DevExpress.XtraGrid.Views.Grid.GridView gvwOrderDetails;
		private DevExpress.XtraGrid.GridControl gridMRP;
		/// <summary>
		/// Read-only material plan; column 9 holds the hidden material id that the double-click
		/// handler reads.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView gvwMRP;
		private DevExpress.XtraGrid.GridControl gridJobFormDetails;
		/// <summary>
		/// Manufacturing-step rows; only their quantity and date columns are written back, by
		/// SaveData.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView gvwJobFormDetails;
		private Label lblManufactureDate;
		private DevExpress.XtraEditors.DateEdit dteManufactureDate;
		private DevExpress.XtraEditors.DateEdit dteDeliveryDate;
		private Label lblDeliveryDate;
		private Label lblDescription;
		private Label lblFormTypes;
		/// <summary>
		/// Holds SystemFramework.ComboItem entries whose Value is the prefix id, which is saved as
		/// the form type.
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit cbeFormTypes;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls; data is loaded later through the overridden FormEditor hooks.
		/// </summary>
		public JobForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only the designer container is released here; the rest goes through base.Dispose.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Feature functions.
		
		/// <summary>
		/// 初始化时执行的一些流程
		/// </summary>
		protected override void DoSomething() {
			// LoadForm picks the stored work center, storehouse and form type by scanning these
			// lists, so they must be filled before a record is shown; an empty list simply leaves
			// nothing selected.
			LoadWorkCenters();
			LoadStorehouses();
			LoadFormNOPrefixes();
		}

		/// <summary>
		/// 加载单据类型
		/// </summary>
		private void LoadFormNOPrefixes() {
			// Fills the form-type combo with this company's numbering prefixes of type 'A'; each
			// row becomes a ComboItem showing formname and holding id.
			string strSql;
			SystemFramework.ComboItem item;
			DbCommon.clsDbCommon dbCommon = new DbCommon.clsDbCommon();
			DataSet ds;
			int i;

			strSql = "select * from production_formnoprefixes where formtype='A' and companyid=" + SystemFramework.Global.CompanyID.ToString();
			ds = dbCommon.GetCachedDataset(strSql);
			// A null DataSet leaves the combo unchanged; entries are appended without clearing, so
			// each call adds another set.
			if(ds==null) return;
			for(i=0;i<ds.Tables[0].Rows.Count;i++) {
				item = new SystemFramework.ComboItem(ds.Tables[0].Rows[i]["formname"].ToString(),ds.Tables[0].Rows[i]["id"].ToString());
				this.cbeFormTypes.Properties.Items.Add(item);
			}
		}

		/// <summary>
		/// 初始化界面文字
		/// </summary>
		protected override void InitUI() {
			// Every label gets its localized text plus a trailing colon, replacing the designer's
			// default text.
			this.lblChecked.Text=Dictionary["FormStatus"]+":";
			this.lblDeliveryDate.Text=Dictionary["DeliveryDate"]+":";
			this.lblFormDate.Text=Dictionary["FormDate"]+":";
			this.lblFormNO.Text=Dictionary["JobNO"]+":";
			this.lblManufactureDate.Text=Dictionary["ManufactureDate"]+":";
			this.lblStorehouses.Text=Dictionary["JobForm_lblStorehouses"]+":";
			this.lblWorkCenters.Text=Dictionary["WorkCenters"]+":";
			this.lblDescription.Text=Dictionary["Description"]+":";

			// The captions must follow the designer item order: index 0 is the checked state and
			// index 1 the unchecked one, matching how LoadForm sets SelectedIndex.
			this.rbgChecked.Properties.Items[0].Description=Dictionary["Checked"];
			this.rbgChecked.Properties.Items[1].Description=Dictionary["UnChecked"];

			// Indexes follow the order the pages were added in the designer; reordering the pages
			// would mislabel them.
			this.JobFormDetails.TabPages[0].Text=Dictionary["JobDetails"];
			this.JobFormDetails.TabPages[1].Text=Dictionary["CorrelativeOrderDetails"];
			this.JobFormDetails.TabPages[2].Text=Dictionary["MRP"];
			this.JobFormDetails.TabPages[3].Text=Dictionary["JobFormDetails"];
		}
	
		/// <summary>
		/// 加载用户自定义的工具栏按钮
		/// </summary>
		protected override void InitCustomizedToolbarButtons() {
			// These buttons are appended after the base toolbar's buttons; the Tag strings are
			// what toolBar1_ButtonClick switches on after lower-casing them, and ImageIndex points
			// into the toolbar's image list.
			System.Windows.Forms.ToolBarButton btn;

			btn=new System.Windows.Forms.ToolBarButton(Dictionary["MRP"]);
			btn.Tag="MRP";
			btn.ImageIndex=21;
			this.toolBar1.Buttons.Add(btn);

			btn=new System.Windows.Forms.ToolBarButton(Dictionary["JobFormDetails"]);
			btn.Tag="JobFormDetails";
			btn.ImageIndex=22;
			this.toolBar1.Buttons.Add(btn);

			btn=new System.Windows.Forms.ToolBarButton();
			btn.Style=System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBar1.Buttons.Add(btn);

			// This caption and the next one are hard-coded rather than taken from Dictionary.
			btn=new System.Windows.Forms.ToolBarButton("转请购单");
			btn.Tag="ToRequest";
			btn.ImageIndex=14;
			this.toolBar1.Buttons.Add(btn);

			btn=new System.Windows.Forms.ToolBarButton("设置");
			btn.Tag="Setting";
			btn.ImageIndex=15;
			this.toolBar1.Buttons.Add(btn);

			btn=new System.Windows.Forms.ToolBarButton();
			btn.Style=System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBar1.Buttons.Add(btn);
		}
	
		/// <summary>
		/// 加载表单界面
		/// </summary>
		protected override void LoadForm() {
			string strSql;
			DbCommon.clsDbCommon dbCommon = new DbCommon.clsDbCommon();
			DataSet ds;
			DateTime dt;
			int i;

			// Reads the header row for FormID; FormID is put straight into the SQL text.
			strSql="select * from production_JobForms where id="+this.FormID.ToString();
			ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return;
			// No row means FormID does not exist yet, so the form switches to new-record mode,
			// clears the pick lists and defaults all three dates to the current time.
			if(ds.Tables[0].Rows.Count==0) {
				this.EditingStatus=EDITINGSTATUS.NewRecord;
				this.txtFromNO.Text="";
				this.cboWorkCenters.SelectedIndex=-1;
				this.cboStorehouses.SelectedIndex=-1;
				this.cbeFormTypes.SelectedIndex=-1;
				this.mmeDescription.Text="";
				this.dteFormDate.EditValue=DateTime.Now;
				this.dteManufactureDate.EditValue=DateTime.Now;
				this.dteDeliveryDate.EditValue=DateTime.Now;
			} else {
				// Each date is parsed on its own; a NULL column gives an empty string,
				// DateTime.Parse throws, and that one field falls back to now.
				try {
					dt=DateTime.Parse(ds.Tables[0].Rows[0]["formdate"].ToString());
				}catch{
					dt=DateTime.Now;
				}
				this.dteFormDate.EditValue=dt;
				try {
					dt=DateTime.Parse(ds.Tables[0].Rows[0]["manufacturedate"].ToString());
				}catch{
					dt=DateTime.Now;
				}
				this.dteManufactureDate.EditValue=dt;
				try {
					dt=DateTime.Parse(ds.Tables[0].Rows[0]["deliverydate"].ToString());
				}catch{
					dt=DateTime.Now;
				}
				this.dteDeliveryDate.EditValue=dt;
				this.txtFromNO.Text=ds.Tables[0].Rows[0]["formno"].ToString();
				// Selects the ComboItem whose Value equals the stored formtype; without a match
				// the selection is left as it was.
				for(i=0;i<this.cbeFormTypes.Properties.Items.Count;i++) {
					if((this.cbeFormTypes.Properties.Items[i] as SystemFramework.ComboItem).Value.ToString()==ds.Tables[0].Rows[0]["formtype"].ToString()) {
						this.cbeFormTypes.SelectedIndex=i;
						break;
					}
				}
				// SelectedValue is only readable for the selected row, so the loop moves the
				// selection step by step; if nothing matches, the last item stays selected.
				for(i=0;i<this.cboWorkCenters.Items.Count;i++) {
					this.cboWorkCenters.SelectedIndex=i;
					if(this.cboWorkCenters.SelectedValue.ToString()==ds.Tables[0].Rows[0]["workcenterID"].ToString()) break;
				}
				for(i=0;i<this.cboStorehouses.Items.Count;i++) {
					this.cboStorehouses.SelectedIndex=i;
					if(this.cboStorehouses.SelectedValue.ToString()==ds.Tables[0].Rows[0]["storehouseid"].ToString()) break;
				}
				// The bit column comes back as "True" or "False", hence the lower-cased string
				// comparison; anything else counts as unchecked.
				if(ds.Tables[0].Rows[0]["checked"].ToString().ToLower()=="true") {
					this.rbgChecked.SelectedIndex=0;
				} else {
					this.rbgChecked.SelectedIndex=1;
				}
				this.mmeDescription.Text=ds.Tables[0].Rows[0]["description"].ToString();
			}
		}
	
		/// <summary>
		/// 加载表单明细表
		/// </summary>
		protected override void LoadDetails() {
			// Each loader replaces one grid's DataSource; the grids do not depend on each other's
			// data.
			this.LoadJobDetails();
			this.LoadOrderDetails();
			this.LoadMRPs();
			this.LoadJobFormDetails();
		}
	
		/// <summary>
		/// 初始化表格界面
		/// </summary>
		protected override void InitGrid() {
			// Each Init method sets columns by position, so the matching Load method must already
			// have bound that grid.
			this.InitGridJobDetails();
			this.InitGridOrderDetails();
			this.InitGridMRP();
			this.InitGridJobFormDetails();
		}
	
		/// <summary>
		/// 判断某单据是否已审核
		/// </summary>
		/// <returns></returns>
		protected override bool FormIsChecked() {
			// Reports checked only when the row exists with checked=1; a failed query or a missing
			// row both return false.
			string strSql;
			DbCommon.clsDbCommon dbCommon = new DbCommon.clsDbCommon();
			DataSet ds;

			strSql="select id from production_jobforms where id=" + this.FormID.ToString() + " and checked=1";
			ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return false;
			if(ds.Tables[0].Rows.Count==0) return false;
			return true;
		}
	
		/// <summary>
		/// 删除单据
		/// </summary>
		protected override void DeleteData() {
			DbCommon.clsDbCommon dbCommon = new DbCommon.clsDbCommon();
			string strSql;

			// Child rows go first. This statement finds the step details through
			// production_jobmrps, so it must run before those plan rows are deleted.
			strSql="delete from production_jobFormDetails where jobmrpid in (select id from production_jobmrps where jobid="+this.FormID.ToString()+")";
			dbCommon.ExecuteNonQuery(strSql);
			
			strSql="delete from production_jobmrps where jobid="+this.FormID.ToString();
			dbCommon.ExecuteNonQuery(strSql);

			strSql="delete from production_jobmrps where jobid="+this.FormID.ToString();
			dbCommon.ExecuteNonQuery(strSql);

			strSql="delete from production_jobdetails where jobid=" + this.FormID.ToString();
			dbCommon.ExecuteNonQuery(strSql);

			// Resets the planned flag on the sales-order lines this job used; it reads
			// production_jobtoorderdetail, so it must run before those link rows are deleted.
			strSql="update sale_orderdetails set planned=0 where id in (select orderdetailid from production_jobtoorderdetail where jobid="+this.FormID.ToString()+")";
			dbCommon.ExecuteNonQuery(strSql);

			strSql = "delete from production_jobtoorderdetail where jobid="+this.FormID.ToString();
			dbCommon.ExecuteNonQuery(strSql);

			// The header row is deleted last, after every table that references the job id.
			strSql="delete from production_jobforms where id=" + this.FormID.ToString();
			dbCommon.ExecuteNonQuery(strSql);
		}
	
		/// <summary>
		/// 加载工作单明细档案
		/// </summary>
		private void LoadJobDetails() {
			string strSql;
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			DataSet ds;
			DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ride;
			DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribe,ribeProductNO;

			// The column order here fixes the grid positions used throughout: 0 ID, 1 sno, 2
			// MaterialNO, 3 materialName, 4 StockBalance, 5 SafeStocks, 6 unshipped, 7 undrawed, 8
			// unmanufactured, 9 unpurchased, 10 OrderQty, 11 UnitCode, 12 Quantity, 13
			// DeliveryDate, 14 materialid, 15 ProductNO, 16 orderdetailid. The four dbo functions
			// are evaluated per material for the current company.
			strSql="select a.ID,a.sno, b.MaterialNO, b.MaterialName + ' ' + b.standard as materialName, d.balance as StockBalance,b.SafeStocks,"
				+"dbo.GetUnShippedQty("+Global.CompanyID.ToString()+",b.ID) AS unshippedqty,"
				+"dbo.GetUnDrawedQty("+Global.CompanyID.ToString()+",b.ID) AS undrawedqty, "
				+"dbo.GetUnmanufacturedQty("+Global.CompanyID.ToString()+",b.ID) AS unmanufacturedqty, "
				+"dbo.GetUnPurchasedQty("+Global.CompanyID.ToString()+",b.ID) AS unpurchasedqty, "
				+"a.OrderQty, c.UnitCode, a.Quantity,a.DeliveryDate,a.materialid,f.materialno as ProductNO,a.orderdetailid "
				+"FROM production_JobDetails a LEFT OUTER JOIN "
				+"PBom_Materials b ON a.MaterialID = b.ID LEFT OUTER JOIN "
				+"baseData_MetricUnits c ON b.StockUnit = c.ID "
				+"left join stock_stockbalances d on a.materialid=d.materialid and d.companyid="+Global.CompanyID.ToString()
				+" left join sale_orderdetails e on a.orderdetailid=e.id "
				+"left join pbom_materials f on e.materialid=f.id "
				+"where a.jobid="+this.FormID.ToString()+" order by a.sno";
			ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return;
			// Binding comes first because the columns indexed below are generated from this table.
			this.gridJobDetails.DataSource=ds.Tables[0];
			// Delivery-date column 13 gets a date editor with the short-date mask.
			ride=new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
			this.gvwJobDetails.Columns[13].ColumnEdit=ride;
			ride.Mask.EditMask="d";
			// Material-number column 2 gets a button editor: the button opens the material picker,
			// and leaving the cell triggers a lookup by the typed number.
			ribe=new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.gvwJobDetails.Columns[2].ColumnEdit=ribe;
			ribe.ButtonClick+=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribe_ButtonClick);
			ribe.Validating+=new System.ComponentModel.CancelEventHandler(this.ribe_Validating);

			// Product-number column 15 gets its own button editor, which picks a sales-order line
			// and stores that line's id in hidden column 16.
			ribeProductNO=new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.gvwJobDetails.Columns[15].ColumnEdit=ribeProductNO;
			ribeProductNO.ButtonClick+=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribeProductNO_ButtonClick);
		}

		private void ribeProductNO_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
			string str,strSql;
			int[] selected=new int[]{};
			CommonForms.Selector selector=new CommonForms.Selector();
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			DataSet ds;
			
			// The typed text is used as a prefix filter; quotes are doubled before it goes into
			// the filter.
			str=(sender as DevExpress.XtraEditors.ButtonEdit).Text;
			// Limits the picker to order lines already referenced by job lines whose job is
			// checked and not closed.
			strSql="materialno like '"+str.Replace("'","''")+"%' and id in (select orderdetailid from production_jobdetails a left join production_jobforms b on a.jobid=b.id where b.checked=1 and b.closed=0)";
			// A null result means the picker was cancelled; only the first selected id is used.
			selected=selector.LoadForm(3012,strSql,true);
			if(selected==null) return;
			if(selected.Length>0) {
				strSql="select id,materialno from sale_orderdetails_view where id="+selected[0].ToString();
				ds=dbCommon.GetCachedDataset(strSql);
				if(ds==null) return;
				if(ds.Tables[0].Rows.Count>0) {
					// Writes the product number into the visible column and the order-line id into
					// hidden column 16, which SaveData stores as orderdetailid.
					this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[15],ds.Tables[0].Rows[0]["materialno"].ToString());
					this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[16],ds.Tables[0].Rows[0]["id"].ToString());
				}
			}
		}

		private void ribe_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
			string strMaterialNO;
			string strSql;
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			DataSet ds;

			// Looks up the typed material number by exact match for the current company's stock
			// figures; no match leaves the row unchanged, and e.Cancel is never set, so focus can
			// always leave the cell.
			strMaterialNO=(sender as DevExpress.XtraEditors.ButtonEdit).Text;
			strSql="select a.ID, a.MaterialNO, a.MaterialName, case when c.balance is null then 0 else c.balance end as StockBalance,a.SafeStocks,"
				+"dbo.GetUnShippedQty("+Global.CompanyID.ToString()+",a.ID) AS unshippedqty,"
				+"dbo.GetUnDrawedQty("+Global.CompanyID.ToString()+",a.ID) AS undrawedqty,"
				+"dbo.GetUnmanufacturedQty("+Global.CompanyID.ToString()+",a.ID) AS unmanufacturedqty,"
				+"dbo.GetUnPurchasedQty("+Global.CompanyID.ToString()+",a.ID) AS unpurchasedqty,"
				+"b.UnitCode "
				+"FROM PBom_Materials a LEFT OUTER JOIN "
				+"baseData_MetricUnits b ON a.StockUnit = b.ID "
				+"left join stock_stockbalances c on a.id=c.materialid and c.companyid="+Global.CompanyID.ToString()
				+" where a.materialno='"+strMaterialNO.Replace("'","''")+"'";
			ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return;
			if(ds.Tables[0].Rows.Count<=0) return;
			// Query column to grid column: 1 number to 2, 2 name to 3, 3 balance to 4, 4 safe
			// stock to 5, 5 to 8 into 6 to 9, 9 unit to 11, and 0 id to hidden 14; quantity column
			// 12 and order-quantity column 10 are left alone.
			this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[2],ds.Tables[0].Rows[0][1].ToString());
			this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[3],ds.Tables[0].Rows[0][2].ToString());
			this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[4],ds.Tables[0].Rows[0][3].ToString());
			this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[5],ds.Tables[0].Rows[0][4].ToString());
			this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[6],ds.Tables[0].Rows[0][5].ToString());
			this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[7],ds.Tables[0].Rows[0][6].ToString());
			this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[8],ds.Tables[0].Rows[0][7].ToString());
			this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[9],ds.Tables[0].Rows[0][8].ToString());
			this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[11],ds.Tables[0].Rows[0][9].ToString());
			// The delivery date defaults to today, written as year-month-day with no zero padding.
			this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[13],DateTime.Now.Year.ToString()+"-"+DateTime.Now.Month.ToString()+"-"+DateTime.Now.Day.ToString());
			this.gvwJobDetails.SetRowCellValue(this.gvwJobDetails.FocusedRowHandle,this.gvwJobDetails.Columns[14],ds.Tables[0].Rows[0][0].ToString());
		}

		private void ribe_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
			string strIDs="";
			string strSql="";
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			int savedRowIndex;
			int[] selected=new int[]{};

			// A negative handle, such as the new-item row shown at the top, is replaced by the
			// last data row index, and the picked materials are written from there downward.
			savedRowIndex=this.gvwJobDetails.FocusedRowHandle;
			if(savedRowIndex<0) {
				savedRowIndex=this.gvwJobDetails.RowCount-1;
			}
			if(this.gvwJobDetails.RowCount==1) {
				this.gvwJobDetails.AddNewRow();
			}

			selected=new int[]{};
			// The material picker is loaded by reflection from the engineering assembly file. The
			// code creates Engineering.Materials and invokes LoadForm(true, typedText) to get an
			// int[] of material ids. If no type named Materials exists, selected stays an empty
			// array.
			System.Reflection.Assembly asm=System.Reflection.Assembly.LoadFrom(Global.EngineeringAssemblyFile);
			Type[] types=asm.GetTypes();
			for(int i=0;i<types.Length;i++) {
				if(types[i].Name=="Materials") {
					Object obj=asm.CreateInstance("Engineering.Materials");
					object[] param=new object[]{true,(sender as DevExpress.XtraEditors.ButtonEdit).Text};
					selected=types[i].InvokeMember("LoadForm",System.Reflection.BindingFlags.InvokeMethod,null,obj,param) as int[];
					break;
				}
			}
			if(selected==null) return;

			// Joins the ids for the IN list; for example, {5, 9, 12} becomes "5,9,12".
			for(int i=0;i<selected.Length;i++) {
				if(i<selected.Length-1) {
					strIDs+=selected[i].ToString()+",";
				} else {
					strIDs+=selected[i].ToString();
				}
			}
			
			strSql="select a.ID, a.MaterialNO, a.MaterialName, case when c.balance is null then 0 else c.balance end as StockBalance,a.SafeStocks,"
				+"dbo.GetUnShippedQty("+Global.CompanyID.ToString()+",a.ID) AS unshippedqty,"
				+"dbo.GetUnDrawedQty("+Global.CompanyID.ToString()+",a.ID) AS undrawedqty,"
				+"dbo.GetUnmanufacturedQty("+Global.CompanyID.ToString()+",a.ID) AS unmanufacturedqty,"
				+"dbo.GetUnPurchasedQty("+Global.CompanyID.ToString()+",a.ID) AS unpurchasedqty,"
				+"b.UnitCode FROM "
				+"PBom_Materials a LEFT OUTER JOIN "
				+"baseData_MetricUnits b ON a.StockUnit = b.ID "
				+"left join stock_stockbalances c on a.id=c.materialid and c.companyid="+Global.CompanyID.ToString()
				+" where a.id in ("+strIDs+")";
			DataSet ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return;
			// Row i of the result goes to grid row savedRowIndex+i, and a row is appended when
			// that handle does not exist yet. The rows come back in database order, which need not
			// match the order picked.
			for(int i=0;i<ds.Tables[0].Rows.Count;i++) {
				if(!this.gvwJobDetails.IsValidRowHandle(savedRowIndex+i)) {
					this.gvwJobDetails.AddNewRow();
					this.gvwJobDetails.MovePrev();
					this.gvwJobDetails.MoveNext();
				}
				this.gvwJobDetails.SetRowCellValue(savedRowIndex+i,this.gvwJobDetails.Columns[2],ds.Tables[0].Rows[i][1].ToString());
				this.gvwJobDetails.SetRowCellValue(savedRowIndex+i,this.gvwJobDetails.Columns[3],ds.Tables[0].Rows[i][2].ToString());
				this.gvwJobDetails.SetRowCellValue(savedRowIndex+i,this.gvwJobDetails.Columns[4],ds.Tables[0].Rows[i][3].ToString());
				this.gvwJobDetails.SetRowCellValue(savedRowIndex+i,this.gvwJobDetails.Columns[5],ds.Tables[0].Rows[i][4].ToString());
				this.gvwJobDetails.SetRowCellValue(savedRowIndex+i,this.gvwJobDetails.Columns[6],ds.Tables[0].Rows[i][5].ToString());
				this.gvwJobDetails.SetRowCellValue(savedRowIndex+i,this.gvwJobDetails.Columns[7],ds.Tables[0].Rows[i][6].ToString());
				this.gvwJobDetails.SetRowCellValue(savedRowIndex+i,this.gvwJobDetails.Columns[8],ds.Tables[0].Rows[i][7].ToString());
				this.gvwJobDetails.SetRowCellValue(savedRowIndex+i,this.gvwJobDetails.Columns[9],ds.Tables[0].Rows[i][8].ToString());
				this.gvwJobDetails.SetRowCellValue(savedRowIndex+i,this.gvwJobDetails.Columns[11],ds.Tables[0].Rows[i][9].ToString());
				this.gvwJobDetails.SetRowCellValue(savedRowIndex+i,this.gvwJobDetails.Columns[13],DateTime.Now.Year.ToString()+"-"+DateTime.Now.Month.ToString()+"-"+DateTime.Now.Day.ToString());
				this.gvwJobDetails.SetRowCellValue(savedRowIndex+i,this.gvwJobDetails.Columns[14],ds.Tables[0].Rows[i][0].ToString());
			}
		}
	
		/// <summary>
		/// 初始化工单界面
		/// </summary>
		private void InitGridJobDetails() {
			// The job-details grid hides four columns: 0 the row id, 14 the material id, 16 the
			// order-line id and 10 the order quantity.
			if(this.gridJobDetails.DataSource==null) return;	// on purpose !

			this.gvwJobDetails.Columns[0].Visible=false;
			this.gvwJobDetails.Columns[14].Visible=false;		// materialID
			this.gvwJobDetails.Columns[16].Visible=false;		// orderdetailID
			this.gvwJobDetails.Columns[10].Visible=false;

			// Looked-up stock figures and the unit are read-only; sno, material number, quantity,
			// delivery date and product number stay editable.
			this.gvwJobDetails.Columns[3].OptionsColumn.AllowEdit=false;
			this.gvwJobDetails.Columns[4].OptionsColumn.AllowEdit=false;
			this.gvwJobDetails.Columns[5].OptionsColumn.AllowEdit=false;
			this.gvwJobDetails.Columns[6].OptionsColumn.AllowEdit=false;
			this.gvwJobDetails.Columns[7].OptionsColumn.AllowEdit=false;
			this.gvwJobDetails.Columns[8].OptionsColumn.AllowEdit=false;
			this.gvwJobDetails.Columns[9].OptionsColumn.AllowEdit=false;
			this.gvwJobDetails.Columns[10].OptionsColumn.AllowEdit=false;
			this.gvwJobDetails.Columns[11].OptionsColumn.AllowEdit=false;
			this.gvwJobDetails.Columns[1].Width=40;
			this.gvwJobDetails.Columns[2].Width=100;
			this.gvwJobDetails.Columns[3].Width=250;
			this.gvwJobDetails.Columns[4].Width=60;
			this.gvwJobDetails.Columns[5].Width=60;
			this.gvwJobDetails.Columns[6].Width=60;
			this.gvwJobDetails.Columns[7].Width=60;
			this.gvwJobDetails.Columns[8].Width=60;
			this.gvwJobDetails.Columns[9].Width=60;
			this.gvwJobDetails.Columns[10].Width=60;
			this.gvwJobDetails.Columns[11].Width=60;
			this.gvwJobDetails.Columns[12].Width=80;
			this.gvwJobDetails.Columns[13].Width=90;
			// The captions for columns 1 and 15 are hard-coded; the rest come from Dictionary.
			this.gvwJobDetails.Columns[1].Caption="序号";
			this.gvwJobDetails.Columns[2].Caption=Dictionary["MaterialNO"];
			this.gvwJobDetails.Columns[3].Caption=Dictionary["MaterialName"];
			this.gvwJobDetails.Columns[4].Caption=Dictionary["StockBalance"];
			this.gvwJobDetails.Columns[5].Caption=Dictionary["SafeStock"];
			this.gvwJobDetails.Columns[6].Caption=Dictionary["UnShippedQty"];
			this.gvwJobDetails.Columns[7].Caption=Dictionary["UnDrawQty"];
			this.gvwJobDetails.Columns[8].Caption=Dictionary["ManufacturingQty"];
			this.gvwJobDetails.Columns[9].Caption=Dictionary["PurchasingQty"];
			this.gvwJobDetails.Columns[10].Caption=Dictionary["OrderQty"];
			this.gvwJobDetails.Columns[11].Caption=Dictionary["UnitCode"];
			this.gvwJobDetails.Columns[12].Caption=Dictionary["ManufactureQty"];
			this.gvwJobDetails.Columns[13].Caption=Dictionary["DeliveryDate"];
			this.gvwJobDetails.Columns[15].Caption="产品编号";
		}
	
		/// <summary>
		/// 加载相关订单
		/// </summary>
		private void LoadOrderDetails() {
			string strSql;
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			DataSet ds;

			// Lists the sales-order lines behind this job's lines; "b.id is not null" drops job
			// lines with no order link. Style 120 turns the delivery date into a ten-character
			// yyyy-mm-dd string. The seven columns match InitGridOrderDetails positions 0 to 6.
			strSql="select c.formno as orderno,e.shortname as customername,d.materialno,d.materialname,f.unitcode,b.quantity as quantity,convert(nvarchar(10),b.deliverydate,120) as shipdate "
				+"from production_jobdetails a left join sale_orderdetails b on a.orderdetailid=b.id "
				+"left join sale_orders c on b.formid=c.id "
				+"left join pbom_materials d on b.materialid=d.id "
				+"left join basedata_customers e on c.customerid=e.id "
				+"left join basedata_metricunits f on d.stockunit=f.id "
				+"where a.jobid=" + this.FormID.ToString()+" and b.id is not null";
			ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return;
			this.gridOrderDetails.DataSource=ds.Tables[0];
		}
	
		/// <summary>
		/// 初始化"相关订单"界面
		/// </summary>
		private void InitGridOrderDetails() {
			// Indexes columns 0 to 6 without checking for a DataSource, so gridOrderDetails must
			// already be bound.
			this.gvwOrderDetails.Columns[0].Caption=Dictionary["OrderNO"];
			this.gvwOrderDetails.Columns[1].Caption=Dictionary["CustomerName"];
			this.gvwOrderDetails.Columns[2].Caption=Dictionary["MaterialNO"];
			this.gvwOrderDetails.Columns[3].Caption=Dictionary["MaterialName"];
			this.gvwOrderDetails.Columns[4].Caption=Dictionary["UnitCode"];
			this.gvwOrderDetails.Columns[5].Caption=Dictionary["OrderQty"];
			this.gvwOrderDetails.Columns[6].Caption=Dictionary["DeliveryDate"];
			this.gvwOrderDetails.Columns[0].Width=100;
			this.gvwOrderDetails.Columns[1].Width=80;
			this.gvwOrderDetails.Columns[2].Width=90;
			this.gvwOrderDetails.Columns[3].Width=280;
			this.gvwOrderDetails.Columns[4].Width=60;
			this.gvwOrderDetails.Columns[5].Width=70;
			this.gvwOrderDetails.Columns[6].Width=90;
		}
	
		/// <summary>
		/// 加载物料计划
		/// </summary>
		private void LoadMRPs() {
			string strSql;
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			DataSet ds;

			// Builds an indented tree label: 4 spaces per level lc, then "number->name" and, when
			// not null, the standard and the color. For example, lc=2 gives 8 leading spaces.
			// Columns: 0 label, 1 balance, 2 unit, 3 unmanufactured, 4 unshipped, 5 unpurchased, 6
			// undrawed, 7 safe stock, 8 net quantity, 9 material id. This order differs from the
			// job-details grid.
			strSql="select space((a.lc)*4) + b.materialno + '->' + b.materialname + case when b.standard is null then '' else ' ' + b.standard end + case when e.colorname is null then '' else ' ' + e.colorname end as materialinfo,case when d.balance is null then 0 else d.balance end as stockbalance,c.unitcode,dbo.getunmanufacturedQty("+Global.CompanyID.ToString()+",a.materialid) as unmanufacturedqty,dbo.getunshippedqty("+Global.CompanyID.ToString()+",a.materialid) as unshippedqty,dbo.getunpurchasedqty("+Global.CompanyID.ToString()+",a.materialid) as unpurchasedqty,dbo.getundrawedqty("+Global.CompanyID.ToString()+",a.materialid) as undrawedqty,b.safeStocks,dbo.getNetQty("+Global.CompanyID.ToString()+",a.materialid) as netQty,a.materialid from production_jobmrps a left join pbom_materials b on a.materialid=b.id left join basedata_metricunits c on b.stockunit=c.id left join stock_stockbalances d on b.id=d.materialid and d.companyid="+Global.CompanyID.ToString()
				+" left join basedata_colorcodes e on b.colorid=e.id where a.jobid="+this.FormID.ToString();
			// Sorting by fullpath keeps each component right under its parent, which makes the
			// indentation read as a tree.
			strSql+=" order by a.fullpath";
			ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return;
			this.gridMRP.DataSource=ds.Tables[0];
		}
	
		/// <summary>
		/// 初始化"物料计划"界面
		/// </summary>
		private void InitGridMRP() {
			if(this.gridMRP.DataSource==null) return;
			// Material id column 9 is hidden but still read by gvwMRP_DoubleClick.
			this.gvwMRP.Columns[9].Visible=false;
			this.gvwMRP.Columns[0].Width=300;
			this.gvwMRP.Columns[1].Width=80;
			this.gvwMRP.Columns[2].Width=60;
			this.gvwMRP.Columns[3].Width=80;
			this.gvwMRP.Columns[4].Width=80;
			this.gvwMRP.Columns[5].Width=80;
			this.gvwMRP.Columns[6].Width=80;
			this.gvwMRP.Columns[7].Width=80;
			this.gvwMRP.Columns[8].Width=80;
			this.gvwMRP.Columns[0].Caption=Dictionary["Material"];
			this.gvwMRP.Columns[1].Caption=Dictionary["StockBalance"];
			this.gvwMRP.Columns[2].Caption=Dictionary["UnitCode"];
			this.gvwMRP.Columns[3].Caption=Dictionary["ManufacturingQty"];
			this.gvwMRP.Columns[4].Caption=Dictionary["UnShippedQty"];
			this.gvwMRP.Columns[5].Caption=Dictionary["PurchasingQty"];
			this.gvwMRP.Columns[6].Caption=Dictionary["UnDrawQty"];
			this.gvwMRP.Columns[7].Caption=Dictionary["SafeStock"];
			this.gvwMRP.Columns[8].Caption=Dictionary["NetQty"];
		}
	
		/// <summary>
		/// 加载"制造明细"界面
		/// </summary>
		private void LoadJobFormDetails() {
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			// Step details are found through this job's plan rows; the material number is indented
			// 2 spaces per level and rows are sorted by the plan's fullpath. Columns: 0 id, 1
			// number, 2 name, 3 procedure name, 4 quantity, 5 manufactured quantity, 6
			// commissioned quantity, 7 delivery date.
			string strSql="select a.id,space((b.lc)*2) + c.materialno as materialno,c.materialname + case when c.standard is null then '' else ' ' + c.standard end + case when e.colorname is null then '' else ' ' + e.colorname end as materialname,d.wpname,a.quantity,a.manufactureqty,a.commissionqty,a.deliverydate "
				+"from production_jobformdetails a left join production_jobmrps b on a.jobmrpid=b.id "
				+" left join pbom_materials c on b.materialid=c.id "
				+"left join engineering_workingprocedures d on a.wpid=d.id left join basedata_colorcodes e on c.colorid=e.id where a.jobmrpid in (select id from production_jobmrps where jobid="+this.FormID.ToString()+") order by b.fullpath";
			DataSet ds=dbCommon.GetCachedDataset(strSql);
			this.gridJobFormDetails.DataSource=ds.Tables[0];
		}
	
		/// <summary>
		/// 初始化"制造明细"界面
		/// </summary>
		private void InitGridJobFormDetails() {
			// Column 0 holds the step-detail id that SaveData uses in its update; columns 5 to 7
			// stay editable because SaveData writes them back.
			this.gvwJobFormDetails.Columns[0].Visible=false;
			this.gvwJobFormDetails.Columns[1].Caption=Dictionary["MaterialNO"];
			this.gvwJobFormDetails.Columns[2].Caption=Dictionary["MaterialName"];
			this.gvwJobFormDetails.Columns[3].Caption=Dictionary["WPName"];
			this.gvwJobFormDetails.Columns[4].Caption=Dictionary["Job_Quantity"];
			this.gvwJobFormDetails.Columns[5].Caption=Dictionary["Job_ManufactureQty"];
			this.gvwJobFormDetails.Columns[6].Caption=Dictionary["Job_CommissionQty"];
			this.gvwJobFormDetails.Columns[7].Caption="交货日期";
			this.gvwJobFormDetails.Columns[1].Width=100;
			this.gvwJobFormDetails.Columns[2].Width=250;
			this.gvwJobFormDetails.Columns[3].Width=100;
			this.gvwJobFormDetails.Columns[4].Width=80;
			this.gvwJobFormDetails.Columns[5].Width=80;
			this.gvwJobFormDetails.Columns[6].Width=80;
			this.gvwJobFormDetails.Columns[1].OptionsColumn.AllowEdit=false;
			this.gvwJobFormDetails.Columns[2].OptionsColumn.AllowEdit=false;
			this.gvwJobFormDetails.Columns[3].OptionsColumn.AllowEdit=false;
			this.gvwJobFormDetails.Columns[4].OptionsColumn.AllowEdit=false;
		}
	
		/// <summary>
		/// 修改工具栏按钮状态
		/// </summary>
		protected override void ChangeToolbarStatus() {
			// load resources from DLL
			System.Reflection.Assembly asm=System.Reflection.Assembly.LoadFrom(Global.ResourceDll);
			// Button captions come from the resource assembly in the current language.
			SystemFramework.Dictionary.Dictionary dict=new SystemFramework.Dictionary.Dictionary(asm,Global.LanguageTag);
			// change items of UnCheck menu items;
			if(this.FormIsChecked()) {
				this.toolBar1.Buttons[7].Text=dict["btnUnCheck_Text"];
			} else {
				this.toolBar1.Buttons[7].Text=dict["btnCheck_Text"];
			}

			// The two branches are exact opposites. Browsing enables navigation and the other
			// commands but disables buttons 4 and 5; editing does the reverse. Only the
			// job-details and step-details grids become editable.
			if(this.EditingStatus==EDITINGSTATUS.ViewOnly) {	// browsing
				this.toolBar1.Buttons[0].Enabled=true;
				this.toolBar1.Buttons[1].Enabled=true;
				this.toolBar1.Buttons[2].Enabled=true;
				this.toolBar1.Buttons[4].Enabled=false;
				this.toolBar1.Buttons[5].Enabled=false;
				this.toolBar1.Buttons[7].Enabled=true;
				this.toolBar1.Buttons[9].Enabled=true;
				this.toolBar1.Buttons[11].Enabled=true;
				this.toolBar1.Buttons[12].Enabled=true;
				this.toolBar1.Buttons[14].Enabled=true;
				this.toolBar1.Buttons[15].Enabled=true;
				this.toolBar1.Buttons[16].Enabled=true;
				this.toolBar1.Buttons[17].Enabled=true;
				this.gvwJobDetails.OptionsBehavior.Editable=false;
				this.gvwJobFormDetails.OptionsBehavior.Editable=false;
			} else {
				this.toolBar1.Buttons[0].Enabled=false;
				this.toolBar1.Buttons[1].Enabled=false;
				this.toolBar1.Buttons[2].Enabled=false;
				this.toolBar1.Buttons[4].Enabled=true;
				this.toolBar1.Buttons[5].Enabled=true;
				this.toolBar1.Buttons[7].Enabled=false;
				this.toolBar1.Buttons[9].Enabled=false;
				this.toolBar1.Buttons[11].Enabled=false;
				this.toolBar1.Buttons[12].Enabled=false;
				this.toolBar1.Buttons[14].Enabled=false;
				this.toolBar1.Buttons[15].Enabled=false;
				this.toolBar1.Buttons[16].Enabled=false;
				this.toolBar1.Buttons[17].Enabled=false;
				this.gvwJobDetails.OptionsBehavior.Editable=true;
				this.gvwJobFormDetails.OptionsBehavior.Editable=true;
			}
		}
	
		/// <summary>
		/// 表单验证
		/// </summary>
		/// <returns></returns>
		protected override bool IsValidated() {
			// Checks run in this order and stop at the first empty selection with a hard-coded
			// message; dates and detail rows are not validated.
			if(this.cbeFormTypes.SelectedIndex==-1) {
				MessageBox.Show("请选择单据类型!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}
			if(this.cboStorehouses.SelectedIndex==-1) {
				MessageBox.Show("请选择预入仓库!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}
			if(this.cboWorkCenters.SelectedIndex==-1) {
				MessageBox.Show("请选择制造单位!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}
		
			return true;
		}
	
		/// <summary>
		/// 保存资料
		/// </summary>
		/// <returns></returns>
		protected override bool SaveData() {
			string strSql="";
			string strSNO="";
			DateTime dt,dtManufacture,dtDelivery;
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			DataSet ds;

			// The date editors' values are reparsed from text; LoadForm always sets them, so they
			// are normally non-null.
			dt=DateTime.Parse(this.dteFormDate.EditValue.ToString());
			dtManufacture=DateTime.Parse(this.dteManufactureDate.EditValue.ToString());
			dtDelivery=DateTime.Parse(this.dteDeliveryDate.EditValue.ToString());
			if(this.EditingStatus==EDITINGSTATUS.NewRecord) {
				// New records go through the InsertJobForm procedure, with arguments: form type
				// id, three dates as year-month-day, work center, storehouse, current user and
				// description. The first cell of its result is taken as the new id.
				strSql="execute InsertJobForm "+(this.cbeFormTypes.SelectedItem as SystemFramework.ComboItem).Value+",'"+dt.Year.ToString()+"-"+dt.Month.ToString()+"-"+dt.Day.ToString()+"','"
					+dtManufacture.Year.ToString()+"-"+dtManufacture.Month.ToString()+"-"+dtManufacture.Day.ToString()+"','"
					+dtDelivery.Year.ToString()+"-"+dtDelivery.Month.ToString()+"-"+dtDelivery.Day.ToString()+"',"
					+this.cboWorkCenters.SelectedValue+","+this.cboStorehouses.SelectedValue+","
					+Global.UserID.ToString()+",'"+this.mmeDescription.Text.Replace("'","''")+"'";
				ds=dbCommon.GetCachedDataset(strSql);
				// If the insert returns no data, false is returned before any detail row is
				// written.
				if(ds==null)  return false;
				if(ds.Tables[0].Rows.Count==0) return false;
				// Both ids are set to the new record so the editor stays on it after saving.
				this.FormID=Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
				this.OldFormID=this.FormID;
			} else {
				// The update only applies to unchecked forms (checked=0); on a checked form the
				// header stays as it was, but the detail loops below still run.
				strSql="update production_jobforms set formdate='"+dt.Year.ToString()+"-"+dt.Month.ToString()+"-"+dt.Day.ToString()+"',manufacturedate='"+dtManufacture.Year.ToString()+"-"+dtManufacture.Month.ToString()+"-"+dtManufacture.Day.ToString()
					+"',deliveryDate='"+dtDelivery.Year.ToString()+"-"+dtDelivery.Month.ToString()+"-"+dtDelivery.Day.ToString()+"',workcenterid="+this.cboWorkCenters.SelectedValue
					+",storehouseID="+this.cboStorehouses.SelectedValue+",description='"+this.mmeDescription.Text.Replace("'","''")+"',formtype="+(this.cbeFormTypes.SelectedItem as SystemFramework.ComboItem).Value+" where checked=0 and id=" + this.FormID.ToString();
				dbCommon.ExecuteNonQuery(strSql);
			}

			// A blank row is appended before the scan; the loop skips it because its material and
			// quantity read as zero.
			this.gvwJobDetails.AddNewRow();
			for(int i=0;i<this.gvwJobDetails.RowCount;i++) {
				int ID=0;
				int materialID=0,orderdetailid=0;
				double quantity=0;

				try {
					// Every cell read is wrapped separately; an empty or unparsable cell leaves
					// that value at its default, and an ID of 0 makes the row an insert.
					ID=Convert.ToInt32(this.gvwJobDetails.GetRowCellValue(i,this.gvwJobDetails.Columns[0]).ToString());
				} catch {}

				try {
					strSNO=this.gvwJobDetails.GetRowCellValue(i,this.gvwJobDetails.Columns[1]).ToString().Replace("'","''");
				}catch{}
				// A missing sequence number is made from the row position, padded to four digits:
				// row index 2 gives "0003".
				if(strSNO=="") strSNO=String.Format("{0,4:0000}",i+1);
				try {
					materialID=Convert.ToInt32(this.gvwJobDetails.GetRowCellValue(i,this.gvwJobDetails.Columns[14]).ToString());
				}catch{}
				try {
					orderdetailid=Convert.ToInt32(this.gvwJobDetails.GetRowCellValue(i,this.gvwJobDetails.Columns[16]).ToString());
				}catch{}
				try {
					quantity=Convert.ToDouble(this.gvwJobDetails.GetRowCellValue(i,this.gvwJobDetails.Columns[12]).ToString());
				}catch {}
				try {
					dt=DateTime.Parse(this.gvwJobDetails.GetRowCellValue(i,this.gvwJobDetails.Columns[13]).ToString());
				}catch {
					dt=DateTime.Now;
				}
				// Rows without a material or with a quantity of zero or less are neither inserted
				// nor updated, so an existing line whose quantity is cleared keeps its stored
				// values.
				if(materialID<=0||quantity<=0) continue;
				if(ID==0) {
					// New lines store an order quantity of 0 and the order-line id from hidden
					// column 16 (0 when none was picked).
					strSql="insert into production_jobdetails(sno,jobid,materialid,orderqty,quantity,deliverydate,orderdetailid) values('"+strSNO+"',"+this.FormID.ToString()+","
						+materialID.ToString()+",0,"+quantity.ToString()+",'"
						+dt.Year.ToString()+"-"+dt.Month.ToString()+"-"+dt.Day.ToString()+"',"+orderdetailid.ToString()+")";
					dbCommon.ExecuteNonQuery(strSql);
				} else {
					strSql="update production_jobdetails set materialid="+materialID.ToString()+",quantity="+quantity.ToString()
						+",deliverydate='"+dt.Year.ToString()+"-"+dt.Month.ToString()+"-"+dt.Day.ToString()+"',sno='"+strSNO+"',orderdetailid="+orderdetailid.ToString()
						+" where id="+ID.ToString();
					dbCommon.ExecuteNonQuery(strSql);
				}
			}

			// Step-detail rows are only updated, never inserted; they come from
			// GenerateJobFormDetails, and only the two quantities and the date are saved.
			for(int i=0;i<this.gvwJobFormDetails.RowCount;i++) {
				int ID=0;
				double manufactureQty=0,commissionQty=0;

				try {
					ID=Convert.ToInt32(this.gvwJobFormDetails.GetRowCellValue(i,this.gvwJobFormDetails.Columns[0]).ToString());
				}catch{
					ID=0;
				}
				try {
					manufactureQty=Convert.ToDouble(this.gvwJobFormDetails.GetRowCellValue(i,this.gvwJobFormDetails.Columns[5]).ToString());
				}catch{}
				try {
					commissionQty=Convert.ToDouble(this.gvwJobFormDetails.GetRowCellValue(i,this.gvwJobFormDetails.Columns[6]).ToString());
				}catch{}
				try {
					dt=DateTime.Parse(this.gvwJobFormDetails.GetRowCellValue(i,this.gvwJobFormDetails.Columns[7]).ToString());
				}catch {
					dt=DateTime.Now;
				}
				strSql="update production_jobformdetails set manufactureqty="+manufactureQty.ToString()+",commissionqty="+commissionQty.ToString()+",deliverydate='"+dt.Year.ToString()+"-"+dt.Month.ToString()+"-"+dt.Day.ToString()+"' where id="+ID.ToString();
				dbCommon.ExecuteNonQuery(strSql);
			}
			// Once the header step succeeds, the result is true; detail statements are not
			// checked.
			return true;
		}
	
		/// <summary>
		/// 转入下一个表单
		/// </summary>
		/// <param name="Direction"></param>
		/// <returns></returns>
		protected override int GetNextFormID(int Direction) {
			int formID=0;
			string strSql="";
			string formNO=this.txtFromNO.Text.Replace("'","''");
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			DataSet ds;

			// Direction 0 goes to the first form, 1 to the previous, 2 to the next and 3 to the
			// last, all by formno. The comparison is on strings, so "10" sorts before "9".
			switch(Direction) {
				case 0:
					strSql="select top 1 id from production_jobforms order by formno asc";
					break;
				case 1:
					strSql="select top 1 id from production_jobforms where formno<'" + formNO + "' order by formno desc";
					break;
				case 2:
					strSql="select top 1 id from production_jobforms where formno>'" + formNO + "' order by formno asc";
					break;
				case 3:
					strSql="select top 1 id from production_jobforms order by formno desc";
					break;
			}

			ds=dbCommon.GetCachedDataset(strSql);
			// No neighbor, or a failed query, gives 0.
			if(ds==null) return 0;
			if(ds.Tables[0].Rows.Count==0) return 0;
			try {
				formID=Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
			} catch {
				formID=0;
			}

			return formID;
		}
	
		/// <summary>
		/// 审核工作单
		/// </summary>
		protected override void CheckForm() {
			int count=0;
			string strSql="";
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			DataSet ds;

			// Only open forms (closed=0) can be checked or unchecked; no row means closed or
			// missing, and a message is shown.
			strSql="select checked from production_jobforms where id=" + this.FormID.ToString()+" and closed=0";
			ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) {
				MessageBox.Show(Dictionary["Msg_UnknownError"],Dictionary["Cap_OperationErrorTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			if(ds.Tables[0].Rows.Count==0) {
				MessageBox.Show(Dictionary["Msg_JobIsClosed"],Dictionary["Cap_OperationTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}

			// Checking has no preconditions. Unchecking is refused when process rows, commission
			// rows or purchase requests already refer to this job.
			if(ds.Tables[0].Rows[0][0].ToString()=="True") {	// unchecking
				// check 制程明细
				strSql="select count(*) from production_processformdetails where jobdetailid in (select id from production_jobformdetails where jobmrpid in (select id from production_jobmrps where jobid="+this.FormID.ToString()+"))";
				ds=dbCommon.GetCachedDataset(strSql);
				if(ds==null) return;
				// A count query always returns one row, so these early returns only happen when
				// the query itself misbehaves.
				if(ds.Tables[0].Rows.Count==0) return;
				try {
					count=Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
				} catch {
					count=0;
				}
				if(count>0) {
					MessageBox.Show(Dictionary["Msg_JobHadRelativeProcessItems"],Dictionary["Cap_OperationTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}

				// check 托外明细
				strSql="select count(*) from production_commissionformdetails where jobdetailid in (select id from production_jobformdetails where jobmrpid in (select id from production_jobmrps where jobid="+this.FormID.ToString()+"))";
				ds=dbCommon.GetCachedDataset(strSql);
				if(ds==null) return;
				if(ds.Tables[0].Rows.Count==0) return;
				if(ds.Tables[0].Rows[0][0].ToString()!="0") {
					MessageBox.Show(Dictionary["Msg_JobHadRelativeCommissionItems"],Dictionary["Cap_OperationTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
			
				// check 请购单 
				strSql="select id from purchase_requestforms where jobid="+this.FormID.ToString();
				ds=dbCommon.GetCachedDataset(strSql);
				if(ds==null) return;
				if(ds.Tables[0].Rows.Count>0) {
					MessageBox.Show(Dictionary["Msg_JobHadRPItems"],Dictionary["Cap_OperationTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
			}

			// abs(checked-1) flips 1 to 0 and 0 to 1; the current user is stored as checker in
			// both directions.
			strSql="update production_jobForms set checked=abs(checked-1),checker="+Global.UserID.ToString()+" where id=" + this.FormID.ToString();
			dbCommon.ExecuteNonQuery(strSql);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.panel3 = new System.Windows.Forms.Panel();
			this.lblFormTypes = new System.Windows.Forms.Label();
			this.cbeFormTypes = new DevExpress.XtraEditors.ComboBoxEdit();
			this.dteDeliveryDate = new DevExpress.XtraEditors.DateEdit();
			this.lblDeliveryDate = new System.Windows.Forms.Label();
			this.dteManufactureDate = new DevExpress.XtraEditors.DateEdit();
			this.lblManufactureDate = new System.Windows.Forms.Label();
			this.cboStorehouses = new System.Windows.Forms.ComboBox();
			this.lblStorehouses = new System.Windows.Forms.Label();
			this.mmeDescription = new DevExpress.XtraEditors.MemoEdit();
			this.lblDescription = new System.Windows.Forms.Label();
			this.cboWorkCenters = new System.Windows.Forms.ComboBox();
			this.dteFormDate = new DevExpress.XtraEditors.DateEdit();
			this.rbgChecked = new DevExpress.XtraEditors.RadioGroup();
			this.lblChecked = new System.Windows.Forms.Label();
			this.lblWorkCenters = new System.Windows.Forms.Label();
			this.lblFormDate = new System.Windows.Forms.Label();
			this.txtFromNO = new DevExpress.XtraEditors.TextEdit();
			this.lblFormNO = new System.Windows.Forms.Label();
			this.JobFormDetails = new DevExpress.XtraTab.XtraTabControl();
			this.JobDetails = new DevExpress.XtraTab.XtraTabPage();
			this.gridJobDetails = new DevExpress.XtraGrid.GridControl();
			this.gvwJobDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.OrderDetails = new DevExpress.XtraTab.XtraTabPage();
			this.gridOrderDetails = new DevExpress.XtraGrid.GridControl();
			this.gvwOrderDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.Mrp = new DevExpress.XtraTab.XtraTabPage();
			this.gridMRP = new DevExpress.XtraGrid.GridControl();
			this.gvwMRP = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.ProcessDetails = new DevExpress.XtraTab.XtraTabPage();
			this.gridJobFormDetails = new DevExpress.XtraGrid.GridControl();
			this.gvwJobFormDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dteDeliveryDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dteManufactureDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dteFormDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbgChecked.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFromNO.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.JobFormDetails)).BeginInit();
			this.JobFormDetails.SuspendLayout();
			this.JobDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridJobDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvwJobDetails)).BeginInit();
			this.OrderDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridOrderDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvwOrderDetails)).BeginInit();
			this.Mrp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridMRP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvwMRP)).BeginInit();
			this.ProcessDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridJobFormDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvwJobFormDetails)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Size = new System.Drawing.Size(792, 41);
			this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Underneath;
			// 
			// panel3
			// 
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.lblFormTypes);
			this.panel3.Controls.Add(this.cbeFormTypes);
			this.panel3.Controls.Add(this.dteDeliveryDate);
			this.panel3.Controls.Add(this.lblDeliveryDate);
			this.panel3.Controls.Add(this.dteManufactureDate);
			this.panel3.Controls.Add(this.lblManufactureDate);
			this.panel3.Controls.Add(this.cboStorehouses);
			this.panel3.Controls.Add(this.lblStorehouses);
			this.panel3.Controls.Add(this.mmeDescription);
			this.panel3.Controls.Add(this.lblDescription);
			this.panel3.Controls.Add(this.cboWorkCenters);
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
			this.panel3.Size = new System.Drawing.Size(652, 122);
			this.panel3.TabIndex = 17;
			// 
			// lblFormTypes
			// 
			this.lblFormTypes.Location = new System.Drawing.Point(434, 8);
			this.lblFormTypes.Name = "lblFormTypes";
			this.lblFormTypes.Size = new System.Drawing.Size(72, 23);
			this.lblFormTypes.TabIndex = 58;
			this.lblFormTypes.Text = "单据类型:";
			this.lblFormTypes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbeFormTypes
			// 
			this.cbeFormTypes.EditValue = "";
			this.cbeFormTypes.Location = new System.Drawing.Point(506, 8);
			this.cbeFormTypes.Name = "cbeFormTypes";
			this.cbeFormTypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeFormTypes.Size = new System.Drawing.Size(132, 23);
			this.cbeFormTypes.TabIndex = 57;
			// 
			// dteDeliveryDate
			// 
			this.dteDeliveryDate.EditValue = new System.DateTime(2006, 10, 6, 0, 0, 0, 0);
			this.dteDeliveryDate.Location = new System.Drawing.Point(292, 34);
			this.dteDeliveryDate.Name = "dteDeliveryDate";
			this.dteDeliveryDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dteDeliveryDate.Size = new System.Drawing.Size(120, 23);
			this.dteDeliveryDate.TabIndex = 6;
			// 
			// lblDeliveryDate
			// 
			this.lblDeliveryDate.Location = new System.Drawing.Point(208, 34);
			this.lblDeliveryDate.Name = "lblDeliveryDate";
			this.lblDeliveryDate.Size = new System.Drawing.Size(84, 23);
			this.lblDeliveryDate.TabIndex = 29;
			this.lblDeliveryDate.Text = "完工日期:";
			this.lblDeliveryDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dteManufactureDate
			// 
			this.dteManufactureDate.EditValue = new System.DateTime(2006, 10, 6, 0, 0, 0, 0);
			this.dteManufactureDate.Location = new System.Drawing.Point(76, 34);
			this.dteManufactureDate.Name = "dteManufactureDate";
			this.dteManufactureDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dteManufactureDate.Size = new System.Drawing.Size(132, 23);
			this.dteManufactureDate.TabIndex = 3;
			// 
			// lblManufactureDate
			// 
			this.lblManufactureDate.Location = new System.Drawing.Point(-8, 34);
			this.lblManufactureDate.Name = "lblManufactureDate";
			this.lblManufactureDate.Size = new System.Drawing.Size(84, 23);
			this.lblManufactureDate.TabIndex = 27;
			this.lblManufactureDate.Text = "制造日期:";
			this.lblManufactureDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboStorehouses
			// 
			this.cboStorehouses.Location = new System.Drawing.Point(506, 60);
			this.cboStorehouses.Name = "cboStorehouses";
			this.cboStorehouses.Size = new System.Drawing.Size(132, 20);
			this.cboStorehouses.TabIndex = 5;
			// 
			// lblStorehouses
			// 
			this.lblStorehouses.Location = new System.Drawing.Point(432, 59);
			this.lblStorehouses.Name = "lblStorehouses";
			this.lblStorehouses.Size = new System.Drawing.Size(72, 23);
			this.lblStorehouses.TabIndex = 26;
			this.lblStorehouses.Text = "预入仓库:";
			this.lblStorehouses.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mmeDescription
			// 
			this.mmeDescription.EditValue = "";
			this.mmeDescription.Location = new System.Drawing.Point(76, 64);
			this.mmeDescription.Name = "mmeDescription";
			this.mmeDescription.Size = new System.Drawing.Size(336, 53);
			this.mmeDescription.TabIndex = 7;
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(4, 64);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(72, 23);
			this.lblDescription.TabIndex = 24;
			this.lblDescription.Text = "备注:";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboWorkCenters
			// 
			this.cboWorkCenters.Location = new System.Drawing.Point(506, 35);
			this.cboWorkCenters.Name = "cboWorkCenters";
			this.cboWorkCenters.Size = new System.Drawing.Size(132, 20);
			this.cboWorkCenters.TabIndex = 4;
			// 
			// dteFormDate
			// 
			this.dteFormDate.EditValue = new System.DateTime(2006, 10, 6, 0, 0, 0, 0);
			this.dteFormDate.Location = new System.Drawing.Point(292, 8);
			this.dteFormDate.Name = "dteFormDate";
			this.dteFormDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dteFormDate.Size = new System.Drawing.Size(120, 23);
			this.dteFormDate.TabIndex = 2;
			// 
			// rbgChecked
			// 
			this.rbgChecked.Location = new System.Drawing.Point(506, 86);
			this.rbgChecked.Name = "rbgChecked";
			this.rbgChecked.Properties.Appearance.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.rbgChecked.Properties.Appearance.Options.UseBackColor = true;
			this.rbgChecked.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rbgChecked.Properties.Enabled = false;
			this.rbgChecked.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
																											  new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "已审"),
																											  new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "未审")});
			this.rbgChecked.Size = new System.Drawing.Size(132, 24);
			this.rbgChecked.TabIndex = 8;
			// 
			// lblChecked
			// 
			this.lblChecked.Location = new System.Drawing.Point(440, 86);
			this.lblChecked.Name = "lblChecked";
			this.lblChecked.Size = new System.Drawing.Size(64, 23);
			this.lblChecked.TabIndex = 19;
			this.lblChecked.Text = "单据状态:";
			this.lblChecked.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblWorkCenters
			// 
			this.lblWorkCenters.Location = new System.Drawing.Point(432, 34);
			this.lblWorkCenters.Name = "lblWorkCenters";
			this.lblWorkCenters.Size = new System.Drawing.Size(72, 23);
			this.lblWorkCenters.TabIndex = 17;
			this.lblWorkCenters.Text = "工作中心:";
			this.lblWorkCenters.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblFormDate
			// 
			this.lblFormDate.Location = new System.Drawing.Point(220, 8);
			this.lblFormDate.Name = "lblFormDate";
			this.lblFormDate.Size = new System.Drawing.Size(72, 23);
			this.lblFormDate.TabIndex = 16;
			this.lblFormDate.Text = "单据日期:";
			this.lblFormDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtFromNO
			// 
			this.txtFromNO.EditValue = "";
			this.txtFromNO.Location = new System.Drawing.Point(76, 8);
			this.txtFromNO.Name = "txtFromNO";
			this.txtFromNO.Size = new System.Drawing.Size(132, 23);
			this.txtFromNO.TabIndex = 1;
			// 
			// lblFormNO
			// 
			this.lblFormNO.Location = new System.Drawing.Point(4, 8);
			this.lblFormNO.Name = "lblFormNO";
			this.lblFormNO.Size = new System.Drawing.Size(72, 23);
			this.lblFormNO.TabIndex = 13;
			this.lblFormNO.Text = "工作单号:";
			this.lblFormNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// JobFormDetails
			// 
			this.JobFormDetails.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.JobFormDetails.Controls.Add(this.JobDetails);
			this.JobFormDetails.Controls.Add(this.OrderDetails);
			this.JobFormDetails.Controls.Add(this.Mrp);
			this.JobFormDetails.Controls.Add(this.ProcessDetails);
			this.JobFormDetails.Location = new System.Drawing.Point(0, 172);
			this.JobFormDetails.Name = "JobFormDetails";
			this.JobFormDetails.SelectedTabPage = this.JobDetails;
			this.JobFormDetails.Size = new System.Drawing.Size(792, 304);
			this.JobFormDetails.TabIndex = 18;
			this.JobFormDetails.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
																						   this.JobDetails,
																						   this.OrderDetails,
																						   this.Mrp,
																						   this.ProcessDetails});
			// 
			// JobDetails
			// 
			this.JobDetails.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.gridJobDetails});
			this.JobDetails.Name = "JobDetails";
			this.JobDetails.Size = new System.Drawing.Size(788, 277);
			this.JobDetails.Text = "工单明细";
			// 
			// gridJobDetails
			// 
			this.gridJobDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridJobDetails.EmbeddedNavigator
			// 
			this.gridJobDetails.EmbeddedNavigator.Name = "";
			this.gridJobDetails.Location = new System.Drawing.Point(0, 0);
			this.gridJobDetails.MainView = this.gvwJobDetails;
			this.gridJobDetails.Name = "gridJobDetails";
			this.gridJobDetails.Size = new System.Drawing.Size(788, 277);
			this.gridJobDetails.TabIndex = 0;
			this.gridJobDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										   this.gvwJobDetails});
			// 
			// gvwJobDetails
			// 
			this.gvwJobDetails.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobDetails.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobDetails.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			this.gvwJobDetails.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwJobDetails.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwJobDetails.Appearance.ColumnFilterButtonActive.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			this.gvwJobDetails.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobDetails.Appearance.Empty.BackColor2 = System.Drawing.Color.White;
			this.gvwJobDetails.Appearance.Empty.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(227)), ((System.Byte)(245)));
			this.gvwJobDetails.Appearance.EvenRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(227)), ((System.Byte)(245)));
			this.gvwJobDetails.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.EvenRow.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.EvenRow.Options.UseBorderColor = true;
			this.gvwJobDetails.Appearance.EvenRow.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobDetails.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobDetails.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.FilterCloseButton.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			this.gvwJobDetails.Appearance.FilterCloseButton.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobDetails.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.White;
			this.gvwJobDetails.Appearance.FilterPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.FilterPanel.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.FilterPanel.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwJobDetails.Appearance.FixedLine.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			this.gvwJobDetails.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(129)), ((System.Byte)(171)), ((System.Byte)(177)));
			this.gvwJobDetails.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.gvwJobDetails.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobDetails.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobDetails.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.FooterPanel.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.gvwJobDetails.Appearance.FooterPanel.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(209)), ((System.Byte)(188)));
			this.gvwJobDetails.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(209)), ((System.Byte)(188)));
			this.gvwJobDetails.Appearance.GroupButton.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.GroupButton.Options.UseBorderColor = true;
			this.gvwJobDetails.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwJobDetails.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwJobDetails.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.GroupFooter.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.gvwJobDetails.Appearance.GroupFooter.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobDetails.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			this.gvwJobDetails.Appearance.GroupPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.GroupPanel.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.GroupRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwJobDetails.Appearance.GroupRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwJobDetails.Appearance.GroupRow.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.GroupRow.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.GroupRow.Options.UseBorderColor = true;
			this.gvwJobDetails.Appearance.GroupRow.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwJobDetails.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwJobDetails.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.gvwJobDetails.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gvwJobDetails.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvwJobDetails.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(211)), ((System.Byte)(215)));
			this.gvwJobDetails.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(130)), ((System.Byte)(134)));
			this.gvwJobDetails.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(197)), ((System.Byte)(180)));
			this.gvwJobDetails.Appearance.HorzLine.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwJobDetails.Appearance.HorzLine.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.HorzLine.Options.UseBorderColor = true;
			this.gvwJobDetails.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobDetails.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobDetails.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.OddRow.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.OddRow.Options.UseBorderColor = true;
			this.gvwJobDetails.Appearance.OddRow.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(240)));
			this.gvwJobDetails.Appearance.Preview.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.gvwJobDetails.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(130)), ((System.Byte)(134)));
			this.gvwJobDetails.Appearance.Preview.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.Preview.Options.UseFont = true;
			this.gvwJobDetails.Appearance.Preview.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobDetails.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.Row.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.Row.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.RowSeparator.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobDetails.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.White;
			this.gvwJobDetails.Appearance.RowSeparator.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(201)), ((System.Byte)(207)));
			this.gvwJobDetails.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
			this.gvwJobDetails.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gvwJobDetails.Appearance.TopNewRow.BackColor = System.Drawing.Color.White;
			this.gvwJobDetails.Appearance.TopNewRow.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(197)), ((System.Byte)(180)));
			this.gvwJobDetails.Appearance.VertLine.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwJobDetails.Appearance.VertLine.Options.UseBackColor = true;
			this.gvwJobDetails.Appearance.VertLine.Options.UseBorderColor = true;
			this.gvwJobDetails.GridControl = this.gridJobDetails;
			this.gvwJobDetails.Name = "gvwJobDetails";
			this.gvwJobDetails.OptionsCustomization.AllowFilter = false;
			this.gvwJobDetails.OptionsCustomization.AllowSort = false;
			this.gvwJobDetails.OptionsView.ColumnAutoWidth = false;
			this.gvwJobDetails.OptionsView.EnableAppearanceEvenRow = true;
			this.gvwJobDetails.OptionsView.EnableAppearanceOddRow = true;
			this.gvwJobDetails.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
			this.gvwJobDetails.OptionsView.ShowGroupPanel = false;
			this.gvwJobDetails.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvwJobDetails_KeyDown);
			this.gvwJobDetails.DoubleClick += new System.EventHandler(this.gvwJobDetails_DoubleClick);
			// 
			// OrderDetails
			// 
			this.OrderDetails.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.gridOrderDetails});
			this.OrderDetails.Name = "OrderDetails";
			this.OrderDetails.Size = new System.Drawing.Size(788, 277);
			this.OrderDetails.Text = "相关订单项";
			// 
			// gridOrderDetails
			// 
			this.gridOrderDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridOrderDetails.EmbeddedNavigator
			// 
			this.gridOrderDetails.EmbeddedNavigator.Name = "";
			this.gridOrderDetails.Location = new System.Drawing.Point(0, 0);
			this.gridOrderDetails.MainView = this.gvwOrderDetails;
			this.gridOrderDetails.Name = "gridOrderDetails";
			this.gridOrderDetails.Size = new System.Drawing.Size(788, 277);
			this.gridOrderDetails.TabIndex = 0;
			this.gridOrderDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																											 this.gvwOrderDetails});
			// 
			// gvwOrderDetails
			// 
			this.gvwOrderDetails.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwOrderDetails.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwOrderDetails.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			this.gvwOrderDetails.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwOrderDetails.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwOrderDetails.Appearance.ColumnFilterButtonActive.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			this.gvwOrderDetails.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwOrderDetails.Appearance.Empty.BackColor2 = System.Drawing.Color.White;
			this.gvwOrderDetails.Appearance.Empty.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(227)), ((System.Byte)(245)));
			this.gvwOrderDetails.Appearance.EvenRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(227)), ((System.Byte)(245)));
			this.gvwOrderDetails.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.EvenRow.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.EvenRow.Options.UseBorderColor = true;
			this.gvwOrderDetails.Appearance.EvenRow.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwOrderDetails.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwOrderDetails.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.FilterCloseButton.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			this.gvwOrderDetails.Appearance.FilterCloseButton.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwOrderDetails.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.White;
			this.gvwOrderDetails.Appearance.FilterPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.FilterPanel.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.FilterPanel.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwOrderDetails.Appearance.FixedLine.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			this.gvwOrderDetails.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(129)), ((System.Byte)(171)), ((System.Byte)(177)));
			this.gvwOrderDetails.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.gvwOrderDetails.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwOrderDetails.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwOrderDetails.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.FooterPanel.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.gvwOrderDetails.Appearance.FooterPanel.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(209)), ((System.Byte)(188)));
			this.gvwOrderDetails.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(209)), ((System.Byte)(188)));
			this.gvwOrderDetails.Appearance.GroupButton.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.GroupButton.Options.UseBorderColor = true;
			this.gvwOrderDetails.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwOrderDetails.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwOrderDetails.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.GroupFooter.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.gvwOrderDetails.Appearance.GroupFooter.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwOrderDetails.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			this.gvwOrderDetails.Appearance.GroupPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.GroupPanel.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.GroupRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwOrderDetails.Appearance.GroupRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwOrderDetails.Appearance.GroupRow.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.GroupRow.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.GroupRow.Options.UseBorderColor = true;
			this.gvwOrderDetails.Appearance.GroupRow.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwOrderDetails.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwOrderDetails.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.gvwOrderDetails.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gvwOrderDetails.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvwOrderDetails.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(211)), ((System.Byte)(215)));
			this.gvwOrderDetails.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(130)), ((System.Byte)(134)));
			this.gvwOrderDetails.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(197)), ((System.Byte)(180)));
			this.gvwOrderDetails.Appearance.HorzLine.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwOrderDetails.Appearance.HorzLine.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.HorzLine.Options.UseBorderColor = true;
			this.gvwOrderDetails.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwOrderDetails.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwOrderDetails.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.OddRow.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.OddRow.Options.UseBorderColor = true;
			this.gvwOrderDetails.Appearance.OddRow.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(240)));
			this.gvwOrderDetails.Appearance.Preview.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.gvwOrderDetails.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(130)), ((System.Byte)(134)));
			this.gvwOrderDetails.Appearance.Preview.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.Preview.Options.UseFont = true;
			this.gvwOrderDetails.Appearance.Preview.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwOrderDetails.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.Row.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.Row.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.RowSeparator.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwOrderDetails.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.White;
			this.gvwOrderDetails.Appearance.RowSeparator.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(201)), ((System.Byte)(207)));
			this.gvwOrderDetails.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
			this.gvwOrderDetails.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gvwOrderDetails.Appearance.TopNewRow.BackColor = System.Drawing.Color.White;
			this.gvwOrderDetails.Appearance.TopNewRow.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(197)), ((System.Byte)(180)));
			this.gvwOrderDetails.Appearance.VertLine.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwOrderDetails.Appearance.VertLine.Options.UseBackColor = true;
			this.gvwOrderDetails.Appearance.VertLine.Options.UseBorderColor = true;
			this.gvwOrderDetails.GridControl = this.gridOrderDetails;
			this.gvwOrderDetails.Name = "gvwOrderDetails";
			this.gvwOrderDetails.OptionsBehavior.Editable = false;
			this.gvwOrderDetails.OptionsCustomization.AllowFilter = false;
			this.gvwOrderDetails.OptionsView.ColumnAutoWidth = false;
			this.gvwOrderDetails.OptionsView.EnableAppearanceEvenRow = true;
			this.gvwOrderDetails.OptionsView.EnableAppearanceOddRow = true;
			this.gvwOrderDetails.OptionsView.ShowGroupPanel = false;
			// 
			// Mrp
			// 
			this.Mrp.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.gridMRP});
			this.Mrp.Name = "Mrp";
			this.Mrp.Size = new System.Drawing.Size(788, 277);
			this.Mrp.Text = "物料计划";
			// 
			// gridMRP
			// 
			this.gridMRP.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridMRP.EmbeddedNavigator
			// 
			this.gridMRP.EmbeddedNavigator.Name = "";
			this.gridMRP.Location = new System.Drawing.Point(0, 0);
			this.gridMRP.MainView = this.gvwMRP;
			this.gridMRP.Name = "gridMRP";
			this.gridMRP.Size = new System.Drawing.Size(788, 277);
			this.gridMRP.TabIndex = 0;
			this.gridMRP.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										   this.gvwMRP});
			// 
			// gvwMRP
			// 
			this.gvwMRP.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwMRP.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwMRP.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			this.gvwMRP.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			this.gvwMRP.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			this.gvwMRP.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwMRP.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwMRP.Appearance.ColumnFilterButtonActive.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			this.gvwMRP.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			this.gvwMRP.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
			this.gvwMRP.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwMRP.Appearance.Empty.BackColor2 = System.Drawing.Color.White;
			this.gvwMRP.Appearance.Empty.Options.UseBackColor = true;
			this.gvwMRP.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(227)), ((System.Byte)(245)));
			this.gvwMRP.Appearance.EvenRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(227)), ((System.Byte)(245)));
			this.gvwMRP.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.EvenRow.Options.UseBackColor = true;
			this.gvwMRP.Appearance.EvenRow.Options.UseBorderColor = true;
			this.gvwMRP.Appearance.EvenRow.Options.UseForeColor = true;
			this.gvwMRP.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwMRP.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwMRP.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.FilterCloseButton.Options.UseBackColor = true;
			this.gvwMRP.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			this.gvwMRP.Appearance.FilterCloseButton.Options.UseForeColor = true;
			this.gvwMRP.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwMRP.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.White;
			this.gvwMRP.Appearance.FilterPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.FilterPanel.Options.UseBackColor = true;
			this.gvwMRP.Appearance.FilterPanel.Options.UseForeColor = true;
			this.gvwMRP.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwMRP.Appearance.FixedLine.Options.UseBackColor = true;
			this.gvwMRP.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			this.gvwMRP.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gvwMRP.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gvwMRP.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(129)), ((System.Byte)(171)), ((System.Byte)(177)));
			this.gvwMRP.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.gvwMRP.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gvwMRP.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gvwMRP.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwMRP.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwMRP.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.FooterPanel.Options.UseBackColor = true;
			this.gvwMRP.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.gvwMRP.Appearance.FooterPanel.Options.UseForeColor = true;
			this.gvwMRP.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(209)), ((System.Byte)(188)));
			this.gvwMRP.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(209)), ((System.Byte)(188)));
			this.gvwMRP.Appearance.GroupButton.Options.UseBackColor = true;
			this.gvwMRP.Appearance.GroupButton.Options.UseBorderColor = true;
			this.gvwMRP.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwMRP.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwMRP.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.GroupFooter.Options.UseBackColor = true;
			this.gvwMRP.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.gvwMRP.Appearance.GroupFooter.Options.UseForeColor = true;
			this.gvwMRP.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwMRP.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			this.gvwMRP.Appearance.GroupPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gvwMRP.Appearance.GroupPanel.Options.UseForeColor = true;
			this.gvwMRP.Appearance.GroupRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwMRP.Appearance.GroupRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwMRP.Appearance.GroupRow.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.GroupRow.Options.UseBackColor = true;
			this.gvwMRP.Appearance.GroupRow.Options.UseBorderColor = true;
			this.gvwMRP.Appearance.GroupRow.Options.UseForeColor = true;
			this.gvwMRP.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwMRP.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwMRP.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.gvwMRP.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.gvwMRP.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.gvwMRP.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gvwMRP.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvwMRP.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(211)), ((System.Byte)(215)));
			this.gvwMRP.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(130)), ((System.Byte)(134)));
			this.gvwMRP.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gvwMRP.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gvwMRP.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(197)), ((System.Byte)(180)));
			this.gvwMRP.Appearance.HorzLine.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwMRP.Appearance.HorzLine.Options.UseBackColor = true;
			this.gvwMRP.Appearance.HorzLine.Options.UseBorderColor = true;
			this.gvwMRP.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwMRP.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwMRP.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.OddRow.Options.UseBackColor = true;
			this.gvwMRP.Appearance.OddRow.Options.UseBorderColor = true;
			this.gvwMRP.Appearance.OddRow.Options.UseForeColor = true;
			this.gvwMRP.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(240)));
			this.gvwMRP.Appearance.Preview.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.gvwMRP.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(130)), ((System.Byte)(134)));
			this.gvwMRP.Appearance.Preview.Options.UseBackColor = true;
			this.gvwMRP.Appearance.Preview.Options.UseFont = true;
			this.gvwMRP.Appearance.Preview.Options.UseForeColor = true;
			this.gvwMRP.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwMRP.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.Row.Options.UseBackColor = true;
			this.gvwMRP.Appearance.Row.Options.UseForeColor = true;
			this.gvwMRP.Appearance.RowSeparator.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwMRP.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.White;
			this.gvwMRP.Appearance.RowSeparator.Options.UseBackColor = true;
			this.gvwMRP.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(201)), ((System.Byte)(207)));
			this.gvwMRP.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
			this.gvwMRP.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gvwMRP.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gvwMRP.Appearance.TopNewRow.BackColor = System.Drawing.Color.White;
			this.gvwMRP.Appearance.TopNewRow.Options.UseBackColor = true;
			this.gvwMRP.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(197)), ((System.Byte)(180)));
			this.gvwMRP.Appearance.VertLine.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwMRP.Appearance.VertLine.Options.UseBackColor = true;
			this.gvwMRP.Appearance.VertLine.Options.UseBorderColor = true;
			this.gvwMRP.GridControl = this.gridMRP;
			this.gvwMRP.Name = "gvwMRP";
			this.gvwMRP.OptionsBehavior.Editable = false;
			this.gvwMRP.OptionsCustomization.AllowFilter = false;
			this.gvwMRP.OptionsView.ColumnAutoWidth = false;
			this.gvwMRP.OptionsView.EnableAppearanceEvenRow = true;
			this.gvwMRP.OptionsView.EnableAppearanceOddRow = true;
			this.gvwMRP.OptionsView.ShowGroupPanel = false;
			this.gvwMRP.DoubleClick += new System.EventHandler(this.gvwMRP_DoubleClick);
			// 
			// ProcessDetails
			// 
			this.ProcessDetails.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.gridJobFormDetails});
			this.ProcessDetails.Name = "ProcessDetails";
			this.ProcessDetails.Size = new System.Drawing.Size(788, 277);
			this.ProcessDetails.Text = "制造明细";
			// 
			// gridJobFormDetails
			// 
			this.gridJobFormDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridJobFormDetails.EmbeddedNavigator
			// 
			this.gridJobFormDetails.EmbeddedNavigator.Name = "";
			this.gridJobFormDetails.Location = new System.Drawing.Point(0, 0);
			this.gridJobFormDetails.MainView = this.gvwJobFormDetails;
			this.gridJobFormDetails.Name = "gridJobFormDetails";
			this.gridJobFormDetails.Size = new System.Drawing.Size(788, 277);
			this.gridJobFormDetails.TabIndex = 0;
			this.gridJobFormDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																											  this.gvwJobFormDetails});
			// 
			// gvwJobFormDetails
			// 
			this.gvwJobFormDetails.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobFormDetails.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobFormDetails.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			this.gvwJobFormDetails.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwJobFormDetails.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwJobFormDetails.Appearance.ColumnFilterButtonActive.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			this.gvwJobFormDetails.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobFormDetails.Appearance.Empty.BackColor2 = System.Drawing.Color.White;
			this.gvwJobFormDetails.Appearance.Empty.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(227)), ((System.Byte)(245)));
			this.gvwJobFormDetails.Appearance.EvenRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(227)), ((System.Byte)(245)));
			this.gvwJobFormDetails.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.EvenRow.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.EvenRow.Options.UseBorderColor = true;
			this.gvwJobFormDetails.Appearance.EvenRow.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobFormDetails.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobFormDetails.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.FilterCloseButton.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			this.gvwJobFormDetails.Appearance.FilterCloseButton.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobFormDetails.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.White;
			this.gvwJobFormDetails.Appearance.FilterPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.FilterPanel.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.FilterPanel.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwJobFormDetails.Appearance.FixedLine.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			this.gvwJobFormDetails.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(129)), ((System.Byte)(171)), ((System.Byte)(177)));
			this.gvwJobFormDetails.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.gvwJobFormDetails.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobFormDetails.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(221)), ((System.Byte)(208)));
			this.gvwJobFormDetails.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.FooterPanel.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.gvwJobFormDetails.Appearance.FooterPanel.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(209)), ((System.Byte)(188)));
			this.gvwJobFormDetails.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(209)), ((System.Byte)(188)));
			this.gvwJobFormDetails.Appearance.GroupButton.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.GroupButton.Options.UseBorderColor = true;
			this.gvwJobFormDetails.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwJobFormDetails.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwJobFormDetails.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.GroupFooter.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.gvwJobFormDetails.Appearance.GroupFooter.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobFormDetails.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			this.gvwJobFormDetails.Appearance.GroupPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.GroupPanel.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.GroupRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwJobFormDetails.Appearance.GroupRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(234)), ((System.Byte)(221)));
			this.gvwJobFormDetails.Appearance.GroupRow.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.GroupRow.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.GroupRow.Options.UseBorderColor = true;
			this.gvwJobFormDetails.Appearance.GroupRow.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwJobFormDetails.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(211)), ((System.Byte)(226)), ((System.Byte)(216)));
			this.gvwJobFormDetails.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.gvwJobFormDetails.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gvwJobFormDetails.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvwJobFormDetails.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(211)), ((System.Byte)(215)));
			this.gvwJobFormDetails.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(130)), ((System.Byte)(134)));
			this.gvwJobFormDetails.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(197)), ((System.Byte)(180)));
			this.gvwJobFormDetails.Appearance.HorzLine.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwJobFormDetails.Appearance.HorzLine.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.HorzLine.Options.UseBorderColor = true;
			this.gvwJobFormDetails.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobFormDetails.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobFormDetails.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.OddRow.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.OddRow.Options.UseBorderColor = true;
			this.gvwJobFormDetails.Appearance.OddRow.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(240)));
			this.gvwJobFormDetails.Appearance.Preview.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.gvwJobFormDetails.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(130)), ((System.Byte)(134)));
			this.gvwJobFormDetails.Appearance.Preview.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.Preview.Options.UseFont = true;
			this.gvwJobFormDetails.Appearance.Preview.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobFormDetails.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.Row.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.Row.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.RowSeparator.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(244)), ((System.Byte)(236)));
			this.gvwJobFormDetails.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.White;
			this.gvwJobFormDetails.Appearance.RowSeparator.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(201)), ((System.Byte)(207)));
			this.gvwJobFormDetails.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
			this.gvwJobFormDetails.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gvwJobFormDetails.Appearance.TopNewRow.BackColor = System.Drawing.Color.White;
			this.gvwJobFormDetails.Appearance.TopNewRow.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(197)), ((System.Byte)(180)));
			this.gvwJobFormDetails.Appearance.VertLine.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(136)), ((System.Byte)(122)));
			this.gvwJobFormDetails.Appearance.VertLine.Options.UseBackColor = true;
			this.gvwJobFormDetails.Appearance.VertLine.Options.UseBorderColor = true;
			this.gvwJobFormDetails.GridControl = this.gridJobFormDetails;
			this.gvwJobFormDetails.Name = "gvwJobFormDetails";
			this.gvwJobFormDetails.OptionsCustomization.AllowFilter = false;
			this.gvwJobFormDetails.OptionsView.ColumnAutoWidth = false;
			this.gvwJobFormDetails.OptionsView.EnableAppearanceEvenRow = true;
			this.gvwJobFormDetails.OptionsView.EnableAppearanceOddRow = true;
			this.gvwJobFormDetails.OptionsView.ShowGroupPanel = false;
			// 
			// JobForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(792, 477);
			this.Controls.Add(this.JobFormDetails);
			this.Controls.Add(this.panel3);
			this.Name = "JobForm";
			this.Text = "JobForm";
			this.Load += new System.EventHandler(this.JobForm_Load);
			this.Resize += new System.EventHandler(this.JobForm_Resize);
			this.Controls.SetChildIndex(this.panel3, 0);
			this.Controls.SetChildIndex(this.JobFormDetails, 0);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dteDeliveryDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dteManufactureDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dteFormDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbgChecked.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFromNO.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.JobFormDetails)).EndInit();
			this.JobFormDetails.ResumeLayout(false);
			this.JobDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridJobDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvwJobDetails)).EndInit();
			this.OrderDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridOrderDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvwOrderDetails)).EndInit();
			this.Mrp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridMRP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvwMRP)).EndInit();
			this.ProcessDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridJobFormDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvwJobFormDetails)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void JobForm_Resize(object sender, System.EventArgs e) {
			// The header panel follows the form's width, less 8 pixels.
			this.panel3.Width=this.Width-8;
		}

		private void JobForm_Load(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// 加载工作中心
		/// </summary>
		private void LoadWorkCenters() {
			// Lists only this company's work centers as "number->name", sorted by number, with the
			// row id as the value; the first entry is preselected when any exist.
			string strSql="select id,centerno+ '->' +centername as centerinfo from production_workcenters where companyid="+Global.CompanyID.ToString()+" order by centerno";
			DbCommon.clsDbCommon dbCommon = new DbCommon.clsDbCommon();
			DataSet ds=dbCommon.GetCachedDataset(strSql);

			if(ds==null) return;
			this.cboWorkCenters.DataSource=ds.Tables[0];
			this.cboWorkCenters.DisplayMember="centerinfo";
			this.cboWorkCenters.ValueMember="id";
			if(this.cboWorkCenters.Items.Count>0) this.cboWorkCenters.SelectedIndex=0;
		}

		/// <summary>
		/// 加载仓库
		/// </summary>
		private void LoadStorehouses() {
			// Storehouses are not filtered by company; they are labeled "number->name" and the
			// first one is preselected.
			string strSql="select id,storehouseno+ '->' +storehousename as storehouseinfo from basedata_storehouses order by storehouseno";
			DbCommon.clsDbCommon dbCommon = new DbCommon.clsDbCommon();
			DataSet ds=dbCommon.GetCachedDataset(strSql);

			if(ds==null) return;
			this.cboStorehouses.DataSource=ds.Tables[0];
			this.cboStorehouses.DisplayMember="storehouseinfo";
			this.cboStorehouses.ValueMember="id";
			if(this.cboStorehouses.Items.Count>0) this.cboStorehouses.SelectedIndex=0;
		}

		private void gvwJobDetails_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			int ID=0;
			string strSql;
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();

			// Acts only on the Delete key while editing, and only after the user confirms.
			if(e.KeyCode!=Keys.Delete) return;
			if(this.EditingStatus==EDITINGSTATUS.ViewOnly) return;
			if(MessageBox.Show(Dictionary["Msg_DeletingDetailQuery"],Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question)!=DialogResult.Yes) {
				return;
			}
			try {
				// Reads the id through the field name "ID" rather than a position; a new unsaved
				// row has no id and stays 0.
				ID=Convert.ToInt32(this.gvwJobDetails.GetFocusedRowCellValue("ID").ToString());
			} catch {
			}
			// A saved line is deleted from the database at once, without waiting for SaveData; an
			// unsaved line is only removed from the grid.
			if(ID>0) {
				strSql="delete from production_jobdetails where id="+ID.ToString();
				dbCommon=new DbCommon.clsDbCommon();
				dbCommon.ExecuteNonQuery(strSql);
				this.gvwJobDetails.DeleteRow(this.gvwJobDetails.FocusedRowHandle);
			} else {
				this.gvwJobDetails.DeleteRow(this.gvwJobDetails.FocusedRowHandle);
			}
	
		}

		private void button1_Click(object sender, System.EventArgs e) {
		
		}

		protected override void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
			JobMrpGenerator mrpGenerator;
			// The base handler runs first for the standard buttons; the switch below only reacts
			// to the Tag values added in InitCustomizedToolbarButtons.
			base.toolBar1_ButtonClick (sender, e);
			
			switch(e.Button.Tag.ToString().ToLower()) {
				case "mrp":
					// Runs the plan generator for this job, then reloads the plan grid so it shows
					// the new rows.
					mrpGenerator=new JobMrpGenerator();
					mrpGenerator.LoadForm(this.FormID);
					LoadMRPs();
					break;
				case "jobformdetails":
					// Step details can only be rebuilt on an unchecked job, and only after the
					// user confirms, because the rebuild first deletes the existing rows.
					if(FormIsChecked()) {
						MessageBox.Show(Dictionary["Msg_RecordIsChecked"],Dictionary["Cap_OperationTip"],MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						break;
					}
					if(MessageBox.Show(Dictionary["Msg_GeneratingJobDetailsQuery"],Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question)!=DialogResult.Yes) return;
					GenerateJobFormDetails();
					LoadJobFormDetails();
					break;
				case "torequest":
					// Converting to a purchase request needs a checked job that has not been
					// converted before; the result of TORequest is not shown to the user.
					if(!FormIsChecked()) {
						MessageBox.Show("工单未审核,不可以转请购单!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						return;
					}
					if(Exported()) {
						MessageBox.Show("工单的物料计划已转请购单!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						return;
					}
					if(MessageBox.Show("您确信要转请购单吗?",Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question)!=DialogResult.Yes) return;
					TORequest();
					break;
				case "setting":
					// Opens the conversion settings modally; TORequest later reads the saved
					// values from production_settings.
					TOPQSettings frm=new TOPQSettings();
					frm.ShowDialog();
					break;
			}
		}

		/// <summary>
		/// 查询工单是否已转过请购
		/// </summary>
		/// <returns></returns>
		private bool Exported() {
			// Any purchase request linked through jobid counts as exported. A failed query also
			// returns true, which blocks the conversion.
			string strSql="select id from purchase_requestforms where jobid="+this.FormID.ToString();
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			DataSet ds=dbCommon.GetCachedDataset(strSql);

			if(ds==null) return true;
			if(ds.Tables[0].Rows.Count==0) return false;
			return true;
		}

		/// <summary>
		/// 转请购单
		/// </summary>
		private bool TORequest() {
			string strSql;
			string formType, organization, requester;
			DateTime requiredDate;
			int formId, rqDetailId;
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			DataSet ds;

			formId=0;
			// The company's settings row supplies the request's form type, organization and
			// requester; without that row the user is asked to set them first.
			strSql="select * from production_settings where companyid="+Global.CompanyID.ToString();
			ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return false;
			if(ds.Tables[0].Rows.Count==0) {
				MessageBox.Show("请设置请购单的类型!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}
			formType=ds.Tables[0].Rows[0]["rqformtype"].ToString();
			organization=ds.Tables[0].Rows[0]["rqorganization"].ToString();
			requester=ds.Tables[0].Rows[0]["requester"].ToString();
			// The request header's required date is the job's manufacture date; an unparsable date
			// ends the conversion with false.
			strSql="select manufacturedate from production_jobforms where id="+this.FormID.ToString();
			ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return false;
			if(ds.Tables[0].Rows.Count==0) return false;
			try {
				requiredDate=DateTime.Parse(ds.Tables[0].Rows[0][0].ToString());
			} catch {
				return false;
			}
			// InsertRequestForm gets today's date, type, organization, requester, required date,
			// user and an empty string, and returns the new request id as its first cell.
			strSql="execute InsertRequestForm '"+DateTime.Now.Year.ToString()+"-"+DateTime.Now.Month.ToString()+"-"+DateTime.Now.Day.ToString()+"',"
				+formType+","+organization+",'"+requester.Replace("'","''")+"','"+requiredDate.Year.ToString()+"-"+requiredDate.Month.ToString()+"-"+requiredDate.Day.ToString()+"',"
				+Global.UserID.ToString()+",''";
			ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return false;
			if(ds.Tables[0].Rows.Count==0) return false;
			try {
				formId=Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
			} catch {
				return false;
			}
			// Linking the request to the job is what Exported and the uncheck test in CheckForm
			// look for.
			strSql="update purchase_RequestForms set jobid="+this.FormID.ToString()+" where id="+formId.ToString();
			dbCommon.ExecuteNonQuery(strSql);

			// Only plan rows with a positive purchase quantity become request lines, sorted by
			// material number; each line's date comes from the job line the plan row came from.
			strSql="select a.id,a.materialid,a.purchaseqty as quantity,c.deliverydate  from production_jobmrps a left join pbom_materials b on a.materialid=b.id left join production_jobdetails c on a.jobdetailid=c.id where a.jobid="+this.FormID.ToString()+" and a.purchaseqty>0 order by b.materialno";
			ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return false;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++) {
				double qty=0;
				double ptos=0;
			
				try {
					// A plan row whose job line has no valid delivery date stops the conversion
					// with false; rows already written stay in place.
					requiredDate=DateTime.Parse(ds.Tables[0].Rows[i]["deliverydate"].ToString());
				} catch {
					return false;
				}
				try {
					qty=Convert.ToDouble(ds.Tables[0].Rows[i]["quantity"].ToString());
				}catch {
					qty=0;
				}
				// The material's ptos value divides the planned quantity, and zero is treated as
				// 1. For example, a purchase quantity of 120 with ptos 12 gives 10.
				strSql="select ptos from pbom_materials where id="+ds.Tables[0].Rows[i]["materialid"].ToString();
				DataSet child=dbCommon.GetCachedDataset(strSql);
				if(child==null) ptos=1;
				else if(child.Tables[0].Rows.Count==0) ptos=1;
				try {
					ptos=Convert.ToDouble(child.Tables[0].Rows[0][0].ToString());
				} catch {
					ptos=0;
				}
				if(ptos==0) ptos=1;
				try {
					qty/=ptos;
				} catch {
					qty=0;
				}
				// Line numbers run 0001, 0002 and so on in query order, and the confirmed quantity
				// starts equal to the requested one. "select @@identity" returns the new line id
				// in the same batch.
				strSql="insert into purchase_requestformdetails(formid,sno,materialid,requireddate,quantity,confirmqty) values("+formId.ToString()+",'"+String.Format("{0,4:0000}",i+1)+"',"
					 +ds.Tables[0].Rows[i]["materialid"].ToString()+",'"+requiredDate.Year.ToString()+"-"+requiredDate.Month.ToString()+"-"+requiredDate.Day.ToString()+"',"+qty.ToString()+","+qty.ToString()+");select @@identity";
				child=dbCommon.GetCachedDataset(strSql);
				if(child==null) return false;
				if(child.Tables[0].Rows.Count==0) return false;
				try {
					rqDetailId=Convert.ToInt32(child.Tables[0].Rows[0][0].ToString());
				} catch {
					return false;
				}
				// Any earlier link for this plan row is removed before linking it to the new
				// request line, so each plan row points to one request line; the loop stops at the
				// first nonzero result.
				strSql="delete from purchase_rqdetailstomrps where mrpid="+ds.Tables[0].Rows[i]["ID"].ToString()+";insert into purchase_rqdetailstomrps (rqdetailid,mrpid) values("+rqDetailId.ToString()+","+ds.Tables[0].Rows[i]["ID"].ToString()+")";
				if(dbCommon.ExecuteNonQuery(strSql)!=0) return false;
			}
			return true;
		}

		/// <summary>
		/// 生成工作单的制程明细表
		/// </summary>
		private void GenerateJobFormDetails() {
			string strSql="";
			int jobFormMrpId;
			int materialId;
			double manufactureQty;
			DateTime dt;

			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();

			// Existing step details for this job are deleted first; if the rebuild stops partway,
			// the deleted rows are not restored.
			strSql="delete from production_jobformdetails where jobmrpid in (select id from production_jobmrps where jobid="+this.FormID.ToString()+")";
			dbCommon.ExecuteNonQuery(strSql);

			// Only plan rows with something to manufacture get steps; the delivery date comes from
			// the originating job line, or now when it is missing.
			strSql="select a.*,b.deliverydate from production_jobmrps a left join production_jobdetails b on a.jobdetailid=b.id where a.jobid="+this.FormID.ToString()+" and a.manufactureqty>0 ";
			System.Data.DataSet ds=dbCommon.GetCachedDataset(strSql);
			if(ds==null) return;
			foreach(System.Data.DataRow dr in ds.Tables[0].Rows) {
				try {
					manufactureQty=Convert.ToDouble(dr["manufactureQty"].ToString());
				}catch {
					manufactureQty=0;
				}
				try {
					materialId=Convert.ToInt32(dr["MaterialID"].ToString());
				}catch{
					materialId=0;
				}
				try {
					jobFormMrpId=Convert.ToInt32(dr["ID"].ToString());
				} catch {
					jobFormMrpId=0;
				}
				try {
					dt=DateTime.Parse(dr["deliverydate"].ToString());
				} catch {
					dt=DateTime.Now;
				}
				// Reads the material's engineering BOM steps for this company, in step order; a
				// material with no steps adds no rows.
				strSql="select b.*,c.iscommissionwp,d.materialno,d.materialname,a.checked from engineering_ebomdetails b left join engineering_eboms a on b.ebomid=a.id left join engineering_workingprocedures c on b.wpid=c.id left join pbom_materials d on a.materialid=d.id where a.materialid="+materialId.ToString()+" and a.companyid="+Global.CompanyID.ToString()+" order by b.sno";
				DataSet dsOutput=dbCommon.GetCachedDataset(strSql);
				if(dsOutput==null) return;
				for(int i=0;i<dsOutput.Tables[0].Rows.Count;i++) {
					// An unchecked BOM stops the whole rebuild with a message; rows already
					// inserted for earlier materials stay.
					if(dsOutput.Tables[0].Rows[i]["checked"].ToString().ToLower()=="false") {
						MessageBox.Show(dsOutput.Tables[0].Rows[i]["materialno"].ToString()+" "+dsOutput.Tables[0].Rows[i]["materialname"].ToString()+" 的制程未审核。制造明细生成失败!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						return;
					}
					// Commission steps put the plan quantity into commissionqty, and in-house
					// steps put it into manufactureqty; quantity always holds the plan quantity.
					if(dsOutput.Tables[0].Rows[i]["iscommissionwp"].ToString().ToLower()=="true") {
						strSql="insert into production_jobformdetails(jobmrpid,wpid,quantity,commissionqty,deliverydate) values("+jobFormMrpId.ToString()+","+dsOutput.Tables[0].Rows[i]["wpid"].ToString()+","+manufactureQty.ToString()+","+manufactureQty.ToString()+",'"+dt.Year.ToString()+"-"+dt.Month.ToString()+"-"+dt.Day.ToString()+"')";
					} else {
						strSql="insert into production_jobformdetails(jobmrpid,wpid,quantity,manufactureqty,deliverydate) values("+jobFormMrpId.ToString()+","+dsOutput.Tables[0].Rows[i]["wpid"].ToString()+","+manufactureQty.ToString()+","+manufactureQty.ToString()+",'"+dt.Year.ToString()+"-"+dt.Month.ToString()+"-"+dt.Day.ToString()+"')";
					}
					dbCommon.ExecuteNonQuery(strSql);
				}
			}
		}

		private void gvwJobDetails_DoubleClick(object sender, System.EventArgs e) {
			int materialID=0;

			if(this.gridJobDetails.DataSource==null) return;
			try {
				// The material id comes from hidden column 14; an empty or unparsable cell ends
				// the handler.
				materialID=Convert.ToInt32(this.gvwJobDetails.GetFocusedRowCellValue(this.gvwJobDetails.Columns[14]).ToString());
			} catch {
				return;
			}
			if(materialID==0) return;

			// The focused column picks the breakdown: 6 unshipped, 7 undrawed, 8 unmanufactured, 9
			// unpurchased. Other columns do nothing.
			if(this.gvwJobDetails.FocusedColumn==this.gvwJobDetails.Columns[6]) {
				LoadUnShipped(materialID);
			}
	
			if(this.gvwJobDetails.FocusedColumn==this.gvwJobDetails.Columns[7]) {
				LoadUnDrawed(materialID);
			}

			if(this.gvwJobDetails.FocusedColumn==this.gvwJobDetails.Columns[8]) {
				LoadUnManufactured(materialID);
			}

			if(this.gvwJobDetails.FocusedColumn==this.gvwJobDetails.Columns[9]) {
				LoadUnPurchased(materialID);
			}
		}

		private void gvwMRP_DoubleClick(object sender, System.EventArgs e) {
			int materialID=0;

			if(this.gridMRP.DataSource==null) return;
			try {
				// Material id column 9 of the plan grid.
				materialID=Convert.ToInt32(this.gvwMRP.GetFocusedRowCellValue(this.gvwMRP.Columns[9]).ToString());
			} catch {
				return;
			}
			if(materialID==0) return;
			// These positions follow LoadMRPs: 3 unmanufactured, 4 unshipped, 5 unpurchased, 6
			// undrawed.
			if(this.gvwMRP.FocusedColumn==this.gvwMRP.Columns[3]) {
				LoadUnManufactured(materialID);
			}
			if(this.gvwMRP.FocusedColumn==this.gvwMRP.Columns[4]) {
				LoadUnShipped(materialID);
			}
			if(this.gvwMRP.FocusedColumn==this.gvwMRP.Columns[5]) {
				LoadUnPurchased(materialID);
			}
			if(this.gvwMRP.FocusedColumn==this.gvwMRP.Columns[6]) {
				LoadUnDrawed(materialID);
			}
		}
	
		/// <summary>
		/// 加载未制造资讯
		/// </summary>
		/// <param name="materialID"></param>
		private void LoadUnManufactured(int materialID) {
			// Non-positive ids are ignored; otherwise the breakdown window is opened for the
			// material.
			if(materialID<=0) return;
			ShowUnManufactured showUnManufactured=new ShowUnManufactured();
			showUnManufactured.LoadForm(materialID);
		}

		/// <summary>
		/// 加载未采购资讯
		/// </summary>
		/// <param name="materialID"></param>
		private void LoadUnPurchased(int materialID) {
			// Same guard as the other viewers: only a positive material id opens the window.
			if(materialID<=0) return;
			ShowUnPurchased showUnPurchased=new ShowUnPurchased();
			showUnPurchased.LoadForm(materialID);
		}

		/// <summary>
		/// 加载未结交资讯
		/// </summary>
		/// <param name="materialID"></param>
		private void LoadUnShipped(int materialID) {
			// Only a positive material id opens the unshipped-quantity window.
			if(materialID<=0) return;
			ShowUnShipped showUnShipped=new ShowUnShipped();
			showUnShipped.LoadForm(materialID);
		}

		/// <summary>
		/// 加载未领用资讯
		/// </summary>
		/// <param name="materialID"></param>
		private void LoadUnDrawed(int materialID) {
			// Only a positive material id opens the undrawed-quantity window.
			if(materialID<=0) return;
			ShowUnDrawed showUnDrawed=new ShowUnDrawed();
			showUnDrawed.LoadForm(materialID);
		}
	}
}
