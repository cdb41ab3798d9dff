/*
 * A WinForms window that lists finishing-form detail rows in a DevExpress grid and filters them by
 * form number, job number, a date range, work center, process name, material number and material
 * name. On load it localizes its captions, fills the two combo boxes from cached queries, sets the
 * date range to the current month and runs LoadData. LoadData takes a select clause and a report
 * query from clsSystemObjects for object 7907 and adds the same filters to both. The grid shows
 * the result, and rptSql is kept for the Print button. The Query button adds a free-form condition
 * and Refresh removes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace Production
{	
	/// <summary>
	/// 完工单
	/// </summary>
	public class FinishingFormDetails : System.Windows.Forms.Form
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
        private DevExpress.XtraEditors.ComboBoxEdit cbeWorkCenters;
        private DevExpress.XtraEditors.ComboBoxEdit cbeWPs;
        private System.Windows.Forms.Label lblWPs;
        private System.Windows.Forms.Label lblWorkCenters;
        private DevExpress.XtraEditors.TextEdit txtMaterialName;
        private DevExpress.XtraEditors.TextEdit txtMaterialNO;
        private DevExpress.XtraEditors.TextEdit txtJobNO;
        private System.Windows.Forms.Label lblMaterialName;
        private System.Windows.Forms.Label lblMaterialNO;
        private System.Windows.Forms.Label lblTO;
        private System.Windows.Forms.Label lblJobNO;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.TextEdit txtFormNO;
        private System.Windows.Forms.Label lblFormNO;
        private DevExpress.XtraEditors.DateEdit dteFinishingDateE;
        private DevExpress.XtraEditors.DateEdit dteFinishingDateS;
        private System.Windows.Forms.Label lblFinishingDate;
        private System.ComponentModel.IContainer components;


		/// <summary>
		/// Looks up localized text by resource key, using the static asm assembly and the global
		/// language tag. Static fields are set before any instance exists, so asm is already loaded
		/// when this initializer runs.
		/// </summary>
		private SystemFramework.Dictionary.Dictionary Dictionary = new SystemFramework.Dictionary.Dictionary(asm, SystemFramework.Global.LanguageTag);		
		
		/// <summary>
		/// The report query that LoadData builds alongside the grid query. The Print button passes
		/// it to PrintingForm. The Load handler calls LoadData, so it is filled before the user can
		/// print.
		/// </summary>
		private string rptSql = "";
        /// <summary>
        /// The extra condition returned by the Query dialog. LoadData appends it after all on-form
        /// filters, and Refresh resets it to empty.
        /// </summary>
        private string ConditionString = "";
        /// <summary>
        /// Becomes true after the first successful load, so later loads leave the column widths as
        /// they are.
        /// </summary>
        private bool GridWidthSetted=false;
        /// <summary>
        /// Passed by ref to Query.LoadForm, so whatever that call stores here is handed back on the
        /// next Query click.
        /// </summary>
        String cs = "";
		#region Constructor & Destructor

		public FinishingFormDetails()
		{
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

		#endregion


		#region Methods

        /// <summary>
        /// 初始化UI
        /// </summary>
		private void InitUI()
		{
            // Buttons 2 and 4 are separators, so only indexes 0, 1, 3 and 5 get captions.
            toolBar1.Buttons[0].Text = Dictionary["btnQuery_Text"];
            toolBar1.Buttons[1].Text = Dictionary["btnRefresh_Text"];

            toolBar1.Buttons[3].Text = Dictionary["btnPrint_Text"];

            toolBar1.Buttons[5].Text = Dictionary["btnExit_Text"];

            lblJobNO.Text = Dictionary["JobNO"] + ":";
            lblMaterialName.Text = Dictionary["MaterialName"] + ":";
            lblMaterialNO.Text = Dictionary["MaterialNO"] + ":";
            lblFinishingDate.Text = Dictionary["FinishingDate"] + ":";

            lblFormNO.Text = Dictionary["FinishFormNO"] + ":";
            // No colon here, because this label sits between the start and end date editors.
            lblTO.Text = Dictionary["TO"];

            lblWorkCenters.Text = Dictionary["WorkCenters"] + ":";
            lblWPs.Text = Dictionary["WPName"] + ":";

            btnOK.Text = Dictionary["btnConfirm_Text"];
            btnCancel.Text = Dictionary["btnCancel_Text"];
		}

        /// <summary>
        /// 加载工序名称
        /// </summary>
        private void LoadWPs()
        {
            string szSql;
            DbCommon.clsDbCommon m_dbc;
            DataSet ds=null;

            // Process names are listed in wpno order. If the dataset is null, the method returns
            // before clearing, so the combo keeps its current items.
            szSql = "select wpname from engineering_workingprocedures order by wpno";

            m_dbc = new DbCommon.clsDbCommon();
            ds = m_dbc.GetCachedDataset(szSql);
            if (ds == null) return;
            
            cbeWPs.Properties.Items.Clear();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cbeWPs.Properties.Items.Add(ds.Tables[0].Rows[i]["wpname"].ToString());
            }
        }

        /// <summary>
        /// 加载工作中心
        /// </summary>
        private void LoadWorkCenters()
        {
            string szSql;
            DbCommon.clsDbCommon m_dbc;
            DataSet ds=null;

            // Only work centers of the current global company are listed, sorted by centerno. A
            // null result leaves the items untouched.
            szSql = "select centername from production_workcenters where companyid=" + SystemFramework.Global.CompanyID.ToString() + " order by centerno";

            m_dbc = new DbCommon.clsDbCommon();
            ds = m_dbc.GetCachedDataset(szSql);
            if (ds == null) return;

            cbeWorkCenters.Properties.Items.Clear();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cbeWorkCenters.Properties.Items.Add(ds.Tables[0].Rows[i]["centername"].ToString());
            }
        }

        /// <summary>
        /// 设置查询区间
        /// </summary>
        private void SetPeriod()
        {
            DateTime dd;

            // The start is day 1 of the current month. The end is the day count from DaysInMonth,
            // so February in a leap year ends on day 29. Both strings are parsed back by
            // DateTime.Parse, so each value has a midnight time.
            dd = DateTime.Parse(DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + "01");
            dteFinishingDateS.EditValue = dd;

            dd = DateTime.Parse(DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.DaysInMonth(DateTime.Now.Year,DateTime.Now.Month).ToString());
            dteFinishingDateE.EditValue = dd;
        }

        /// <summary>
		/// 加载数据
		/// </summary>
		private void LoadData()
		{
            string szSql;
            DateTime dd = new DateTime();
            CommonForms.Wait m_dlg;
            DataSet ds = null;
            // The same object number, 7907, is used by the Query dialog and by PrintingForm, so
            // the grid, the extra conditions and the report all refer to the same object.
            DbCommon.clsSystemObjects clsGenerateSql = new DbCommon.clsSystemObjects(7907, SystemFramework.Global.LanguageTag, SystemFramework.Global.SecurityLevel, SystemFramework.Global.CompanyCode);

            szSql = clsGenerateSql.GenerateSelectClause();
            rptSql = clsGenerateSql.GetReportSQL();
            // Each filter block follows one pattern. If a lowercase "where" appears after position
            // 0 of szSql, the filter is joined with " and", otherwise with " where". rptSql gets
            // the same joiner, decided from szSql alone. Single quotes are doubled, so a job
            // number of O'K becomes jobno like 'O''K%', a prefix match.
            if (txtJobNO.Text != "")
            {
                if (szSql.IndexOf("where", 0) > 0)
                {
                    szSql = szSql + " and jobno like '" + txtJobNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " and jobno like'" + txtJobNO.Text.Replace("'", "''") + "%'";
                }
                else
                {
                    szSql = szSql + " where jobno like '" + txtJobNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " where jobno like'" + txtJobNO.Text.Replace("'", "''") + "%'";
                }
            }

            if (txtFormNO.Text != "")
            {
                if (szSql.IndexOf("where", 0) > 0)
                {
                    szSql = szSql + " and formno like '" + txtFormNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " and formno like '" + txtFormNO.Text.Replace("'", "''") + "%'";
                }
                else
                {
                    szSql = szSql + " where formno like '" + txtFormNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " where formno like '" + txtFormNO.Text.Replace("'", "''") + "%'";
                }
            }
            // A null EditValue makes ToString throw, and an unparsable value makes Parse throw.
            // Both fall back to year 1900, which means no start-date condition is added.
            try
            {
                dd = DateTime.Parse(dteFinishingDateS.EditValue.ToString());
            }
            catch
            {
                dd = DateTime.Parse("1900-01-01");
            }
            if (dd.Year != 1900)
            {
                if (szSql.IndexOf("where", 0) > 0)
                {
                    // The date is written without zero padding, so the 5th of March becomes
                    // year-3-5 inside quotes. The end date below is written the same way.
                    szSql = szSql + " and formdate>='" + dd.Year.ToString() + "-" + dd.Month.ToString() + "-" + dd.Day.ToString() + "'";
                    rptSql = rptSql + " and formdate>='" + dd.Year.ToString() + "-" + dd.Month.ToString() + "-" + dd.Day.ToString() + "'";
                }
                else
                {
                    szSql = szSql + " where formdate>='" + dd.Year.ToString() + "-" + dd.Month.ToString() + "-" + dd.Day.ToString() + "'";
                    rptSql = rptSql + " where formdate>='" + dd.Year.ToString() + "-" + dd.Month.ToString() + "-" + dd.Day.ToString() + "'";
                }
            }
            try
            {
                dd = DateTime.Parse(dteFinishingDateE.EditValue.ToString());
            }
            catch
            {
                dd = DateTime.Parse("1900-01-01");
            }
            if (dd.Year != 1900)
            {
                if (szSql.IndexOf("where", 0) > 0)
                {
                    szSql = szSql + " and formdate<='" + dd.Year.ToString() + "-" + dd.Month.ToString() + "-" + dd.Day.ToString() + "'";
                    rptSql = rptSql + " and formdate<='" + dd.Year.ToString() + "-" + dd.Month.ToString() + "-" + dd.Day.ToString() + "'";
                }
                else
                {
                    szSql = szSql + " where formdate<='" + dd.Year.ToString() + "-" + dd.Month.ToString() + "-" + dd.Day.ToString() + "'";
                    rptSql = rptSql + " where formdate<='" + dd.Year.ToString() + "-" + dd.Month.ToString() + "-" + dd.Day.ToString() + "'";
                }
            }

            // SelectedIndex is -1 when no list item is chosen, which the Cancel button also sets.
            // A chosen item is matched exactly against its text.
            if (cbeWorkCenters.SelectedIndex != -1)
            {
                if (szSql.IndexOf("where", 0) > 0)
                {
                    szSql = szSql + " and centername ='" + cbeWorkCenters.Text.Replace("'", "''") + "'";
                    rptSql = rptSql + " and centername ='" + cbeWorkCenters.Text.Replace("'", "''") + "'";
                }
                else
                {
                    szSql = szSql + " where centername ='" + cbeWorkCenters.Text.Replace("'", "''") + "'";
                    rptSql = rptSql + " where centername ='" + cbeWorkCenters.Text.Replace("'", "''") + "'";
                }
            }

            if (cbeWPs.SelectedIndex != -1)
            {
                if (szSql.IndexOf("where", 0) > 0)
                {
                    szSql = szSql + " and wpname ='" + cbeWPs.Text.Replace("'", "''") + "'";
                    rptSql = rptSql + " and wpname ='" + cbeWPs.Text.Replace("'", "''") + "'";
                }
                else
                {
                    szSql = szSql + " where wpname ='" + cbeWPs.Text.Replace("'", "''") + "'";
                    rptSql = rptSql + " where wpname ='" + cbeWPs.Text.Replace("'", "''") + "'";
                }
            }

            if (txtMaterialNO.Text != "")
            {
                if (szSql.IndexOf("where", 0) > 0)
                {
                    szSql = szSql + " and materialno like '" + txtMaterialNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " and materialno like '" + txtMaterialNO.Text.Replace("'", "''") + "%'";
                }
                else
                {
                    szSql = szSql + " where materialno like '" + txtMaterialNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " where materialno like '" + txtMaterialNO.Text.Replace("'", "''") + "%'";
                }
            }

            if (txtMaterialName.Text != "")
            {
                if (szSql.IndexOf("where", 0) > 0)
                {
                    // Unlike the prefix matches above, the material name gets a leading % as well,
                    // so it matches anywhere in the name.
                    szSql = szSql + " and materialname like '%" + txtMaterialName.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " and materialname like '%" + txtMaterialName.Text.Replace("'", "''") + "%'";
                }
                else
                {
                    szSql = szSql + " where materialname like '%" + txtMaterialName.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " where materialname like '%" + txtMaterialName.Text.Replace("'", "''") + "%'";
                }
            }
            if (ConditionString != "")
            {
                if (szSql.IndexOf("where", 0) > 0)
                {
                    // The query condition is wrapped in parentheses only when it follows other
                    // filters. When it is the only one, it is appended after " where" unwrapped.
                    szSql = szSql + " and (" + ConditionString + ")";
                    rptSql = rptSql + " and (" + ConditionString + ")";
                }
                else
                {
                    szSql = szSql + " where " + ConditionString;
                    rptSql = rptSql + " where " + ConditionString;
                }
            }

            m_dlg = new CommonForms.Wait();

            // The message is fixed text rather than a Dictionary lookup.
            m_dlg.Msg = "请在加载数据,请稍候...";
            m_dlg.LoadForm();
            this.Cursor = Cursors.WaitCursor;
            // DoEvents lets the wait dialog and cursor repaint before the query blocks the UI
            // thread.
            Application.DoEvents();

            ds = clsGenerateSql.GetCachedDataset(szSql);
            // When the dataset is null, the grid keeps whatever it showed before. Only the cursor
            // and the wait dialog are restored.
            if (ds == null)
            {
                this.Cursor = Cursors.Default;
                m_dlg.Close();
                return;
            }

            gridControl1.DataSource = ds.Tables[0];

            //设置网格显示时的宽度
            if (!GridWidthSetted)
            {
                // Widths are copied by index, so this depends on the grid's columns, created from
                // the DataTable, being in the same order as clsGenerateSql.Columns.
                for (int i = 0; i < clsGenerateSql.Columns.Length; i++)
                {
                    gridView1.Columns[i].Width = clsGenerateSql.Columns[i].GridColumnWidth;
                }
                GridWidthSetted = true;
            }
            this.Cursor = Cursors.Default;
            m_dlg.Close();
            return;
		}

		#endregion

        

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishingFormDetails));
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
            this.cbeWorkCenters = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbeWPs = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblWPs = new System.Windows.Forms.Label();
            this.lblWorkCenters = new System.Windows.Forms.Label();
            this.txtFormNO = new DevExpress.XtraEditors.TextEdit();
            this.lblFormNO = new System.Windows.Forms.Label();
            this.dteFinishingDateE = new DevExpress.XtraEditors.DateEdit();
            this.dteFinishingDateS = new DevExpress.XtraEditors.DateEdit();
            this.txtMaterialName = new DevExpress.XtraEditors.TextEdit();
            this.txtMaterialNO = new DevExpress.XtraEditors.TextEdit();
            this.txtJobNO = new DevExpress.XtraEditors.TextEdit();
            this.lblFinishingDate = new System.Windows.Forms.Label();
            this.lblMaterialName = new System.Windows.Forms.Label();
            this.lblMaterialNO = new System.Windows.Forms.Label();
            this.lblTO = new System.Windows.Forms.Label();
            this.lblJobNO = new System.Windows.Forms.Label();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeWorkCenters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeWPs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormNO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFinishingDateE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFinishingDateS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialNO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobNO.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(756, 32);
            this.panel1.TabIndex = 2;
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
            this.toolBar1.Size = new System.Drawing.Size(756, 28);
            this.toolBar1.TabIndex = 1;
            this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.ImageIndex = 0;
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Tag = "Query";
            this.toolBarButton1.Text = "查询";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.ImageIndex = 1;
            this.toolBarButton2.Name = "toolBarButton2";
            this.toolBarButton2.Tag = "Refresh";
            this.toolBarButton2.Text = "刷新";
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Name = "toolBarButton3";
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.ImageIndex = 2;
            this.toolBarButton4.Name = "toolBarButton4";
            this.toolBarButton4.Tag = "Print";
            this.toolBarButton4.Text = "打印";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Name = "toolBarButton5";
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton6
            // 
            this.toolBarButton6.ImageIndex = 3;
            this.toolBarButton6.Name = "toolBarButton6";
            this.toolBarButton6.Tag = "Exit";
            this.toolBarButton6.Text = "退出";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.cbeWorkCenters);
            this.panel3.Controls.Add(this.cbeWPs);
            this.panel3.Controls.Add(this.lblWPs);
            this.panel3.Controls.Add(this.lblWorkCenters);
            this.panel3.Controls.Add(this.txtFormNO);
            this.panel3.Controls.Add(this.lblFormNO);
            this.panel3.Controls.Add(this.dteFinishingDateE);
            this.panel3.Controls.Add(this.dteFinishingDateS);
            this.panel3.Controls.Add(this.txtMaterialName);
            this.panel3.Controls.Add(this.txtMaterialNO);
            this.panel3.Controls.Add(this.txtJobNO);
            this.panel3.Controls.Add(this.lblFinishingDate);
            this.panel3.Controls.Add(this.lblMaterialName);
            this.panel3.Controls.Add(this.lblMaterialNO);
            this.panel3.Controls.Add(this.lblTO);
            this.panel3.Controls.Add(this.lblJobNO);
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.btnOK);
            this.panel3.Location = new System.Drawing.Point(0, 36);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(688, 92);
            this.panel3.TabIndex = 6;
            // 
            // cbeWorkCenters
            // 
            this.cbeWorkCenters.EditValue = "";
            this.cbeWorkCenters.Location = new System.Drawing.Point(292, 32);
            this.cbeWorkCenters.Name = "cbeWorkCenters";
            this.cbeWorkCenters.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeWorkCenters.Size = new System.Drawing.Size(108, 23);
            this.cbeWorkCenters.TabIndex = 60;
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
            this.lblWPs.Location = new System.Drawing.Point(400, 36);
            this.lblWPs.Name = "lblWPs";
            this.lblWPs.Size = new System.Drawing.Size(76, 23);
            this.lblWPs.TabIndex = 58;
            this.lblWPs.Text = "工序名称:";
            this.lblWPs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblWorkCenters
            // 
            this.lblWorkCenters.Location = new System.Drawing.Point(208, 32);
            this.lblWorkCenters.Name = "lblWorkCenters";
            this.lblWorkCenters.Size = new System.Drawing.Size(84, 23);
            this.lblWorkCenters.TabIndex = 57;
            this.lblWorkCenters.Text = "工作中心:";
            this.lblWorkCenters.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.lblFormNO.Text = "完工单号:";
            this.lblFormNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dteFinishingDateE
            // 
            this.dteFinishingDateE.EditValue = new System.DateTime(2006, 11, 1, 0, 0, 0, 0);
            this.dteFinishingDateE.Location = new System.Drawing.Point(480, 4);
            this.dteFinishingDateE.Name = "dteFinishingDateE";
            this.dteFinishingDateE.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteFinishingDateE.Size = new System.Drawing.Size(108, 23);
            this.dteFinishingDateE.TabIndex = 54;
            // 
            // dteFinishingDateS
            // 
            this.dteFinishingDateS.EditValue = new System.DateTime(2006, 11, 1, 0, 0, 0, 0);
            this.dteFinishingDateS.Location = new System.Drawing.Point(292, 4);
            this.dteFinishingDateS.Name = "dteFinishingDateS";
            this.dteFinishingDateS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteFinishingDateS.Size = new System.Drawing.Size(108, 23);
            this.dteFinishingDateS.TabIndex = 53;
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
            // txtJobNO
            // 
            this.txtJobNO.EditValue = "";
            this.txtJobNO.Location = new System.Drawing.Point(84, 32);
            this.txtJobNO.Name = "txtJobNO";
            this.txtJobNO.Size = new System.Drawing.Size(120, 23);
            this.txtJobNO.TabIndex = 50;
            // 
            // lblFinishingDate
            // 
            this.lblFinishingDate.Location = new System.Drawing.Point(208, 4);
            this.lblFinishingDate.Name = "lblFinishingDate";
            this.lblFinishingDate.Size = new System.Drawing.Size(84, 23);
            this.lblFinishingDate.TabIndex = 49;
            this.lblFinishingDate.Text = "完工日期:";
            this.lblFinishingDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // lblJobNO
            // 
            this.lblJobNO.Location = new System.Drawing.Point(4, 32);
            this.lblJobNO.Name = "lblJobNO";
            this.lblJobNO.Size = new System.Drawing.Size(80, 23);
            this.lblJobNO.TabIndex = 45;
            this.lblJobNO.Text = "工作单号:";
            this.lblJobNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.panel2.Location = new System.Drawing.Point(0, 136);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(756, 296);
            this.panel2.TabIndex = 7;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(756, 296);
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
            // FinishingFormDetails
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(756, 433);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FinishingFormDetails";
            this.Text = "完工单明细查询";
            this.Load += new System.EventHandler(this.FinishingFormDetails_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbeWorkCenters.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeWPs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormNO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFinishingDateE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFinishingDateS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialNO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobNO.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion


        #region 事件处理

        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Actions are chosen by the button's Tag, lowercased, not by its caption, so localized
            // captions do not affect dispatch.
            switch (e.Button.Tag.ToString().ToLower())
            {
                case "query":
                    CommonForms.Query qry = new CommonForms.Query();
                    // The dialog's return value replaces any earlier condition. LoadData then
                    // reruns with that condition plus the current on-form filters.
                    ConditionString = qry.LoadForm(7907,ref cs);
                    LoadData();
                    break;
                case "refresh":
                    // Only the Query condition is dropped. The values typed on the form still
                    // apply to the reload.
                    ConditionString = "";
                    LoadData();
                    break;
                case "print":
                    {
                        DateTime dd;
                        string s_d,e_d;
                        int ret;

                        // Printing needs both dates. If either cannot be parsed, the handler
                        // returns with no message and no report.
                        try
                        {
                            dd = DateTime.Parse(dteFinishingDateS.EditValue.ToString());
                        }
                        catch
                        {
                            return;
                        }

                        // Unlike LoadData, month and day are zero-padded by the {0,2:00} format,
                        // so March 5 becomes year-03-05.
                        s_d = dd.Year.ToString() + "-" + string.Format("{0,2:00}", dd.Month) + "-" + string.Format("{0,2:00}", dd.Day);

                        try
                        {
                            dd = DateTime.Parse(dteFinishingDateE.EditValue.ToString());
                        }
                        catch
                        {
                            return;
                        }

                        e_d = dd.Year.ToString() + "-" + string.Format("{0,2:00}", dd.Month) + "-" + string.Format("{0,2:00}", dd.Day);

                        CommonForms.PrintingForm m_dlg = new CommonForms.PrintingForm();
                        // The report window becomes a child of this form's MDI parent.
                        m_dlg.MdiParent = MdiParent;

                        CommonForms.Wait m_w = new CommonForms.Wait();
                        // The wait form runs on its own thread while PrintingForm.LoadForm blocks
                        // the UI thread. That thread is aborted once loading returns.
                        System.Threading.ThreadStart m_ts = new System.Threading.ThreadStart(m_w.LoadForm);
                        m_w.Msg = Dictionary["LoadingReport"];
                        System.Threading.Thread thr = new System.Threading.Thread(m_ts);
                        thr.Start();
                        this.Cursor = Cursors.WaitCursor;
                        System.Windows.Forms.Application.DoEvents();
                        // Besides the query, the report receives the two formatted dates.
                        ret = m_dlg.LoadForm(7907, rptSql,s_d,e_d);
                        this.Cursor = Cursors.Default;
                        thr.Abort();

                        // A return of 0 shows the report and -1 reports a template error. Any
                        // other value reports a data-source error. In both error cases the unused
                        // report window is closed.
                        if (ret == 0) m_dlg.Show();
                        else if (ret == -1)
                        {
                            MessageBox.Show(Dictionary["Msg_ReportTemplateError"], Dictionary["Cap_PrintErr"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                            m_dlg.Close();
                        }
                        else
                        {
                            MessageBox.Show(Dictionary["Msg_ReportDataSourceErr"], Dictionary["Cap_PrintErr"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                            m_dlg.Close();
                        }

                        break;
                    }
                case "exit":
                    this.Close();
                    break;
                default:
                    break;
            }
        }

        private void FinishingFormDetails_Load(object sender, System.EventArgs e)
        {
            // Order matters here. The combos and the date range must be filled before LoadData
            // reads them, and LoadData also sets rptSql for printing.
            InitUI();
            LoadWPs();
            LoadWorkCenters();
            SetPeriod();
            LoadData();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Reloads with the current on-form filters and keeps any Query condition already set.
            LoadData();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Clears the text and combo filters only. The dates and the Query condition stay as
            // they are, and no reload happens until OK is pressed.
            txtFormNO.Text = "";
            txtJobNO.Text = "";
            txtMaterialName.Text = "";
            txtMaterialNO.Text = "";

            cbeWorkCenters.SelectedIndex = -1;
            cbeWPs.SelectedIndex = -1;
        }
        #endregion 事件处理

		#region 属性
        /// <summary>
        /// Loaded from the global resource DLL path once for the type, and used by the Dictionary
        /// field of every instance.
        /// </summary>
        private static System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFrom(SystemFramework.Global.ResourceDll);
		#endregion
	}
}
