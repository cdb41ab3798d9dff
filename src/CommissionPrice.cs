/*
 * An editing form for one outsourced processing unit price, keyed by material, work procedure,
 * supplier (stored as processor) and currency, with a pricing unit and a remark. LoadForm looks
 * the key up and either opens the existing row modally or, after the user agrees and has add
 * permission, opens a blank entry prefilled from the four ids. The three ButtonEdits keep the
 * chosen record's id as a string in Tag, filled either by typing a number (Validating) or by a
 * picker form loaded by reflection (ButtonClick), and IsValidated and SaveData parse those Tags
 * back. The two combo boxes hold ComboItem entries whose Value is the row id, so selecting a
 * stored id means scanning the items for a matching Value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace Production
{
	/// <summary>
	/// 委外单价编辑类。
	/// </summary>
	public class CommissionPrice : CommonForms.Editor
	{
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraEditors.MemoEdit mmeDescription;
		private DevExpress.XtraEditors.ComboBoxEdit cbeCurrencies;
		private DevExpress.XtraEditors.TextEdit txtPrice;
		private DevExpress.XtraEditors.TextEdit txtWPName;
		/// <summary>
		/// The Tag of this editor and of bteMaterialNO and bteSupplierNO holds the selected row id
		/// as a string; an empty or null Tag means nothing is selected.
		/// </summary>
		private DevExpress.XtraEditors.ButtonEdit bteWPNO;
		private DevExpress.XtraEditors.ButtonEdit bteMaterialNO;
		private DevExpress.XtraEditors.TextEdit txtSupplierName;
		private DevExpress.XtraEditors.ButtonEdit bteSupplierNO;
		private DevExpress.XtraEditors.TextEdit txtMaterialName;
		private System.Windows.Forms.Label lblMaterialNO;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblCurrencies;
		private System.Windows.Forms.Label lblPrice;
		private System.Windows.Forms.Label lblWPName;
		private System.Windows.Forms.Label lblWPNO;
		private System.Windows.Forms.Label lblSupplierName;
		private System.Windows.Forms.Label lblSupplierNO;
		private System.Windows.Forms.Label lblMaterialName;
		private DevExpress.XtraEditors.ComboBoxEdit cbePricingUnit;
		private System.Windows.Forms.Label lblPricingUnit;
		private DevExpress.XtraEditors.TextEdit txtColor;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.TextEdit txtStuff;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.TextEdit txtStandard;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Designer component container, disposed in Dispose when it was created.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CommissionPrice()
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


		/// <summary>
		/// Entry point from callers: objectID, reportID, p and moduleID go to the base editor's
		/// properties, and the last four ids are the lookup key for the price row.
		/// </summary>
		public void LoadForm(int objectID,int reportID,SystemFramework.UserPermissions p,int moduleID,int materialID,int wpID,int supplierID,int currencyID)
		{
			EditingStatus=OperationType.Attribute;    //先初始化为浏览方式
			ObjectID=objectID;
			ReportID=reportID;
			Permissions=p;
			ModuleID=moduleID;
			Caption=this.Text;
			ID=LocatePrice(materialID,wpID,supplierID,currencyID); //定位至供应商相关物料价格
			OldID=ID;
			// With no matching row, the form appears only if the user answers Yes and p allows
			// adding; a No answer or missing permission leaves it unshown, and a found row opens
			// through ShowDialog.
			if(ID==0) //若该厂商不存在此物料的协加工价格,就新增
			{
				if (System.Windows.Forms.MessageBox.Show("委外单价尚未建立,是否新增委外单价?","操作询问",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question)==System.Windows.Forms.DialogResult.Yes)
				{
					if (p.IsAddable==false)
					{
						System.Windows.Forms.MessageBox.Show("您没有权限新增委外单价!","操作提示", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
						// Returns with EditingStatus still Attribute and the form never shown.
						return;
					}
					else
					{
						EditingStatus=OperationType.Add;
						// PrepareForAdding runs after Show, so its currency selection only finds a
						// match if cbeCurrencies already holds its items at that point.
						Show();
						PrepareForAdding(materialID,wpID,supplierID,currencyID);
					}
				}
			}
			else
				ShowDialog();
		}

		/// <summary>
		/// Returns the id of the first price row matching all four keys, or 0 when there is none or
		/// the query returns no DataSet.
		/// </summary>
		private int LocatePrice(int materialID,int wpID,int supplierID,int currencyID)
		{
			string strSql="select id from production_commissionprices where materialid="+materialID.ToString()
				+" and wpid="+wpID.ToString()+" and processor="+supplierID.ToString()+" and currency="+currencyID.ToString();
			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			System.Data.DataSet DS=db.GetCachedDataset(strSql);
			if(DS==null)
				return 0;
			if(DS.Tables[0].Rows.Count==0)
				return 0;
			// The cast unboxes directly to int, so it needs the id column to come back as a 32-bit
			// integer.
			return (int)DS.Tables[0].Rows[0][0];
		}

		/// <summary>
		/// Fills the material, supplier and work procedure fields for a new entry from their ids;
		/// each lookup that finds no row leaves its fields as they were.
		/// </summary>
		private void PrepareForAdding(int materialID,int wpID,int supplierID,int currencyID)
		{
			string strSql="select a.id,a.materialno,a.materialname,a.standard,b.colorname,c.stuffname from pbom_materials a left join basedata_colorcodes b on a.colorid=b.id left join basedata_stuffcodes c on a.stuffid=c.id where a.id="+materialID.ToString();
			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			System.Data.DataSet DS=db.GetCachedDataset(strSql);
			if(DS!=null)
			{
				if(DS.Tables[0].Rows.Count>0)
				{
					bteMaterialNO.Tag=materialID.ToString();
					bteMaterialNO.Text=DS.Tables[0].Rows[0]["materialno"].ToString();
					txtMaterialName.Text=DS.Tables[0].Rows[0]["materialname"].ToString();
					txtStandard.Text=DS.Tables[0].Rows[0]["standard"].ToString();
					txtColor.Text=DS.Tables[0].Rows[0]["colorname"].ToString();
					txtStuff.Text=DS.Tables[0].Rows[0]["stuffname"].ToString();
				}
			}

			strSql="select supplierno,shortname from basedata_suppliers where id="+supplierID.ToString();
			DS=db.GetCachedDataset(strSql);
			if(DS!=null)
			{
				if(DS.Tables[0].Rows.Count>0)
				{
					bteSupplierNO.Tag=supplierID.ToString();
					bteSupplierNO.Text=DS.Tables[0].Rows[0]["supplierno"].ToString();
					txtSupplierName.Text=DS.Tables[0].Rows[0]["shortname"].ToString();
				}
			}

			strSql="select wpno,wpname from engineering_workingprocedures where id="+wpID.ToString();
			DS=db.GetCachedDataset(strSql);
			if(DS!=null)
			{
				if(DS.Tables[0].Rows.Count>0)
				{
					bteWPNO.Tag=wpID.ToString();
					bteWPNO.Text=DS.Tables[0].Rows[0]["wpno"].ToString();
					txtWPName.Text=DS.Tables[0].Rows[0]["wpname"].ToString();
				}
			}

			// Selects the currency whose item Value equals the id's text, e.g. currencyID 3
			// matches the item with Value "3"; with no match the selection is unchanged.
			for(int i=0;i<cbeCurrencies.Properties.Items.Count;i++)
			{
				if((cbeCurrencies.Properties.Items[i] as SystemFramework.ComboItem).Value==currencyID.ToString())
				{
					cbeCurrencies.SelectedIndex=i;
					break;
				}
			}

		}


		#region 窗体事件处理
		/// <summary>
		/// Sets label captions from the base editor's Dictionary with a colon appended.
		/// </summary>
		protected override void InitUI()
		{
			lblMaterialNO.Text=Dictionary["MaterialNO"]+":";
			lblMaterialName.Text=Dictionary["MaterialName"]+":";
			lblSupplierNO.Text=Dictionary["SupplierNO"]+":";
			lblSupplierName.Text=Dictionary["SupplierName"]+":";
			lblWPNO.Text=Dictionary["WPNO"]+":";
			lblWPName.Text=Dictionary["WPName"]+":";
			lblPrice.Text=Dictionary["Price"]+":";
			lblCurrencies.Text=Dictionary["Currencies"]+":";
			lblDescription.Text=Dictionary["Description"]+":";
		}

		/// <summary>
		/// Fills both combo lists, which LoadData and PrepareForAdding rely on when they select a
		/// stored currency or unit.
		/// </summary>
		protected override void DoSomething()
		{
			LoadCurrencies();
			LoadUnits();
		}

		/// <summary>
		/// Short description of the current record: material number, material name, supplier name
		/// and price joined with commas.
		/// </summary>
		protected override string GetBrief()
		{
			return bteMaterialNO.Text+","+txtMaterialName.Text+","+txtSupplierName.Text+","
				+txtPrice.Text;
		}


		/// <summary>
		/// Adds one item per currency, ordered by currency code; items are appended without
		/// clearing, so a second call would list each currency twice.
		/// </summary>
		private void LoadCurrencies()
		{
			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			string strSql="select * from basedata_currencies order by currencycode";
			System.Data.DataSet DS=db.GetCachedDataset(strSql);
			if(DS==null) return;
			SystemFramework.ComboItem item;
			for(int i=0;i<DS.Tables[0].Rows.Count;i++)
			{
				// Display text is the currency code and Value is the row id, which SaveData writes
				// into the currency column.
				item=new SystemFramework.ComboItem(DS.Tables[0].Rows[i]["currencycode"].ToString(),DS.Tables[0].Rows[i]["id"].ToString());
				cbeCurrencies.Properties.Items.Add(item);
			}
		}

		/// <summary>
		/// Same pattern as LoadCurrencies for pricing units, keyed by id and shown by unit code.
		/// </summary>
		private void LoadUnits()
		{
			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			string strSql="select * from basedata_metricunits order by unitcode";
			System.Data.DataSet DS=db.GetCachedDataset(strSql);
			if(DS==null) return;
			SystemFramework.ComboItem item;
			for(int i=0;i<DS.Tables[0].Rows.Count;i++)
			{
				item=new SystemFramework.ComboItem(DS.Tables[0].Rows[i]["unitcode"].ToString(),DS.Tables[0].Rows[i]["id"].ToString());
				cbePricingUnit.Properties.Items.Add(item);
			}
		}

		/// <summary>
		/// Reads the row with id ID, joined to its material (with color and stuff), supplier and
		/// work procedure, and copies it into the controls.
		/// </summary>
		protected override void LoadData()
		{
			string strSql="select a.*,b.materialno,b.materialname,b.standard,e.colorname,f.stuffname,c.supplierno,c.shortname as suppliername,d.wpno,d.wpname "
				+"from production_commissionprices a left join pbom_materials b on a.materialid=b.id "
				+"left join basedata_suppliers c on a.processor=c.id "
				+"left join engineering_workingprocedures d on a.wpid=d.id "
				+"left join basedata_colorcodes e on b.colorid=e.id "
				+"left join basedata_stuffcodes f on b.stuffid=f.id "
				+"where a.id="+ID.ToString();
			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			System.Data.DataSet DS=db.GetCachedDataset(strSql);
			if(DS==null) return;
			// No row for ID resets every field, with price "0" and both combos unselected.
			if(DS.Tables[0].Rows.Count==0)
			{
				bteMaterialNO.Text="";
				bteMaterialNO.Tag="";
				txtMaterialName.Text="";
				txtColor.Text="";
				txtStuff.Text="";
				txtStandard.Text="";
				bteSupplierNO.Text="";
				bteSupplierNO.Tag="";
				txtSupplierName.Text="";
				bteWPNO.Text="";
				bteWPNO.Tag="";
				txtWPName.Text="";
				txtPrice.Text="0";
				mmeDescription.Text="";
				cbeCurrencies.SelectedIndex=-1;
				cbePricingUnit.SelectedIndex=-1;
			}
			else
			{
				bteMaterialNO.Text=DS.Tables[0].Rows[0]["materialno"].ToString();
				// The Tags come from the price row's own id columns, not from the joined tables,
				// so they stay set even if a joined row is missing.
				bteMaterialNO.Tag=DS.Tables[0].Rows[0]["materialid"].ToString();
				txtMaterialName.Text=DS.Tables[0].Rows[0]["materialname"].ToString();
				txtStandard.Text=DS.Tables[0].Rows[0]["standard"].ToString();
				txtColor.Text=DS.Tables[0].Rows[0]["colorname"].ToString();
				txtStuff.Text=DS.Tables[0].Rows[0]["stuffname"].ToString();
				bteSupplierNO.Text=DS.Tables[0].Rows[0]["supplierno"].ToString();
				bteSupplierNO.Tag=DS.Tables[0].Rows[0]["processor"].ToString();
				txtSupplierName.Text=DS.Tables[0].Rows[0]["suppliername"].ToString();
				bteWPNO.Text=DS.Tables[0].Rows[0]["wpno"].ToString();
				bteWPNO.Tag=DS.Tables[0].Rows[0]["wpid"].ToString();
				txtWPName.Text=DS.Tables[0].Rows[0]["wpname"].ToString();
				txtPrice.Text=DS.Tables[0].Rows[0]["price"].ToString();
				mmeDescription.Text=DS.Tables[0].Rows[0]["description"].ToString();
				// Picks the combo item whose Value text equals the stored currency id; an id not
				// in the list leaves the previous selection.
				for(int i=0;i<cbeCurrencies.Properties.Items.Count;i++)
				{
					if((cbeCurrencies.Properties.Items[i] as SystemFramework.ComboItem).Value.ToString()==DS.Tables[0].Rows[0]["currency"].ToString())
					{
						cbeCurrencies.SelectedIndex=i;
						break;
					}
				}
				for(int i=0;i<cbePricingUnit.Properties.Items.Count;i++)
				{
					if((cbePricingUnit.Properties.Items[i] as SystemFramework.ComboItem).Value.ToString()==DS.Tables[0].Rows[0]["pricingunit"].ToString())
					{
						cbePricingUnit.SelectedIndex=i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Checks the inputs in order and stops at the first failure with a message: material,
		/// supplier, work procedure, price, currency.
		/// </summary>
		protected override bool IsValidated()
		{
			double d=0;
			try
			{
				// A null Tag makes ToString throw and an empty Tag fails to parse; both are caught
				// and treated as 0, meaning no material is selected.
				d=Convert.ToDouble(bteMaterialNO.Tag.ToString());
			}
			catch
			{
				d=0;
			}
			if(d==0)
			{
				System.Windows.Forms.MessageBox.Show("请输入物料编号!","操作提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
				return false;
			}

			try
			{
				d=Convert.ToDouble(bteSupplierNO.Tag.ToString());
			}
			catch
			{
				d=0;
			}
			if(d==0)
			{
				System.Windows.Forms.MessageBox.Show("请选择供应商!","操作提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
				return false;
			}

			try
			{
				d=Convert.ToDouble(bteWPNO.Tag.ToString());
			}
			catch
			{
				d=0;
			}
			if(d==0)
			{
				System.Windows.Forms.MessageBox.Show("请输入工序编号!","操作提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
				return false;
			}


			try
			{
				// Text that does not parse becomes 0, so only a parsed negative value is rejected
				// here; for example "abc" passes as 0.
				d=Convert.ToDouble(txtPrice.Text);
			}
			catch
			{
				d=0;
			}
			if(d<0)
			{
				System.Windows.Forms.MessageBox.Show("请输入合法单价!","操作提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
				return false;
			}
			// The pricing unit is not checked here; SaveData does that.
			if(cbeCurrencies.SelectedIndex<0)
			{
				System.Windows.Forms.MessageBox.Show("请选择币别!","操作提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
				return false;
			}
			return true;
		}


		/// <summary>
		/// Direction 0 is the first record, 1 the previous, 2 the next and 3 the last, all ordered
		/// by material number and then id through the view. The current material number and id are
		/// the anchor for 1 and 2, with single quotes doubled for the SQL literal. Returns 0 when
		/// there is no neighbour or the query fails.
		/// </summary>
		protected override int GetNextID(int Direction)
		{
			int id=0;
			string strSql="";
			string materialNO=bteMaterialNO.Text.Replace("'","''");
			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			// A Direction outside 0 to 3 leaves strSql empty.
			switch(Direction)
			{
				case 0:
					strSql="select top 1 id from production_commissionprices_view order by materialno asc,id asc";
					break;
				case 1:
					strSql="select top 1 id from production_commissionprices_view where materialno<'"+materialNO+"' or (materialno='"+materialNO+"' and id<@p0) order by materialno desc,id desc";
					break;
				case 2:
					strSql="select top 1 id from production_commissionprices_view where materialno>'"+materialNO+"' or (materialno='"+materialNO+"' and id>@p0) order by materialno asc,id asc";
					break;
				case 3:
					strSql="select top 1 id from production_commissionprices_view order by materialno desc,id desc";
					break;
			}
			// ID is passed as the value for @p0; the first and last queries do not reference it.
			System.Data.DataSet DS=db.GetCachedDataset(strSql,ID);
			if(DS==null)
				return 0;
			if(DS.Tables[0].Rows.Count==0)
				return 0;
			else
			{
				try
				{
					// Any value that cannot be read as an integer yields 0, the same result as no
					// neighbour.
					id=Convert.ToInt32(DS.Tables[0].Rows[0][0].ToString());
				}
				catch
				{
					id=0;
				}
				return id;
			}
		}

		/// <summary>
		/// Writes the form to production_commissionprices, inserting in Add mode and otherwise
		/// updating the row with id ID.
		/// </summary>
		protected override bool SaveData()
		{
			string strSql="";
			int supplierID=0,materialID=0,wpID=0;
			double price=0;
			// Unparseable price and ids fall back to 0, as in IsValidated.
			try
			{
				price=Convert.ToDouble(txtPrice.Text);
			}
			catch
			{
				price=0;
			}
			try
			{
				supplierID=Convert.ToInt32(bteSupplierNO.Tag.ToString());
			}
			catch
			{
				supplierID=0;
			}
			try
			{
				materialID=Convert.ToInt32(bteMaterialNO.Tag.ToString());
			}
			catch
			{
				materialID=0;
			}
			try
			{
				wpID=Convert.ToInt32(bteWPNO.Tag.ToString());
			}
			catch
			{
				wpID=0;
			}
			//判断是否选择计价单位
			if(cbePricingUnit.SelectedIndex==-1)
			{
				// With no pricing unit chosen, nothing is written and false is returned.
				System.Windows.Forms.MessageBox.Show("请选择计价单位","操作提示", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
				return false;
			}

			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			if (EditingStatus==OperationType.Add)
			{
				// The insert records the current user as creater and ends with select @@identity
				// so the same call returns the new row id; the remark has single quotes doubled
				// for the SQL literal.
				strSql="insert into production_commissionprices(processor,materialid,wpid,price,currency,pricingunit,creater,description) "
					+"values("+supplierID.ToString()+","+materialID.ToString()+","+wpID.ToString()+","+price.ToString()+","
					+(cbeCurrencies.SelectedItem as SystemFramework.ComboItem).Value.ToString()+","
					+(cbePricingUnit.SelectedItem as SystemFramework.ComboItem).Value+","+SystemFramework.Global.UserID.ToString()+",'"
					+mmeDescription.Text.Replace("'","''")+"');select @@identity";
				System.Data.DataSet DS=db.GetCachedDataset(strSql);
				if(DS==null)
				{
					return false;
				}
				// The new id becomes both ID and OldID, so later loads and navigation use the
				// inserted row.
				ID=Convert.ToInt32(DS.Tables[0].Rows[0][0].ToString());
				OldID=ID;
			}
			else
			{
				// The update stamps modifier with the current user and modifieddate with the
				// server's getdate(), and rewrites all key columns from the form.
				strSql="update production_commissionprices set processor="+supplierID.ToString()+",materialID="+materialID.ToString()+",wpid="
					+wpID.ToString()+",price="+price.ToString()+",currency="+(cbeCurrencies.SelectedItem as SystemFramework.ComboItem).Value.ToString()
					+",pricingunit="+(cbePricingUnit.SelectedItem as SystemFramework.ComboItem).Value+",modifier="+SystemFramework.Global.UserID.ToString()
					+",modifieddate=getdate(),description='"+mmeDescription.Text.Replace("'","''")+"' where id="+ID.ToString();
				if(db.ExecuteNonQuery(strSql)>0)
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel2 = new System.Windows.Forms.Panel();
			this.cbePricingUnit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblPricingUnit = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.mmeDescription = new DevExpress.XtraEditors.MemoEdit();
			this.cbeCurrencies = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblCurrencies = new System.Windows.Forms.Label();
			this.txtPrice = new DevExpress.XtraEditors.TextEdit();
			this.lblPrice = new System.Windows.Forms.Label();
			this.txtWPName = new DevExpress.XtraEditors.TextEdit();
			this.lblWPName = new System.Windows.Forms.Label();
			this.bteWPNO = new DevExpress.XtraEditors.ButtonEdit();
			this.lblWPNO = new System.Windows.Forms.Label();
			this.bteMaterialNO = new DevExpress.XtraEditors.ButtonEdit();
			this.txtSupplierName = new DevExpress.XtraEditors.TextEdit();
			this.lblSupplierName = new System.Windows.Forms.Label();
			this.bteSupplierNO = new DevExpress.XtraEditors.ButtonEdit();
			this.lblSupplierNO = new System.Windows.Forms.Label();
			this.txtMaterialName = new DevExpress.XtraEditors.TextEdit();
			this.lblMaterialName = new System.Windows.Forms.Label();
			this.lblMaterialNO = new System.Windows.Forms.Label();
			this.txtStuff = new DevExpress.XtraEditors.TextEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.txtColor = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.txtStandard = new DevExpress.XtraEditors.TextEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbePricingUnit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeCurrencies.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPrice.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWPName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bteWPNO.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bteMaterialNO.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSupplierName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bteSupplierNO.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStuff.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtColor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStandard.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Size = new System.Drawing.Size(531, 41);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.txtStandard);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.txtColor);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.txtStuff);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.cbePricingUnit);
			this.panel2.Controls.Add(this.lblPricingUnit);
			this.panel2.Controls.Add(this.lblDescription);
			this.panel2.Controls.Add(this.mmeDescription);
			this.panel2.Controls.Add(this.cbeCurrencies);
			this.panel2.Controls.Add(this.lblCurrencies);
			this.panel2.Controls.Add(this.txtPrice);
			this.panel2.Controls.Add(this.lblPrice);
			this.panel2.Controls.Add(this.txtWPName);
			this.panel2.Controls.Add(this.lblWPName);
			this.panel2.Controls.Add(this.bteWPNO);
			this.panel2.Controls.Add(this.lblWPNO);
			this.panel2.Controls.Add(this.bteMaterialNO);
			this.panel2.Controls.Add(this.txtSupplierName);
			this.panel2.Controls.Add(this.lblSupplierName);
			this.panel2.Controls.Add(this.bteSupplierNO);
			this.panel2.Controls.Add(this.lblSupplierNO);
			this.panel2.Controls.Add(this.txtMaterialName);
			this.panel2.Controls.Add(this.lblMaterialName);
			this.panel2.Controls.Add(this.lblMaterialNO);
			this.panel2.Location = new System.Drawing.Point(4, 52);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(520, 279);
			this.panel2.TabIndex = 1;
			// 
			// cbePricingUnit
			// 
			this.cbePricingUnit.EditValue = "";
			this.cbePricingUnit.Location = new System.Drawing.Point(80, 199);
			this.cbePricingUnit.Name = "cbePricingUnit";
			this.cbePricingUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbePricingUnit.Size = new System.Drawing.Size(140, 23);
			this.cbePricingUnit.TabIndex = 9;
			// 
			// lblPricingUnit
			// 
			this.lblPricingUnit.Location = new System.Drawing.Point(8, 199);
			this.lblPricingUnit.Name = "lblPricingUnit";
			this.lblPricingUnit.Size = new System.Drawing.Size(72, 23);
			this.lblPricingUnit.TabIndex = 51;
			this.lblPricingUnit.Text = "计价单位:";
			this.lblPricingUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(8, 231);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(72, 23);
			this.lblDescription.TabIndex = 49;
			this.lblDescription.Text = "备注:";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mmeDescription
			// 
			this.mmeDescription.EditValue = "";
			this.mmeDescription.Location = new System.Drawing.Point(80, 231);
			this.mmeDescription.Name = "mmeDescription";
			this.mmeDescription.Size = new System.Drawing.Size(428, 36);
			this.mmeDescription.TabIndex = 10;
			// 
			// cbeCurrencies
			// 
			this.cbeCurrencies.EditValue = "";
			this.cbeCurrencies.Location = new System.Drawing.Point(308, 166);
			this.cbeCurrencies.Name = "cbeCurrencies";
			this.cbeCurrencies.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeCurrencies.Size = new System.Drawing.Size(200, 23);
			this.cbeCurrencies.TabIndex = 8;
			// 
			// lblCurrencies
			// 
			this.lblCurrencies.Location = new System.Drawing.Point(236, 166);
			this.lblCurrencies.Name = "lblCurrencies";
			this.lblCurrencies.Size = new System.Drawing.Size(72, 23);
			this.lblCurrencies.TabIndex = 46;
			this.lblCurrencies.Text = "币别:";
			this.lblCurrencies.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtPrice
			// 
			this.txtPrice.EditValue = "";
			this.txtPrice.Location = new System.Drawing.Point(80, 166);
			this.txtPrice.Name = "txtPrice";
			this.txtPrice.Size = new System.Drawing.Size(140, 23);
			this.txtPrice.TabIndex = 7;
			// 
			// lblPrice
			// 
			this.lblPrice.Location = new System.Drawing.Point(8, 167);
			this.lblPrice.Name = "lblPrice";
			this.lblPrice.Size = new System.Drawing.Size(72, 20);
			this.lblPrice.TabIndex = 44;
			this.lblPrice.Text = "单价:";
			this.lblPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtWPName
			// 
			this.txtWPName.EditValue = "";
			this.txtWPName.Location = new System.Drawing.Point(308, 135);
			this.txtWPName.Name = "txtWPName";
			this.txtWPName.Properties.Enabled = false;
			this.txtWPName.Size = new System.Drawing.Size(200, 23);
			this.txtWPName.TabIndex = 6;
			// 
			// lblWPName
			// 
			this.lblWPName.Location = new System.Drawing.Point(236, 135);
			this.lblWPName.Name = "lblWPName";
			this.lblWPName.Size = new System.Drawing.Size(72, 23);
			this.lblWPName.TabIndex = 42;
			this.lblWPName.Text = "工序名称:";
			this.lblWPName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// bteWPNO
			// 
			this.bteWPNO.EditValue = "";
			this.bteWPNO.Location = new System.Drawing.Point(80, 135);
			this.bteWPNO.Name = "bteWPNO";
			this.bteWPNO.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											new DevExpress.XtraEditors.Controls.EditorButton()});
			this.bteWPNO.Size = new System.Drawing.Size(140, 23);
			this.bteWPNO.TabIndex = 5;
			this.bteWPNO.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bteWPNO_ButtonClick);
			// 
			// lblWPNO
			// 
			this.lblWPNO.Location = new System.Drawing.Point(8, 135);
			this.lblWPNO.Name = "lblWPNO";
			this.lblWPNO.Size = new System.Drawing.Size(72, 23);
			this.lblWPNO.TabIndex = 40;
			this.lblWPNO.Text = "工序编号:";
			this.lblWPNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// bteMaterialNO
			// 
			this.bteMaterialNO.EditValue = "";
			this.bteMaterialNO.Location = new System.Drawing.Point(80, 8);
			this.bteMaterialNO.Name = "bteMaterialNO";
			this.bteMaterialNO.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton()});
			this.bteMaterialNO.Size = new System.Drawing.Size(140, 23);
			this.bteMaterialNO.TabIndex = 1;
			this.bteMaterialNO.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bteMaterialNO_ButtonClick);
			this.bteMaterialNO.Validating += new System.ComponentModel.CancelEventHandler(this.bteMaterialNO_Validating);
			// 
			// txtSupplierName
			// 
			this.txtSupplierName.EditValue = "";
			this.txtSupplierName.Location = new System.Drawing.Point(308, 101);
			this.txtSupplierName.Name = "txtSupplierName";
			this.txtSupplierName.Properties.Enabled = false;
			this.txtSupplierName.Size = new System.Drawing.Size(200, 23);
			this.txtSupplierName.TabIndex = 4;
			// 
			// lblSupplierName
			// 
			this.lblSupplierName.Location = new System.Drawing.Point(236, 101);
			this.lblSupplierName.Name = "lblSupplierName";
			this.lblSupplierName.Size = new System.Drawing.Size(72, 23);
			this.lblSupplierName.TabIndex = 38;
			this.lblSupplierName.Text = "厂商名称:";
			this.lblSupplierName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// bteSupplierNO
			// 
			this.bteSupplierNO.EditValue = "";
			this.bteSupplierNO.Location = new System.Drawing.Point(80, 101);
			this.bteSupplierNO.Name = "bteSupplierNO";
			this.bteSupplierNO.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton()});
			this.bteSupplierNO.Size = new System.Drawing.Size(140, 23);
			this.bteSupplierNO.TabIndex = 3;
			this.bteSupplierNO.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bteSupplierNO_ButtonClick);
			this.bteSupplierNO.Validating += new System.ComponentModel.CancelEventHandler(this.bteSupplierNO_Validating);
			// 
			// lblSupplierNO
			// 
			this.lblSupplierNO.Location = new System.Drawing.Point(8, 101);
			this.lblSupplierNO.Name = "lblSupplierNO";
			this.lblSupplierNO.Size = new System.Drawing.Size(72, 23);
			this.lblSupplierNO.TabIndex = 36;
			this.lblSupplierNO.Text = "厂商编号:";
			this.lblSupplierNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtMaterialName
			// 
			this.txtMaterialName.EditValue = "";
			this.txtMaterialName.Location = new System.Drawing.Point(308, 8);
			this.txtMaterialName.Name = "txtMaterialName";
			this.txtMaterialName.Properties.Enabled = false;
			this.txtMaterialName.Size = new System.Drawing.Size(200, 23);
			this.txtMaterialName.TabIndex = 2;
			// 
			// lblMaterialName
			// 
			this.lblMaterialName.Location = new System.Drawing.Point(236, 8);
			this.lblMaterialName.Name = "lblMaterialName";
			this.lblMaterialName.Size = new System.Drawing.Size(72, 23);
			this.lblMaterialName.TabIndex = 34;
			this.lblMaterialName.Text = "物料名称:";
			this.lblMaterialName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblMaterialNO
			// 
			this.lblMaterialNO.Location = new System.Drawing.Point(8, 8);
			this.lblMaterialNO.Name = "lblMaterialNO";
			this.lblMaterialNO.Size = new System.Drawing.Size(72, 23);
			this.lblMaterialNO.TabIndex = 33;
			this.lblMaterialNO.Text = "物料编号:";
			this.lblMaterialNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtStuff
			// 
			this.txtStuff.EditValue = "";
			this.txtStuff.Location = new System.Drawing.Point(308, 67);
			this.txtStuff.Name = "txtStuff";
			this.txtStuff.Properties.Enabled = false;
			this.txtStuff.Size = new System.Drawing.Size(200, 23);
			this.txtStuff.TabIndex = 52;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(236, 67);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 53;
			this.label1.Text = "材    质:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtColor
			// 
			this.txtColor.EditValue = "";
			this.txtColor.Location = new System.Drawing.Point(80, 67);
			this.txtColor.Name = "txtColor";
			this.txtColor.Properties.Enabled = false;
			this.txtColor.Size = new System.Drawing.Size(140, 23);
			this.txtColor.TabIndex = 54;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 67);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 55;
			this.label2.Text = "颜    色:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtStandard
			// 
			this.txtStandard.EditValue = "";
			this.txtStandard.Location = new System.Drawing.Point(80, 37);
			this.txtStandard.Name = "txtStandard";
			this.txtStandard.Properties.Enabled = false;
			this.txtStandard.Size = new System.Drawing.Size(428, 23);
			this.txtStandard.TabIndex = 56;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 37);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 23);
			this.label3.TabIndex = 57;
			this.label3.Text = "规    格:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CommissionPrice
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(531, 336);
			this.Controls.Add(this.panel2);
			this.Name = "CommissionPrice";
			this.Text = "委外单价";
			this.Controls.SetChildIndex(this.panel2, 0);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbePricingUnit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeCurrencies.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPrice.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWPName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bteWPNO.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bteMaterialNO.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSupplierName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bteSupplierNO.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMaterialName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStuff.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtColor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStandard.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region 各类事件相应方法
		/// <summary>
		/// When focus leaves the field, the typed material number is resolved to its id and the
		/// detail fields are filled in. An unknown number clears the field.
		/// </summary>
		private void bteMaterialNO_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs when focus leaves the material field; the typed number is matched exactly
			// against pbom_materials.materialno.
			string materialNO=(sender as DevExpress.XtraEditors.ButtonEdit).Text;
			string strSql="select a.id,a.materialno,a.materialname,a.standard,b.colorname,c.stuffname from pbom_materials a left join basedata_colorcodes b on a.colorid=b.id left join basedata_stuffcodes c on a.stuffid=c.id where a.materialno='"+materialNO.Replace("'","''")+"'";
			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			System.Data.DataSet DS=db.GetCachedDataset(strSql);
			if(DS==null) return;
			// With no match a blank row is added, so every field below becomes an empty string and
			// the empty Tag later fails IsValidated.
			if(DS.Tables[0].Rows.Count==0) DS.Tables[0].Rows.Add(DS.Tables[0].NewRow());
			bteMaterialNO.Tag=DS.Tables[0].Rows[0]["id"].ToString();
			bteMaterialNO.Text=DS.Tables[0].Rows[0]["materialno"].ToString();
			txtMaterialName.Text=DS.Tables[0].Rows[0]["materialname"].ToString();
			txtStandard.Text=DS.Tables[0].Rows[0]["standard"].ToString();
			txtColor.Text=DS.Tables[0].Rows[0]["colorname"].ToString();
			txtStuff.Text=DS.Tables[0].Rows[0]["stuffname"].ToString();
		}

		/// <summary>
		/// Opens the material picker from the engineering assembly and, when it returns an id,
		/// fills the material fields from that id.
		/// </summary>
		private void bteMaterialNO_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			int[] result=new int[]{};
			// The assembly is loaded from the path in SystemFramework.Global on each click.
			System.Reflection.Assembly ass=System.Reflection.Assembly.LoadFrom(SystemFramework.Global.EngineeringAssemblyFile);
			Type[] types=ass.GetTypes();
			for(int i=0;i<types.Length;i++)
			{
				if(types[i].Name=="Materials")
				{
					Object o = ass.CreateInstance("Engineering.Materials");
					// The picker gets false and the text currently typed in the field.
					Object[] paras=new Object[]{false,(sender as DevExpress.XtraEditors.ButtonEdit).Text};
					// The picker's LoadForm result is read as int[]; any other return type, or a
					// null return, gives null and ends the handler.
					result=types[i].InvokeMember("LoadForm", System.Reflection.BindingFlags.InvokeMethod, null, o, paras) as int[];
					break;
				}
			}
			if(result==null) return;
			// result[0] is taken as the chosen material id; when that id has no row the fields are
			// left unchanged.
			string strSql="select a.id,a.materialno,a.materialname,a.standard,b.colorname,c.stuffname from pbom_materials  a left join basedata_colorcodes b on a.colorid=b.id left join basedata_stuffcodes c on a.stuffid=c.id where a.id="+result[0].ToString();
			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			System.Data.DataSet DS=db.GetCachedDataset(strSql);
			if(DS==null) return;
			if(DS.Tables[0].Rows.Count==0) return;
			bteMaterialNO.Tag=DS.Tables[0].Rows[0]["id"].ToString();
			bteMaterialNO.Text=DS.Tables[0].Rows[0]["materialno"].ToString();
			txtMaterialName.Text=DS.Tables[0].Rows[0]["materialname"].ToString();
			txtStandard.Text=DS.Tables[0].Rows[0]["standard"].ToString();
			txtColor.Text=DS.Tables[0].Rows[0]["colorname"].ToString();
			txtStuff.Text=DS.Tables[0].Rows[0]["stuffname"].ToString();
		}

		/// <summary>
		/// Same picker flow as bteMaterialNO_ButtonClick, using the suppliers form from the basic
		/// data assembly with only false as its argument.
		/// </summary>
		private void bteSupplierNO_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			int[] result=new int[]{};
			System.Reflection.Assembly ass=System.Reflection.Assembly.LoadFrom(SystemFramework.Global.BasalDataAssemblyFile);
			Type[] types=ass.GetTypes();
			for(int i=0;i<types.Length;i++)
			{
				if(types[i].Name=="Suppliers")
				{
					Object o = ass.CreateInstance("BasalData.Suppliers");
					Object[] paras=new Object[]{false};
					result=types[i].InvokeMember("LoadForm", System.Reflection.BindingFlags.InvokeMethod, null, o, paras) as int[];
					break;
				}
			}
			if(result==null) return;
			// The supplier shortname is aliased to suppliername to match the column read below.
			string strSql="select id,supplierno,shortname as suppliername from basedata_suppliers where id="+result[0].ToString();
			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			System.Data.DataSet DS=db.GetCachedDataset(strSql);
			if(DS==null) return;
			if(DS.Tables[0].Rows.Count==0) return;
			bteSupplierNO.Tag=DS.Tables[0].Rows[0]["id"].ToString();
			bteSupplierNO.Text=DS.Tables[0].Rows[0]["supplierno"].ToString();
			txtSupplierName.Text=DS.Tables[0].Rows[0]["suppliername"].ToString();
		}

		/// <summary>
		/// Resolves a typed supplier number to its id. An unknown number clears the field.
		/// </summary>
		private void bteSupplierNO_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Typed supplier numbers are matched exactly against basedata_suppliers.supplierno,
			// with single quotes doubled.
			string supplierNO=(sender as DevExpress.XtraEditors.ButtonEdit).Text;
			string strSql="select id,supplierno,shortname as suppliername from basedata_suppliers where supplierno='"+supplierNO.Replace("'","''")+"'";
			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			System.Data.DataSet DS=db.GetCachedDataset(strSql);
			if(DS==null) return;
			// A blank row stands in for no match, leaving Tag, number and name empty.
			if(DS.Tables[0].Rows.Count==0) DS.Tables[0].Rows.Add(DS.Tables[0].NewRow());
			bteSupplierNO.Tag=DS.Tables[0].Rows[0]["id"].ToString();
			bteSupplierNO.Text=DS.Tables[0].Rows[0]["supplierno"].ToString();
			txtSupplierName.Text=DS.Tables[0].Rows[0]["suppliername"].ToString();
		}

		/// <summary>
		/// Same picker flow for work procedures, from the engineering assembly, with only false as
		/// its argument.
		/// </summary>
		private void bteWPNO_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			int[] result=new int[]{};
			System.Reflection.Assembly ass=System.Reflection.Assembly.LoadFrom(SystemFramework.Global.EngineeringAssemblyFile);
			Type[] types=ass.GetTypes();
			for(int i=0;i<types.Length;i++)
			{
				if(types[i].Name=="WorkingProcedures")
				{
					Object o = ass.CreateInstance("Engineering.WorkingProcedures");
					Object[] paras=new Object[]{false};
					result=types[i].InvokeMember("LoadForm", System.Reflection.BindingFlags.InvokeMethod, null, o, paras) as int[];
					break;
				}
			}
			if(result==null) return;
			// result[0] is the chosen work procedure id; the fields change only when its row
			// exists.
			string strSql="select id,wpno,wpname from engineering_workingprocedures where id="+result[0].ToString();
			DbCommon.clsDbCommon db=new DbCommon.clsDbCommon();
			System.Data.DataSet DS=db.GetCachedDataset(strSql);
			if(DS==null) return;
			if(DS.Tables[0].Rows.Count==0) return;
			bteWPNO.Tag=DS.Tables[0].Rows[0]["id"].ToString();
			bteWPNO.Text=DS.Tables[0].Rows[0]["wpno"].ToString();
			txtWPName.Text=DS.Tables[0].Rows[0]["wpname"].ToString();
		}
		#endregion


	}
}
