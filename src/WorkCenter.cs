/*
 * An editor form for one production work-center record, built on the shared Editor base, which
 * drives it through the protected overrides below. LoadCompanies fills the organization combo from
 * the company structure. LoadData then reads the row for the current ID and selects the matching
 * combo item, so the combo has to be filled before LoadData can select anything. GetNextID moves
 * between records in center-number order. IsValidated checks the required fields, and SaveData
 * inserts or updates the row, writing a new identity back into ID and OldID.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using DbCommon;
using CommonForms;
using SystemFramework;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System.Drawing.Printing;

namespace Production
{
	/// <summary>
	/// 工作中心。
	/// </summary>
	public class WorkCenter : CommonForms.Editor
	{
		private System.Windows.Forms.Label lblDescription;
		private DevExpress.XtraEditors.MemoEdit mmeDescription;
		private System.Windows.Forms.Label lblCenterName;
		private System.Windows.Forms.Label lblCenterNO;
		private System.Windows.Forms.Label lblIsKeyCenter;
		private DevExpress.XtraEditors.RadioGroup rbgIsKeyCenter;
		private DevExpress.XtraEditors.TextEdit txtCenterName;
		private DevExpress.XtraEditors.TextEdit txtCenterNO;
		private DevExpress.XtraEditors.ComboBoxEdit cbeOrganization;
		private System.Windows.Forms.Label lblOrganization;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WorkCenter()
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

		protected override string GetBrief()
		{
			// Joins number and name with a comma, e.g. "WC01" and "Assembly" give "WC01,Assembly".
			return txtCenterNO.Text + "," + txtCenterName.Text;
		}

		protected override void DoSomething()
		{
			LoadCompanies();
		}

		private void LoadCompanies()
		{
			// Only rows flagged as root or company are listed, sorted by fullpath; if the dataset
			// comes back null the combo keeps its previous items.
			string strSQL = "select * from companystructure where roottag=1 or companytag=1 order by fullpath";

			clsDbCommon dbc = new clsDbCommon();
			
			DataSet ds = dbc.GetCachedDataset(strSQL);
			if( ds == null ) return;

			//加载数据到组合框
			this.cbeOrganization.Properties.Items.Clear();

			for( int i = 0 ; i < ds.Tables[0].Rows.Count ; i++ )
			{
				// Each item shows the organization text and carries the id as a string Value,
				// which LoadData matches against and SaveData writes into companyid.
				ComboItem ci = new ComboItem(ds.Tables[0].Rows[i]["organization"].ToString(),ds.Tables[0].Rows[i]["id"].ToString());
				this.cbeOrganization.Properties.Items.Add(ci);
			}
		}

		protected override void InitUI()
		{
			this.lblCenterNO.Text = Dictionary["CenterNO"] + ":";
			this.lblCenterName.Text = Dictionary["CenterName"] + ":";
			this.lblIsKeyCenter.Text = Dictionary["IsKeyCenter"] + ":";
			this.lblDescription.Text = Dictionary["Description"] + ":";
			// Item 0 holds value 1 (yes) and item 1 holds value 0 (no); SaveData maps index 0 to
			// iskeycenter 1 in the same way.
			this.rbgIsKeyCenter.Properties.Items[0].Description = Dictionary["Yes"];
			this.rbgIsKeyCenter.Properties.Items[1].Description = Dictionary["No"];
		}

		protected override void InitCustomizedToolbarButtons()
		{
			toolBar1.Buttons[6].Visible = false;
			toolBar1.Buttons[7].Visible = false;
		}

		protected override void LoadData()
		{
			string strSQL = "select * from production_workcenters where id=" + ID.ToString();

			clsDbCommon dbc = new clsDbCommon();			
			DataSet ds = dbc.GetCachedDataset(strSQL);
			if( ds == null ) return;

			// An empty result means a new center: the fields are cleared, key center defaults to
			// yes, and the organization defaults to Global.CompanyID when that id is in the list;
			// otherwise the combo selection is left as it was.
			if( ds.Tables[0].Rows.Count == 0 ) //产生一个新的中心
			{
				this.txtCenterNO.Text = "";
				this.txtCenterName.Text = "";
				this.mmeDescription.Text = "";
				rbgIsKeyCenter.SelectedIndex = 0;
				
				for( int i = 0 ; i < this.cbeOrganization.Properties.Items.Count ; i  ++ )
				{
					if( (this.cbeOrganization.Properties.Items[i] as ComboItem).Value == Global.CompanyID.ToString() )
					{
						this.cbeOrganization.SelectedIndex = i;
						break;
					}
				}
			} 
			else
			{
				//从数据集中读取数据到相应的控件
				this.txtCenterNO.Text = ds.Tables[0].Rows[0]["centerno"].ToString();
				this.txtCenterName.Text = ds.Tables[0].Rows[0]["centername"].ToString();
				this.mmeDescription.Text = ds.Tables[0].Rows[0]["description"].ToString();
				for( int i = 0 ; i < this.cbeOrganization.Properties.Items.Count ; i  ++ )
				{
					// Values are compared as text, so "7" matches only an item whose Value is
					// exactly "7".
					if( (this.cbeOrganization.Properties.Items[i] as ComboItem).Value == ds.Tables[0].Rows[0]["companyid"].ToString() )
					{
						this.cbeOrganization.SelectedIndex = i;
						break;
					}
				}

				// Only a value whose text is "true" in any letter case selects yes; anything else,
				// including an empty value, selects no.
				if( ds.Tables[0].Rows[0]["iskeycenter"].ToString().ToLower() == "true" )
				{
					rbgIsKeyCenter.SelectedIndex = 0;
				}
				else
				{
					rbgIsKeyCenter.SelectedIndex = 1;
				}
			}
		}

		/// <summary>
		/// Direction 0 is first, 1 is previous, 2 is next and 3 is last, all by text order of
		/// centerno. For example, with current number "B02", previous is the highest centerno below
		/// "B02". Any other direction leaves the query empty.
		/// </summary>
		protected override int GetNextID(int Direction)
		{
			int iID = 0;

			string strSQL = "";
			// Single quotes are doubled so the number can sit inside the SQL string literals
			// below.
			string strCenterNO = this.txtCenterNO.Text.Replace("'","''");
			
			clsDbCommon dbc = new clsDbCommon();

			switch( Direction )
			{
				case 0:
					strSQL = "select top 1 id from production_workcenters order by centerno asc";
					break;
				case 1:
					strSQL = "select top 1 id from production_workcenters where centerno<'" + strCenterNO + "' order by centerno desc";
					break;
				case 2:
					strSQL = "select top 1 id from production_workcenters where centerno>'" + strCenterNO + "' order by centerno asc";
					break;
				case 3:
					strSQL = "select top 1 id from production_workcenters order by centerno desc";
					break;
			}

			DataSet ds = dbc.GetCachedDataset(strSQL);
			if( ds == null ) return 0;
			// Zero signals that there is no record in that direction, for example asking for the
			// next record from the last one; an unparseable id also gives zero.
			if( ds.Tables[0].Rows.Count == 0 ) return 0;

			try
			{
				iID = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
			}
			catch
			{
				iID = 0;
			}
			
			return iID;
		}

		protected override bool IsValidated()
		{
			if( this.txtCenterNO.Text == "" )
			{
				MessageBox.Show("请输入中心编号!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}

			if( this.txtCenterName.Text == "" )
			{
				MessageBox.Show("请输入中心名称!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}

			// This check guarantees that SaveData's SelectedItem cast has an item to read.
			if( this.cbeOrganization.SelectedIndex == -1 )
			{
				MessageBox.Show("请选择所属公司!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}

			return true;
		}

		protected override bool SaveData()
		{
			string strSQL = "" ;
			clsDbCommon dbc = new clsDbCommon();
			int iTag = 0;

			if( rbgIsKeyCenter.SelectedIndex == 0 )
			{
				iTag = 1;
			}
			else
			{
				iTag = 0;
			}
			
			if( EditingStatus == OperationType.Add ) //产生一个新的记录
			{
				// The insert and "select @@identity" run as one batch, so the returned dataset
				// carries the new row's id, which becomes both ID and OldID.
				strSQL = "insert into production_workcenters(centerno,centername,iskeycenter,description,companyid) values('" + 
					this.txtCenterNO.Text.Replace("'","''") + "','" + this.txtCenterName.Text.Replace("'","''") + "'," + iTag.ToString() + ",'" + 
					this.mmeDescription.Text.Replace("'","''") + "'," + (this.cbeOrganization.SelectedItem as ComboItem).Value + ");select @@identity" ;
					
				DataSet dsReturned = dbc.GetCachedDataset(strSQL) ;
				if( dsReturned == null ) return false ;
				if( dsReturned.Tables[0].Rows.Count == 0 ) return false ;
				ID = Convert.ToInt32(dsReturned.Tables[0].Rows[0][0].ToString()) ;
				OldID = ID ;
			}
			else
			{
				strSQL = "update production_workcenters set centerno='" + this.txtCenterNO.Text.Replace("'","''") + "',centername='" + this.txtCenterName.Text.Replace("'","''") + "',iskeycenter=" 
					+ iTag.ToString() + ",description='" + this.mmeDescription.Text.Replace("'","''")  + "',companyid=" + (this.cbeOrganization.SelectedItem as ComboItem).Value + " where id=" + ID.ToString() ;

				// Any non-zero result from ExecuteNonQuery is treated as failure here, and zero as
				// success.
				if( dbc.ExecuteNonQuery(strSQL) != 0 ) return false;
			}

			return true;
		}

		/// <summary>
		/// Designer-built layout. The radio group's item order (1 "是", then 0 "否") is what InitUI,
		/// LoadData and SaveData index into, and the BeginInit/EndInit calls bracket the editors'
		/// property setup.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbeOrganization = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblOrganization = new System.Windows.Forms.Label();
			this.rbgIsKeyCenter = new DevExpress.XtraEditors.RadioGroup();
			this.lblDescription = new System.Windows.Forms.Label();
			this.mmeDescription = new DevExpress.XtraEditors.MemoEdit();
			this.lblIsKeyCenter = new System.Windows.Forms.Label();
			this.txtCenterName = new DevExpress.XtraEditors.TextEdit();
			this.lblCenterName = new System.Windows.Forms.Label();
			this.txtCenterNO = new DevExpress.XtraEditors.TextEdit();
			this.lblCenterNO = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.cbeOrganization.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbgIsKeyCenter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCenterName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCenterNO.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Size = new System.Drawing.Size(486, 41);
			// 
			// cbeOrganization
			// 
			this.cbeOrganization.EditValue = "";
			this.cbeOrganization.Location = new System.Drawing.Point(120, 143);
			this.cbeOrganization.Name = "cbeOrganization";
			this.cbeOrganization.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeOrganization.Size = new System.Drawing.Size(268, 23);
			this.cbeOrganization.TabIndex = 115;
			// 
			// lblOrganization
			// 
			this.lblOrganization.Location = new System.Drawing.Point(48, 143);
			this.lblOrganization.Name = "lblOrganization";
			this.lblOrganization.Size = new System.Drawing.Size(72, 23);
			this.lblOrganization.TabIndex = 116;
			this.lblOrganization.Text = "所属公司:";
			this.lblOrganization.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// rbgIsKeyCenter
			// 
			this.rbgIsKeyCenter.Location = new System.Drawing.Point(120, 113);
			this.rbgIsKeyCenter.Name = "rbgIsKeyCenter";
			this.rbgIsKeyCenter.Properties.Appearance.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.rbgIsKeyCenter.Properties.Appearance.Options.UseBackColor = true;
			this.rbgIsKeyCenter.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rbgIsKeyCenter.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
																												  new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "是"),
																												  new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "否")});
			this.rbgIsKeyCenter.Size = new System.Drawing.Size(192, 24);
			this.rbgIsKeyCenter.TabIndex = 50;
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(24, 177);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(92, 23);
			this.lblDescription.TabIndex = 49;
			this.lblDescription.Text = "备注:";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mmeDescription
			// 
			this.mmeDescription.EditValue = "";
			this.mmeDescription.Location = new System.Drawing.Point(120, 177);
			this.mmeDescription.Name = "mmeDescription";
			this.mmeDescription.Size = new System.Drawing.Size(268, 40);
			this.mmeDescription.TabIndex = 9;
			// 
			// lblIsKeyCenter
			// 
			this.lblIsKeyCenter.Location = new System.Drawing.Point(24, 111);
			this.lblIsKeyCenter.Name = "lblIsKeyCenter";
			this.lblIsKeyCenter.Size = new System.Drawing.Size(92, 23);
			this.lblIsKeyCenter.TabIndex = 40;
			this.lblIsKeyCenter.Text = "是否关键中心:";
			this.lblIsKeyCenter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCenterName
			// 
			this.txtCenterName.EditValue = "";
			this.txtCenterName.Location = new System.Drawing.Point(120, 81);
			this.txtCenterName.Name = "txtCenterName";
			this.txtCenterName.Size = new System.Drawing.Size(268, 23);
			this.txtCenterName.TabIndex = 4;
			// 
			// lblCenterName
			// 
			this.lblCenterName.Location = new System.Drawing.Point(24, 81);
			this.lblCenterName.Name = "lblCenterName";
			this.lblCenterName.Size = new System.Drawing.Size(92, 23);
			this.lblCenterName.TabIndex = 36;
			this.lblCenterName.Text = "中心名称:";
			this.lblCenterName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCenterNO
			// 
			this.txtCenterNO.EditValue = "";
			this.txtCenterNO.Location = new System.Drawing.Point(120, 51);
			this.txtCenterNO.Name = "txtCenterNO";
			this.txtCenterNO.Size = new System.Drawing.Size(268, 23);
			this.txtCenterNO.TabIndex = 2;
			// 
			// lblCenterNO
			// 
			this.lblCenterNO.Location = new System.Drawing.Point(24, 51);
			this.lblCenterNO.Name = "lblCenterNO";
			this.lblCenterNO.Size = new System.Drawing.Size(92, 23);
			this.lblCenterNO.TabIndex = 33;
			this.lblCenterNO.Text = "中心编号:";
			this.lblCenterNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// WorkCenter
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(486, 236);
			this.Controls.Add(this.cbeOrganization);
			this.Controls.Add(this.lblOrganization);
			this.Controls.Add(this.rbgIsKeyCenter);
			this.Controls.Add(this.lblIsKeyCenter);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblCenterNO);
			this.Controls.Add(this.mmeDescription);
			this.Controls.Add(this.txtCenterNO);
			this.Controls.Add(this.lblCenterName);
			this.Controls.Add(this.txtCenterName);
			this.Name = "WorkCenter";
			this.Text = "工作中心";
			this.Controls.SetChildIndex(this.txtCenterName, 0);
			this.Controls.SetChildIndex(this.lblCenterName, 0);
			this.Controls.SetChildIndex(this.txtCenterNO, 0);
			this.Controls.SetChildIndex(this.mmeDescription, 0);
			this.Controls.SetChildIndex(this.lblCenterNO, 0);
			this.Controls.SetChildIndex(this.lblDescription, 0);
			this.Controls.SetChildIndex(this.lblIsKeyCenter, 0);
			this.Controls.SetChildIndex(this.rbgIsKeyCenter, 0);
			this.Controls.SetChildIndex(this.lblOrganization, 0);
			this.Controls.SetChildIndex(this.cbeOrganization, 0);
			((System.ComponentModel.ISupportInitialize)(this.cbeOrganization.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbgIsKeyCenter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCenterName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCenterNO.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
