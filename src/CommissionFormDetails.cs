/*
 * Runs a filtered query against a report definition (id 7908), shows the rows in a read-only grid
 * and can print the same result set. On load it sets localized captions, fills the
 * working-procedure list, sets the date range to the current month and runs the first query.
 * LoadData builds two SQL strings in parallel: the grid query and the report query kept in rptSql.
 * It appends the same filters from the panel fields, the date range and any condition returned by
 * the Query dialog to both. The toolbar and the OK button re-run LoadData, and Print passes rptSql
 * and the formatted dates to PrintingForm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DbCommon;
using CommonForms;

namespace Production
{
	public class CommissionFormDetails : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.IContainer components;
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
        private DevExpress.XtraEditors.TextEdit txtJobNO;
        private System.Windows.Forms.Label lblMaterialName;
        private System.Windows.Forms.Label lblMaterialNO;
        private System.Windows.Forms.Label lblTO;
        private System.Windows.Forms.Label lblJobNO;
        private DevExpress.XtraEditors.DateEdit dteFormDateE;
        private DevExpress.XtraEditors.DateEdit dteFormDateS;
        private System.Windows.Forms.Label lblCommissionDate;
        private System.Windows.Forms.Label lblSupplierName;
        private DevExpress.XtraEditors.TextEdit txtSupplierName;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Localized text lookup, built from the static asm field; static initializers run before
        /// instance field initializers, so asm is already loaded here.
        /// </summary>
        private SystemFramework.Dictionary.Dictionary Dictionary = new SystemFramework.Dictionary.Dictionary(asm, SystemFramework.Global.LanguageTag);
		/// <summary>
		/// Report SQL that mirrors every filter added to the grid query. It is rebuilt on each
		/// LoadData call and read only by the Print button.
		/// </summary>
		private string rptSql = "";
        /// <summary>
        /// Extra condition returned by the Query dialog, appended to both SQL strings by LoadData;
        /// Refresh resets it to empty.
        /// </summary>
        private string ConditionString = "";
        /// <summary>
        /// Set after the first successful load, so column widths from the report definition are
        /// applied only once and later user resizing is kept.
        /// </summary>
        private bool GridWidthSetted = false;
        /// <summary>
        /// Passed by ref to Query.LoadForm on every Query click, so whatever that dialog stores in
        /// it carries over between calls.
        /// </summary>
        private string cs = "";
        private static System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFrom(SystemFramework.Global.ResourceDll);

		public CommissionFormDetails()
		{
			InitializeComponent();
        }
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Indexes 0, 1, 3 and 5 are the Query, Refresh, Print and Exit buttons; indexes 2 and 4
        /// are separators and keep no text.
        /// </summary>
        private void InitUI()
        {
            this.toolBar1.Buttons[0].Text = this.Dictionary["btnQuery_Text"];
            this.toolBar1.Buttons[1].Text = this.Dictionary["btnRefresh_Text"];
            this.toolBar1.Buttons[3].Text = this.Dictionary["btnPrint_Text"];
            this.toolBar1.Buttons[5].Text = this.Dictionary["btnExit_Text"];
            this.lblSupplierName.Text = this.Dictionary["SupplierName"] + ":";
            this.lblJobNO.Text = this.Dictionary["JobNO"] + ":";
            this.lblMaterialName.Text = this.Dictionary["MaterialName"] + ":";
            this.lblMaterialNO.Text = this.Dictionary["MaterialNO"] + ":";
            this.lblCommissionDate.Text = this.Dictionary["CommissionDate"] + ":";
            this.lblFormNO.Text = this.Dictionary["CommissionFormNO"] + ":";
            this.lblTO.Text = this.Dictionary["TO"];
            this.lblWPs.Text = this.Dictionary["WPName"] + ":";
            this.btnOK.Text = this.Dictionary["btnConfirm_Text"];
            this.btnCancel.Text = this.Dictionary["btnCancel_Text"];
        }

        /// <summary>
        /// Fills the combo with procedure names ordered by wpno. If the cached dataset is null, the
        /// method returns before Clear, so any existing items stay.
        /// </summary>
        private void LoadWPs()
        {
            string sql = "select wpname from engineering_workingprocedures order by wpno";
            clsDbCommon cnn = new clsDbCommon();
            System.Data.DataSet ds = cnn.GetCachedDataset(sql);

            if (ds == null) return;

            cbeWPs.Properties.Items.Clear();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cbeWPs.Properties.Items.Add(ds.Tables[0].Rows[i]["wpname"].ToString());
            }
        }

        /// <summary>
        /// Builds the first and last day of the current month as strings and parses them;
        /// DaysInMonth supplies the end day, so a 30-day month gives day 1 to day 30.
        /// </summary>
        private void SetPeriod()
        {
            this.dteFormDateS.EditValue = DateTime.Parse(System.DateTime.Now.Year.ToString() + "-"
                + System.DateTime.Now.Month.ToString() + "-01");
            this.dteFormDateE.EditValue = DateTime.Parse(System.DateTime.Now.Year.ToString() + "-"
                + System.DateTime.Now.Month.ToString() + "-"
                + DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month));
        }

        /// <summary>
        /// Requires the date editors to hold values first (SetPeriod runs earlier on load). Each
        /// filter block checks sql, not rptSql, for an existing where and then appends the same
        /// clause to both strings, so the two must start with matching where state.
        /// </summary>
        private void LoadData()
        {
            DateTime T;
            clsSystemObjects Reports = new clsSystemObjects(7908, SystemFramework.Global.LanguageTag,
                   SystemFramework.Global.SecurityLevel, SystemFramework.Global.CompanyCode);
            string sql;
            // The select clause feeds the grid, while the report SQL feeds printing; the two are
            // built in parallel from here on.
            sql = Reports.GenerateSelectClause();
            rptSql = Reports.GetReportSQL();
            if (this.txtJobNO.Text != "")
            {
                // A lowercase "where" found after the first character switches the join word to
                // "and"; otherwise this clause opens the where.
                if (sql.IndexOf("where", 0) > 0)
                {
                    // Prefix match; single quotes are doubled so input like O'Neil becomes O''Neil
                    // inside the literal.
                    sql = sql + " and jobno like '" + this.txtJobNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " and jobno like'" + this.txtJobNO.Text.Replace("'", "''") + "%'";
                }
                else
                {
                    sql = sql + " where jobno like '" + this.txtJobNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " where jobno like'" + this.txtJobNO.Text.Replace("'", "''") + "%'";
                }
            }


            if (this.txtFormNO.Text != "")
            {
                if (sql.IndexOf("where", 0) > 0)
                {
                    sql = sql + " and formno like '" + this.txtFormNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " and formno like '" + this.txtFormNO.Text.Replace("'", "''") + "%'";
                }
                else
                {
                    sql = sql + " where formno like '" + this.txtFormNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " where formno like '" + this.txtFormNO.Text.Replace("'", "''") + "%'";
                }
            }

            if (this.txtSupplierName.Text != "")
            {
                if (sql.IndexOf("where", 0) > 0)
                {
                    sql = sql + " and supplierName like '" + this.txtSupplierName.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " and supplierName like '" + this.txtSupplierName.Text.Replace("'", "''") + "%'";
                }
                else
                {
                    sql = sql + " where supplierName like '" + this.txtSupplierName.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " where supplierName like '" + this.txtSupplierName.Text.Replace("'", "''") + "%'";
                }
            }

            // An empty or unparsable start date falls back to year 1900, and that year is treated
            // as "no lower bound".
            try
            {
                T = DateTime.Parse(this.dteFormDateS.EditValue.ToString());
            }
            catch
            {
                T = DateTime.Parse("1900-01-01");
            }
            if (T.Year != 1900)
            {
                if (sql.IndexOf("where", 0) > 0)
                {
                    // Year, month and day are joined without zero padding, so month 3 day 5
                    // becomes Y-3-5.
                    sql = sql + " and formdate>='" + T.Year + "-" + T.Month + "-" + T.Day + "'";
                    this.rptSql = this.rptSql + " and formdate>='" + T.Year + "-" + T.Month + "-" + T.Day + "'";
                }
                else
                {
                    sql = sql + " where formdate>='" + T.Year + "-" + T.Month + "-" + T.Day + "'";
                    this.rptSql = this.rptSql + " where formdate>='" + T.Year + "-" + T.Month + "-" + T.Day + "'";
                }
            }

            // Same fallback for the end date: year 1900 means no upper bound.
            try
            {
                T = DateTime.Parse(this.dteFormDateE.EditValue.ToString());
            }
            catch
            {
                T = DateTime.Parse("1900-01-01");
            }
            if (T.Year != 1900)
            {
                if (sql.IndexOf("where", 0) > 0)
                {
                    sql = sql + " and formdate<='" + T.Year + "-" + T.Month + "-" + T.Day + "'";
                    this.rptSql = this.rptSql + " and formdate<='" + T.Year + "-" + T.Month + "-" + T.Day + "'";
                }
                else
                {
                    sql = sql + " where formdate<='" + T.Year + "-" + T.Month + "-" + T.Day + "'";
                    this.rptSql = this.rptSql + " where formdate<='" + T.Year + "-" + T.Month + "-" + T.Day + "'";
                }
            }

            // Index -1 means nothing is picked; when one is, its text is matched exactly, not as a
            // prefix.
            if (this.cbeWPs.SelectedIndex != -1)
            {
                if (sql.IndexOf("where", 0) > 0)
                {
                    sql = sql + " and wpname ='" + this.cbeWPs.Text.Replace("'", "''") + "'";
                    rptSql = rptSql + " and wpname ='" + this.cbeWPs.Text.Replace("'", "''") + "'";
                }
                else
                {
                    sql = sql + " where wpname ='" + this.cbeWPs.Text.Replace("'", "''") + "'";
                    rptSql = rptSql + " where wpname ='" + this.cbeWPs.Text.Replace("'", "''") + "'";
                }
            }

            if (this.txtMaterialNO.Text != "")
            {
                if (sql.IndexOf("where", 0) > 0)
                {
                    sql = sql + " and materialno like '" + this.txtMaterialNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " and materialno like '" + this.txtMaterialNO.Text.Replace("'", "''") + "%'";
                }
                else
                {
                    sql = sql + " where materialno like '" + this.txtMaterialNO.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " where materialno like '" + this.txtMaterialNO.Text.Replace("'", "''") + "%'";
                }
            }

            if (this.txtMaterialName.Text != "")
            {
                if (sql.IndexOf("where", 0) > 0)
                {
                    // Material name uses % on both sides, so it matches anywhere in the name,
                    // unlike the prefix-only fields above.
                    sql = sql + " and materialname like '%" + this.txtMaterialName.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " and materialname like '%" + this.txtMaterialName.Text.Replace("'", "''") + "%'";
                }
                else
                {
                    sql = sql + " where materialname like '%" + this.txtMaterialName.Text.Replace("'", "''") + "%'";
                    rptSql = rptSql + " where materialname like '%" + this.txtMaterialName.Text.Replace("'", "''") + "%'";
                }
            }

            // When other filters came first, the dialog condition is wrapped in parentheses so any
            // "or" inside it cannot escape the "and" chain; when it opens the where clause, it is
            // appended bare.
            if (this.ConditionString != "")
            {
                if (sql.IndexOf("where", 0) > 0)
                {
                    sql = sql + " and (" + this.ConditionString + ")";
                    this.rptSql = this.rptSql + " and (" + this.ConditionString + ")";
                }
                else
                {
                    sql = sql + " where " + this.ConditionString;
                    this.rptSql = this.rptSql + " where " + this.ConditionString;
                }
            }


            // The wait form and cursor are set before the query, and DoEvents lets them paint
            // before the blocking call.
            Wait w = new Wait();
            w.Msg = "请在加载数据,请稍候...";
            w.LoadForm();
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();


            // On a null dataset only the cursor and wait form are restored; the grid keeps its
            // previous rows.
            System.Data.DataSet ds = Reports.GetCachedDataset(sql);
            if (ds == null)
            {
                this.Cursor = Cursors.Default;
                w.Close();
            }
            else
            {
                gridControl1.DataSource = ds.Tables[0];

                if (!this.GridWidthSetted)
                {
                    // Column widths are applied by position, pairing grid column i with report
                    // column i.
                    for (int i = 0; i < Reports.Columns.Length; i++)
                    {
                        this.gridView1.Columns[i].Width = Reports.Columns[i].GridColumnWidth;
                    }
                    this.GridWidthSetted = true;
                }

                this.Cursor = Cursors.Default;
                w.Close();
            }
        }
        /// <summary>
        /// Designer layout. The toolbar button Tag values drive the switch in toolBar1_ButtonClick,
        /// and btnOK and btnCancel are the form's Accept and Cancel buttons, so Enter and Escape
        /// trigger them.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CommissionFormDetails));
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
            this.txtJobNO = new DevExpress.XtraEditors.TextEdit();
            this.lblCommissionDate = new System.Windows.Forms.Label();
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
            ((System.ComponentModel.ISupportInitialize)(this.txtSupplierName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeWPs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormNO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFormDateE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFormDateS.Properties)).BeginInit();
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
            this.panel3.Controls.Add(this.txtJobNO);
            this.panel3.Controls.Add(this.lblCommissionDate);
            this.panel3.Controls.Add(this.lblMaterialName);
            this.panel3.Controls.Add(this.lblMaterialNO);
            this.panel3.Controls.Add(this.lblTO);
            this.panel3.Controls.Add(this.lblJobNO);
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
            this.lblWPs.Location = new System.Drawing.Point(400, 36);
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
            this.lblFormNO.Text = "委外单号:";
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
            // txtJobNO
            // 
            this.txtJobNO.EditValue = "";
            this.txtJobNO.Location = new System.Drawing.Point(84, 32);
            this.txtJobNO.Name = "txtJobNO";
            this.txtJobNO.Size = new System.Drawing.Size(120, 23);
            this.txtJobNO.TabIndex = 50;
            // 
            // lblCommissionDate
            // 
            this.lblCommissionDate.Location = new System.Drawing.Point(208, 4);
            this.lblCommissionDate.Name = "lblCommissionDate";
            this.lblCommissionDate.Size = new System.Drawing.Size(84, 23);
            this.lblCommissionDate.TabIndex = 49;
            this.lblCommissionDate.Text = "委外日期:";
            this.lblCommissionDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.panel2.Size = new System.Drawing.Size(728, 236);
            this.panel2.TabIndex = 8;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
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
            // CommissionFormDetails
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(728, 369);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CommissionFormDetails";
            this.Text = "委外明细查询";
            this.Load += new System.EventHandler(this.CommissionFormDetails_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSupplierName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeWPs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormNO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFormDateE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFormDateS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialNO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobNO.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The order matters: captions and the procedure list come first, then SetPeriod fills the
        /// date editors that LoadData reads for its range.
        /// </summary>
        private void CommissionFormDetails_Load(object sender, System.EventArgs e)
        {
            this.InitUI();
            this.LoadWPs();
            this.SetPeriod();
            this.LoadData();
        }

        /// <summary>
        /// Dispatches on the lowercased button Tag; separators have no Tag case and fall to
        /// default.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            Query qc;
            DateTime dt;
            string startDate, endDate;
            int result;
            switch (e.Button.Tag.ToString().ToLower())
            {
                case "query":
                    qc = new Query();
                    // The dialog's returned condition replaces any earlier one, and the data is
                    // reloaded right away.
                    this.ConditionString = qc.LoadForm(7908, ref this.cs);
                    this.LoadData(); 
                    break;
                case "refresh":
                    // Refresh drops only the dialog condition; the panel fields and dates still
                    // filter the reload.
                    this.ConditionString = "";
                    this.LoadData();
                    break;
                case "print":
                    // If either date cannot be parsed, printing stops without a message.
                    try
                    {
                        dt = DateTime.Parse(this.dteFormDateS.EditValue.ToString());
                    }
                    catch
                    {
                        return;
                    }
                    // The {0,2:00} format pads to two digits, so month 3 becomes "03" and the date
                    // reads Y-03-05.
                    startDate = dt.Year + "-" + string.Format("{0,2:00}", dt.Month) + "-" + string.Format("{0,2:00}", dt.Day);

                    try
                    {
                        dt = DateTime.Parse(this.dteFormDateE.EditValue.ToString());
                    }
                    catch
                    {
                        return;
                    }
                    endDate = dt.Year + "-" + string.Format("{0,2:00}", dt.Month) + "-" + string.Format("{0,2:00}", dt.Day);

                    PrintingForm p = new PrintingForm();

                    // The wait form runs on its own thread so it stays visible while the report
                    // loads on this one; that thread is aborted once LoadForm returns.
                    Wait w = new Wait();
                    System.Threading.ThreadStart method = new System.Threading.ThreadStart(w.LoadForm);
                    w.Msg = this.Dictionary["LoadingReport"];
                    System.Threading.Thread ths = new System.Threading.Thread(method);
                    ths.Start();
                    this.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();

                    // The report uses rptSql from the most recent LoadData, so it reflects the
                    // last run query, not edits made since.
                    result = p.LoadForm(7908, this.rptSql, new string[] { startDate, endDate });

                    this.Cursor = Cursors.Default;
                    ths.Abort();
                    // 0 shows the report, -1 reports a template error and any other value a data
                    // source error; on failure the printing form is closed.
                    if (result == 0)
                    {
                        p.Show();
                    }
                    else
                    {
                        if (result == -1)
                        {
                            MessageBox.Show(this.Dictionary["Msg_ReportTemplateError"], this.Dictionary["Cap_PrintErr"],
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            p.Close();
                        }
                        else
                        {
                            MessageBox.Show(this.Dictionary["Msg_ReportDataSourceErr"], this.Dictionary["Cap_PrintErr"],
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            p.Close();
                        }
                    }
                    break;
                case "exit":
                    this.Close();
                    break;
                default:
                    break;

            }
        }


        private void btnOK_Click(object sender, System.EventArgs e)
        {
            this.LoadData();
        }

        /// <summary>
        /// Clears the text and procedure filters without reloading and leaves the date range as it
        /// is.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.txtFormNO.Text = "";
            this.txtJobNO.Text = "";
            this.txtMaterialName.Text = "";
            this.txtMaterialNO.Text = "";
            this.txtSupplierName.Text = "";
            this.cbeWPs.SelectedIndex = -1;
        }
    }
}
