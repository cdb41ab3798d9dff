/*
 * Shows a filterable grid of material requirements returned by the ordermra stored procedure for a
 * delivery-date range and an order-date range, and turns selected rows into a purchase requisition
 * or a printed report. LoadData runs the procedure once and keeps the result in ds. Later calls
 * only re-filter that cached table by material number, name and net quantity into dt, which the
 * grid, printing and ToPQ all use. Changing any date editor or the stock checkbox discards ds, so
 * the next LoadData queries again. On load the labels are localized, the dates are set, data is
 * loaded, and then the grid columns are sized and captioned by position.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Design;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Data;
using System.Data.SqlClient;
using CommonForms;
using DbCommon;
using SystemFramework;
using SystemFramework.RefModule.Drawings;
using SystemFramework.Dictionary;
using System.Threading;
using System.Reflection;
using Microsoft.Win32;


namespace Production
{
	/// <summary>
	/// The grid columns are addressed by index 0 to 11, so the column order returned by ordermra
	/// must match what InitGrid and ToPQ expect: column 0 holds a material id, and columns 3 and 10
	/// hold the two quantities that ToPQ subtracts.
	/// </summary>
	public class OrderMRA : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.Panel panel3;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private System.Windows.Forms.Label lblMaterialName;
		private DevExpress.XtraEditors.TextEdit txtMaterialName;
		private System.Windows.Forms.Label lblMaterialNO;
		private System.Windows.Forms.Label lblTO;
		private DevExpress.XtraEditors.DateEdit dteDeliveryDateE;
		private System.Windows.Forms.Label lblDeliveryDate;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraEditors.TextEdit txtMaterialNO;
		private DevExpress.XtraEditors.DateEdit dteDeliveryDateS;
		private DevExpress.XtraEditors.CheckEdit chkUseStock;
		private System.Windows.Forms.Label lblNetQty;
		private DevExpress.XtraEditors.ComboBoxEdit cbeOPerators;
		private DevExpress.XtraEditors.TextEdit txtNetQty;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Filtered copy of the cached result that is bound to the grid; it has the same schema as
		/// the first table of ds and stays null until LoadData gets past its query.
		/// </summary>
		private DataTable dt;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit dteFormDateE;
		private DevExpress.XtraEditors.DateEdit dteFormDateS;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Cached result of ordermra, reused by every LoadData call until one of the date editors
		/// or the stock checkbox raises EditValueChanged and disposes it.
		/// </summary>
		private DataSet ds;

		/// <summary>
		/// Loaded once, when the class is first used; the Dictionary below looks up UI text in this
		/// assembly for Global.LanguageTag.
		/// </summary>
		private static Assembly asm = System.Reflection.Assembly.LoadFrom(Global.ResourceDll);
		private Dictionary Dictionary = new Dictionary(asm, Global.LanguageTag);

		public OrderMRA()
		{
			InitializeComponent();			
		}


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
		/// Replaces the designer's built-in captions with localized text; it runs on Load, before
		/// any data is shown.
		/// </summary>
		private void InitUI()
		{
			this.lblDeliveryDate.Text  = Dictionary["DeliveryDate"] + ":";
			this.lblMaterialName.Text =  Dictionary["MaterialName"] + ":";
			this.lblMaterialNO.Text  = Dictionary["MaterialNO"] + ":";
			this.lblNetQty.Text  = Dictionary["NetQty"] + ":";
			this.lblTO.Text =  Dictionary["TO"];
			this.chkUseStock.Text = Dictionary["UseStock"];
			// Indexes 0, 1, 3 and 5 skip the two separators, which sit at positions 2 and 4 in the
			// button order set in InitializeComponent.
			this.toolBar1.Buttons[0].Text = Dictionary["btnTOPQ_Text"];
			this.toolBar1.Buttons[1].Text = Dictionary["btnSettings_Text"];
			this.toolBar1.Buttons[3].Text = Dictionary["btnPrint_Text"];
			this.toolBar1.Buttons[5].Text = Dictionary["btnExit_Text"];
			this.btnCancel.Text  = Dictionary["btnCancel_Text"];
			this.btnOK.Text = Dictionary["btnConfirm_Text"];
		}

		/// <summary>
		/// A date editor whose value can't be parsed, including a null EditValue, makes the method
		/// return before the wait form appears, so the grid keeps its current data.
		/// </summary>
		private void LoadData()
		{
			DateTime DeliveryDateS, DeliveryDateE, FormDateS, FormDateE;
			string strFilter = "";

			try
			{
				DeliveryDateS = DateTime.Parse(this.dteDeliveryDateS.EditValue.ToString());
			}
			catch
			{
				return;
			}
			try
			{
				DeliveryDateE = DateTime.Parse(this.dteDeliveryDateE.EditValue.ToString());
			}
			catch
			{
				return;
			}
			try
			{
				FormDateS = DateTime.Parse(this.dteFormDateS.EditValue.ToString());
			}
			catch
			{
				return;
			}
			try
			{
				FormDateE  = DateTime.Parse(this.dteFormDateE.EditValue.ToString());
			}
			catch
			{
				return;
			}
			// Dates are sent as year-month-day without zero padding, for example 2024-3-5, and the
			// fifth argument is 1 or 0 for the stock checkbox.
			string	SQLQuery = "execute ordermra '" + DeliveryDateS.Year.ToString() + "-" + DeliveryDateS.Month.ToString() + "-" + DeliveryDateS.Day.ToString() + "','"
				+ DeliveryDateE.Year.ToString() + "-" + DeliveryDateE.Month.ToString() + "-" + DeliveryDateE.Day.ToString()+ "','"
				+ FormDateS.Year.ToString() + "-" + FormDateS.Month.ToString() + "-" + FormDateS.Day.ToString() + "','"
				+ FormDateE.Year.ToString() + "-" + FormDateE.Month.ToString() + "-" + FormDateE.Day.ToString()+ "',";
			if (this.chkUseStock.Checked)
				SQLQuery = SQLQuery + "1";
			else
				SQLQuery = SQLQuery + "0";

			clsDbCommon ClsDbCommon=new clsDbCommon();

			CommonForms.Wait ObjWait = new Wait();
			ObjWait.Msg = "请在加载数据,请稍候...";	//"Loadding data, please wait...";
			ObjWait.LoadForm();

			this.Cursor = Cursors.WaitCursor;
			Application.DoEvents();

			// The procedure is queried only when the cache is empty; if that query also yields
			// nothing, the cursor and wait form are restored and the grid keeps its old data.
			if (this.ds==null)
				ds = ClsDbCommon.GetCachedDataset(SQLQuery);
			if (this.ds==null)
			{
				this.Cursor = Cursors.Default;
				ObjWait.Close();
				return;
			}
 
			if (this.txtMaterialNO.Text!="")
			{
				// Material number matches as a prefix and material name as a substring; single
				// quotes are doubled so they stay literal inside the DataTable filter expression.
				strFilter = "materialno like '" + this.txtMaterialNO.Text.Replace("'", "''") + "%'";
			}
			if (this.txtMaterialName.Text!="")
			{
				if (strFilter.Length > 0)
				{
					strFilter += " and materialname like '%" + this.txtMaterialName.Text.Replace("'", "''") + "%'";
				}
				else
				{
					strFilter = "materialname like '%" + this.txtMaterialName.Text.Replace("'", "''") + "%'";
				}
			}
			// This filter needs both an operator and a value. Text that doesn't convert becomes 0,
			// so choosing > and typing 5 gives netqty>5, while typing abc gives netqty>0.
			if (this.cbeOPerators.SelectedIndex != -1 && this.txtNetQty.Text != "")
			{
				double dblNetQty = 0;
				try
				{
					dblNetQty = Convert.ToDouble(this.txtNetQty.Text);
				}
				catch
				{
				}
				if (strFilter.Length > 0)
				{
					strFilter += " and netqty" + this.cbeOPerators.Text + dblNetQty;
				}
				else
				{
					strFilter =  "netqty" + this.cbeOPerators.Text + dblNetQty;
				}
			}

			DataRow[] rows;

			if (strFilter!="")
			{
				rows = this.ds.Tables[0].Select(strFilter);
			}
			else
			{
				rows = this.ds.Tables[0].Select();
			}
	
			// Clone copies only the schema, so matching rows are copied field by field into a
			// separate table, and the grid holds none of the rows of ds.
			dt = this.ds.Tables[0].Clone();
			for(int i=0; i < rows.Length; i++) 
			{
				DataRow row = dt.NewRow();
				for (int j=0 ; j< dt.Columns.Count; j++)
				{
					row[j] = rows[i][j];
				}
				dt.Rows.Add(row);
			}
		
			this.gridControl1.DataSource = dt;
			this.Cursor = Cursors.Default;
			ObjWait.Close();

		}

		/// <summary>
		/// Needs at least twelve columns, since it addresses indexes 0 to 11; it returns early when
		/// LoadData bound nothing, leaving the columns at their defaults.
		/// </summary>
		private void InitGrid()
		{

			if(this.gridControl1.DataSource==null)return;

			this.gridView1.Columns[0].Visible  = false;
			this.gridView1.Columns[1].Width = 100;
			this.gridView1.Columns[2].Width = 250;
			this.gridView1.Columns[3].Width = 60;
			this.gridView1.Columns[4].Width = 60;
			this.gridView1.Columns[5].Width = 60;
			this.gridView1.Columns[6].Width = 60;
			this.gridView1.Columns[7].Width = 60;
			this.gridView1.Columns[8].Width = 60;
			this.gridView1.Columns[9].Width = 60;
			this.gridView1.Columns[10].Width = 60;
			this.gridView1.Columns[11].Width = 60;
			
			this.gridView1.Columns[1].Caption  = Dictionary["MaterialNO"];
			this.gridView1.Columns[2].Caption  =  Dictionary["MaterialName"];
			this.gridView1.Columns[3].Caption  = Dictionary["RequiredQty"];
			this.gridView1.Columns[4].Caption  =  Dictionary["StockBalance"];
			this.gridView1.Columns[5].Caption  =  Dictionary["SafeStock"];
			this.gridView1.Columns[6].Caption  =  Dictionary["PurchasingQty"];
			this.gridView1.Columns[7].Caption  =  Dictionary["ManufacturingQty"];
			this.gridView1.Columns[8].Caption  =  Dictionary["UnShippedQty"];
			this.gridView1.Columns[9].Caption  =  Dictionary["UnDrawQty"];
			this.gridView1.Columns[10].Caption  =  Dictionary["NetQty"];
			this.gridView1.Columns[11].Caption  =  "净需求";
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderMRA));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.dteFormDateE = new DevExpress.XtraEditors.DateEdit();
			this.dteFormDateS = new DevExpress.XtraEditors.DateEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.cbeOPerators = new DevExpress.XtraEditors.ComboBoxEdit();
			this.txtNetQty = new DevExpress.XtraEditors.TextEdit();
			this.lblNetQty = new System.Windows.Forms.Label();
			this.chkUseStock = new DevExpress.XtraEditors.CheckEdit();
			this.txtMaterialNO = new DevExpress.XtraEditors.TextEdit();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.lblMaterialName = new System.Windows.Forms.Label();
			this.txtMaterialName = new DevExpress.XtraEditors.TextEdit();
			this.lblMaterialNO = new System.Windows.Forms.Label();
			this.lblTO = new System.Windows.Forms.Label();
			this.dteDeliveryDateE = new DevExpress.XtraEditors.DateEdit();
			this.dteDeliveryDateS = new DevExpress.XtraEditors.DateEdit();
			this.lblDeliveryDate = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dteFormDateE.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dteFormDateS.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeOPerators.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNetQty.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUseStock.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMaterialNO.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dteDeliveryDateE.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dteDeliveryDateS.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(780, 32);
			this.panel1.TabIndex = 2;
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton4,
																						this.toolBarButton3,
																						this.toolBarButton5,
																						this.toolBarButton1,
																						this.toolBarButton2,
																						this.toolBarButton6});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(780, 28);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 1;
			this.toolBarButton4.Name = "toolBarButton4";
			this.toolBarButton4.Tag = "ToPQ";
			this.toolBarButton4.Text = "转请购单";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 0;
			this.toolBarButton3.Name = "toolBarButton3";
			this.toolBarButton3.Tag = "Setting";
			this.toolBarButton3.Text = "设置";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Name = "toolBarButton5";
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 2;
			this.toolBarButton1.Name = "toolBarButton1";
			this.toolBarButton1.Tag = "Print";
			this.toolBarButton1.Text = "打印";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Name = "toolBarButton2";
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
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
			this.panel3.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.label1,
																				 this.dteFormDateE,
																				 this.dteFormDateS,
																				 this.label2,
																				 this.cbeOPerators,
																				 this.txtNetQty,
																				 this.lblNetQty,
																				 this.chkUseStock,
																				 this.txtMaterialNO,
																				 this.btnCancel,
																				 this.btnOK,
																				 this.lblMaterialName,
																				 this.txtMaterialName,
																				 this.lblMaterialNO,
																				 this.lblTO,
																				 this.dteDeliveryDateE,
																				 this.dteDeliveryDateS,
																				 this.lblDeliveryDate});
			this.panel3.Location = new System.Drawing.Point(0, 36);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(648, 124);
			this.panel3.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(232, 36);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 23);
			this.label1.TabIndex = 38;
			this.label1.Text = "至";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dteFormDateE
			// 
			this.dteFormDateE.EditValue = new System.DateTime(2006, 10, 13, 0, 0, 0, 0);
			this.dteFormDateE.Location = new System.Drawing.Point(300, 36);
			this.dteFormDateE.Name = "dteFormDateE";
			this.dteFormDateE.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dteFormDateE.Size = new System.Drawing.Size(128, 23);
			this.dteFormDateE.TabIndex = 37;
			this.dteFormDateE.EditValueChanged += new System.EventHandler(this.dteDeliveryDateS_EditValueChanged);
			// 
			// dteFormDateS
			// 
			this.dteFormDateS.EditValue = new System.DateTime(2006, 10, 13, 0, 0, 0, 0);
			this.dteFormDateS.Location = new System.Drawing.Point(80, 36);
			this.dteFormDateS.Name = "dteFormDateS";
			this.dteFormDateS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dteFormDateS.Size = new System.Drawing.Size(128, 23);
			this.dteFormDateS.TabIndex = 36;
			this.dteFormDateS.EditValueChanged += new System.EventHandler(this.dteDeliveryDateS_EditValueChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(4, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 35;
			this.label2.Text = "订购日期:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbeOPerators
			// 
			this.cbeOPerators.EditValue = "";
			this.cbeOPerators.Location = new System.Drawing.Point(80, 92);
			this.cbeOPerators.Name = "cbeOPerators";
			this.cbeOPerators.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeOPerators.Properties.Items.AddRange(new object[] {
																		 "=",
																		 ">",
																		 "<"});
			this.cbeOPerators.Size = new System.Drawing.Size(128, 23);
			this.cbeOPerators.TabIndex = 34;
			// 
			// txtNetQty
			// 
			this.txtNetQty.EditValue = "";
			this.txtNetQty.Location = new System.Drawing.Point(300, 92);
			this.txtNetQty.Name = "txtNetQty";
			this.txtNetQty.Size = new System.Drawing.Size(244, 23);
			this.txtNetQty.TabIndex = 33;
			// 
			// lblNetQty
			// 
			this.lblNetQty.Location = new System.Drawing.Point(4, 92);
			this.lblNetQty.Name = "lblNetQty";
			this.lblNetQty.Size = new System.Drawing.Size(72, 23);
			this.lblNetQty.TabIndex = 32;
			this.lblNetQty.Text = "可用量:";
			this.lblNetQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// chkUseStock
			// 
			this.chkUseStock.EditValue = true;
			this.chkUseStock.Location = new System.Drawing.Point(440, 8);
			this.chkUseStock.Name = "chkUseStock";
			this.chkUseStock.Properties.Caption = "使用库存";
			this.chkUseStock.Size = new System.Drawing.Size(104, 19);
			this.chkUseStock.TabIndex = 31;
			this.chkUseStock.EditValueChanged += new System.EventHandler(this.dteDeliveryDateS_EditValueChanged);
			// 
			// txtMaterialNO
			// 
			this.txtMaterialNO.EditValue = "";
			this.txtMaterialNO.Location = new System.Drawing.Point(80, 64);
			this.txtMaterialNO.Name = "txtMaterialNO";
			this.txtMaterialNO.Size = new System.Drawing.Size(128, 23);
			this.txtMaterialNO.TabIndex = 30;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(556, 52);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(76, 28);
			this.btnCancel.TabIndex = 29;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(556, 20);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(76, 28);
			this.btnOK.TabIndex = 28;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lblMaterialName
			// 
			this.lblMaterialName.Location = new System.Drawing.Point(220, 64);
			this.lblMaterialName.Name = "lblMaterialName";
			this.lblMaterialName.Size = new System.Drawing.Size(72, 23);
			this.lblMaterialName.TabIndex = 25;
			this.lblMaterialName.Text = "物料名称:";
			this.lblMaterialName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtMaterialName
			// 
			this.txtMaterialName.EditValue = "";
			this.txtMaterialName.Location = new System.Drawing.Point(300, 64);
			this.txtMaterialName.Name = "txtMaterialName";
			this.txtMaterialName.Size = new System.Drawing.Size(244, 23);
			this.txtMaterialName.TabIndex = 24;
			// 
			// lblMaterialNO
			// 
			this.lblMaterialNO.Location = new System.Drawing.Point(4, 64);
			this.lblMaterialNO.Name = "lblMaterialNO";
			this.lblMaterialNO.Size = new System.Drawing.Size(72, 23);
			this.lblMaterialNO.TabIndex = 22;
			this.lblMaterialNO.Text = "物料编号:";
			this.lblMaterialNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTO
			// 
			this.lblTO.Location = new System.Drawing.Point(232, 8);
			this.lblTO.Name = "lblTO";
			this.lblTO.Size = new System.Drawing.Size(36, 23);
			this.lblTO.TabIndex = 21;
			this.lblTO.Text = "至";
			this.lblTO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dteDeliveryDateE
			// 
			this.dteDeliveryDateE.EditValue = new System.DateTime(2006, 10, 13, 0, 0, 0, 0);
			this.dteDeliveryDateE.Location = new System.Drawing.Point(300, 8);
			this.dteDeliveryDateE.Name = "dteDeliveryDateE";
			this.dteDeliveryDateE.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dteDeliveryDateE.Size = new System.Drawing.Size(128, 23);
			this.dteDeliveryDateE.TabIndex = 20;
			this.dteDeliveryDateE.EditValueChanged += new System.EventHandler(this.dteDeliveryDateS_EditValueChanged);
			// 
			// dteDeliveryDateS
			// 
			this.dteDeliveryDateS.EditValue = new System.DateTime(2006, 10, 13, 0, 0, 0, 0);
			this.dteDeliveryDateS.Location = new System.Drawing.Point(80, 8);
			this.dteDeliveryDateS.Name = "dteDeliveryDateS";
			this.dteDeliveryDateS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dteDeliveryDateS.Size = new System.Drawing.Size(128, 23);
			this.dteDeliveryDateS.TabIndex = 19;
			this.dteDeliveryDateS.EditValueChanged += new System.EventHandler(this.dteDeliveryDateS_EditValueChanged);
			// 
			// lblDeliveryDate
			// 
			this.lblDeliveryDate.Location = new System.Drawing.Point(4, 8);
			this.lblDeliveryDate.Name = "lblDeliveryDate";
			this.lblDeliveryDate.Size = new System.Drawing.Size(72, 23);
			this.lblDeliveryDate.TabIndex = 18;
			this.lblDeliveryDate.Text = "交货日期:";
			this.lblDeliveryDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// panel2
			// 
			this.panel2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.gridControl1});
			this.panel2.Location = new System.Drawing.Point(0, 164);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(780, 260);
			this.panel2.TabIndex = 7;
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
			this.gridControl1.Size = new System.Drawing.Size(780, 260);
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
			// OrderMRA
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(780, 425);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel2,
																		  this.panel3,
																		  this.panel1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "OrderMRA";
			this.Text = "订单需求统计";
			this.Load += new System.EventHandler(this.OrderMRA_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dteFormDateE.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dteFormDateS.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeOPerators.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNetQty.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUseStock.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMaterialNO.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dteDeliveryDateE.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dteDeliveryDateS.Properties)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Order matters here: captions are set first, the dates are set before LoadData reads
		/// them, and InitGrid runs last because it needs the bound columns.
		/// </summary>
		private void OrderMRA_Load(object sender, System.EventArgs e)
		{
			InitUI();
			// SetPeriod1 puts the month's last day in both start editors and the first day in both
			// end editors, and SetPeriod puts them the other way round after the load. Each change
			// that alters a value fires the handler that disposes ds, so the next LoadData queries
			// again with the range that SetPeriod leaves.
			this.SetPeriod1();
			this.LoadData();
			this.SetPeriod();
			this.InitGrid();
		}

		private void SetPeriod1()
		{
			DateTime tmpDate;	
			// The parse yields the first day of the current month, for example 2024-3-01 in March
			// 2024; DaysInMonth then gives the last day, which is 31 for March and 29 for February
			// 2024.
			tmpDate = System.DateTime.Parse(System.DateTime.Now.Year.ToString()+"-"+System.DateTime.Now.Month.ToString()+"-01"); 
			this.dteDeliveryDateE.EditValue = tmpDate; 
			this.dteFormDateE.EditValue=tmpDate;
			tmpDate = System.DateTime.Parse(System.DateTime.Now.Year.ToString()+"-"+System.DateTime.Now.Month.ToString()+"-"
				+System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month).ToString()); 
			this.dteDeliveryDateS.EditValue = tmpDate;
			this.dteFormDateS.EditValue=tmpDate;
		}

		private void SetPeriod()
		{
			DateTime tmpDate;	
			tmpDate = System.DateTime.Parse(System.DateTime.Now.Year.ToString()+"-"+System.DateTime.Now.Month.ToString()+"-01"); 
			this.dteDeliveryDateS.EditValue=tmpDate; 
			this.dteFormDateS.EditValue=tmpDate;
			tmpDate = System.DateTime.Parse(System.DateTime.Now.Year.ToString()+"-"+System.DateTime.Now.Month.ToString()+"-"
				+System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month).ToString()); 
			this.dteDeliveryDateE.EditValue = tmpDate; 
			this.dteFormDateE.EditValue=tmpDate;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.LoadData();
		}


		/// <summary>
		/// Shared by all four date editors and the stock checkbox. These values are arguments of
		/// ordermra, so any change drops the cache. The text and net quantity filters don't drop
		/// it, because LoadData applies them locally.
		/// </summary>
		private void dteDeliveryDateS_EditValueChanged(object sender, System.EventArgs e)
		{
			if (this.ds!=null)
			{
				this.ds.Dispose();
				this.ds=null;
			}
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are dispatched by their Tag in lower case, so the Tag values set in
			// InitializeComponent must match these cases.
			switch( e.Button.Tag.ToString().ToLower() )		
			{

				case "topq":
					// The checks run in order: a selection, then a settings row, then a Yes/No
					// confirmation. Only Yes reaches ToPQ, and a false result from ToPQ shows a
					// generic error.
					if(this.gridView1.GetSelectedRows().Length==0)
					{
						MessageBox.Show("请选择需要转请购的项目!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
						return;
					}
					// ToPQ reads requisition type, organization and requester from the company's
					// production_settings row, so conversion is refused until that row exists.
					if (!Setted())
					{
						MessageBox.Show("请首选在设置按钮中进行转请购单参数设置!", "操作提示"
							, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
						return;
					}
					if(MessageBox.Show("您确定要将选中的配料单项中的净需求转为请购单吗?", 
						"转请购操作确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question )==DialogResult.No)
					{	
						return;
					}
					if(!this.ToPQ())
						MessageBox.Show(Dictionary["Msg_UnknownError"], Dictionary["Cap_OperationErrorTip"], MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;		

				case "setting":
					TOPQSettings  ObjTOPQSettings=new TOPQSettings ();
					ObjTOPQSettings.ShowDialog();
					return;

				case "print":
					DateTime DeliveryDateS;
					DateTime DeliveryDateE;
					try
					{
						DeliveryDateS = DateTime.Parse(this.dteDeliveryDateS.EditValue.ToString());
					}
					catch
					{
						return;
					}
					// Unlike LoadData, the report period is zero padded, for example 2024-03-05,
					// and only the delivery-date range is passed.
					string strSPeriod = DeliveryDateS.Year.ToString() + "-" + String.Format("{0,2:00}",DeliveryDateS.Month) + "-"
						+ String.Format("{0,2:00}",DeliveryDateS.Day);

					try
					{
						DeliveryDateE = DateTime.Parse(this.dteDeliveryDateE.EditValue.ToString());
					}
					catch
					{
						return;
					}
					string strEPeriod = DeliveryDateE.Year.ToString() + "-" + String.Format("{0,2:00}",DeliveryDateE.Month) + "-"
						+ String.Format("{0,2:00}",DeliveryDateE.Day);
					// Printing uses dt, so the report reflects the current local filters, and at
					// least one row is required.
					if(this.dt == null || this.dt.Rows.Count == 0)
					{
						MessageBox.Show("没有可打印的数据!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;						
					}

					//		1	7911	物料需求
					CommonForms.PrintingForm  printForm = new PrintingForm();
					printForm.MdiParent = this.MdiParent;
					CommonForms.Wait  objSplash = new Wait();
					// The wait form runs on its own thread while LoadForm blocks this one; that
					// thread is aborted once LoadForm returns.
					System.Threading.ThreadStart ts = new ThreadStart(objSplash.LoadForm);
					objSplash.Msg = Dictionary["LoadingReport"];
					System.Threading.Thread	_Thread = new Thread(ts);
					_Thread.Start();

					this.Cursor = Cursors.WaitCursor ;
					Application.DoEvents();
					int intRetCode = printForm.LoadForm(7911, dt, new string[2]{strSPeriod, strEPeriod});
					this.Cursor = Cursors.Default;
					_Thread.Abort();
					// A code of 0 shows the report form; -1 and -2 report template and data-source
					// errors and close the form; any other code shows nothing.
					if(intRetCode == 0)
					{
						
						printForm.Show();
					}
					else if(intRetCode == -1)
					{
						MessageBox.Show(Dictionary["Msg_ReportTemplateError"],  Dictionary["Cap_PrintErr"], MessageBoxButtons.OK, MessageBoxIcon.Error );
						printForm.Close();
					}
					else if(intRetCode == -2)
					{
						MessageBox.Show(Dictionary["Msg_ReportDataSourceErr"],  Dictionary["Cap_PrintErr"], MessageBoxButtons.OK, MessageBoxIcon.Error );
						printForm.Close();
					}

					return;

				case "exit":
					this.Close();
					break;
			}
		}

		/// <summary>
		/// Creates one requisition header through InsertRequestForm, then adds a detail line for
		/// each selected row whose column 10 value is below its column 3 value. It returns false
		/// when the settings, the header or its id can't be read, or when dt is null; the detail
		/// inserts are not checked.
		/// </summary>
		private bool ToPQ()
		{
			string strFormType = "", strOrganization = "", strRequester = "";
			DateTime CheckDate = DateTime.Now;

			int intFormID = 0;
			string strSQL = "select * from production_settings where companyid=" + Global.CompanyID.ToString();
			clsDbCommon  objDbCommon = new clsDbCommon();
			DataSet objDataSet = objDbCommon.GetCachedDataset(strSQL);
			if(objDataSet == null)		
				return false;
			if(objDataSet.Tables[0].Rows.Count == 0)
				return false;
			
			strFormType = objDataSet.Tables[0].Rows[0]["rqformtype"].ToString();
			strOrganization = objDataSet.Tables[0].Rows[0]["rqorganization"].ToString();
			strRequester = objDataSet.Tables[0].Rows[0]["requester"].ToString();

			if(this.gridView1.GetSelectedRows().Length == 0)
				return false;

			// Form type and organization are inserted unquoted, so they must be numeric text in
			// production_settings; the requester is quoted, with single quotes doubled. The
			// procedure must return the new form id in the first cell of its first row.
			strSQL = "execute InsertRequestForm '" +  System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day.ToString()
				+ "'," + strFormType + "," +strOrganization +",'"+ strRequester.Replace("'","''") + "','" + CheckDate.Year.ToString() + "-" + CheckDate.Month.ToString() + "-" + CheckDate.Day.ToString()
				+ "'," 
				+ SystemFramework.Global.UserID.ToString() + ",''";

			objDataSet = objDbCommon.GetCachedDataset(strSQL);
			if(objDataSet == null)		
				return false;
			if(objDataSet.Tables[0].Rows.Count == 0)
				return false;
			try
			{
				intFormID = Convert.ToInt32(objDataSet.Tables[0].Rows[0][0].ToString());
			}
			catch
			{
				return false;
			}
			if (dt==null)
				return false;

			for (int i= 0; i < this.gridView1.GetSelectedRows().Length; i++)
			{
				double dblQty = 0, dblNeedQty = 0;

				try
				{
					dblQty = Convert.ToDouble(this.gridView1.GetRowCellValue(this.gridView1.GetSelectedRows()[i], this.gridView1.Columns[3]));
				}
				catch
				{
					dblQty = 0;
				}
				try
				{
					dblNeedQty = Convert.ToDouble(this.gridView1.GetRowCellValue(this.gridView1.GetSelectedRows()[i], this.gridView1.Columns[10]));
				}
				catch
				{
					dblNeedQty = 0;
				}
				// The result is column 10 minus column 3, and only a negative result produces a
				// line, made positive: 20 - 120 = -100 gives 100. A cell that can't be read counts
				// as 0.
				dblQty = dblNeedQty - dblQty;
				if (dblQty<0)
				{
					dblQty = 0 - dblQty;

					// The material id from hidden column 0 is used to fetch ptos, which divides
					// the quantity. A ptos of 0 or a non-numeric ptos counts as 1, so 100 with
					// ptos 4 gives 25. If the material has no pbom_materials row, no line is
					// written for it.
					strSQL = "select ptos from pbom_materials where id=" + gridView1.GetRowCellValue(gridView1.GetSelectedRows()[i], gridView1.Columns[0]);
					objDataSet = objDbCommon.GetCachedDataset(strSQL);
					if(objDataSet == null)		
						return false;
					if (objDataSet.Tables[0].Rows.Count>0)
					{
						double dblTOS = 0;
						try
						{
							dblTOS = Convert.ToDouble( objDataSet.Tables[0].Rows[0][0].ToString());
						}
						catch
						{
							dblTOS = 1;
						}
						if (dblTOS == 0)
							dblTOS = 1;
						dblQty = dblQty/dblTOS;
					
						// sno is the selection position plus one, padded to four digits, so
						// skipped rows leave gaps: lines for the second and fourth selected rows
						// get 0002 and 0004. quantity and confirmqty receive the same value.
						strSQL = "insert into purchase_requestformdetails(formid,sno,materialid,requireddate,quantity,confirmqty) values(" 
							+ intFormID + ",'" + String.Format("{0,4:0000}", i+1) + "'," + this.gridView1.GetRowCellValue(this.gridView1.GetSelectedRows()[i], gridView1.Columns[0])
							+ ",'" + CheckDate.Year.ToString() + "-" + CheckDate.Month.ToString() + "-" + CheckDate.Day.ToString() 
							+ "'," + dblQty + "," + dblQty + ")";
						objDbCommon.ExecuteNonQuery(strSQL);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Runs the same query as ToPQ and returns true only when the company has a
		/// production_settings row.
		/// </summary>
		private bool Setted()
		{
			string strSQL = "select * from production_settings where companyid=" + Global.CompanyID.ToString();
			clsDbCommon  objDbCommon = new clsDbCommon();
			DataSet objDataSet = objDbCommon.GetCachedDataset(strSQL);
			if(objDataSet == null)		
				return false;
			if(objDataSet.Tables[0].Rows.Count == 0)
				return false;
			return true;
		}

		/// <summary>
		/// Clears the local filters and rebuilds dt from the cached ds without querying again,
		/// because none of the editors that drop the cache have changed.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.txtMaterialName.Text="";
			this.txtMaterialNO.Text="";
			this.txtNetQty.Text="";
			this.cbeOPerators.SelectedIndex = -1;
			this.LoadData();
		}
	}
}
