/*
 * Lets the user maintain rows of Production_formnoprefixes, each holding a form name, a one-letter
 * form type, a prefix code, a description and a company id, on top of the CommonForms.Editor base.
 * DoSomething fills the form-type and company lists first, because LoadData picks the selected
 * entries by matching item values against those lists. GetNextID steps through the records ordered
 * by prefix text. IsValidated makes sure both combo boxes have a selection, which SaveData needs
 * for building its insert or update SQL.
 */
namespace Production
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Data;
	using System.Windows.Forms;
	using CommonForms;
	using DevExpress.XtraEditors;
	using SystemFramework;
	using DbCommon;

	/// <summary>
	/// 单据头码设置,FormNOPrefix 的摘要说明。
	/// </summary>
	public class FormNOPrefix : CommonForms.Editor
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblDescription;
		private DevExpress.XtraEditors.MemoEdit mmeDescription;
		private DevExpress.XtraEditors.ComboBoxEdit cbeFormTypes;
		private System.Windows.Forms.Label lblFormTypes;
		private DevExpress.XtraEditors.TextEdit txtFormNOPrefix;
		private System.Windows.Forms.Label lblFormNOPrefix;
		private DevExpress.XtraEditors.TextEdit txtFormName;
		private System.Windows.Forms.Label lblFormName;
		private DevExpress.XtraEditors.ComboBoxEdit cbeOrganization;
		private System.Windows.Forms.Label lblOrganization;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormNOPrefix()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// Fills a fixed list of six form types; each item shows text such as "A-&gt;工作单" and
		/// carries only the letter ("A") as its value, which is what SaveData stores and LoadData
		/// matches.
		/// </summary>
		private void LoadFormTypes()
		{
			cbeFormTypes.Properties.Items.Clear();
			ComboItem item = new ComboItem("A->工作单","A");
			cbeFormTypes.Properties.Items.Add(item);
			item = new ComboItem("B->加工单","B");
			cbeFormTypes.Properties.Items.Add(item);
			item = new ComboItem("C->完工单","C");
			cbeFormTypes.Properties.Items.Add(item);
			item = new ComboItem("D->加工取消单","D");
			cbeFormTypes.Properties.Items.Add(item);
			item = new ComboItem("E->委外加工单","E");
			cbeFormTypes.Properties.Items.Add(item);
			item = new ComboItem("F->重工单","F");
			cbeFormTypes.Properties.Items.Add(item);
		}

		private void LoadCompanies()
		{
			// Lists root or company nodes ordered by fullpath; each item shows the organization
			// text and carries the row id as its value, which SaveData writes unquoted into
			// companyid.
			string sqlStr = "select * from companystructure where roottag=1 or companytag=1 order by fullpath";
			DbCommon.clsDbCommon dbCom = new DbCommon.clsDbCommon();
			DataSet ds = dbCom.GetCachedDataset(sqlStr);
			// With no dataset the existing items stay as they were.
			if(ds==null)
				return ;
			
			cbeOrganization.Properties.Items.Clear();
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				ComboItem item = new ComboItem(ds.Tables[0].Rows[i]["organization"].ToString(),ds.Tables[0].Rows[i]["id"].ToString());
				cbeOrganization.Properties.Items.Add(item);
			}
		}

		protected override void DoSomething()
		{
			LoadFormTypes();
			LoadCompanies();
		}

		//InitCustomizedToolbarButtons
		protected override void InitCustomizedToolbarButtons()
		{
			// Only buttons at positions 6 and 7 are hidden, so this relies on the base toolbar
			// keeping that button order.
			toolBar1.Buttons[6].Visible = false;
			toolBar1.Buttons[7].Visible = false;
		}

		protected override int GetNextID(int Direction)
		{
			int id =0;
			string sqlStr = "";
			// Doubling quotes keeps the prefix inside the SQL literal, e.g. O'K becomes O''K.
			string formnoprefix = txtFormNOPrefix.Text.Replace("'","''");
			clsDbCommon dbCom = new clsDbCommon();
			// 0 is the first record and 3 the last by prefix; 1 is the nearest prefix below the
			// current one and 2 the nearest above. Any other value leaves the query empty.
			switch(Direction)
			{
				case 0:
					sqlStr = "select top 1 id from Production_formnoprefixes order by formnoprefix asc";
					break;
				case 1:
					sqlStr = "select top 1 id from Production_formnoprefixes where formnoprefix<'"+formnoprefix+"' order by formnoprefix desc";
					break;
				case 2:
					sqlStr = "select top 1 id from Production_formnoprefixes where formnoprefix>'"+formnoprefix+"' order by formnoprefix asc";
					break;
				case 3:
					sqlStr = "select top 1 id from Production_formnoprefixes order by formnoprefix desc";
					break;
			}
			DataSet ds = dbCom.GetCachedDataset(sqlStr);
			if(ds==null)
				return 0;
			// No record on that side, such as asking for the previous one at the first record,
			// yields id 0.
			if(ds.Tables[0].Rows.Count==0)
				return 0;

			try
			{
				id = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
			}
			catch
			{
				id = 0;
			}
			return id;
		}

		protected override void LoadData()
		{
			string sqlStr = "select * from Production_formnoprefixes where id="+ID.ToString();
			DbCommon.clsDbCommon dbCom = new DbCommon.clsDbCommon();
			DataSet ds = dbCom.GetCachedDataset(sqlStr);
			if(ds==null)
				return ;

			// An id with no row resets the editor to blank fields and preselects the company whose
			// id equals Global.CompanyID.
			if(ds.Tables[0].Rows.Count==0)
			{
				txtFormName.Text = "";
				cbeFormTypes.SelectedIndex = -1;
				txtFormNOPrefix.Text="";
				mmeDescription.Text = "";
				for(int i=0;i<cbeOrganization.Properties.Items.Count;i++)
				{
					if((cbeOrganization.Properties.Items[i] as ComboItem).Value==Global.CompanyID.ToString())
					{
						cbeOrganization.SelectedIndex = i;
						break;
					}
				}
			}
			else
			{
				txtFormName.Text = ds.Tables[0].Rows[0]["formname"].ToString();
				txtFormNOPrefix.Text = ds.Tables[0].Rows[0]["formnoprefix"].ToString();
				mmeDescription.Text = ds.Tables[0].Rows[0]["description"].ToString();
				for(int i=0;i<cbeOrganization.Properties.Items.Count;i++)
				{
					// Matching compares item values as strings, so selection only works after
					// LoadCompanies has filled the list; if nothing matches, the previous
					// selection is kept.
					if((cbeOrganization.Properties.Items[i] as ComboItem).Value==ds.Tables[0].Rows[0]["companyid"].ToString())
					{
						cbeOrganization.SelectedIndex = i;
						break;
					}
				}
				for(int i=0;i<cbeFormTypes.Properties.Items.Count;i++)
				{
					// A stored formtype of "C" selects the third item, index 2.
					if((cbeFormTypes.Properties.Items[i] as ComboItem).Value==ds.Tables[0].Rows[0]["formtype"].ToString())
					{
						cbeFormTypes.SelectedIndex = i;
						break;
					}
				}
			}
		}
		//SaveData
		protected override bool SaveData()
		{
			string sqlStr = "";
			clsDbCommon dbCom = new clsDbCommon();
			// Both branches cast the selected combo items without a null check, so they depend on
			// IsValidated having run first.
			if(EditingStatus == OperationType.Add)
			{
				sqlStr = "insert into Production_formnoprefixes(formname,formtype,formnoprefix,description,companyid) values('"+
					txtFormName.Text.Replace("'","''")+"','"+
					(cbeFormTypes.SelectedItem as ComboItem).Value+"','"+
					txtFormNOPrefix.Text.Replace("'","''")+"','"+
					mmeDescription.Text.Replace("'","''")+"',"+
					(cbeOrganization.SelectedItem as ComboItem).Value+
					");select @@identity";
				DataSet ds = dbCom.GetCachedDataset(sqlStr);
				if(ds==null)
					return false;
				// Setting OldID along with ID makes the new row the current record.
				ID = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
				OldID = ID;
			}
			else
			{
				sqlStr="update Production_formnoprefixes set formname='"+
					txtFormName.Text.Replace("'","''")+"'"+
					",formtype='"+
					(cbeFormTypes.SelectedItem as ComboItem).Value+"'"+
					",formnoprefix='"+
					txtFormNOPrefix.Text.Replace("'","''")+"'"+
					",description='"+
					mmeDescription.Text.Replace("'","''")+"'"+
					",companyid="+
					(cbeOrganization.SelectedItem as ComboItem).Value+
					" where id="+
					ID.ToString();
				if(dbCom.ExecuteNonQuery(sqlStr) != 0)
					return false;
			}
			return true;
		}
		//IsValidated
		protected override bool IsValidated()
		{
			// Checks run in this order and stop at the first failure, so the user sees one message
			// at a time.
			if (cbeFormTypes.SelectedIndex==-1)
			{
				MessageBox.Show("请选择单据类别!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			if (txtFormName.Text=="")
			{
				MessageBox.Show("请输入单据名称!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			if (txtFormNOPrefix.Text=="")
			{
				MessageBox.Show("请输入单据单码!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			if (cbeOrganization.SelectedIndex==-1)
			{
				MessageBox.Show("请选择所属公司!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			return true;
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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel2 = new System.Windows.Forms.Panel();
			this.cbeOrganization = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblOrganization = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.mmeDescription = new DevExpress.XtraEditors.MemoEdit();
			this.cbeFormTypes = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblFormTypes = new System.Windows.Forms.Label();
			this.txtFormNOPrefix = new DevExpress.XtraEditors.TextEdit();
			this.lblFormNOPrefix = new System.Windows.Forms.Label();
			this.txtFormName = new DevExpress.XtraEditors.TextEdit();
			this.lblFormName = new System.Windows.Forms.Label();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbeOrganization.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFormNOPrefix.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFormName.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Size = new System.Drawing.Size(489, 41);
			// 
			// panel2
			// 
			this.panel2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel2.Controls.Add(this.cbeOrganization);
			this.panel2.Controls.Add(this.lblOrganization);
			this.panel2.Controls.Add(this.lblDescription);
			this.panel2.Controls.Add(this.mmeDescription);
			this.panel2.Controls.Add(this.cbeFormTypes);
			this.panel2.Controls.Add(this.lblFormTypes);
			this.panel2.Controls.Add(this.txtFormNOPrefix);
			this.panel2.Controls.Add(this.lblFormNOPrefix);
			this.panel2.Controls.Add(this.txtFormName);
			this.panel2.Controls.Add(this.lblFormName);
			this.panel2.Location = new System.Drawing.Point(4, 52);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(480, 118);
			this.panel2.TabIndex = 2;
			// 
			// cbeOrganization
			// 
			this.cbeOrganization.EditValue = "";
			this.cbeOrganization.Location = new System.Drawing.Point(316, 35);
			this.cbeOrganization.Name = "cbeOrganization";
			this.cbeOrganization.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeOrganization.Size = new System.Drawing.Size(156, 23);
			this.cbeOrganization.TabIndex = 4;
			// 
			// lblOrganization
			// 
			this.lblOrganization.Location = new System.Drawing.Point(244, 35);
			this.lblOrganization.Name = "lblOrganization";
			this.lblOrganization.Size = new System.Drawing.Size(72, 23);
			this.lblOrganization.TabIndex = 120;
			this.lblOrganization.Text = "所属公司:";
			this.lblOrganization.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(8, 64);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(72, 23);
			this.lblDescription.TabIndex = 49;
			this.lblDescription.Text = "备注:";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mmeDescription
			// 
			this.mmeDescription.EditValue = "";
			this.mmeDescription.Location = new System.Drawing.Point(80, 64);
			this.mmeDescription.Name = "mmeDescription";
			this.mmeDescription.Size = new System.Drawing.Size(392, 48);
			this.mmeDescription.TabIndex = 5;
			// 
			// cbeFormTypes
			// 
			this.cbeFormTypes.EditValue = "";
			this.cbeFormTypes.Location = new System.Drawing.Point(316, 8);
			this.cbeFormTypes.Name = "cbeFormTypes";
			this.cbeFormTypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeFormTypes.Size = new System.Drawing.Size(156, 23);
			this.cbeFormTypes.TabIndex = 2;
			// 
			// lblFormTypes
			// 
			this.lblFormTypes.Location = new System.Drawing.Point(244, 8);
			this.lblFormTypes.Name = "lblFormTypes";
			this.lblFormTypes.Size = new System.Drawing.Size(72, 23);
			this.lblFormTypes.TabIndex = 46;
			this.lblFormTypes.Text = "单据性质:";
			this.lblFormTypes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtFormNOPrefix
			// 
			this.txtFormNOPrefix.EditValue = "";
			this.txtFormNOPrefix.Location = new System.Drawing.Point(80, 36);
			this.txtFormNOPrefix.Name = "txtFormNOPrefix";
			this.txtFormNOPrefix.Size = new System.Drawing.Size(144, 23);
			this.txtFormNOPrefix.TabIndex = 3;
			// 
			// lblFormNOPrefix
			// 
			this.lblFormNOPrefix.Location = new System.Drawing.Point(8, 36);
			this.lblFormNOPrefix.Name = "lblFormNOPrefix";
			this.lblFormNOPrefix.Size = new System.Drawing.Size(72, 23);
			this.lblFormNOPrefix.TabIndex = 38;
			this.lblFormNOPrefix.Text = "单据头码:";
			this.lblFormNOPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtFormName
			// 
			this.txtFormName.EditValue = "";
			this.txtFormName.Location = new System.Drawing.Point(80, 8);
			this.txtFormName.Name = "txtFormName";
			this.txtFormName.Size = new System.Drawing.Size(144, 23);
			this.txtFormName.TabIndex = 1;
			// 
			// lblFormName
			// 
			this.lblFormName.Location = new System.Drawing.Point(8, 8);
			this.lblFormName.Name = "lblFormName";
			this.lblFormName.Size = new System.Drawing.Size(72, 23);
			this.lblFormName.TabIndex = 34;
			this.lblFormName.Text = "单据名称:";
			this.lblFormName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormNOPrefix
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(489, 175);
			this.Controls.Add(this.panel2);
			this.Name = "FormNOPrefix";
			this.Text = "FormNOPrefix";
			this.Controls.SetChildIndex(this.panel2, 0);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbeOrganization.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFormNOPrefix.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFormName.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
