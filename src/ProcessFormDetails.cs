/*
 * A Windows Forms query screen that shows rows in a read-only grid, filtered by the criteria
 * panel, and can pass the same filter to a printed report. On load it sets the captions from the
 * resource dictionary, fills the two combo boxes from the database, sets the date range to the
 * current month and runs LoadData. LoadData builds two parallel SQL strings, sql for the grid and
 * rptSql for printing, and appends each active filter to both. The toolbar's Query button stores
 * an extra condition in ConditionString, which LoadData also appends; Refresh clears it; Print
 * hands rptSql to a printing form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Resources;
using SystemFramework.Dictionary;


namespace Production
{
	/// <summary>
	/// Summary description for ProcessFormDetails.
	/// </summary>
	public class ProcessFormDetails : System.Windows.Forms.Form
	{
		/// <summary>
		/// Static, so the resource assembly is loaded once per process; each form instance builds
		/// its own Dictionary from it, and InitUI and the message boxes look up their text by key.
		/// </summary>
		private static System.Reflection.Assembly asm =System.Reflection.Assembly.LoadFrom(SystemFramework.Global.ResourceDll);
		private SystemFramework.Dictionary.Dictionary Dictionary =new SystemFramework.Dictionary.Dictionary(asm,SystemFramework.Global.LanguageTag);
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		/// <summary>
		/// Rebuilt by every LoadData call and read only by Print, so it holds the filters of the
		/// last load, not edits made in the panel since then.
		/// </summary>
		private string rptSql="";
		private System.Windows.Forms.Panel panel3;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set by the Query button and cleared by Refresh; LoadData appends it after all panel
		/// filters.
		/// </summary>
		private string ConditionString="";
		/// <summary>
		/// Makes LoadData apply the configured column widths only on the first successful load, so
		/// later reloads do not reset them.
		/// </summary>
		private bool GridWidthSetted=false;
		/// <summary>
		/// Passed by ref to each Query dialog, so whatever that dialog stores here carries over to
		/// the next time it opens.
		/// </summary>
		private string cs="";
		private DevExpress.XtraEditors.ComboBoxEdit cbeWorkCenters;
		private DevExpress.XtraEditors.ComboBoxEdit cbeWPs;
		private System.Windows.Forms.Label lblWPs;
		private System.Windows.Forms.Label lblWorkCenters;
		private DevExpress.XtraEditors.TextEdit txtProcessFormNO;
		private System.Windows.Forms.Label lblProcessFormNO;
		private DevExpress.XtraEditors.DateEdit dteProcessDateE;
		private DevExpress.XtraEditors.DateEdit dteProcessDateS;
		private DevExpress.XtraEditors.TextEdit txtMaterialName;
		private DevExpress.XtraEditors.TextEdit txtMaterialNO;
		private DevExpress.XtraEditors.TextEdit txtJobNO;
		private System.Windows.Forms.Label lblProcessDate;
		private System.Windows.Forms.Label lblMaterialName;
		private System.Windows.Forms.Label lblMaterialNO;
		private System.Windows.Forms.Label lblTO;
		private System.Windows.Forms.Label lblJobNO;
		private DevExpress.XtraEditors.CheckEdit chkFilter;

		public ProcessFormDetails()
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessFormDetails));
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
			this.txtProcessFormNO = new DevExpress.XtraEditors.TextEdit();
			this.lblProcessFormNO = new System.Windows.Forms.Label();
			this.dteProcessDateE = new DevExpress.XtraEditors.DateEdit();
			this.dteProcessDateS = new DevExpress.XtraEditors.DateEdit();
			this.txtMaterialName = new DevExpress.XtraEditors.TextEdit();
			this.txtMaterialNO = new DevExpress.XtraEditors.TextEdit();
			this.txtJobNO = new DevExpress.XtraEditors.TextEdit();
			this.lblProcessDate = new System.Windows.Forms.Label();
			this.lblMaterialName = new System.Windows.Forms.Label();
			this.lblMaterialNO = new System.Windows.Forms.Label();
			this.lblTO = new System.Windows.Forms.Label();
			this.lblJobNO = new System.Windows.Forms.Label();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.chkFilter = new DevExpress.XtraEditors.CheckEdit();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbeWorkCenters.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeWPs.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtProcessFormNO.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dteProcessDateE.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dteProcessDateS.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMaterialNO.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtJobNO.Properties)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFilter.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(804, 32);
			this.panel1.TabIndex = 1;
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
			this.toolBar1.Size = new System.Drawing.Size(804, 28);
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
			this.panel3.Controls.Add(this.chkFilter);
			this.panel3.Controls.Add(this.cbeWorkCenters);
			this.panel3.Controls.Add(this.cbeWPs);
			this.panel3.Controls.Add(this.lblWPs);
			this.panel3.Controls.Add(this.lblWorkCenters);
			this.panel3.Controls.Add(this.txtProcessFormNO);
			this.panel3.Controls.Add(this.lblProcessFormNO);
			this.panel3.Controls.Add(this.dteProcessDateE);
			this.panel3.Controls.Add(this.dteProcessDateS);
			this.panel3.Controls.Add(this.txtMaterialName);
			this.panel3.Controls.Add(this.txtMaterialNO);
			this.panel3.Controls.Add(this.txtJobNO);
			this.panel3.Controls.Add(this.lblProcessDate);
			this.panel3.Controls.Add(this.lblMaterialName);
			this.panel3.Controls.Add(this.lblMaterialNO);
			this.panel3.Controls.Add(this.lblTO);
			this.panel3.Controls.Add(this.lblJobNO);
			this.panel3.Controls.Add(this.btnCancel);
			this.panel3.Controls.Add(this.btnOK);
			this.panel3.Location = new System.Drawing.Point(0, 36);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(739, 92);
			this.panel3.TabIndex = 5;
			// 
			// cbeWorkCenters
			// 
			this.cbeWorkCenters.EditValue = "";
			this.cbeWorkCenters.Location = new System.Drawing.Point(292, 32);
			this.cbeWorkCenters.Name = "cbeWorkCenters";
			this.cbeWorkCenters.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Down)});
			this.cbeWorkCenters.Size = new System.Drawing.Size(108, 23);
			this.cbeWorkCenters.TabIndex = 60;
			// 
			// cbeWPs
			// 
			this.cbeWPs.EditValue = "";
			this.cbeWPs.Location = new System.Drawing.Point(480, 32);
			this.cbeWPs.Name = "cbeWPs";
			this.cbeWPs.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Down)});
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
			// txtProcessFormNO
			// 
			this.txtProcessFormNO.EditValue = "";
			this.txtProcessFormNO.Location = new System.Drawing.Point(84, 4);
			this.txtProcessFormNO.Name = "txtProcessFormNO";
			this.txtProcessFormNO.Size = new System.Drawing.Size(120, 23);
			this.txtProcessFormNO.TabIndex = 56;
			// 
			// lblProcessFormNO
			// 
			this.lblProcessFormNO.Location = new System.Drawing.Point(4, 4);
			this.lblProcessFormNO.Name = "lblProcessFormNO";
			this.lblProcessFormNO.Size = new System.Drawing.Size(80, 23);
			this.lblProcessFormNO.TabIndex = 55;
			this.lblProcessFormNO.Text = "加工单号:";
			this.lblProcessFormNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dteProcessDateE
			// 
			this.dteProcessDateE.EditValue = new System.DateTime(2006, 11, 1, 0, 0, 0, 0);
			this.dteProcessDateE.Location = new System.Drawing.Point(480, 4);
			this.dteProcessDateE.Name = "dteProcessDateE";
			this.dteProcessDateE.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Down)});
			this.dteProcessDateE.Size = new System.Drawing.Size(108, 23);
			this.dteProcessDateE.TabIndex = 54;
			// 
			// dteProcessDateS
			// 
			this.dteProcessDateS.EditValue = new System.DateTime(2006, 11, 1, 0, 0, 0, 0);
			this.dteProcessDateS.Location = new System.Drawing.Point(292, 4);
			this.dteProcessDateS.Name = "dteProcessDateS";
			this.dteProcessDateS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Down)});
			this.dteProcessDateS.Size = new System.Drawing.Size(108, 23);
			this.dteProcessDateS.TabIndex = 53;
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
			// lblProcessDate
			// 
			this.lblProcessDate.Location = new System.Drawing.Point(208, 4);
			this.lblProcessDate.Name = "lblProcessDate";
			this.lblProcessDate.Size = new System.Drawing.Size(84, 23);
			this.lblProcessDate.TabIndex = 49;
			this.lblProcessDate.Text = "开工日期:";
			this.lblProcessDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
			this.btnCancel.Location = new System.Drawing.Point(596, 58);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(130, 25);
			this.btnCancel.TabIndex = 29;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(596, 30);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(130, 25);
			this.btnOK.TabIndex = 28;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// panel2
			// 
			this.panel2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Location = new System.Drawing.Point(0, 132);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(804, 292);
			this.panel2.TabIndex = 6;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// 
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(804, 292);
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
			// chkFilter
			// 
			this.chkFilter.EditValue = true;
			this.chkFilter.Location = new System.Drawing.Point(595, 7);
			this.chkFilter.Name = "chkFilter";
			this.chkFilter.Properties.Appearance.ForeColor = System.Drawing.Color.Red;
			this.chkFilter.Properties.Appearance.Options.UseForeColor = true;
			this.chkFilter.Properties.Caption = "不显示已完工项目";
			this.chkFilter.Size = new System.Drawing.Size(132, 19);
			this.chkFilter.TabIndex = 61;
			// 
			// ProcessFormDetails
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(804, 425);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ProcessFormDetails";
			this.Text = "加工明细查询";
			this.Load += new System.EventHandler(this.ProcessFormDetails_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbeWorkCenters.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeWPs.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtProcessFormNO.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dteProcessDateE.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dteProcessDateS.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMaterialNO.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtJobNO.Properties)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFilter.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Order matters: SetPeriod must run before LoadData, which reads the date editors;
		/// otherwise the fixed designer date would be used as both bounds.
		/// </summary>
		private void ProcessFormDetails_Load(object sender, System.EventArgs e)
		{
			InitUI();
			LoadWPs();
			LoadWorkCenters();
			SetPeriod();
			LoadData();
		}


		private void SetPeriod()
		{
			// Builds the first day of the current month by parsing "year-month-01"; the next step
			// uses DaysInMonth for the last day, e.g. month 2 in a non-leap year gives 28.
			System.DateTime fromperiod=System.DateTime.Parse(System.DateTime.Now.Year.ToString()+"-"+System.DateTime.Now.Month.ToString()+"-01");
			dteProcessDateS.EditValue=fromperiod;
			fromperiod=System.DateTime.Parse(System.DateTime.Now.Year.ToString()+"-"+System.DateTime.Now.Month.ToString()+"-"+System.DateTime.DaysInMonth(System.DateTime.Now.Year,System.DateTime.Now.Month).ToString());
			dteProcessDateE.EditValue=fromperiod;
		}
		/// <summary>
		/// Button indexes 0, 1, 3 and 5 follow the AddRange order; 2 and 4 are separators and have
		/// no text.
		/// </summary>
		private void InitUI()
		{
			toolBar1.Buttons[0].Text=Dictionary["btnQuery_Text"];
			toolBar1.Buttons[1].Text=Dictionary["btnRefresh_Text"];
			toolBar1.Buttons[3].Text=Dictionary["btnPrint_Text"];
			toolBar1.Buttons[5].Text=Dictionary["btnExit_Text"];
			lblJobNO.Text=Dictionary["JobNO"]+":";
			lblMaterialName.Text=Dictionary["MaterialName"]+":";
			lblMaterialNO.Text=Dictionary["MaterialNO"]+":";
			lblProcessDate.Text=Dictionary["ProcessDate"]+":";
			lblProcessFormNO.Text=Dictionary["ProcessFormNO"]+":";
			lblTO.Text=Dictionary["TO"];
			lblWorkCenters.Text=Dictionary["WorkCenters"]+":";
			lblWPs.Text=Dictionary["WPName"]+":";
			btnOK.Text=Dictionary["btnConfirm_Text"];
			btnCancel.Text=Dictionary["btnCancel_Text"];
		}
		private void LoadData()
		{
			DbCommon.clsSystemObjects pSysObj;
			string sql;
			System.DateTime fromperiod;
			// The same id 7906 is also passed to the Query and PrintingForm calls in
			// toolBar1_ButtonClick. This object supplies the base select clause, the report SQL,
			// the dataset and the column widths.
			pSysObj=new DbCommon.clsSystemObjects(7906,SystemFramework.Global.LanguageTag,
				SystemFramework.Global.SecurityLevel,SystemFramework.Global.CompanyCode);
			sql=pSysObj.GenerateSelectClause();
			rptSql=pSysObj.GetReportSQL();
			
			//作业单号
			if(txtJobNO.Text!="")
			{
				// Only sql is checked for "where", and the same keyword is then added to rptSql,
				// so both base strings must agree on whether they already contain a where clause.
				// The search is case-sensitive and starts at index 0.
				if(sql.IndexOf("where",0)>0)
				{
					// Doubling single quotes keeps the text inside the SQL literal; the trailing %
					// makes it a prefix match, so "A1" matches "A100".
					sql=sql+" and jobno like '"+txtJobNO.Text.Replace("'","''")+"%'";
					rptSql=rptSql+" and jobno like'"+txtJobNO.Text.Replace("'","''")+"%'";
				}
				else
				{
					sql=sql+" where jobno like '"+txtJobNO.Text.Replace("'","''")+"%'";
					rptSql=rptSql+" where jobno like'"+txtJobNO.Text.Replace("'","''")+"%'";
				}
			}
            //条件为加工数量-完成数量-取消数量>0
            if (chkFilter.Checked)
			{
				// Keeps only rows with quantity left to process: 10-6-4=0 is dropped, 10-6-3=1 is
				// kept.
				if(sql.IndexOf("where",0)>0)
				{
                    sql = sql + " and quantity-finishedqty-canceledqty>0";
                    rptSql = rptSql + " and quantity-finishedqty-canceledqty>0";
				}
				else
				{
                    sql = sql + " where quantity-finishedqty-canceledqty>0";
                    rptSql = rptSql + " where quantity-finishedqty-canceledqty>0";
				}
			}

			//加工单号
			if(txtProcessFormNO.Text!="")
			{
				if(sql.IndexOf("where",0)>0)
				{
					sql=sql+" and formno like '"+txtProcessFormNO.Text.Replace("'","''")+"%'";
					rptSql=rptSql+" and formno like '"+txtProcessFormNO.Text.Replace("'","''")+"%'";
				}
				else
				{
					sql=sql+" where formno like '"+txtProcessFormNO.Text.Replace("'","''")+"%'";
					rptSql=rptSql+" where formno like '"+txtProcessFormNO.Text.Replace("'","''")+"%'";
				}
			}
			//开工日期	起
			try
			{
				// A null EditValue makes ToString throw, which is caught; year 1900 is then used
				// as a sentinel, so any date in year 1900 means no lower bound.
				fromperiod=System.DateTime.Parse(this.dteProcessDateS.EditValue.ToString());
			}
			catch
			{
				fromperiod=System.DateTime.Parse("1900-01-01");
			}
			if(fromperiod.Year!=1900)
			{
				if(sql.IndexOf("where",0)>0)
				{
					// The date is written without zero padding, e.g. month 3 day 5 gives "-3-5";
					// how this literal compares with formdate is left to the database.
					sql=sql+" and formdate>='"+fromperiod.Year.ToString()+"-"+fromperiod.Month.ToString()+"-"+fromperiod.Day.ToString()+"'";
					rptSql=rptSql+" and formdate>='"+fromperiod.Year.ToString()+"-"+fromperiod.Month.ToString()+"-"+fromperiod.Day.ToString()+"'";
				}
				else
				{
					sql=sql+" where formdate>='"+fromperiod.Year.ToString()+"-"+fromperiod.Month.ToString()+"-"+fromperiod.Day.ToString()+"'";
					rptSql=rptSql+" where formdate>='"+fromperiod.Year.ToString()+"-"+fromperiod.Month.ToString()+"-"+fromperiod.Day.ToString()+"'";
				}
			}
			//开工日期	止
			try
			{
				fromperiod=System.DateTime.Parse(this.dteProcessDateE.EditValue.ToString());
			}
			catch
			{
				fromperiod=System.DateTime.Parse("1900-01-01");
			}
			if(fromperiod.Year!=1900)
			{
				if(sql.IndexOf("where",0)>0)
				{
					sql=sql+" and formdate<='"+fromperiod.Year.ToString()+"-"+fromperiod.Month.ToString()+"-"+fromperiod.Day.ToString()+"'";
					rptSql=rptSql+" and formdate<='"+fromperiod.Year.ToString()+"-"+fromperiod.Month.ToString()+"-"+fromperiod.Day.ToString()+"'";
				}
				else
				{
					sql=sql+" where formdate<='"+fromperiod.Year.ToString()+"-"+fromperiod.Month.ToString()+"-"+fromperiod.Day.ToString()+"'";
					rptSql=rptSql+" where formdate<='"+fromperiod.Year.ToString()+"-"+fromperiod.Month.ToString()+"-"+fromperiod.Day.ToString()+"'";
				}
			}
			//工作中心
			if(this.cbeWorkCenters.SelectedIndex!=-1)
			{
				if(sql.IndexOf("where",0)>0)
				{
					sql=sql+" and centername ='"+cbeWorkCenters.Text.Replace("'","''")+"'";
					rptSql=rptSql+" and centername ='"+cbeWorkCenters.Text.Replace("'","''")+"'";
				}
				else
				{
					sql=sql+" where centername ='"+cbeWorkCenters.Text.Replace("'","''")+"'";
					rptSql=rptSql+" where centername ='"+cbeWorkCenters.Text.Replace("'","''")+"'";
				}
			}
			//工序名称
			if(this.cbeWPs.SelectedIndex!=-1)
			{
				if(sql.IndexOf("where",0)>0)
				{
					sql=sql+" and wpname ='"+cbeWPs.Text.Replace("'","''")+"'";
					rptSql=rptSql+" and wpname ='"+cbeWPs.Text.Replace("'","''")+"'";
				}
				else
				{
					sql=sql+" where wpname ='"+cbeWPs.Text.Replace("'","''")+"'";
					rptSql=rptSql+" where wpname ='"+cbeWPs.Text.Replace("'","''")+"'";
				}
			}
			//物料编号
			if(txtMaterialNO.Text!="")
			{
				if(sql.IndexOf("where",0)>0)
				{
					sql=sql+" and materialno like '"+txtMaterialNO.Text.Replace("'","''")+"%'";
					rptSql=rptSql+" and materialno like '"+txtMaterialNO.Text.Replace("'","''")+"%'";
				}
				else
				{
					sql=sql+" where materialno like '"+txtMaterialNO.Text.Replace("'","''")+"%'";
					rptSql=rptSql+" where materialno like '"+txtMaterialNO.Text.Replace("'","''")+"%'";
				}
			}
			//物料名称
			if(txtMaterialName.Text!="")
			{
				if(sql.IndexOf("where",0)>0)
				{
					// Unlike the other text filters, the name has % on both sides, so it matches
					// anywhere in the material name.
					sql=sql+" and materialname like '%"+txtMaterialName.Text.Replace("'","''")+"%'";
					rptSql=rptSql+" and materialname like '%"+txtMaterialName.Text.Replace("'","''")+"%'";
				}
				else
				{
					sql=sql+" where materialname like '%"+txtMaterialName.Text.Replace("'","''")+"%'";
					rptSql=rptSql+" where materialname like '%"+txtMaterialName.Text.Replace("'","''")+"%'";
				}
			}
			
			if(ConditionString!="")
			{
				if(sql.IndexOf("where",0)>0)
				{
					// The parentheses keep any OR inside the query condition from binding to the
					// earlier AND terms; when it is the first condition it needs no grouping.
					sql=sql+" and ("+ConditionString+")";
					rptSql=rptSql+" and ("+ConditionString+")";
				}
				else
				{
					sql=sql+" where "+ConditionString;
					rptSql=rptSql+" where "+ConditionString;
				}
			}

			// The wait form and DoEvents let the message paint before the blocking query. On a
			// null dataset the cursor and wait form are restored and the grid keeps its previous
			// data.
			CommonForms.Wait wait=new CommonForms.Wait();
			wait.Msg="请在加载数据,请稍候...";
			wait.LoadForm();
			Cursor=System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();

			DataSet ds=pSysObj.GetCachedDataset(sql);
			if(ds==null)
			{
				this.Cursor=System.Windows.Forms.Cursors.Default;
				wait.Close();
				return;
			}
			
			gridControl1.DataSource=ds.Tables[0];
			//设置网格的宽度排列与数据库中表中字段的位置一致
			if(!GridWidthSetted)
			{
				// Widths are copied by position, so the grid's generated columns must follow the
				// order of pSysObj.Columns and be at least as many.
				for(int i=0;i<pSysObj.Columns.Length;i++)
				{
					gridView1.Columns[i].Width=pSysObj.Columns[i].GridColumnWidth;
				}
				GridWidthSetted=true;
			}

			this.Cursor=System.Windows.Forms.Cursors.Default;
			wait.Close();
		}
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			CommonForms.Query qry;
			System.DateTime d;
			string fromperiod,toperiod,wpname;
			CommonForms.PrintingForm rptfrm;
			CommonForms.Wait waitfrm;
			System.Threading.Thread thd;
			System.Threading.ThreadStart ts;
			int ret;
			// Buttons are told apart by their lower-cased Tag, not by index or caption.
			switch(e.Button.Tag.ToString().ToLower())
			{
				case "query":
					qry=new CommonForms.Query();
					// The dialog's returned condition replaces any earlier one, and the grid is
					// reloaded with it together with the current panel filters.
					ConditionString=qry.LoadForm(7906,ref cs);
					LoadData();
					break;
				case "refresh":
					ConditionString="";
					LoadData();
					break;
				case "print":
					try
					{
						d=System.DateTime.Parse(dteProcessDateS.EditValue.ToString());
					}
					catch
					{
						System.Windows.Forms.MessageBox.Show(Dictionary["Msg_DateError"],
							Dictionary["Cap_PrintErr"],System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						return;
					}
					// "{0,2:00}" pads to two digits, so month 3 becomes "03" and the report period
					// reads year-MM-dd, unlike the unpadded dates in LoadData.
					fromperiod=d.Year.ToString()+"-"+string.Format("{0,2:00}",d.Month)+"-"+string.Format("{0,2:00}",d.Day);
					try
					{
						d=System.DateTime.Parse(this.dteProcessDateE.EditValue.ToString());
					}
					catch
					{
						System.Windows.Forms.MessageBox.Show(Dictionary["Msg_DateError"],
							Dictionary["Cap_PrintErr"],System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						return;
					}
					toperiod=d.Year.ToString()+"-"+string.Format("{0,2:00}",d.Month)+"-"+string.Format("{0,2:00}",d.Day);
                    wpname = "";
					// With no procedure chosen the report gets "All" as its procedure name.
					if(cbeWPs.SelectedIndex==-1)
					{
                        wpname = "All";                      
					}
                    else
                    {
                        wpname = cbeWPs.Text;
                    }

					rptfrm=new CommonForms.PrintingForm();
					rptfrm.MdiParent=this.MdiParent;
					waitfrm=new CommonForms.Wait();
					// The wait form runs on a separate thread so it can show while the report
					// loads on this thread; that thread is stopped once LoadForm returns.
					ts=new System.Threading.ThreadStart(waitfrm.LoadForm);
					waitfrm.Msg=Dictionary["LoadingReport"];
					thd=new System.Threading.Thread(ts);
					thd.Start();
					this.Cursor=System.Windows.Forms.Cursors.WaitCursor;
					System.Windows.Forms.Application.DoEvents();
					// Uses rptSql from the last LoadData. A return of 0 shows the report, -1
					// reports a template error, and any other value reports a data-source error.
					ret=rptfrm.LoadForm(7906,rptSql,fromperiod,toperiod,wpname);
					this.Cursor=System.Windows.Forms.Cursors.Default;
					thd.Abort();
					if(ret==0)
					{
						rptfrm.Show();
					}
					else if(ret==-1)
					{
						System.Windows.Forms.MessageBox.Show(Dictionary["Msg_ReportTemplateError"],
							Dictionary["Cap_PrintErr"],System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						rptfrm.Close();
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(Dictionary["Msg_ReportDataSourceErr"],
							Dictionary["Cap_PrintErr"],System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						rptfrm.Close();
					}
					break;
				case "exit":
					this.Close();
					break;
			}
		}
		/// <summary>
		/// Fills the procedure list in wpno order; a null dataset returns early and leaves the
		/// existing items in place.
		/// </summary>
		private void LoadWPs()
		{
			string sql="select wpname from engineering_workingprocedures order by wpno";
			DbCommon.clsDbCommon dbc=new DbCommon.clsDbCommon();
			DataSet ds=dbc.GetCachedDataset(sql);
			if(ds==null) return;
			cbeWPs.Properties.Items.Clear();
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				cbeWPs.Properties.Items.Add(ds.Tables[0].Rows[i]["wpname"].ToString());
			}
		}
		private void LoadWorkCenters()
		{
			// The company filter is the numeric CompanyID joined directly into the SQL text; items
			// are ordered by centerno.
			string sql="select centername from production_workcenters where companyid="+SystemFramework.Global.CompanyID.ToString()+" order by centerno";
			DbCommon.clsDbCommon dbc=new DbCommon.clsDbCommon();
			DataSet ds=dbc.GetCachedDataset(sql);
			if(ds==null) return;
			cbeWorkCenters.Properties.Items.Clear();
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				cbeWorkCenters.Properties.Items.Add(ds.Tables[0].Rows[i]["centername"].ToString());
			}

		}
		
		/// <summary>
		/// Reloads the grid with the panel's current values; the Enter key triggers this as well,
		/// since btnOK is the AcceptButton.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			LoadData();
		}
		
		/// <summary>
		/// Clears only the text boxes and combo selections; the dates, the completed-items checkbox
		/// and ConditionString stay as they are, and the grid is not reloaded.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			txtProcessFormNO.Text="";
			txtJobNO.Text="";
			cbeWorkCenters.SelectedIndex=-1;
			cbeWPs.SelectedIndex=-1;
			txtMaterialNO.Text="";
			txtMaterialName.Text="";
		}

	}
}
