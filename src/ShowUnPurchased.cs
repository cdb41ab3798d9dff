/*
 * Shows, in a modal window, the current company's requisition lines for one material that are not
 * fully received. LoadForm stores the material ID and opens the dialog. On Load, LoadData binds
 * the query's first table, and InitGrid then sets widths and captions by column position, so both
 * must follow the SELECT order. A null dataset leaves the grid empty and InitGrid does nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using SystemFramework;
namespace Production
{
	/// <summary>
	/// Shows, for one material, the requisition lines not yet received.
	/// </summary>
	public class ShowUnPurchased : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private int MaterialID;
		public ShowUnPurchased()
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel1.Controls.Add(this.gridControl1);
			this.panel1.Location = new System.Drawing.Point(2, 6);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(647, 339);
			this.panel1.TabIndex = 9;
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
			this.gridControl1.Size = new System.Drawing.Size(647, 339);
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
			// ShowUnPurchased
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(652, 349);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowUnPurchased";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "请购未到明细";
			this.Load += new System.EventHandler(this.ShowUnPurchased_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void LoadForm(int materialID)
		{
			MaterialID = materialID;
			ShowDialog();
		}

		private void LoadData()
		{
			string sqlStr="";
			DbCommon.clsDbCommon dbCom = new DbCommon.clsDbCommon();
			// One line per requisition line of the current company (through its prefix) not fully
			// received, as dbo.GetUnPurchasedQty sums them: the open purchase quantity in stock units
			// (times ptos, 0 read as 1).
			sqlStr = "select b.formno,b.formdate,a.requireddate,d.materialno,d.materialname + case when d.standard is null or d.standard='' then '' else ' ' + d.standard end as materialname,a.quantity,a.receivedqty,(a.quantity-a.receivedqty)*case when d.ptos is null or d.ptos=0 then 1 else d.ptos end as unpurchasedqty,e.unitcode from purchase_requestformdetails a left join purchase_requestforms b on a.formid=b.id left join purchase_formnoprefixes c on b.formtype=c.id left join pbom_materials d on a.materialid=d.id left join basedata_metricunits e on d.stockunit=e.id where a.materialid=@p0 and c.companyid=@p1 and a.quantity>a.receivedqty order by b.formno";
			// MaterialID fills @p0 and Global.CompanyID fills @p1. Only the open quantity is
			// multiplied by ptos: ordered 10, received 4 and ptos 12 show as 10, 4 and 72, and
			// with ptos null or 0 the open quantity is 6. A line whose receivedqty is NULL fails
			// a.quantity>a.receivedqty and is left out.
			DataSet ds = dbCom.GetCachedDataset(sqlStr,MaterialID,Global.CompanyID);
			if(ds==null)
				return ;
			gridControl1.DataSource = ds.Tables[0];
		}

		/// <summary>
		/// Nine columns by position: 0 requisition number, 1 its date, 2 required date, 3 material
		/// number, 4 name with spec, 5 requested, 6 received, 7 open in stock units, 8 stock unit.
		/// </summary>
		private void InitGrid()
		{
			// With no DataSource there are no columns to index.
			if(gridControl1.DataSource == null)
				return ;
			gridView1.Columns[0].Width = 100;
			gridView1.Columns[1].Width = 90;
			gridView1.Columns[2].Width = 90;
			gridView1.Columns[3].Width = 100;
			gridView1.Columns[4].Width = 250;
			gridView1.Columns[5].Width = 100;
			gridView1.Columns[6].Width = 100;
			gridView1.Columns[7].Width = 100;
			gridView1.Columns[8].Width = 100;
			gridView1.Columns[0].Caption = "请购单号";
			gridView1.Columns[1].Caption = "请购日期";
			gridView1.Columns[2].Caption = "需求日期";
			gridView1.Columns[3].Caption = "物料编号";
			gridView1.Columns[4].Caption = "物料名称";
			gridView1.Columns[5].Caption = "请购数量";
			gridView1.Columns[6].Caption = "已收数量";
			gridView1.Columns[7].Caption = "未到数量";
			gridView1.Columns[8].Caption = "库存单位";
		}

		private void ShowUnPurchased_Load(object sender, System.EventArgs e)
		{
			// Order matters: InitGrid indexes the columns that binding in LoadData creates.
			LoadData();
			InitGrid();
		}
	}
}
