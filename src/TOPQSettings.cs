/*
 * A modal settings dialog that stores, per company, a form type, a requesting department, an
 * owning company and a requester name in the production_settings table. On load it sets localized
 * captions and fills the three combo boxes from companystructure and Purchase_formnoprefixes. Only
 * after that does it preselect entries from the saved row, because it matches them against the
 * loaded ComboItem values. OK validates the input and rewrites the row through SaveData, closing
 * the dialog only when that returns true; Cancel just closes.
 */
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DbCommon;
using SystemFramework;
using SystemFramework.Dictionary;


namespace Production
{
	public class TOPQSettings : System.Windows.Forms.Form
	{
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.ComboBoxEdit cbeFormTypes;
		private System.Windows.Forms.Label lblFormTypes;
		private System.Windows.Forms.Label lblDepartments;
		private DevExpress.XtraEditors.ComboBoxEdit cbeDepartments;
		private System.Windows.Forms.Label lblRequester;
		private DevExpress.XtraEditors.TextEdit txtRequester;
		private DevExpress.XtraEditors.ComboBoxEdit cbeOrganization;
		private System.Windows.Forms.Label lblOrganization;
    
		/// <summary>
		/// Static, so the resource assembly is loaded once for the type and shared by every
		/// instance; the Dictionary below looks up captions in it for Global.LanguageTag.
		/// </summary>
		private static Assembly asm = Assembly.LoadFrom(Global.ResourceDll);
		private Dictionary Dictionary = new Dictionary(asm, Global.LanguageTag);
		private System.ComponentModel.Container components = null;

		public TOPQSettings()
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
		/// Replaces the designer's fixed captions with localized strings, appending a trailing
		/// colon to each label text.
		/// </summary>
		private void InitUI()
		{
			lblDepartments.Text = this.Dictionary["RQOrganization"] + ":";
			lblFormTypes.Text = this.Dictionary["FormType"] + ":";
			lblRequester.Text = this.Dictionary["Requester"] + ":";
			btnOK.Text = Dictionary["btnConfirm_Text"];
			btnCancel.Text = Dictionary["btnCancel_Text"];
			this.Text = Dictionary["Cap_TORQSettings"];	
		}

		private void LoadCompanyStructure()
		{
			// Keeps only rows whose id is no row's parentid, that is the leaves of the structure:
			// if row 1 is the parent of rows 2 and 3 and those have no children, only 2 and 3 are
			// listed.
			string sql = "select * from companystructure where id not in (select parentid from companystructure)";
			clsDbCommon dbCommon = new clsDbCommon();
			DataSet ds = dbCommon.GetCachedDataset(sql);
			if(ds == null)
				return;

			cbeDepartments.Properties.Items.Clear();
			ComboItem item;
			for(int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				item = new ComboItem(ds.Tables[0].Rows[i]["organization"].ToString(), ds.Tables[0].Rows[i]["id"].ToString());
				cbeDepartments.Properties.Items.Add(item);
			}
		}

		private void LoadCompanies()
		{
			// Lists rows flagged as root or company, ordered by fullpath; each item shows
			// organization and carries id as its value, which LoadData matches and SaveData writes
			// as companyid.
			string sql = "select * from companystructure where roottag=1 or companytag=1 order by fullpath";
			clsDbCommon dbCommon = new clsDbCommon();
			DataSet ds = dbCommon.GetCachedDataset(sql);
			if(ds == null)
				return;

			cbeOrganization.Properties.Items.Clear();
			ComboItem item;
			for(int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				item = new ComboItem(ds.Tables[0].Rows[i]["organization"].ToString(), ds.Tables[0].Rows[i]["id"].ToString());
				cbeOrganization.Properties.Items.Add(item);
			}
		}

		private void LoadFormTypes()
		{
			// Only prefixes of form type B for the current Global.CompanyID are offered; the id
			// held as each item's value is what SaveData writes to rqformtype.
			string sql = "select * from Purchase_formnoprefixes where formtype='B' and companyid=" + Global.CompanyID.ToString();
			clsDbCommon dbCommon = new clsDbCommon();
			DataSet ds = dbCommon.GetCachedDataset(sql);
			if(ds == null)
				return;

			cbeFormTypes.Properties.Items.Clear();
			ComboItem item;
			for(int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				item = new ComboItem(ds.Tables[0].Rows[i]["formname"].ToString(), ds.Tables[0].Rows[i]["id"].ToString());
				cbeFormTypes.Properties.Items.Add(item);
			}
		}

		private void LoadData()
		{
			string sql = "select * from production_settings where companyid=" + Global.CompanyID.ToString();
			clsDbCommon dbCommon = new clsDbCommon();
			DataSet ds = dbCommon.GetCachedDataset(sql);
			// A null dataset leaves every control as it was.
			if(ds == null)
				return;

			// With no saved row for the current company, only the company list is preselected, to
			// the entry whose value equals Global.CompanyID.
			if(ds.Tables[0].Rows.Count == 0)
			{
				for(int i = 0; i < cbeOrganization.Properties.Items.Count; i++)
				{
					if((cbeOrganization.Properties.Items[i] as ComboItem).Value == Global.CompanyID.ToString())
					{
						cbeOrganization.SelectedIndex = i;
						break;
					}
				}
			}
			else
			{
				// With a saved row, each list is searched for the item whose value equals the
				// stored id; a stored id with no matching item leaves that list's selection
				// unchanged.
				txtRequester.Text = ds.Tables[0].Rows[0]["requester"].ToString();
				
				for(int i = 0; i < cbeOrganization.Properties.Items.Count; i++)
				{
					if((cbeOrganization.Properties.Items[i] as ComboItem).Value == ds.Tables[0].Rows[0]["companyid"].ToString())
					{
						cbeOrganization.SelectedIndex = i;
						break;
					}
				}
				for(int i = 0; i < cbeDepartments.Properties.Items.Count; i++)
				{
					if((cbeDepartments.Properties.Items[i] as ComboItem).Value.ToString() == ds.Tables[0].Rows[0]["rqorganization"].ToString())
					{
						cbeDepartments.SelectedIndex = i;
						break;
					}
				}
				for(int i = 0; i < cbeFormTypes.Properties.Items.Count; i++)
				{
					if((cbeFormTypes.Properties.Items[i] as ComboItem).Value.ToString() == ds.Tables[0].Rows[0]["rqformtype"].ToString())
					{
						cbeFormTypes.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns false without touching the database if any list has no selection or the
		/// requester is empty.
		/// </summary>
		private bool SaveData()
		{
			if(cbeFormTypes.SelectedIndex == -1)
				return false;
			if(cbeDepartments.SelectedIndex == -1)
				return false;
			if(cbeOrganization.SelectedIndex == -1)
				return false;
			// The requester is written inside single quotes after each apostrophe is doubled, so
			// a'b becomes 'a''b'; the ids come from ComboItem values and are written unquoted.
			if(txtRequester.Text == "")
				return false;

			// Delete then insert keeps at most one row per company, keyed by the chosen company.
			string sql = "delete from production_settings where companyid=" + (cbeOrganization.SelectedItem as ComboItem).Value + ";" 
				+ "insert into production_settings(rqformtype,rqorganization,requester,companyid) values(" 
				+ (cbeFormTypes.SelectedItem as ComboItem).Value.ToString() + "," 
				+ (cbeDepartments.SelectedItem as ComboItem).Value.ToString() + ",'" 
				+ txtRequester.Text.Replace("'", "''") + "'," 
				+ (cbeOrganization.SelectedItem as ComboItem).Value
				+ ")";
			// Both statements go out in one call; true is returned only when ExecuteNonQuery
			// returns 0, otherwise the dialog stays open.
			clsDbCommon dbCommon = new clsDbCommon();
			if(dbCommon.ExecuteNonQuery(sql) == 0)
				return true;
			else
				return false;
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TOPQSettings));
			this.cbeFormTypes = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblFormTypes = new System.Windows.Forms.Label();
			this.lblDepartments = new System.Windows.Forms.Label();
			this.cbeDepartments = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblRequester = new System.Windows.Forms.Label();
			this.txtRequester = new DevExpress.XtraEditors.TextEdit();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.cbeOrganization = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblOrganization = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeDepartments.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRequester.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeOrganization.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// cbeFormTypes
			// 
			this.cbeFormTypes.EditValue = "";
			this.cbeFormTypes.Location = new System.Drawing.Point(92, 16);
			this.cbeFormTypes.Name = "cbeFormTypes";
			this.cbeFormTypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeFormTypes.Size = new System.Drawing.Size(156, 23);
			this.cbeFormTypes.TabIndex = 35;
			// 
			// lblFormTypes
			// 
			this.lblFormTypes.Location = new System.Drawing.Point(16, 16);
			this.lblFormTypes.Name = "lblFormTypes";
			this.lblFormTypes.Size = new System.Drawing.Size(72, 23);
			this.lblFormTypes.TabIndex = 36;
			this.lblFormTypes.Text = "单据类型:";
			this.lblFormTypes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDepartments
			// 
			this.lblDepartments.Location = new System.Drawing.Point(16, 48);
			this.lblDepartments.Name = "lblDepartments";
			this.lblDepartments.Size = new System.Drawing.Size(72, 23);
			this.lblDepartments.TabIndex = 37;
			this.lblDepartments.Text = "请购部门:";
			this.lblDepartments.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbeDepartments
			// 
			this.cbeDepartments.EditValue = "";
			this.cbeDepartments.Location = new System.Drawing.Point(92, 48);
			this.cbeDepartments.Name = "cbeDepartments";
			this.cbeDepartments.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeDepartments.Size = new System.Drawing.Size(156, 23);
			this.cbeDepartments.TabIndex = 38;
			// 
			// lblRequester
			// 
			this.lblRequester.Location = new System.Drawing.Point(16, 108);
			this.lblRequester.Name = "lblRequester";
			this.lblRequester.Size = new System.Drawing.Size(72, 23);
			this.lblRequester.TabIndex = 39;
			this.lblRequester.Text = "请购人:";
			this.lblRequester.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtRequester
			// 
			this.txtRequester.EditValue = "";
			this.txtRequester.Location = new System.Drawing.Point(92, 108);
			this.txtRequester.Name = "txtRequester";
			this.txtRequester.Size = new System.Drawing.Size(156, 23);
			this.txtRequester.TabIndex = 40;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(61, 140);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(68, 24);
			this.btnOK.TabIndex = 41;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(145, 140);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(68, 24);
			this.btnCancel.TabIndex = 42;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// cbeOrganization
			// 
			this.cbeOrganization.EditValue = "";
			this.cbeOrganization.Location = new System.Drawing.Point(92, 78);
			this.cbeOrganization.Name = "cbeOrganization";
			this.cbeOrganization.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeOrganization.Size = new System.Drawing.Size(156, 23);
			this.cbeOrganization.TabIndex = 115;
			// 
			// lblOrganization
			// 
			this.lblOrganization.Location = new System.Drawing.Point(16, 78);
			this.lblOrganization.Name = "lblOrganization";
			this.lblOrganization.Size = new System.Drawing.Size(72, 23);
			this.lblOrganization.TabIndex = 116;
			this.lblOrganization.Text = "所属公司:";
			this.lblOrganization.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TOPQSettings
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(274, 177);
			this.Controls.Add(this.cbeOrganization);
			this.Controls.Add(this.lblOrganization);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtRequester);
			this.Controls.Add(this.lblRequester);
			this.Controls.Add(this.cbeDepartments);
			this.Controls.Add(this.lblDepartments);
			this.Controls.Add(this.lblFormTypes);
			this.Controls.Add(this.cbeFormTypes);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TOPQSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "转请购单设置";
			this.Load += new System.EventHandler(this.TOPQSettings_Load);
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeDepartments.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRequester.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeOrganization.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Esc also reaches this handler, since btnCancel is the form's CancelButton.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(!this.SaveData())
				return;
			this.Close();
		}

		/// <summary>
		/// LoadData must stay last: run before a loader, it would search an empty list and leave
		/// that list without a selection.
		/// </summary>
		private void TOPQSettings_Load(object sender, System.EventArgs e)
		{
			this.InitUI();
			this.LoadCompanyStructure();
			this.LoadFormTypes();
			this.LoadCompanies();
			this.LoadData();
		}
	}
}
