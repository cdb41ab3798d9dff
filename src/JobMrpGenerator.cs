/*
 * Shows a job's material-requirement rows (production_jobmrps, linked by parentid) as a tree, with
 * a requirement-analysis grid below, and lets the user regenerate, expand, split, substitute,
 * aggregate and delete those rows. LoadForm stores JobID, then builds the tree (seeding top-level
 * rows from the job details through InitMRP when there are none), fills the grid, applies
 * dictionary captions and shows the form modally. Each tree node's Tag holds its row id as a
 * string; selecting a node fills the right-hand panel and narrows the grid to that row. Every
 * editing button first stops when JobIsChecked returns true, then asks for confirmation before
 * running SQL.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Production
{
	public class JobMrpGenerator : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraEditors.SimpleButton simpleButton4;
		private DevExpress.XtraEditors.SimpleButton simpleButton5;
		private DevExpress.XtraEditors.SimpleButton simpleButton8;
		private DevExpress.XtraEditors.SimpleButton simpleButton7;
		private DevExpress.XtraEditors.SimpleButton simpleButton6;
		private System.Windows.Forms.Panel panel8;
		private DevExpress.XtraEditors.SimpleButton simpleButton10;
		private DevExpress.XtraEditors.SimpleButton simpleButton9;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TreeView treeView1;
		private DevExpress.XtraEditors.TextEdit txtMaterialName;
		private DevExpress.XtraEditors.TextEdit txtMaterialNO;
		private System.Windows.Forms.Label label11;
		private DevExpress.XtraEditors.TextEdit txtRadix;
		private DevExpress.XtraEditors.TextEdit txtDosage;
		private DevExpress.XtraEditors.TextEdit txtLossRate;
		private DevExpress.XtraEditors.TextEdit txtUnit;
		private DevExpress.XtraEditors.TextEdit txtQuantity;
		private DevExpress.XtraEditors.TextEdit txtManufactureQty;
		private DevExpress.XtraEditors.TextEdit txtPurchaseQty;
		private System.Windows.Forms.Label lblJobMrp;
		private System.Windows.Forms.Label lblPurchaseQty;
		private System.Windows.Forms.Label lblManufactureQty;
		private System.Windows.Forms.Label lblQuantity;
		private System.Windows.Forms.Label lblUnitCode;
		private System.Windows.Forms.Label lblLossrate;
		private System.Windows.Forms.Label lblDosage;
		private System.Windows.Forms.Label lblProductCount;
		private System.Windows.Forms.Label lblMaterialName;
		private System.Windows.Forms.Label lblMaterialNO;
		private System.Windows.Forms.Panel panel7;
        /// <summary>
        /// Loaded once, when the type is first used, from the path in
        /// SystemFramework.Global.ResourceDll, and shared by every instance; the constructor passes
        /// it to the Dictionary that supplies all localized captions and messages.
        /// </summary>
        private static System.Reflection.Assembly asm =
            System.Reflection.Assembly.LoadFrom(
            SystemFramework.Global.ResourceDll);
		/// <summary>
		/// Guards InitGrid so the fixed column widths are applied only the first time it runs with
		/// a bound data source.
		/// </summary>
		private bool GridColumnWidthSetted = false;
		/// <summary>
		/// Zero until LoadForm sets it; every job-level query and insert is built from this value,
		/// so LoadForm must run before any handler.
		/// </summary>
		private int JobID = 0;
		/// <summary>
		/// Set at the end of InitMRP. It lets LoadMRP seed an empty job only once: if seeding
		/// inserted no rows, the recursive LoadMRP call sees true and falls through to an empty
		/// tree instead of seeding again.
		/// </summary>
		private bool MRPInitialized = false;
		private SystemFramework.Dictionary.Dictionary Dictionary;

		public JobMrpGenerator()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Created after InitializeComponent; InitUI, InitGrid and every message box index it
			// by key, replacing the designer's fixed Chinese text with text for
			// SystemFramework.Global.LanguageTag.
			Dictionary = new SystemFramework.Dictionary.Dictionary(
                asm,SystemFramework.Global.LanguageTag);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The order matters. The data is loaded before InitGrid because InitGrid returns when
		/// DataSource is null and addresses columns 0 to 8, which come from the bound table.
		/// ShowDialog blocks until the form closes.
		/// </summary>
		public void LoadForm(int jobID)
		{
			JobID = jobID;
			LoadMRP();
			LoadMRA();
			InitUI();
			InitGrid();
			this.ShowDialog();
		}

		/// <summary>
		/// Label captions get a trailing colon appended. The dictionary keys are used exactly as
		/// they stand, since they must match the resource entries.
		/// </summary>
		private void InitUI()
		{
			lblMaterialNO.Text = Dictionary["MaterialNO"] + ":";
			lblMaterialName.Text = Dictionary["MaterialName"] + ":";
			lblProductCount.Text = Dictionary["ProductCount"] + ":";
			lblDosage.Text = Dictionary["Dosage"] + ":";
			lblLossrate.Text = Dictionary["Lossrate"] + ":";
			lblUnitCode.Text = Dictionary["UnitCode"] + ":";
			lblQuantity.Text = Dictionary["MrpGenerator_Quantity"] + ":";
			lblManufactureQty.Text = Dictionary["Job_ManufactureQty"] + ":";
			lblPurchaseQty.Text = Dictionary["Job_PurchaseQty"] + ":";
			lblJobMrp.Text = Dictionary["MrpGenerator_MRP"] + ":";

			checkEdit1.Text = Dictionary["UseStock"];
			simpleButton1.Text = Dictionary["Regenerate"];
			simpleButton2.Text = Dictionary["GenerateChildrne"];
			simpleButton3.Text = Dictionary["GenerateAllChildrne"];
			simpleButton9.Text = Dictionary["btnSave_Text"] + Dictionary["MRP"];
			simpleButton10.Text = Dictionary["btnExit_Text"];
			simpleButton4.Text = Dictionary["SingleMRA"];
			simpleButton5.Text = Dictionary["AllMRA"];
            simpleButton6.Text = Dictionary["UPDateMRP"];
			simpleButton7.Text = Dictionary["InserRefill"];
            simpleButton8.Text = Dictionary["DeleteMRP"];
		}

		/// <summary>
		/// Builds the tree from the job's top-level rows (parentid=0), ordered by material number.
		/// The left joins keep a row whose material or unit is missing, with blank text in those
		/// places. The node text is the number, then name and standard in brackets, then quantity
		/// and unit, e.g. "A01 [Bolt M6] 【12.5pcs】" for a quantity printed as 12.5000; the TrimEnd
		/// pair strips trailing zeros and then a dangling point.
		/// </summary>
		private void LoadMRP()
		{
			string SQL = "select a.*,b.materialno,b.materialname,b.standard,c.unitcode from production_jobmrps a " +
				"left join pbom_materials b on a.materialid=b.id " +
				"left join basedata_metricunits c on a.unit=c.id " +
				"where a.jobid=" + JobID.ToString() + " and parentid=0 order by b.materialno";
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			DataSet ds = myDbClass.GetCachedDataset(SQL);
			
			if(ds == null)
				return;
			
			// With no top-level rows, the job is seeded once from its details and the method calls
			// itself to display the result.
			if(ds.Tables[0].Rows.Count == 0)
			{
				if(!MRPInitialized)
				{
					InitMRP();
					LoadMRP();
					return;
				}
			}

			// Cleared before rebuilding, because the editing buttons call LoadMRP again after each
			// change and the nodes would otherwise be duplicated.
			treeView1.Nodes.Clear();
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				TreeNode ND = new TreeNode(ds.Tables[0].Rows[i]["materialno"].ToString() +
					" [" + ds.Tables[0].Rows[i]["materialname"].ToString() + " " + 
					ds.Tables[0].Rows[i]["standard"].ToString() + "] 【" +
					ds.Tables[0].Rows[i]["quantity"].ToString().TrimEnd('0').TrimEnd('.') +
					ds.Tables[0].Rows[i]["unitcode"].ToString() + "】");
				ND.ImageIndex = 0;
				ND.SelectedImageIndex = 0;
				// The id travels as a string; every handler that acts on the selected node
				// converts this Tag back to an int.
				ND.Tag = ds.Tables[0].Rows[i]["id"].ToString();
				treeView1.Nodes.Add(ND);
				// The direct (int) cast requires the id column to come back as a 32-bit integer.
				GetChildren(ND,(int)ds.Tables[0].Rows[i]["id"]);
			}
			treeView1.ExpandAll();
		}

		/// <summary>
		/// Recursively adds every descendant of parentID under ND, depth first, with one query per
		/// node. Child text also shows the manufacture and purchase quantities. The icon follows
		/// the material's abc value: anything other than "c" (compared case-insensitively, so a
		/// null value counts as other) gets images 1 and 2; "c" gets image 3 in both states.
		/// </summary>
		private void GetChildren(TreeNode ND,int parentID)
		{
			string SQL = "select a.*,b.materialno,b.materialname,b.abc,b.standard,c.unitcode from production_jobmrps a " +
				"left join PBom_Materials b on a.materialid=b.id " +
				"left join basedata_metricunits c on a.unit=c.id " +
				"where a.parentid=" + parentID.ToString() + " order by b.materialno";
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			DataSet ds = myDbClass.GetCachedDataset(SQL);
			
			if(ds == null)
				return;

			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				TreeNode childND = new TreeNode(ds.Tables[0].Rows[i]["Materialno"].ToString() +
					" [" + ds.Tables[0].Rows[i]["materialname"].ToString() + " " + 
					ds.Tables[0].Rows[i]["standard"].ToString() + "] 【毛需:" +
					ds.Tables[0].Rows[i]["quantity"].ToString().TrimEnd('0').TrimEnd('.') +
					" ,自制:" +
					ds.Tables[0].Rows[i]["manufactureqty"].ToString().TrimEnd('0').TrimEnd('.') +
					" ,外购:" +
					ds.Tables[0].Rows[i]["purchaseqty"].ToString().TrimEnd('0').TrimEnd('.') + " " +
					ds.Tables[0].Rows[i]["unitcode"].ToString() + "】");
				childND.Tag = ds.Tables[0].Rows[i]["id"].ToString();
				if(ds.Tables[0].Rows[i]["abc"].ToString().ToLower() != "c")
				{
					childND.ImageIndex = 1;
					childND.SelectedImageIndex = 2;
				}
				else
				{
					childND.ImageIndex = 3;
					childND.SelectedImageIndex = 3;
				}
				ND.Nodes.Add(childND);
				GetChildren(childND,(int)ds.Tables[0].Rows[i]["id"]);
			}
		}

		/// <summary>
		/// Binds the grid to all of the job's rows, ordered by fullpath so that each row follows
		/// its parent. The material text is indented by lc times four spaces (lc 2 gives 8 spaces).
		/// A missing stock balance shows as 0, and the unit comes from the material's stock unit,
		/// not the row's unit. The nine selected columns must stay in this order because InitGrid
		/// captions them by index.
		/// </summary>
		private void LoadMRA()
		{
			string SQL = "select space((a.lc)*4) + b.materialno + '->' + b.materialname as materialinfo," + 
				"case when d.balance is null then 0 else d.balance end as stockbalance,c.unitcode," + 
				"dbo.getunmanufacturedQty(" + 
                SystemFramework.Global.CompanyID.ToString() + 
                ",a.materialid) as unmanufacturedqty," + 
				"dbo.getunshippedqty(" + 
                SystemFramework.Global.CompanyID.ToString() + 
                ",a.materialid) as unshippedqty,dbo.getunpurchasedqty(" + 
                SystemFramework.Global.CompanyID.ToString() + 
                ",a.materialid) as unpurchasedqty,dbo.getundrawedqty(" + 
                SystemFramework.Global.CompanyID.ToString() + 
                ",a.materialid) as undrawedqty,b.safeStocks,dbo.getNetQty(" + 
                SystemFramework.Global.CompanyID.ToString() + 
                ",a.materialid) as netQty " + 
				"from production_jobmrps a left join pbom_materials b on a.materialid=b.id " +
				"left join basedata_metricunits c on b.stockunit=c.id " +
                "left join stock_stockbalances d on b.id=d.materialid and d.companyid=" + 
                SystemFramework.Global.CompanyID.ToString() + 
                " where a.jobid=" + JobID.ToString();
			SQL = SQL + " order by a.fullpath";
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			DataSet ds = myDbClass.GetCachedDataset(SQL);
			
			if(ds == null)
				return;

			gridControl1.DataSource = ds.Tables[0];
		}

		/// <summary>
		/// Same select as the whole-job version, filtered to the single row with id = key. A key of
		/// 0, from an unparsable Tag, matches nothing and binds an empty table.
		/// </summary>
		private void LoadMRA(int key)
		{
			string SQL = "select space((a.lc)*4) + b.materialno + '->' + b.materialname as materialinfo," + 
				"case when d.balance is null then 0 else d.balance end as stockbalance,c.unitcode," + 
				"dbo.getunmanufacturedQty(" + 
                SystemFramework.Global.CompanyID.ToString() + 
                ",a.materialid) as unmanufacturedqty," + 
				"dbo.getunshippedqty(" + 
                SystemFramework.Global.CompanyID.ToString() + 
                ",a.materialid) as unshippedqty,dbo.getunpurchasedqty(" + 
                SystemFramework.Global.CompanyID.ToString() + 
                ",a.materialid) as unpurchasedqty,dbo.getundrawedqty(" + 
                SystemFramework.Global.CompanyID.ToString() + 
                ",a.materialid) as undrawedqty,b.safeStocks,dbo.getNetQty(" + 
                SystemFramework.Global.CompanyID.ToString() + 
                ",a.materialid) as netQty " + 
				"from production_jobmrps a left join pbom_materials b on a.materialid=b.id " +
				"left join basedata_metricunits c on b.stockunit=c.id " +
                "left join stock_stockbalances d on b.id=d.materialid and d.companyid=" + 
                SystemFramework.Global.CompanyID.ToString() + 
                " where a.id=" + key.ToString();
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			DataSet ds = myDbClass.GetCachedDataset(SQL);
			
			if(ds == null)
				return;

			gridControl1.DataSource = ds.Tables[0];
		}

		/// <summary>
		/// Columns 0 to 8 follow the select order in LoadMRA: material text, stock balance, unit,
		/// the four quantities from the dbo functions, safe stock and net quantity.
		/// </summary>
		private void InitGrid()
		{
			if(gridControl1.DataSource == null)
				return;
			if(!GridColumnWidthSetted)
			{
				gridView1.Columns[0].Width = 300;
				gridView1.Columns[1].Width = 80;
				gridView1.Columns[2].Width = 60;
				gridView1.Columns[3].Width = 80;
				gridView1.Columns[4].Width = 80;
				gridView1.Columns[5].Width = 80;
				gridView1.Columns[6].Width = 80;
				gridView1.Columns[7].Width = 80;
				gridView1.Columns[8].Width = 80;
				GridColumnWidthSetted = true;
			}

			gridView1.Columns[0].Caption = Dictionary["Material"];
			gridView1.Columns[1].Caption = Dictionary["StockBalance"];
			gridView1.Columns[2].Caption = Dictionary["UnitCode"];
			gridView1.Columns[3].Caption = Dictionary["ManufacturingQty"];
			gridView1.Columns[4].Caption = Dictionary["UnShippedQty"];
			gridView1.Columns[5].Caption = Dictionary["PurchasingQty"];
			gridView1.Columns[6].Caption = Dictionary["UnDrawQty"];
			gridView1.Columns[7].Caption = Dictionary["SafeStock"];
			gridView1.Columns[8].Caption = Dictionary["NetQty"];
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobMrpGenerator));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.simpleButton10 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton9 = new DevExpress.XtraEditors.SimpleButton();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.lblJobMrp = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.txtPurchaseQty = new DevExpress.XtraEditors.TextEdit();
            this.lblPurchaseQty = new System.Windows.Forms.Label();
            this.txtManufactureQty = new DevExpress.XtraEditors.TextEdit();
            this.lblManufactureQty = new System.Windows.Forms.Label();
            this.txtQuantity = new DevExpress.XtraEditors.TextEdit();
            this.lblQuantity = new System.Windows.Forms.Label();
            this.txtUnit = new DevExpress.XtraEditors.TextEdit();
            this.lblUnitCode = new System.Windows.Forms.Label();
            this.txtLossRate = new DevExpress.XtraEditors.TextEdit();
            this.lblLossrate = new System.Windows.Forms.Label();
            this.txtDosage = new DevExpress.XtraEditors.TextEdit();
            this.lblDosage = new System.Windows.Forms.Label();
            this.txtRadix = new DevExpress.XtraEditors.TextEdit();
            this.lblProductCount = new System.Windows.Forms.Label();
            this.txtMaterialName = new DevExpress.XtraEditors.TextEdit();
            this.lblMaterialName = new System.Windows.Forms.Label();
            this.txtMaterialNO = new DevExpress.XtraEditors.TextEdit();
            this.lblMaterialNO = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.simpleButton8 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton7 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
            this.panel6 = new System.Windows.Forms.Panel();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panel1.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchaseQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtManufactureQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLossRate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDosage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRadix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialNO.Properties)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel8);
            this.panel1.Controls.Add(this.checkEdit1);
            this.panel1.Controls.Add(this.simpleButton3);
            this.panel1.Controls.Add(this.simpleButton2);
            this.panel1.Controls.Add(this.simpleButton1);
            this.panel1.Controls.Add(this.lblJobMrp);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 32);
            this.panel1.TabIndex = 0;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.simpleButton9);
            this.panel8.Controls.Add(this.simpleButton7);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel8.Location = new System.Drawing.Point(532, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(268, 32);
            this.panel8.TabIndex = 5;
            // 
            // simpleButton10
            // 
            this.simpleButton10.Appearance.ForeColor = System.Drawing.Color.Red;
            this.simpleButton10.Appearance.Options.UseForeColor = true;
            this.simpleButton10.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButton10.Location = new System.Drawing.Point(176, 6);
            this.simpleButton10.Name = "simpleButton10";
            this.simpleButton10.Size = new System.Drawing.Size(88, 20);
            this.simpleButton10.TabIndex = 12;
            this.simpleButton10.Text = "退出";
            this.simpleButton10.Click += new System.EventHandler(this.simpleButton10_Click);
            // 
            // simpleButton9
            // 
            this.simpleButton9.Appearance.ForeColor = System.Drawing.SystemColors.Desktop;
            this.simpleButton9.Appearance.Options.UseForeColor = true;
            this.simpleButton9.Enabled = false;
            this.simpleButton9.Location = new System.Drawing.Point(28, 6);
            this.simpleButton9.Name = "simpleButton9";
            this.simpleButton9.Size = new System.Drawing.Size(92, 20);
            this.simpleButton9.TabIndex = 11;
            this.simpleButton9.Text = "保存物料计划";
            this.simpleButton9.Visible = false;
            this.simpleButton9.Click += new System.EventHandler(this.simpleButton9_Click);
            // 
            // checkEdit1
            // 
            this.checkEdit1.EditValue = true;
            this.checkEdit1.Location = new System.Drawing.Point(125, 11);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "使用库存";
            this.checkEdit1.Size = new System.Drawing.Size(72, 19);
            this.checkEdit1.TabIndex = 4;
            // 
            // simpleButton3
            // 
            this.simpleButton3.Location = new System.Drawing.Point(303, 8);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(88, 20);
            this.simpleButton3.TabIndex = 3;
            this.simpleButton3.Text = "产生所有下阶";
            this.simpleButton3.Click += new System.EventHandler(this.simpleButton3_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Location = new System.Drawing.Point(419, 8);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(88, 20);
            this.simpleButton2.TabIndex = 2;
            this.simpleButton2.Text = "产生下一阶";
            this.simpleButton2.Visible = false;
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(200, 8);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(68, 20);
            this.simpleButton1.TabIndex = 1;
            this.simpleButton1.Text = "重新生成";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // lblJobMrp
            // 
            this.lblJobMrp.Location = new System.Drawing.Point(8, 13);
            this.lblJobMrp.Name = "lblJobMrp";
            this.lblJobMrp.Size = new System.Drawing.Size(88, 16);
            this.lblJobMrp.TabIndex = 0;
            this.lblJobMrp.Text = "工单物料计划:";
            this.lblJobMrp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.splitter1);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 32);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(800, 300);
            this.panel2.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.treeView1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(528, 300);
            this.panel3.TabIndex = 3;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(528, 300);
            this.treeView1.TabIndex = 2;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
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
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(528, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 300);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label11);
            this.panel4.Controls.Add(this.txtPurchaseQty);
            this.panel4.Controls.Add(this.lblPurchaseQty);
            this.panel4.Controls.Add(this.txtManufactureQty);
            this.panel4.Controls.Add(this.lblManufactureQty);
            this.panel4.Controls.Add(this.txtQuantity);
            this.panel4.Controls.Add(this.lblQuantity);
            this.panel4.Controls.Add(this.txtUnit);
            this.panel4.Controls.Add(this.lblUnitCode);
            this.panel4.Controls.Add(this.txtLossRate);
            this.panel4.Controls.Add(this.lblLossrate);
            this.panel4.Controls.Add(this.txtDosage);
            this.panel4.Controls.Add(this.lblDosage);
            this.panel4.Controls.Add(this.txtRadix);
            this.panel4.Controls.Add(this.lblProductCount);
            this.panel4.Controls.Add(this.txtMaterialName);
            this.panel4.Controls.Add(this.lblMaterialName);
            this.panel4.Controls.Add(this.txtMaterialNO);
            this.panel4.Controls.Add(this.lblMaterialNO);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(532, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(268, 300);
            this.panel4.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.Location = new System.Drawing.Point(252, 140);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(12, 20);
            this.label11.TabIndex = 18;
            this.label11.Text = "%";
            // 
            // txtPurchaseQty
            // 
            this.txtPurchaseQty.EditValue = "";
            this.txtPurchaseQty.Location = new System.Drawing.Point(72, 264);
            this.txtPurchaseQty.Name = "txtPurchaseQty";
            this.txtPurchaseQty.Size = new System.Drawing.Size(192, 23);
            this.txtPurchaseQty.TabIndex = 17;
            // 
            // lblPurchaseQty
            // 
            this.lblPurchaseQty.Location = new System.Drawing.Point(4, 272);
            this.lblPurchaseQty.Name = "lblPurchaseQty";
            this.lblPurchaseQty.Size = new System.Drawing.Size(68, 16);
            this.lblPurchaseQty.TabIndex = 16;
            this.lblPurchaseQty.Text = "外购数量:";
            this.lblPurchaseQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtManufactureQty
            // 
            this.txtManufactureQty.EditValue = "";
            this.txtManufactureQty.Location = new System.Drawing.Point(72, 232);
            this.txtManufactureQty.Name = "txtManufactureQty";
            this.txtManufactureQty.Size = new System.Drawing.Size(192, 23);
            this.txtManufactureQty.TabIndex = 15;
            // 
            // lblManufactureQty
            // 
            this.lblManufactureQty.Location = new System.Drawing.Point(4, 240);
            this.lblManufactureQty.Name = "lblManufactureQty";
            this.lblManufactureQty.Size = new System.Drawing.Size(68, 16);
            this.lblManufactureQty.TabIndex = 14;
            this.lblManufactureQty.Text = "自制数量:";
            this.lblManufactureQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtQuantity
            // 
            this.txtQuantity.EditValue = "";
            this.txtQuantity.Location = new System.Drawing.Point(72, 200);
            this.txtQuantity.Name = "txtQuantity";
            this.txtQuantity.Properties.Enabled = false;
            this.txtQuantity.Size = new System.Drawing.Size(192, 23);
            this.txtQuantity.TabIndex = 13;
            // 
            // lblQuantity
            // 
            this.lblQuantity.Location = new System.Drawing.Point(4, 208);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new System.Drawing.Size(68, 16);
            this.lblQuantity.TabIndex = 12;
            this.lblQuantity.Text = "本批毛需:";
            this.lblQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtUnit
            // 
            this.txtUnit.EditValue = "";
            this.txtUnit.Location = new System.Drawing.Point(72, 168);
            this.txtUnit.Name = "txtUnit";
            this.txtUnit.Properties.Enabled = false;
            this.txtUnit.Size = new System.Drawing.Size(192, 23);
            this.txtUnit.TabIndex = 11;
            // 
            // lblUnitCode
            // 
            this.lblUnitCode.Location = new System.Drawing.Point(4, 176);
            this.lblUnitCode.Name = "lblUnitCode";
            this.lblUnitCode.Size = new System.Drawing.Size(68, 16);
            this.lblUnitCode.TabIndex = 10;
            this.lblUnitCode.Text = "单位:";
            this.lblUnitCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLossRate
            // 
            this.txtLossRate.EditValue = "";
            this.txtLossRate.Location = new System.Drawing.Point(72, 136);
            this.txtLossRate.Name = "txtLossRate";
            this.txtLossRate.Properties.Enabled = false;
            this.txtLossRate.Size = new System.Drawing.Size(176, 23);
            this.txtLossRate.TabIndex = 9;
            // 
            // lblLossrate
            // 
            this.lblLossrate.Location = new System.Drawing.Point(4, 144);
            this.lblLossrate.Name = "lblLossrate";
            this.lblLossrate.Size = new System.Drawing.Size(68, 16);
            this.lblLossrate.TabIndex = 8;
            this.lblLossrate.Text = "损耗率:";
            this.lblLossrate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDosage
            // 
            this.txtDosage.EditValue = "";
            this.txtDosage.Location = new System.Drawing.Point(72, 104);
            this.txtDosage.Name = "txtDosage";
            this.txtDosage.Properties.Enabled = false;
            this.txtDosage.Size = new System.Drawing.Size(192, 23);
            this.txtDosage.TabIndex = 7;
            // 
            // lblDosage
            // 
            this.lblDosage.Location = new System.Drawing.Point(4, 112);
            this.lblDosage.Name = "lblDosage";
            this.lblDosage.Size = new System.Drawing.Size(68, 16);
            this.lblDosage.TabIndex = 6;
            this.lblDosage.Text = "BOM用量:";
            this.lblDosage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtRadix
            // 
            this.txtRadix.EditValue = "";
            this.txtRadix.Location = new System.Drawing.Point(72, 72);
            this.txtRadix.Name = "txtRadix";
            this.txtRadix.Properties.Enabled = false;
            this.txtRadix.Size = new System.Drawing.Size(192, 23);
            this.txtRadix.TabIndex = 5;
            // 
            // lblProductCount
            // 
            this.lblProductCount.Location = new System.Drawing.Point(4, 80);
            this.lblProductCount.Name = "lblProductCount";
            this.lblProductCount.Size = new System.Drawing.Size(68, 16);
            this.lblProductCount.TabIndex = 4;
            this.lblProductCount.Text = "BOM基数:";
            this.lblProductCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMaterialName
            // 
            this.txtMaterialName.EditValue = "";
            this.txtMaterialName.Location = new System.Drawing.Point(72, 40);
            this.txtMaterialName.Name = "txtMaterialName";
            this.txtMaterialName.Properties.Enabled = false;
            this.txtMaterialName.Size = new System.Drawing.Size(192, 23);
            this.txtMaterialName.TabIndex = 3;
            // 
            // lblMaterialName
            // 
            this.lblMaterialName.Location = new System.Drawing.Point(4, 48);
            this.lblMaterialName.Name = "lblMaterialName";
            this.lblMaterialName.Size = new System.Drawing.Size(68, 16);
            this.lblMaterialName.TabIndex = 2;
            this.lblMaterialName.Text = "物料名称:";
            this.lblMaterialName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMaterialNO
            // 
            this.txtMaterialNO.EditValue = "";
            this.txtMaterialNO.Location = new System.Drawing.Point(72, 8);
            this.txtMaterialNO.Name = "txtMaterialNO";
            this.txtMaterialNO.Properties.Enabled = false;
            this.txtMaterialNO.Size = new System.Drawing.Size(192, 23);
            this.txtMaterialNO.TabIndex = 1;
            // 
            // lblMaterialNO
            // 
            this.lblMaterialNO.Location = new System.Drawing.Point(4, 16);
            this.lblMaterialNO.Name = "lblMaterialNO";
            this.lblMaterialNO.Size = new System.Drawing.Size(68, 16);
            this.lblMaterialNO.TabIndex = 0;
            this.lblMaterialNO.Text = "物料编号:";
            this.lblMaterialNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.panel7);
            this.panel5.Controls.Add(this.simpleButton5);
            this.panel5.Controls.Add(this.simpleButton4);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 332);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(800, 32);
            this.panel5.TabIndex = 2;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.simpleButton10);
            this.panel7.Controls.Add(this.simpleButton8);
            this.panel7.Controls.Add(this.simpleButton6);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel7.Location = new System.Drawing.Point(532, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(268, 32);
            this.panel7.TabIndex = 4;
            // 
            // simpleButton8
            // 
            this.simpleButton8.Location = new System.Drawing.Point(85, 6);
            this.simpleButton8.Name = "simpleButton8";
            this.simpleButton8.Size = new System.Drawing.Size(88, 20);
            this.simpleButton8.TabIndex = 9;
            this.simpleButton8.Text = "删除物料计划";
            this.simpleButton8.Click += new System.EventHandler(this.simpleButton8_Click);
            // 
            // simpleButton6
            // 
            this.simpleButton6.Location = new System.Drawing.Point(6, 6);
            this.simpleButton6.Name = "simpleButton6";
            this.simpleButton6.Size = new System.Drawing.Size(74, 20);
            this.simpleButton6.TabIndex = 7;
            this.simpleButton6.Text = "更新计划";
            this.simpleButton6.Click += new System.EventHandler(this.simpleButton6_Click);
            // 
            // simpleButton7
            // 
            this.simpleButton7.Location = new System.Drawing.Point(176, 6);
            this.simpleButton7.Name = "simpleButton7";
            this.simpleButton7.Size = new System.Drawing.Size(84, 20);
            this.simpleButton7.TabIndex = 8;
            this.simpleButton7.Text = "插入代用件";
            this.simpleButton7.Visible = false;
            this.simpleButton7.Click += new System.EventHandler(this.simpleButton7_Click);
            // 
            // simpleButton5
            // 
            this.simpleButton5.Location = new System.Drawing.Point(152, 8);
            this.simpleButton5.Name = "simpleButton5";
            this.simpleButton5.Size = new System.Drawing.Size(116, 20);
            this.simpleButton5.TabIndex = 3;
            this.simpleButton5.Text = "所有物料需求分析";
            this.simpleButton5.Click += new System.EventHandler(this.simpleButton5_Click);
            // 
            // simpleButton4
            // 
            this.simpleButton4.Location = new System.Drawing.Point(28, 8);
            this.simpleButton4.Name = "simpleButton4";
            this.simpleButton4.Size = new System.Drawing.Size(116, 20);
            this.simpleButton4.TabIndex = 2;
            this.simpleButton4.Text = "单一物料需求分析";
            this.simpleButton4.Click += new System.EventHandler(this.simpleButton4_Click);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.gridControl1);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 364);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(800, 209);
            this.panel6.TabIndex = 3;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(800, 209);
            this.gridControl1.TabIndex = 0;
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
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView1.OptionsView.EnableAppearanceOddRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // JobMrpGenerator
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.simpleButton10;
            this.ClientSize = new System.Drawing.Size(800, 573);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JobMrpGenerator";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "工单物料计划";
            this.panel1.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchaseQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtManufactureQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLossRate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDosage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRadix.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaterialNO.Properties)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Returns true, meaning edits are refused, when no row exists for this job with checked=0.
		/// That includes a checked job, a job id with no form row, and a failed query.
		/// </summary>
		private bool JobIsChecked()
		{
			string SQL = "select id from production_jobForms where id=" + JobID.ToString() +
				" and checked=0";
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			DataSet ds = myDbClass.GetCachedDataset(SQL);
			if(ds == null)
				return true;
			if(ds.Tables[0].Rows.Count == 0)
				return true;
			return false;
		}

		/// <summary>
		/// Rebuilds the job's plan from scratch. It first removes the job's form details and
		/// requirement rows, then inserts one top-level row per job detail, copying its quantity,
		/// with dosage 1, loss rate 0, radix 1 and manufactureqty equal to quantity. For example, a
		/// detail of 50 becomes a row with quantity 50 and manufactureqty 50.
		/// </summary>
		private void InitMRP()
		{
			string SQL;
			int materialID = 0;
			int unit = 0;
			double quantity = 0;

			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			
			// Form details go first because they are found through a subquery on the job's
			// requirement rows; once those rows are deleted, the subquery would match nothing.
			SQL = "delete from production_jobformdetails where jobmrpid in " +
				"(select id from production_jobmrps where jobid=" + JobID.ToString() + ")";
			myDbClass.ExecuteNonQuery(SQL);

			SQL = "delete from production_jobmrps where jobid=" + JobID.ToString();
			myDbClass.ExecuteNonQuery(SQL);

			SQL = "delete from production_jobmrps where jobid=" + JobID.ToString();
			myDbClass.ExecuteNonQuery(SQL);

			SQL = "select a.materialid,a.quantity,b.stockunit,a.id from production_jobdetails a " +
				"left join pbom_materials b on a.materialid=b.id " +
				"where a.jobid=" + JobID.ToString();
			DataSet ds = myDbClass.GetCachedDataset(SQL);
			if(ds == null)
				return;
			
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				try
				{
					materialID = Convert.ToInt32(ds.Tables[0].Rows[i]["materialID"].ToString());
				}
				catch
				{
					materialID = 0;
				}

				try
				{
					quantity = Convert.ToDouble(ds.Tables[0].Rows[i]["Quantity"].ToString());
				}
				catch
				{
					quantity = 0;
				}

				try
				{
					unit = Convert.ToInt32(ds.Tables[0].Rows[i]["stockunit"].ToString());
				}
				catch
				{
					unit = 0;
				}
				
				// A field that is null or fails to convert has become 0 above, so such a detail
				// row is skipped rather than inserted.
				if(materialID > 0 && quantity > 0 && unit > 0)
				{
					SQL = "insert into production_jobmrps(jobid,jobdetailid,parentid,materialid,quantity," + 
						"unit,dosage,lossrate,radix,manufactureqty) values(" + JobID.ToString() + "," + 
						ds.Tables[0].Rows[i]["id"].ToString() + ",0," + materialID.ToString() + "," + 
						quantity.ToString() + "," + unit.ToString() + ",1,0,1," + quantity.ToString() + ")";
					myDbClass.ExecuteNonQuery(SQL);
				}
			}
			// Not reached when the detail query returns null, so in that case a later LoadMRP may
			// attempt seeding again.
			MRPInitialized = true;
		}

		/// <summary>
		/// Fills the right-hand panel from one row. If the row is not found, the boxes keep the
		/// previous node's values. Quantities and dosage are trimmed like the tree text; radix and
		/// loss rate are shown as stored. Only the manufacture and purchase boxes are editable, and
		/// simpleButton6 reads back the boxes filled here.
		/// </summary>
		private void LoadNodeInfo(int key)
		{
			string SQL = "select a.*,b.materialno,b.materialname,b.standard,c.unitcode from production_jobmrps a " +
				"left join pbom_materials b on a.materialid=b.id " +
				"left join basedata_metricunits c on a.unit=c.id where a.id=" + key.ToString();
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			DataSet ds = myDbClass.GetCachedDataset(SQL);
			
			if(ds == null)
				return;

			if(ds.Tables[0].Rows.Count == 0)
				return;
			txtMaterialNO.Text = ds.Tables[0].Rows[0]["materialNO"].ToString();
			txtMaterialName.Text = ds.Tables[0].Rows[0]["materialName"].ToString() + 
				" " + ds.Tables[0].Rows[0]["standard"].ToString();

			txtQuantity.Text = ds.Tables[0].Rows[0]["quantity"].ToString().TrimEnd('0').TrimEnd('.');
			txtManufactureQty.Text = ds.Tables[0].Rows[0]["manufactureQty"].ToString().TrimEnd('0').TrimEnd('.');
			txtPurchaseQty.Text = ds.Tables[0].Rows[0]["purchaseQty"].ToString().TrimEnd('0').TrimEnd('.');
			txtUnit.Text = ds.Tables[0].Rows[0]["unitcode"].ToString();
			txtDosage.Text = ds.Tables[0].Rows[0]["dosage"].ToString().TrimEnd('0').TrimEnd('.');
			txtRadix.Text = ds.Tables[0].Rows[0]["radix"].ToString();
			txtLossRate.Text = ds.Tables[0].Rows[0]["LossRate"].ToString();
		}

		/// <summary>
		/// A null SelectedNode or a bad Tag throws inside the try and leaves jobMRPID at 0. The
		/// panel then keeps its old values and the grid is emptied.
		/// </summary>
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			int jobMRPID = 0;
			try
			{
				jobMRPID = Convert.ToInt32(treeView1.SelectedNode.Tag.ToString());
			}
			catch
			{
			}
			LoadNodeInfo(jobMRPID);
			LoadMRA(jobMRPID);
		}

		/// <summary>
		/// Narrows the grid to the selected row; it uses the same fallback to 0 as the selection
		/// handler.
		/// </summary>
		private void simpleButton4_Click(object sender, System.EventArgs e)
		{
			int jobMRPID = 0;
			try
			{
				jobMRPID = Convert.ToInt32(treeView1.SelectedNode.Tag.ToString());
			}
			catch
			{
			}
			LoadMRA(jobMRPID);	
		}

		/// <summary>
		/// Restores the grid to every row of the job.
		/// </summary>
		private void simpleButton5_Click(object sender, System.EventArgs e)
		{
			LoadMRA();
		}

		/// <summary>
		/// The form's CancelButton is this button, so Esc reaches the same Close call.
		/// </summary>
		private void simpleButton10_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Discards every requirement row and form detail of the job and reseeds from the job
		/// details; only the tree is reloaded afterwards.
		/// </summary>
		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			if(JobIsChecked())
			{
				MessageBox.Show(Dictionary["Msg_RecordIsChecked"],Dictionary["Cap_OperationTip"],
                    MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			if(MessageBox.Show(Dictionary["Msg_RegeneratingMRPQuery"],
				Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question) !=
				DialogResult.Yes)
				return;
			InitMRP();
			LoadMRP();
		}

		private void simpleButton2_Click(object sender, System.EventArgs e)
		{
			// The statement is completed below with two flags, e.g. "execute generatemrp
			// 3,125,1,0". The third argument is 1 when the use-stock box is ticked; this button
			// passes 0 as the last argument, where simpleButton3 passes 1. This button is hidden
			// in the designer.
			string SQL = "execute generatemrp " + SystemFramework.Global.CompanyID.ToString() + "," + 
                JobID.ToString() + ",";
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();

			if(JobIsChecked())
			{
				MessageBox.Show(Dictionary["Msg_RecordIsChecked"],Dictionary["Cap_OperationTip"],
                    MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			if(MessageBox.Show(Dictionary["Msg_GeneratingChildMRP"],
				Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question) !=
				DialogResult.Yes)
				return;

			if(checkEdit1.Checked == true)
			{
				SQL = SQL + "1,0";
			}
			else
			{
				SQL = SQL + "0,0";
			}

			myDbClass.ExecuteNonQuery(SQL);

			LoadMRP();
			LoadMRA();
		}

		private void simpleButton3_Click(object sender, System.EventArgs e)
		{
			// Same procedure call as simpleButton2, but with 1 as the last argument, and it first
			// requires every job material to have a usable BOM.
			string SQL = "execute generatemrp " + SystemFramework.Global.CompanyID.ToString() + "," + 
				JobID.ToString() + ",";
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			// BOMIsChecked shows its own message when it names a material without a BOM, so the
			// handler returns silently here.
			if(!BOMIsChecked())
				return;

			if(JobIsChecked())
			{
				MessageBox.Show(Dictionary["Msg_RecordIsChecked"],Dictionary["Cap_OperationTip"],
                    MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			if(MessageBox.Show(Dictionary["Msg_GeneratingAllChildMRP"],
				Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question) !=
				DialogResult.Yes)
				return;

			if(checkEdit1.Checked == true)
			{
				SQL = SQL + "1,1";
			}
			else
			{
				SQL = SQL + "0,1";
			}

			myDbClass.ExecuteNonQuery(SQL);

			LoadMRP();
			LoadMRA();
		}

		/// <summary>
		/// For each job-detail material, requires at least one pbom_boms row with checked=1 for the
		/// current company. It stops at the first material without one and names it in the message.
		/// A failed query returns false with no message, and a job with no details returns true.
		/// </summary>
		private bool BOMIsChecked()
		{
			string SQL = "select a.materialid,b.materialno,b.materialname from production_jobdetails a " +
				"left join pbom_materials b on a.materialid=b.id " +
				"where a.jobid=" + JobID.ToString();
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			DataSet ds = myDbClass.GetCachedDataset(SQL);
			if(ds == null)
				return false;
			
			DataSet BOMSet;

			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				SQL = "select id from pbom_boms where checked=1 and materialid=" + ds.Tables[0].Rows[i]["materialid"].ToString() +
					" and companyid=" + SystemFramework.Global.CompanyID.ToString();
				BOMSet = myDbClass.GetCachedDataset(SQL);
				if(BOMSet == null)
					return false;
				if(BOMSet.Tables[0].Rows.Count == 0)
				{
					MessageBox.Show("没有发现" + ds.Tables[0].Rows[i]["materialno"].ToString() + " " + 
                        ds.Tables[0].Rows[i]["materialname"].ToString() + "可以使用的BOM!","操作提示",
                        MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Inserts a substitute beside the selected row. It reads the selected row's material and
		/// then that material's refill value. A missing material row, or a refill of 0, shows the
		/// no-refill message; a refill that cannot be converted, such as a null, returns silently.
		/// This button is hidden in the designer.
		/// </summary>
		private void simpleButton7_Click(object sender, System.EventArgs e)
		{
			int refillID = 0;
			string SQL = "";
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			DataSet ds;
			if(treeView1.SelectedNode == null)
				return;
			if(JobIsChecked())
			{
				MessageBox.Show(Dictionary["Msg_RecordIsChecked"],Dictionary["Cap_OperationTip"],
                    MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			if(MessageBox.Show(Dictionary["Msg_InertingRefillQuery"],
				Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question) !=
				DialogResult.Yes)
				return;
			
			SQL = "select materialID from production_jobmrps where id=" + treeView1.SelectedNode.Tag.ToString();
			ds = myDbClass.GetCachedDataset(SQL);
			if(ds == null)
				return;
			if(ds.Tables[0].Rows.Count == 0)
				return;
			SQL = "select refill from pbom_materials where id=" + ds.Tables[0].Rows[0][0].ToString();
			ds = myDbClass.GetCachedDataset(SQL);
			if(ds == null)
				return;
			if(ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show(Dictionary["Msg_MaterialNORefill"],Dictionary["Cap_OperationTip"],
                    MessageBoxButtons.OK,MessageBoxIcon.Hand);
				return;
			}
			try
			{
				refillID = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
			}
			catch
			{
				return;
			}

			if(refillID == 0)
			{
				MessageBox.Show(Dictionary["Msg_MaterialNORefill"],Dictionary["Cap_OperationTip"],
                    MessageBoxButtons.OK,MessageBoxIcon.Hand);
				return;
			}

			InsertRefill(Convert.ToInt32(treeView1.SelectedNode.Tag.ToString()),refillID);
			LoadMRP();
			LoadMRA();
		}

		/// <summary>
		/// Adds a sibling of row ID, with the same parentID, for material refillID. The new row
		/// copies quantity, dosage, radix and loss rate, and takes its unit from the refill
		/// material's stock unit. For example, a row with parent 7, quantity 20, dosage 2, radix 1
		/// and loss 0.05, with refill 42 whose stock unit is 3, gives the values
		/// (job,7,42,20,3,1,2,0.05). Failed conversions fall back to radix 1 and 0 for the rest;
		/// the original row is left as it is.
		/// </summary>
		public void InsertRefill(int ID,int refillID)
		{
			int parentID = 0;
			int unit = 0;
			double quantity = 0;
			double dosage = 0;
			double radix = 1;
			double lossRate = 0;
			string SQL = "select * from production_jobMrps where id=" + ID.ToString();
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			DataSet ds = myDbClass.GetCachedDataset(SQL);
			
			if(ds == null)
				return;
			if(ds.Tables[0].Rows.Count == 0)
				return;
			
			try
			{
				parentID = Convert.ToInt32(ds.Tables[0].Rows[0]["parentID"].ToString());
			}
			catch
			{
				parentID = 0;
			}

			try
			{
				quantity = Convert.ToDouble(ds.Tables[0].Rows[0]["quantity"].ToString());
			}
			catch
			{
				quantity = 0;
			}

			try
			{
				dosage = Convert.ToDouble(ds.Tables[0].Rows[0]["dosage"].ToString());
			}
			catch
			{
				dosage = 0;
			}

			try
			{
				radix = Convert.ToDouble(ds.Tables[0].Rows[0]["radix"].ToString());
			}
			catch
			{
				radix = 1;
			}

			try
			{
				lossRate = Convert.ToDouble(ds.Tables[0].Rows[0]["lossRate"].ToString());
			}
			catch
			{
				lossRate = 0;
			}
			
			SQL = "select stockUnit from pbom_materials where id=" + 
				refillID.ToString();
			ds = myDbClass.GetCachedDataset(SQL);
			
			if(ds == null)
				return;
			
			if(ds.Tables[0].Rows.Count == 0)
				return;

			try
			{
				unit = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
			}
			catch
			{
				unit = 0;
			}

			// Manufacture and purchase quantities are not set in this insert, so they take
			// whatever the table supplies for them.
			SQL = "insert into production_jobMrps(jobid,parentid,materialid,quantity,unit,radix,dosage," + 
				"lossrate) values(" + JobID.ToString() + "," + parentID.ToString() + 
				"," + refillID.ToString() + "," + quantity.ToString() + "," + 
				unit.ToString() + "," + radix.ToString() + "," + dosage.ToString() + "," + 
				lossRate.ToString() + ")";
			myDbClass.ExecuteNonQuery(SQL);
		}

		/// <summary>
		/// Saves the selected row's split of its gross quantity between manufacture and purchase,
		/// taking the values from the panel boxes. The gross quantity itself is only read for the
		/// check, never written.
		/// </summary>
		private void simpleButton6_Click(object sender, System.EventArgs e)
		{
			double purchaseQty = 0;
			double manufactureQty = 0;
			double quantity = 0;

			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			string SQL="";
			DataSet ds;

			if(treeView1.SelectedNode == null)
				return;
			if(JobIsChecked())
			{
				MessageBox.Show(Dictionary["Msg_RecordIsChecked"],Dictionary["Cap_OperationTip"],
                    MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			if(MessageBox.Show(Dictionary["Msg_UpdatingMRPQuery"],
				Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question) !=
				DialogResult.Yes)
				return;
			
			try
			{
				purchaseQty = Convert.ToDouble(txtPurchaseQty.Text);
			}
			catch
			{
				purchaseQty = 0;
			}
			try
			{
				manufactureQty = Convert.ToDouble(txtManufactureQty.Text);
			}
			catch
			{
				manufactureQty = 0;
			}

			try
			{
				quantity = Convert.ToDouble(txtQuantity.Text);
			}
			catch
			{
				quantity = 0;
			}

			// The split must add up to the gross requirement at the four decimals it is stored
			// with, so 1.05 + 2.1 typed by the user equals 3.15. Unparsable boxes count as zero, so
			// an empty purchase box with manufacture equal to the total passes.
			if(quantity != Math.Round(purchaseQty + manufactureQty, 4))
			{
				MessageBox.Show("外购数量加自制数量应等于需求数量!","操作提示",
					MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}

			// This runs after the sum test, so 5 and -1 against a total of 4 pass that test and
			// are stopped here.
			if(purchaseQty < 0 || manufactureQty < 0)
			{
				MessageBox.Show("自制数量及外购数量不可小于零!","操作提示",
					MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}

			// Setting manufacture to zero removes the row's lower-level requirements after a
			// second confirmation.
			if(manufactureQty == 0)
			{
				if(MessageBox.Show("自制数量为零,系统将会自动删除下阶物料需求及相关的制造明细!确信继续此项修改吗?",
					"操作询问",MessageBoxButtons.YesNo,MessageBoxIcon.Question) !=
					DialogResult.Yes)
				{
					return;
				}
				SQL = "select fullpath from production_jobmrps where id=" + treeView1.SelectedNode.Tag.ToString();
				ds = myDbClass.GetCachedDataset(SQL);
				if(ds == null)
					return;
				if(ds.Tables[0].Rows.Count == 0)
					return;
			
				// The two patterns differ. Form details match fullpath plus "%", which covers the
				// selected row itself and its descendants. Requirement rows match fullpath plus
				// ",%", so only descendants are deleted and the selected row survives to be
				// updated below.
				SQL = "delete from production_jobformdetails where jobmrpid in (select id from production_jobmrps " +
					"where fullpath like '" + ds.Tables[0].Rows[0][0].ToString() + "%');" + 
					"delete from production_jobmrps where fullpath like '" +
					ds.Tables[0].Rows[0][0].ToString() + ",%'";

				myDbClass.ExecuteNonQuery(SQL);
			}

			// The doubles are concatenated with their default string conversion.
			SQL = "update production_jobmrps set purchaseQty=" + purchaseQty + ",manufactureqty=" + 
				manufactureQty + " where id=" +
				treeView1.SelectedNode.Tag.ToString();
			
			myDbClass.ExecuteNonQuery(SQL);

			LoadMRP();
			LoadMRA();
		}

		/// <summary>
		/// Deletes the selected row together with its whole subtree, and the form details of all of
		/// them. Both statements use fullpath plus "%", which, unlike the zero-manufacture branch,
		/// includes the row itself.
		/// </summary>
		private void simpleButton8_Click(object sender, System.EventArgs e)
		{
			if(treeView1.SelectedNode == null)
				return;

			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();
			string SQL="";
			DataSet ds;

			if(JobIsChecked())
			{
				MessageBox.Show(Dictionary["Msg_RecordIsChecked"],Dictionary["Cap_OperationTip"],
                    MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			if(MessageBox.Show(Dictionary["Msg_DeletingMRPQuery"],
				Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question) !=
				DialogResult.Yes)
				return;
			SQL = "select fullpath from production_jobmrps where id=" + treeView1.SelectedNode.Tag.ToString();
			ds = myDbClass.GetCachedDataset(SQL);
			if(ds == null)
				return;
			if(ds.Tables[0].Rows.Count == 0)
				return;
			
			SQL = "delete from production_jobformdetails where jobmrpid in (select id from production_jobmrps " +
				"where fullpath like '" + ds.Tables[0].Rows[0][0].ToString() + "%');" + 
				"delete from production_jobmrps where fullpath like '" +
				ds.Tables[0].Rows[0][0].ToString() + "%'";

			myDbClass.ExecuteNonQuery(SQL);
			LoadMRP();
			LoadMRA();
		}

		/// <summary>
		/// Form details are deleted only after the checked-job test and the confirmation.
		/// </summary>
		private void simpleButton9_Click(object sender, System.EventArgs e)
		{
			// Clears every form detail of the job before the rows are aggregated. The button is
			// hidden and disabled in the designer.
			string SQL = "delete from production_jobformdetails where jobmrpid in" + 
				"(select id from production_jobmrps where jobid=" + JobID.ToString() + ")";
			DbCommon.clsDbCommon myDbClass = new DbCommon.clsDbCommon();

			if(JobIsChecked())
			{
				MessageBox.Show(Dictionary["Msg_RecordIsChecked"],Dictionary["Cap_OperationTip"],
                    MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}

			if(MessageBox.Show(Dictionary["Msg_SavingMRPQuery"],
				Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question) !=
				DialogResult.Yes)
				return;
			myDbClass.ExecuteNonQuery(SQL);

			// Adds one summary row per material across the whole tree, with the quantities summed
			// and no parentid. For example, a material appearing under two parents with quantities
			// 10 and 6 gets a new row with quantity 16.
			SQL = "insert into production_jobmrps(jobid,materialid,quantity,manufactureqty,purchaseqty) " +
				"select " + JobID.ToString() + " as jobid,materialid,sum(quantity) as quantity,sum(manufactureqty) as manufactureqty," + 
                "sum(purchaseqty) as purchaseqty from production_jobmrps where jobid=" + JobID.ToString() + 
                " group by materialid";
			myDbClass.ExecuteNonQuery(SQL);

			// The grouped rows are inserted first, so each material's newest row is its sum and
			// every older row of the job is deleted.
			SQL = "delete from production_jobmrps where jobid=" + JobID.ToString() +
				" and id not in (select max(id) from production_jobmrps group by jobid,materialid)";
			myDbClass.ExecuteNonQuery(SQL);
		}
	}
}
