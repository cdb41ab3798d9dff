/*
 * Shows a read-only, filterable grid of return detail rows and prints the same selection as a
 * report. On load the form sets its captions from the resource dictionary, fills the process list,
 * sets the date range to the current month and runs the first query. LoadData turns each filled
 * criterion, plus any condition from the query dialog, into a clause. It appends that clause both
 * to the grid query and to rptSql, so printing reuses the filter of the last load. The toolbar and
 * buttons only change criteria, then call LoadData or the print path.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using DbCommon;
using SystemFramework;
using System.Reflection;
using System.Resources;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using System.Data;
namespace Production
{
	/// <summary>
	/// CommissionReturnDetails 的摘要说明。
	/// </summary>
	public class CommissionReturnDetails : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.Panel panel3;
		private DevExpress.XtraEditors.ComboBoxEdit cbeWPs;
		private System.Windows.Forms.Label lblWPs;
		private DevExpress.XtraEditors.TextEdit txtFormNO;
		private System.Windows.Forms.Label lblFormNO;
		private DevExpress.XtraEditors.TextEdit txtMaterialName;
        private DevExpress.XtraEditors.TextEdit txtMaterialNO;
		private System.Windows.Forms.Label lblMaterialName;
		private System.Windows.Forms.Label lblMaterialNO;
		private System.Windows.Forms.Label lblTO;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.ComponentModel.IContainer components;
        //资源DLL，Form中的标题、按钮等界面元素的文字均从该DLL中获取
		private static Assembly asm = Assembly.LoadFrom(Global.ResourceDll);
		/// <summary>
		/// Looks up interface text by key for the current language; InitUI and the print messages
		/// read from it.
		/// </summary>
		SystemFramework.Dictionary.Dictionary Dictionary = new SystemFramework.Dictionary.Dictionary(asm,Global.LanguageTag);
		
		/// <summary>
		/// Rebuilt from scratch on every LoadData with the same filters as the grid query, so a
		/// print after editing criteria without reloading still uses the previous filter.
		/// </summary>
		private string rptSql="";				//报表使用的SQL语句
		private DevExpress.XtraEditors.DateEdit dteFormDateE;
		private DevExpress.XtraEditors.DateEdit dteFormDateS;
		private System.Windows.Forms.Label lblSupplierName;
		private DevExpress.XtraEditors.TextEdit txtSupplierName;
		private DevExpress.XtraEditors.TextEdit txtCommissionFormNO;
		private System.Windows.Forms.Label lblCommissionFormNO;
		private System.Windows.Forms.Label lblFormDate;
		/// <summary>
		/// Set by the query dialog and cleared by Refresh; LoadData wraps it in parentheses when it
		/// is joined to other criteria with and.
		/// </summary>
		private string ConditionString="";				//查询条件语句
		/// <summary>
		/// Once true, later loads keep whatever widths the grid has at that point.
		/// </summary>
		private bool GridWidthSetted=false;				//表格列表是否设置了列宽，当列设置为固定值是要用到
        /// <summary>
        /// Passed by reference to each query dialog call, so whatever the dialog writes to it is
        /// handed back on the next call.
        /// </summary>
        private string cs = "";  //查询逻辑标记
		public CommissionReturnDetails()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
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
		//Action:初始化界面文字，界面文字来自资源DLL，可通过设置Global.LanguageTag改变语言。
		private void InitUI()
		{
			// Buttons 2 and 4 are separators, so captions go to buttons 0, 1, 3 and 5 in toolbar
			// order.
			toolBar1.Buttons[0].Text	= Dictionary["btnQuery_Text"];
			toolBar1.Buttons[1].Text	= Dictionary["btnRefresh_Text"];
			toolBar1.Buttons[3].Text	= Dictionary["btnPrint_Text"];
			toolBar1.Buttons[5].Text	= Dictionary["btnExit_Text"];

			lblSupplierName.Text			=Dictionary["SupplierName"]+":";
			lblCommissionFormNO.Text			=Dictionary["CommissionFormNO"]+":";
			lblMaterialName.Text			=Dictionary["MaterialName"]+":";
			lblMaterialNO.Text  =Dictionary["MaterialNO"]+":";
			lblFormDate.Text			=Dictionary["ReturnDate"]+":";
			lblFormNO.Text			=Dictionary["CommissionReturnNO"]+":";
			lblTO.Text			=Dictionary["TO"];
			lblWPs.Text				=Dictionary["WPName"]+":";
			btnOK.Text				=Dictionary["btnConfirm_Text"];
			btnCancel.Text			=Dictionary["btnCancel_Text"];
		}

		//Action:加载工序
		private void LoadWPs()
		{
			string sql="select wpname from engineering_workingprocedures order by wpno";
			clsDbCommon db=new clsDbCommon();
			DataSet ds=db.GetCachedDataset(sql);
			int i;

			// A null result leaves the previous list in place; an empty table clears it and adds
			// nothing.
			if (ds==null) return;
			cbeWPs.Properties.Items.Clear();
			for (i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// Items keep wpno order; LoadData filters on the chosen item's text, not its
				// position.
				cbeWPs.Properties.Items.Add(ds.Tables[0].Rows[i]["wpname"].ToString());
			}
		}
		//Action:设置日期为当月一号到月底
		private void SetPeriod()
		{
			// Builds the first day of the current month; the end date then uses DaysInMonth, so
			// February of a leap year ends on 29.
			DateTime dt=DateTime.Parse(DateTime.Now.Year.ToString()+"-"+DateTime.Now.Month.ToString()+"-01");
			dteFormDateS.EditValue=dt;
			dt=DateTime.Parse(DateTime.Now.Year.ToString()+"-"+DateTime.Now.Month.ToString()+"-"+DateTime.DaysInMonth(DateTime.Now.Year,DateTime.Now.Month).ToString());
			dteFormDateE.EditValue=dt;
		}
		//Action:加载委外退料明细信息
		private void LoadData()
		{
            // The same 7910 is passed to the query dialog and the print form; this object supplies
            // the base select clause, the report SQL and the column widths used below.
            clsSystemObjects objsys=new clsSystemObjects(7910,Global.LanguageTag,Global.SecurityLevel,Global.CompanyCode);
			string ConditionClause=objsys.GenerateSelectClause();
			DateTime dt;

			rptSql=objsys.GetReportSQL();

			//获取查询条件中的每个条件
			//单号
			if (txtCommissionFormNO.Text!="")
			{
				// A criterion is joined with and when "where" appears after the first character of
				// the clause built so far, otherwise it opens the where; every criterion below
				// repeats this test, so the first filled one opens it and the rest extend it.
				if (ConditionClause.IndexOf("where",0)>0)
				{
					// Prefix match: typing AB matches numbers starting with AB. Single quotes in
					// the input are doubled so they stay inside the literal.
					ConditionClause=ConditionClause+" and commissionno like '" + txtCommissionFormNO.Text.Replace("'", "''") + "%'";
					rptSql=rptSql+" and commissionno like'" + txtCommissionFormNO.Text.Replace("'", "''") + "%'";
				}
				else
				{
					ConditionClause=ConditionClause+" where commissionno like '" + txtCommissionFormNO.Text.Replace("'", "''") + "%'";
					rptSql=rptSql+" where commissionno like'" + txtCommissionFormNO.Text.Replace("'", "''") + "%'";
				}
			}
			//退料单号
			if (txtFormNO.Text!="")
			{
				if (ConditionClause.IndexOf("where",0)>0)
				{
					ConditionClause=ConditionClause+" and formno like '" + txtFormNO.Text.Replace("'", "''") + "%'";
					rptSql=rptSql+" and formno like '" + txtFormNO.Text.Replace("'", "''") + "%'";
				}
				else
				{
					ConditionClause=ConditionClause+" where formno like '" + txtFormNO.Text.Replace("'", "''") + "%'";
					rptSql=rptSql+" where formno like '" + txtFormNO.Text.Replace("'", "''") + "%'";
				}
			}

			//厂商名称
			if (txtSupplierName.Text!="")
			{
				if (ConditionClause.IndexOf("where",0)>0)
				{
					ConditionClause=ConditionClause+" and supplierName like '" + txtSupplierName.Text.Replace("'", "''") + "%'";
					rptSql=rptSql+" and supplierName like '" + txtSupplierName.Text.Replace("'", "''") + "%'";
				}
				else
				{
					ConditionClause=ConditionClause+" where supplierName like '" + txtSupplierName.Text.Replace("'", "''") + "%'";
					rptSql=rptSql+" where supplierName like '" + txtSupplierName.Text.Replace("'", "''") + "%'";
				}
			}

			//退单开始日期
			try
			{
				// An empty or unparsable date throws and falls back to year 1900, which the next
				// test treats as no lower bound.
				dt=DateTime.Parse(dteFormDateS.EditValue.ToString());
			}
			catch
			{
				dt=DateTime.Parse("1900-1-1");
			}

			if (dt.Year!=1900)
			{
				if (ConditionClause.IndexOf("where",0)>0)
				{
					// Month and day are written without padding, e.g. month 3 day 5 becomes
					// year-3-5.
					ConditionClause=ConditionClause+" and formdate>='"+dt.Year+"-"+dt.Month+"-"+dt.Day+"'";
					rptSql=rptSql+" and formdate>='"+dt.Year+"-"+dt.Month+"-"+dt.Day+"'";
				}
				else 
				{
					ConditionClause=ConditionClause+" where formdate>='"+dt.Year+"-"+dt.Month+"-"+dt.Day+"'";
					rptSql=rptSql+" where formdate>='"+dt.Year+"-"+dt.Month+"-"+dt.Day+"'";
				}
			}

			//退单结束日期
			try
			{
				// Same fallback as the start date: no valid end date means no upper bound.
				dt=DateTime.Parse(dteFormDateE.EditValue.ToString());
			}
			catch
			{
				dt=DateTime.Parse("1900-1-1");
			}

			if (dt.Year!=1900)
			{
				if (ConditionClause.IndexOf("where",0)>0)
				{
					ConditionClause=ConditionClause+" and formdate<='"+dt.Year+"-"+dt.Month+"-"+dt.Day+"'";
					rptSql=rptSql+" and formdate<='"+dt.Year+"-"+dt.Month+"-"+dt.Day+"'";
				}
				else 
				{
					ConditionClause=ConditionClause+" where formdate<='"+dt.Year+"-"+dt.Month+"-"+dt.Day+"'";
					rptSql=rptSql+" where formdate<='"+dt.Year+"-"+dt.Month+"-"+dt.Day+"'";
				}
			}

			//工序
			if (cbeWPs.SelectedIndex!=-1)
			{
				// Applies only when a list item is selected; Cancel resets the index to -1, which
				// drops this filter. This is an exact match on the displayed text, unlike the
				// prefix matches.
				if (ConditionClause.IndexOf("where",0)>0)
				{
					ConditionClause=ConditionClause+" and wpname ='" + cbeWPs.Text.Replace("'", "''") + "'";
					rptSql=rptSql+" and wpname ='" + cbeWPs.Text.Replace("'", "''") + "'";
				}
				else 
				{
					ConditionClause=ConditionClause+" where wpname ='" + cbeWPs.Text.Replace("'", "''") + "'";
					rptSql=rptSql+" where wpname ='" + cbeWPs.Text.Replace("'", "''") + "'";
				}
			}

			//物料编号
			if (txtMaterialNO.Text!="")
			{
				if (ConditionClause.IndexOf("where",0)>0)
				{
					ConditionClause=ConditionClause+" and materialno like '" + txtMaterialNO.Text.Replace("'", "''") + "%'";
					rptSql=rptSql+" and materialno like '" + txtMaterialNO.Text.Replace("'", "''") + "%'";
				}
				else 
				{
					ConditionClause=ConditionClause+" where materialno like '" + txtMaterialNO.Text.Replace("'", "''") + "%'";
					rptSql=rptSql+" where materialno like '" + txtMaterialNO.Text.Replace("'", "''") + "%'";
				}
			}

			//物料名称
			if (txtMaterialName.Text!="")
			{
				if (ConditionClause.IndexOf("where",0)>0)
				{
					// Material name matches anywhere in the value, so a fragment from the middle
					// of a name still finds it; the other text fields match only prefixes.
					ConditionClause=ConditionClause+" and materialname like '%" + txtMaterialName.Text.Replace("'", "''") + "%'";
					rptSql=rptSql+" and materialname like '%" + txtMaterialName.Text.Replace("'", "''") + "%'";
				}
				else 
				{
					ConditionClause=ConditionClause+" where materialname like '%" + txtMaterialName.Text.Replace("'", "''") + "%'";
					rptSql=rptSql+" where materialname like '%" + txtMaterialName.Text.Replace("'", "''") + "%'";
				}
			}

            //查询窗口返回的条件
            if (ConditionString != "")
            {
                if (ConditionClause.IndexOf("where", 0) > 0)
                {
                    // The parentheses keep an or inside the dialog's condition from escaping the
                    // preceding and-terms.
                    ConditionClause = ConditionClause + " and (" + ConditionString + ")";
                    rptSql = rptSql + " and (" + ConditionString + ")";
                }
                else
                {
                    ConditionClause = ConditionClause + " where " + ConditionString;
                    rptSql = rptSql + " where " + ConditionString;
                }
            }


            // The wait window and cursor are reset on both exits below, the null-result return and
            // the normal end.
            CommonForms.Wait wt = new CommonForms.Wait();
            wt.Msg = "请在加载数据,请稍候...";
            wt.LoadForm();
		    this.Cursor=Cursors.WaitCursor;
            // DoEvents lets the wait window and cursor paint before the blocking fetch.
            Application.DoEvents();
			DataSet ds=objsys.GetCachedDataset(ConditionClause);
			if (ds==null) 
			{
				this.Cursor=Cursors.Default;
				wt.Close();
				return;
			}
			gridControl1.DataSource=ds.Tables[0];
			// Widths are copied by column position, so grid column i must match definition column
			// i; this runs only on the first load that returns data.
			if (GridWidthSetted==false)
			{
				for (int ii=0;ii<objsys.Columns.Length;ii++)
				{
					gridView1.Columns[ii].Width=objsys.Columns[ii].GridColumnWidth;
				}
				GridWidthSetted=true;
			}
			
			this.Cursor=Cursors.Default;
			wt.Close();
		}
		//Action:初始化UI
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CommissionReturnDetails));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtSupplierName = new DevExpress.XtraEditors.TextEdit();
            this.lblSupplierName = new System.Windows.Forms.Label();
            this.cbeWPs = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblWPs = new System.Windows.Forms.Label();
            this.txtFormNO = new DevExpress.XtraEditors.TextEdit();
            this.lblFormNO = new System.Windows.Forms.Label();
            this.dteFormDateE = new DevExpress.XtraEditors.DateEdit();
            this.dteFormDateS = new DevExpress.XtraEditors.DateEdit();
            this.txtMaterialName = new DevExpress.XtraEditors.TextEdit();
            this.txtMaterialNO = new DevExpress.XtraEditors.TextEdit();
            this.txtCommissionFormNO = new DevExpress.XtraEditors.TextEdit();
            this.lblFormDate = new System.Windows.Forms.Label();
            this.lblMaterialName = new System.Windows.Forms.Label();
            this.lblMaterialNO = new System.Windows.Forms.Label();
            this.lblTO = new System.Windows.Forms.Label();
            this.lblCommissionFormNO = new System.Windows.Forms.Label();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSupplierName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeWPs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormNO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFormDateE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFormDateS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialNO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCommissionFormNO.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(728, 32);
            this.panel1.TabIndex = 3;
            // 
            // toolBar1
            // 
            this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButton1,
            this.toolBarButton2,
            this.toolBarButton3,
            this.toolBarButton4,
            this.toolBarButton5,
            this.toolBarButton6});
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(728, 28);
            this.toolBar1.TabIndex = 1;
            this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.ImageIndex = 0;
            this.toolBarButton1.Tag = "Query";
            this.toolBarButton1.Text = "查询";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.ImageIndex = 1;
            this.toolBarButton2.Tag = "Refresh";
            this.toolBarButton2.Text = "刷新";
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.ImageIndex = 2;
            this.toolBarButton4.Tag = "Print";
            this.toolBarButton4.Text = "打印";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton6
            // 
            this.toolBarButton6.ImageIndex = 3;
            this.toolBarButton6.Tag = "Exit";
            this.toolBarButton6.Text = "退出";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.txtSupplierName);
            this.panel3.Controls.Add(this.lblSupplierName);
            this.panel3.Controls.Add(this.cbeWPs);
            this.panel3.Controls.Add(this.lblWPs);
            this.panel3.Controls.Add(this.txtFormNO);
            this.panel3.Controls.Add(this.lblFormNO);
            this.panel3.Controls.Add(this.dteFormDateE);
            this.panel3.Controls.Add(this.dteFormDateS);
            this.panel3.Controls.Add(this.txtMaterialName);
            this.panel3.Controls.Add(this.txtMaterialNO);
            this.panel3.Controls.Add(this.txtCommissionFormNO);
            this.panel3.Controls.Add(this.lblFormDate);
            this.panel3.Controls.Add(this.lblMaterialName);
            this.panel3.Controls.Add(this.lblMaterialNO);
            this.panel3.Controls.Add(this.lblTO);
            this.panel3.Controls.Add(this.lblCommissionFormNO);
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.btnOK);
            this.panel3.Location = new System.Drawing.Point(0, 36);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(688, 92);
            this.panel3.TabIndex = 7;
            // 
            // txtSupplierName
            // 
            this.txtSupplierName.EditValue = "";
            this.txtSupplierName.Location = new System.Drawing.Point(292, 32);
            this.txtSupplierName.Name = "txtSupplierName";
            this.txtSupplierName.Size = new System.Drawing.Size(108, 23);
            this.txtSupplierName.TabIndex = 61;
            // 
            // lblSupplierName
            // 
            this.lblSupplierName.Location = new System.Drawing.Point(208, 32);
            this.lblSupplierName.Name = "lblSupplierName";
            this.lblSupplierName.Size = new System.Drawing.Size(84, 23);
            this.lblSupplierName.TabIndex = 60;
            this.lblSupplierName.Text = "厂商名称:";
            this.lblSupplierName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbeWPs
            // 
            this.cbeWPs.EditValue = "";
            this.cbeWPs.Location = new System.Drawing.Point(480, 32);
            this.cbeWPs.Name = "cbeWPs";
            this.cbeWPs.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeWPs.Size = new System.Drawing.Size(108, 23);
            this.cbeWPs.TabIndex = 59;
            // 
            // lblWPs
            // 
            this.lblWPs.Location = new System.Drawing.Point(400, 32);
            this.lblWPs.Name = "lblWPs";
            this.lblWPs.Size = new System.Drawing.Size(76, 23);
            this.lblWPs.TabIndex = 58;
            this.lblWPs.Text = "工序名称:";
            this.lblWPs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFormNO
            // 
            this.txtFormNO.EditValue = "";
            this.txtFormNO.Location = new System.Drawing.Point(84, 4);
            this.txtFormNO.Name = "txtFormNO";
            this.txtFormNO.Size = new System.Drawing.Size(120, 23);
            this.txtFormNO.TabIndex = 56;
            // 
            // lblFormNO
            // 
            this.lblFormNO.Location = new System.Drawing.Point(4, 4);
            this.lblFormNO.Name = "lblFormNO";
            this.lblFormNO.Size = new System.Drawing.Size(80, 23);
            this.lblFormNO.TabIndex = 55;
            this.lblFormNO.Text = "退料单号:";
            this.lblFormNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dteFormDateE
            // 
            this.dteFormDateE.EditValue = new System.DateTime(2006, 11, 1, 0, 0, 0, 0);
            this.dteFormDateE.Location = new System.Drawing.Point(480, 4);
            this.dteFormDateE.Name = "dteFormDateE";
            this.dteFormDateE.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteFormDateE.Size = new System.Drawing.Size(108, 23);
            this.dteFormDateE.TabIndex = 54;
            // 
            // dteFormDateS
            // 
            this.dteFormDateS.EditValue = new System.DateTime(2006, 11, 1, 0, 0, 0, 0);
            this.dteFormDateS.Location = new System.Drawing.Point(292, 4);
            this.dteFormDateS.Name = "dteFormDateS";
            this.dteFormDateS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteFormDateS.Size = new System.Drawing.Size(108, 23);
            this.dteFormDateS.TabIndex = 53;
            // 
            // txtMaterialName
            // 
            this.txtMaterialName.EditValue = "";
            this.txtMaterialName.Location = new System.Drawing.Point(292, 60);
            this.txtMaterialName.Name = "txtMaterialName";
            this.txtMaterialName.Size = new System.Drawing.Size(296, 23);
            this.txtMaterialName.TabIndex = 52;
            // 
            // txtMaterialNO
            // 
            this.txtMaterialNO.EditValue = "";
            this.txtMaterialNO.Location = new System.Drawing.Point(84, 60);
            this.txtMaterialNO.Name = "txtMaterialNO";
            this.txtMaterialNO.Size = new System.Drawing.Size(120, 23);
            this.txtMaterialNO.TabIndex = 51;
            // 
            // txtCommissionFormNO
            // 
            this.txtCommissionFormNO.EditValue = "";
            this.txtCommissionFormNO.Location = new System.Drawing.Point(84, 32);
            this.txtCommissionFormNO.Name = "txtCommissionFormNO";
            this.txtCommissionFormNO.Size = new System.Drawing.Size(120, 23);
            this.txtCommissionFormNO.TabIndex = 50;
            // 
            // lblFormDate
            // 
            this.lblFormDate.Location = new System.Drawing.Point(208, 4);
            this.lblFormDate.Name = "lblFormDate";
            this.lblFormDate.Size = new System.Drawing.Size(84, 23);
            this.lblFormDate.TabIndex = 49;
            this.lblFormDate.Text = "退料日期:";
            this.lblFormDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMaterialName
            // 
            this.lblMaterialName.Location = new System.Drawing.Point(208, 60);
            this.lblMaterialName.Name = "lblMaterialName";
            this.lblMaterialName.Size = new System.Drawing.Size(84, 23);
            this.lblMaterialName.TabIndex = 48;
            this.lblMaterialName.Text = "物料名称:";
            this.lblMaterialName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMaterialNO
            // 
            this.lblMaterialNO.Location = new System.Drawing.Point(4, 60);
            this.lblMaterialNO.Name = "lblMaterialNO";
            this.lblMaterialNO.Size = new System.Drawing.Size(80, 23);
            this.lblMaterialNO.TabIndex = 47;
            this.lblMaterialNO.Text = "物料编号:";
            this.lblMaterialNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTO
            // 
            this.lblTO.Location = new System.Drawing.Point(416, 4);
            this.lblTO.Name = "lblTO";
            this.lblTO.Size = new System.Drawing.Size(36, 23);
            this.lblTO.TabIndex = 46;
            this.lblTO.Text = "至";
            this.lblTO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCommissionFormNO
            // 
            this.lblCommissionFormNO.Location = new System.Drawing.Point(4, 32);
            this.lblCommissionFormNO.Name = "lblCommissionFormNO";
            this.lblCommissionFormNO.Size = new System.Drawing.Size(80, 23);
            this.lblCommissionFormNO.TabIndex = 45;
            this.lblCommissionFormNO.Text = "委外单号:";
            this.lblCommissionFormNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(596, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(76, 28);
            this.btnCancel.TabIndex = 29;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(596, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(76, 28);
            this.btnOK.TabIndex = 28;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.gridControl1);
            this.panel2.Location = new System.Drawing.Point(0, 132);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(728, 236);
            this.panel2.TabIndex = 8;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(728, 236);
            this.gridControl1.TabIndex = 1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridView1.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // CommissionReturnDetails
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(728, 369);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CommissionReturnDetails";
            this.Text = "委外退料明细查询";
            this.Load += new System.EventHandler(this.CommissionReturnDetails_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSupplierName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeWPs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormNO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFormDateE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFormDateS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialNO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCommissionFormNO.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		//Action:窗口后装载事件处理函数
		private void CommissionReturnDetails_Load(object sender, System.EventArgs e)
		{
			// Order matters: LoadData reads the process list and the date range, so LoadWPs and
			// SetPeriod must run first.
			InitUI();		//初始化界面
			LoadWPs();		//加载工序
			SetPeriod();	//设置日期时段
			LoadData();		//加载委外退料明细信息
		}
		//Action:toobar按钮点击事件处理函数
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are told apart by their lower-cased Tag.
			switch (e.Button.Tag.ToString().ToLower())
			{
				//toolbar上的查询按钮
				case "query":
					CommonForms.Query QF=new CommonForms.Query();
                    // The returned condition replaces any earlier one; the criteria typed into the
                    // fields still apply alongside it.
                    ConditionString = QF.LoadForm(7910,ref cs);
					LoadData();
					break;

				//toolbar上的刷新按钮
				case "refresh":
					// Refresh drops only the dialog condition; criteria in the fields stay in
					// effect.
					ConditionString="";
					LoadData();
					break;
			    //toolbar上的打印按钮
				case "print":
					#region 打印
				{
					DateTime dt;
					string startDate;
					string endDate;

					try
					{
						// Printing stops silently when either date cannot be parsed, whereas
						// LoadData just drops that bound.
						dt=DateTime.Parse(dteFormDateS.EditValue.ToString());
					}
					catch
					{
						return;
					}
					// Report dates are zero-padded, e.g. month 3 day 5 gives year-03-05.
					startDate=dt.Year.ToString()+"-"+string.Format("{0,2:00}",dt.Month)+"-"+string.Format("{0,2:00}",dt.Day);

					try
					{
						dt=DateTime.Parse(dteFormDateE.EditValue.ToString());
					}
					catch
					{
						return;
					}
					endDate=dt.Year.ToString()+"-"+string.Format("{0,2:00}",dt.Month)+"-"+string.Format("{0,2:00}",dt.Day);

					CommonForms.PrintingForm pf=new CommonForms.PrintingForm();
					pf.MdiParent=this.MdiParent;
					CommonForms.Wait wt=new CommonForms.Wait();
					// The wait window runs on its own thread while the report loads on this one,
					// and that thread is aborted once loading returns.
					ThreadStart ts=new ThreadStart(wt.LoadForm);
					wt.Msg=Dictionary["LoadingReport"];
					Thread th=new Thread(ts);
					th.Start();
					this.Cursor=Cursors.WaitCursor;
					Application.DoEvents();
					// Result 0 shows the report; -1 shows the template error message and any other
					// value the data source error message, and in both error cases the print form
					// is closed.
					int result=pf.LoadForm(7910,rptSql,new string[]{startDate,endDate});
					this.Cursor=Cursors.Default;
					th.Abort();
					if (result==0)
					{
						pf.Show();
					}
					else if (result==-1)
					{
						MessageBox.Show(Dictionary["Msg_ReportTemplateError"],Dictionary["Cap_PrintErr"],MessageBoxButtons.OK,MessageBoxIcon.Hand);
						pf.Close();
					}
					else
					{
						MessageBox.Show(Dictionary["Msg_ReportDataSourceErr"],Dictionary["Cap_PrintErr"],MessageBoxButtons.OK,MessageBoxIcon.Hand);
						pf.Close();
					}
				}
					#endregion
					break;

				case "exit":
					this.Close();
					break;
				default:
					break;
			}		
		}

		//Action:确定按钮点击事件处理函数
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Reruns the query with the current fields; as AcceptButton it also runs on Enter.
			LoadData();
		}
		//Action:取消按钮点击事件处理函数，清除所有查询条件
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// As CancelButton this also runs on Esc; it clears the text criteria and the process
			// choice but keeps the date range and any query-dialog condition.
			txtCommissionFormNO.Text="";
			txtFormNO.Text="";
			txtMaterialName.Text="";
			txtMaterialNO.Text="";
			txtSupplierName.Text="";
			cbeWPs.SelectedIndex=-1;
		}
    }
}
