/*
 * Shows, in a fixed-size modal window, every checked sale order line for one material in the
 * current company, along with its ordered, shipped, returned and still-unshipped quantities. A
 * caller passes the material id to LoadForm, which stores it and opens the dialog. The Load event
 * then runs the query and sets the grid captions and widths.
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
	/// Summary description for ShowUnShipped.
	/// </summary>
	public class ShowUnShipped : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set by LoadForm before ShowDialog, because the Load handler reads it to build the query.
		/// </summary>
		private int MaterialID;
		public ShowUnShipped()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowUnShipped));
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
			// ShowUnShipped
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(652, 349);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowUnShipped";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "订单未交明细";
			this.Load += new System.EventHandler(this.ShowUnShipped_Load);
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
			// Counts only shipments and returns whose headers are checked. Unshipped is quantity
			// minus shipped plus returned, with missing totals taken as 0: ordering 100 with 60
			// shipped and 10 returned gives 50. The standard text is appended to the material name
			// with no separator, and the company filter goes through the order's prefix row.
			sqlStr = "select b.formno,b.formdate,d.materialno,d.materialname + case when d.standard is null or d.standard='' then '' else d.standard end as materialname,a.quantity,f.shippedqty,g.returnedqty,a.quantity-case when f.shippedqty is null then 0 else f.shippedqty end + case when g.returnedqty is null then 0 else g.returnedqty end as unshippedqty,e.unitcode from sale_orderdetails a left join sale_orders b on a.formid=b.id left join sale_formnoprefixes c on b.formtype=c.id left join pbom_materials d on a.materialid=d.id left join basedata_metricunits e on d.stockunit=e.id left join (select sum(a.shipqty) as shippedqty,a.orderdetailid from sale_shipmentdetails a left join sale_shipments b on a.formid=b.id where b.checked=1 group by a.orderdetailid ) f on a.id=f.orderdetailid left join (select sum(a.quantity) as returnedqty,a.orderdetailid from sale_returndetails a left join sale_returns b on a.formid=b.id where b.checked=1 group by a.orderdetailid ) g on a.id=g.orderdetailid where b.checked=1 and a.materialid="+MaterialID+" and c.companyid="+Global.CompanyID+" order by b.formno";
			DataSet ds = dbCom.GetCachedDataset(sqlStr);
			// On a failed query the grid keeps no data source, and InitGrid then skips its setup.
			if(ds==null)
				return ;
			gridControl1.DataSource = ds.Tables[0];
		}

		/// <summary>
		/// Column indexes follow the nine columns of the select in order, so changing the query
		/// means updating these widths and captions as well.
		/// </summary>
		private void InitGrid()
		{
			if(gridControl1.DataSource == null)
				return ;
			gridView1.Columns[0].Width = 100;
			gridView1.Columns[1].Width = 100;
			gridView1.Columns[2].Width = 100;
			gridView1.Columns[3].Width = 250;
			gridView1.Columns[4].Width = 100;
			gridView1.Columns[5].Width = 100;
			gridView1.Columns[6].Width = 100;
			gridView1.Columns[7].Width = 100;
			gridView1.Columns[8].Width = 100;
			gridView1.Columns[0].Caption = "订单号码";
			gridView1.Columns[1].Caption = "订单日期";
			gridView1.Columns[2].Caption = "物料编号";
			gridView1.Columns[3].Caption = "物料名称";
			gridView1.Columns[4].Caption = "订单数量";
			gridView1.Columns[5].Caption = "出货数量";
			gridView1.Columns[6].Caption = "退货数量";
			gridView1.Columns[7].Caption = "未交数量";
			gridView1.Columns[8].Caption = "库存单位";
		}

		private void ShowUnShipped_Load(object sender, System.EventArgs e)
		{
			// The grid needs its data before InitGrid runs, since its columns come from the bound
			// table.
			LoadData();
			InitGrid();
		}
	}
}
