/*
 * Edits one outsourced-processing receipt: a header row in production_receivecommitments plus
 * detail rows that draw quantities against commission (outsourcing work order) detail lines. The
 * base form drives the lifecycle through the overrides: DoSomething fills the lookup combos,
 * LoadForm and LoadDetails read the header and the grid, IsValidated and SaveData write them back,
 * and CheckForm, DeleteData and GetNextFormID handle approval, removal and navigation. The
 * supplier's database id lives in bteSupplierNO.Tag and is shared by the supplier lookups, the
 * commission picker and SaveData. Grid columns are addressed by position, so the column order of
 * the LoadDetails query is a contract for every other method here.
 */
namespace Production
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Repository;
	using DbCommon;
	using SystemFramework;

	/// <summary>
	/// Each lookup combo holds ComboItem entries whose Value is the database id, so loading selects
	/// by comparing Value text and saving writes Value straight into SQL.
	/// </summary>
	public class CommissionReceipt : CommonForms.FormEditor
	{
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Display-only approval state, disabled in the designer; item 0 means checked and item 1
		/// means unchecked, which LoadForm and InitUI rely on.
		/// </summary>
		private DevExpress.XtraEditors.RadioGroup rbgChecked;
		private System.Windows.Forms.Label lblChecked;
		private DevExpress.XtraEditors.MemoEdit mmeDescription;
		private DevExpress.XtraEditors.DateEdit dteFormDate;
		private System.Windows.Forms.Label lblFormDate;
		private DevExpress.XtraEditors.TextEdit txtFromNO;
		private System.Windows.Forms.Label lblFormNO;
		private System.Windows.Forms.Label lblStockStaffs;
		/// <summary>
		/// Values are stock_staffs ids, stored in the header's stockstaff column.
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit cbeStockStaffs;
		/// <summary>
		/// Values are basedata_storehouses ids, stored in the header's storehouseid column.
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit cbeStorehouses;
		private System.Windows.Forms.Label lblStorehouses;
		private DevExpress.XtraEditors.TextEdit txtSupplierName;
		/// <summary>
		/// Text shows the supplier number while Tag carries the supplier id as a string; an empty
		/// or non-numeric Tag is read as "no supplier selected".
		/// </summary>
		private DevExpress.XtraEditors.ButtonEdit bteSupplierNO;
		private System.Windows.Forms.Label lblSupplierName;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		/// <summary>
		/// Columns by index, from the LoadDetails select list: 0 id, 1 sno, 2 commissionno, 3
		/// materialno, 4 materialname, 5 commissionqty, 6 commissionpricingqty, 7 pricingunit, 8
		/// quantity, 9 pricingqty, 10 reasoncode, 11 commissiondetailid, 12 reasoncodeid.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblSupplierNO;
		private System.Windows.Forms.Label lblFormTypes;
		/// <summary>
		/// Values are form-prefix ids, written to the header's formtype column.
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit cbeFormTypes;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CommissionReceipt()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();

		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the base form disposes its own
			// resources.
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
		/// The combos must be filled before LoadForm runs its match-by-Value loops, or nothing gets
		/// selected and IsValidated later refuses to save.
		/// </summary>
		protected override void DoSomething()
		{
			LoadStorehouses();
			LoadStockStaffs();
			LoadFormNOPrefixes();
		}

		/// <summary>
		/// Lists the prefix rows with form type 'J' for the current company. No default item is
		/// selected, so the user or LoadForm must pick one.
		/// </summary>
		private void LoadFormNOPrefixes()
		{
			string m_strSQL = "select * from stock_formnoprefixes where formtype='J' and companyid=" + Global.CompanyID.ToString();
			clsDbCommon m_objDbCommon = new clsDbCommon();
			System.Data.DataSet dataSet = m_objDbCommon.GetCachedDataset(m_strSQL);
			// A null result leaves the combo empty; IsValidated then blocks saving until a type
			// exists.
			if (dataSet == null) return;
			for(int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
			{
				ComboItem item = new ComboItem(dataSet.Tables[0].Rows[i]["formname"].ToString(),dataSet.Tables[0].Rows[i]["id"].ToString());
				cbeFormTypes.Properties.Items.Add(item);
			}
		}

		/// <summary>
		/// Localised captions come from the base form's Dictionary; the radio group's item
		/// descriptions are set by index, so the item order fixed in the designer matters.
		/// </summary>
		protected override void InitUI()
		{
			lblFormNO.Text = Dictionary["CommissionReceiptNO"] + ":";
			lblFormDate.Text = Dictionary["FormDate"] + ":";
			lblStockStaffs.Text = Dictionary["StockStaffs"] + ":";
			lblSupplierName.Text = Dictionary["SupplierName"] + ":";
			lblSupplierNO.Text = Dictionary["SupplierNO"] + ":";
			lblStorehouses.Text = Dictionary["JobForm_lblStorehouses"] + ":";
			lblChecked.Text = Dictionary["FormStatus"] + ":";
			rbgChecked.Properties.Items[0].Description = Dictionary["Checked"];
			rbgChecked.Properties.Items[1].Description = Dictionary["UnChecked"];
			lblDescription.Text = Dictionary["Description"] + ":";
		}  

		/// <summary>
		/// Fills the storehouse combo with "number--&gt;name" captions and the id as value, then
		/// preselects the first entry so a new receipt has a default storehouse.
		/// </summary>
		private void LoadStorehouses() 
		{
			string m_strSQL;
			clsDbCommon m_objDbCommon = new clsDbCommon();
			m_strSQL = "select * from basedata_storehouses order by storehouseno";
			System.Data.DataSet dataSet = m_objDbCommon.GetCachedDataset(m_strSQL);
			if (dataSet == null) return;
			// With no rows the method returns before Clear, so any items already present stay.
			if (dataSet.Tables[0].Rows.Count == 0) return;

			cbeStorehouses.Properties.Items.Clear();
			for(int i = 0; i < dataSet.Tables[0].Rows.Count; i++) 
			{
				ComboItem item = new ComboItem(dataSet.Tables[0].Rows[i]["storehouseno"].ToString() 
					+ "-->" + dataSet.Tables[0].Rows[i]["storehousename"].ToString(),
					dataSet.Tables[0].Rows[i]["id"].ToString());
				cbeStorehouses.Properties.Items.Add(item);
			}
			if (cbeStorehouses.Properties.Items.Count > 0) cbeStorehouses.SelectedIndex = 0;
		}

		/// <summary>
		/// Same pattern as LoadStorehouses for warehouse staff: captions "staffno--&gt;staffname",
		/// value = id, first entry preselected.
		/// </summary>
		private void LoadStockStaffs() 
		{
			string m_strSQL;
			clsDbCommon m_objDbCommon = new clsDbCommon();
			m_strSQL = "select * from stock_staffs order by staffno";
			System.Data.DataSet dataSet = m_objDbCommon.GetCachedDataset(m_strSQL);
			if (dataSet == null) return;
			if (dataSet.Tables[0].Rows.Count == 0) return;

			cbeStockStaffs.Properties.Items.Clear();
			for(int i = 0; i < dataSet.Tables[0].Rows.Count; i++) 
			{
				ComboItem item = new ComboItem(dataSet.Tables[0].Rows[i]["staffno"].ToString() 
					+ "-->" + dataSet.Tables[0].Rows[i]["staffname"].ToString(),
					dataSet.Tables[0].Rows[i]["id"].ToString());
				cbeStockStaffs.Properties.Items.Add(item);
			}
			if (cbeStockStaffs.Properties.Items.Count > 0) cbeStockStaffs.SelectedIndex = 0;
		}

		/// <summary>
		/// Reads the header joined to its supplier. When no row matches FormID the form switches to
		/// NewRecord and blanks every field, defaulting the date to now; otherwise each control is
		/// filled from the row.
		/// </summary>
		protected override void LoadForm()
		{
			string sqlStr = "select a.*,b.supplierno,b.shortname as suppliername from production_receivecommitments a left join basedata_suppliers b on a.processor=b.id where a.id=" + FormID.ToString(); 
			DbCommon.clsDbCommon dbc = new DbCommon.clsDbCommon();
			System.Data.DataSet ds=dbc.GetCachedDataset(sqlStr);
			// A null dataset leaves the controls untouched and the editing status unchanged.
			if (ds==null) return;
			if (ds.Tables[0].Rows.Count==0)
			{
				EditingStatus = EDITINGSTATUS.NewRecord;
				this.txtFromNO.Text = "";
				this.cbeFormTypes.SelectedIndex = -1;
				this.cbeStorehouses.SelectedIndex = -1;
				this.cbeStockStaffs.SelectedIndex = -1;
				this.bteSupplierNO.Tag = "";
				this.bteSupplierNO.Text = "";
				this.txtSupplierName.Text = "";
				this.mmeDescription.Text = "";
				this.dteFormDate.EditValue = DateTime.Now;
			}
			else
			{
				DateTime m_formDate;
				// An unparsable or null form date falls back to the current time instead of
				// failing the load.
				try
				{
					m_formDate = DateTime.Parse(ds.Tables[0].Rows[0]["formdate"].ToString());
				}
				catch
				{
					m_formDate = DateTime.Now;
				}
				this.dteFormDate.EditValue = m_formDate;
				this.txtFromNO.Text = ds.Tables[0].Rows[0]["formno"].ToString();
				// Tag is set as well as Text so a later save or commission lookup sees the stored
				// supplier id without the user touching the field.
				this.bteSupplierNO.Tag = ds.Tables[0].Rows[0]["processor"].ToString();
				this.bteSupplierNO.Text = ds.Tables[0].Rows[0]["supplierno"].ToString();
				this.txtSupplierName.Text = ds.Tables[0].Rows[0]["suppliername"].ToString();

				// Each combo is matched by comparing item Value text with the stored id; if
				// nothing matches, the previous selection stays.
				for(int i = 0; i < cbeFormTypes.Properties.Items.Count; i++) 
				{
					if ((cbeFormTypes.Properties.Items[i] as ComboItem).Value.ToString() == ds.Tables[0].Rows[0]["formtype"].ToString())
					{
						cbeFormTypes.SelectedIndex = i;
						break;
					}
				}

				for(int i = 0; i < cbeStorehouses.Properties.Items.Count; i++) 
				{
					if ((cbeStorehouses.Properties.Items[i] as ComboItem).Value.ToString() == ds.Tables[0].Rows[0]["storehouseid"].ToString())
					{
						cbeStorehouses.SelectedIndex = i;
						break;
					}
				}
				for(int i = 0; i < cbeStockStaffs.Properties.Items.Count; i++) 
				{
					if ((cbeStockStaffs.Properties.Items[i] as ComboItem).Value.ToString() == ds.Tables[0].Rows[0]["stockstaff"].ToString())
					{
						cbeStockStaffs.SelectedIndex = i;
						break;
					}
				}

				// A bit column converts to "True" or "False", hence the lower-case comparison; any
				// other value, including DBNull, shows as unchecked.
				if (ds.Tables[0].Rows[0]["checked"].ToString().ToLower()=="true") 
				{
					this.rbgChecked.SelectedIndex = 0;
				}
				else
				{
					this.rbgChecked.SelectedIndex = 1;
				}
				this.mmeDescription.Text = ds.Tables[0].Rows[0]["description"].ToString();
			}
		}

		/// <summary>
		/// Binds the detail grid to the view's rows for this form and attaches button editors to
		/// columns 2, 3 and 10. The select list fixes the column indices used by InitGrid, SaveData
		/// and the lookup handlers.
		/// </summary>
		protected override void LoadDetails()
		{
			string m_strSQL ="select id,sno,commissionno,materialno,materialname" +
				",commissionqty,commissionpricingqty,pricingunit,quantity,pricingqty" +
				",reasoncode,commissiondetailid,reasoncodeid" +
				" from production_commissionreceiptdetails_view where formid=" + FormID.ToString() + " order by sno";
			clsDbCommon m_objDbCommon = new clsDbCommon();
			System.Data.DataSet dataSet = m_objDbCommon.GetCachedDataset(m_strSQL);
			// A null dataset leaves the grid unbound, and InitGrid then returns early.
			if (dataSet == null) return;
			this.gridControl1.DataSource = dataSet.Tables[0];

			RepositoryItemButtonEdit ribeCommissionNO = new RepositoryItemButtonEdit();
			RepositoryItemButtonEdit ribeMaterialNO = new RepositoryItemButtonEdit();
			this.gridView1.Columns[2].ColumnEdit = ribeCommissionNO;
			this.gridView1.Columns[3].ColumnEdit = ribeMaterialNO;
			ribeCommissionNO.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribeCommissionNO_ButtonClick);
			// The material number column opens the same commission picker as the commission number
			// column, since both fill the whole row from one commission detail.
			ribeMaterialNO.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribeCommissionNO_ButtonClick);
			ribeCommissionNO.Validating += new CancelEventHandler(this.ribeCommissionNO_Validating);
			ribeMaterialNO.Validating += new CancelEventHandler(this.ribeMaterialNO_Validating);

			RepositoryItemButtonEdit ribeReason = new RepositoryItemButtonEdit();
			this.gridView1.Columns[10].ColumnEdit = ribeReason;
			ribeReason.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribeReason_ButtonClick);
			ribeReason.Validating += new CancelEventHandler(this.ribeReason_Validating);

		}

		/// <summary>
		/// Lets the user pick one or more reason codes and writes them into consecutive rows
		/// starting at the focused row. Example: focus on row 2 with picks 3, 7 and 9 fills rows 2,
		/// 3 and 4, adding rows when a handle is not yet valid.
		/// </summary>
		private void ribeReason_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			string m_IDs = "";
			string m_sqlStr = "";
			int m_RowHandle = this.gridView1.FocusedRowHandle;
			if (m_RowHandle < 0) 
			{
				// With no focused data row, filling starts at the last row.
				m_RowHandle = this.gridView1.RowCount-1;
			}
			
			if (this.gridView1.RowCount == 1) 
			{
				this.gridView1.AddNewRow();
			}
			CommonForms.Selector m_objSelector = new CommonForms.Selector();
			int[] m_FormIDs = m_objSelector.LoadForm(8036,"",true);
			if ( m_FormIDs == null) 
			{
				return;
			}
			// Builds a comma list for the IN clause; ids 3, 7 and 9 give "3,7,9" with no trailing
			// comma.
			for(int i = 0; i < m_FormIDs.Length; i++ ) 
			{
				if (i < m_FormIDs.Length - 1)
				{
					m_IDs += m_FormIDs[i].ToString() + ",";
				}
				else
				{
					m_IDs += m_FormIDs[i].ToString();
				}
			}
			m_sqlStr = "select * from Account_ReasonCodes_View where id in (" +
				m_IDs + ")";

			clsDbCommon m_objDbCommon = new clsDbCommon();
			System.Data.DataSet dataSet = m_objDbCommon.GetCachedDataset(m_sqlStr);
			if (dataSet == null) return;
			if (dataSet.Tables[0].Rows.Count == 0) return;
			for(int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
			{
				if (!gridView1.IsValidRowHandle(m_RowHandle + i)) 
				{
					gridView1.AddNewRow();
					gridView1.MovePrev();
					gridView1.MoveNext();
				}
				// Column 10 shows the code and hidden column 12 keeps its id, which SaveData
				// writes as reasoncodeid.
				gridView1.SetRowCellValue(m_RowHandle + i,gridView1.Columns[10],dataSet.Tables[0].Rows[i]["reasoncode"].ToString());
				gridView1.SetRowCellValue(m_RowHandle + i,gridView1.Columns[12],dataSet.Tables[0].Rows[i]["id"].ToString());
			}
		}

		/// <summary>
		/// Resolves a typed reason code to its row and rewrites the focused row's code and hidden
		/// id. When no code matches, the text stays as typed and column 12 keeps its old value;
		/// e.Cancel is never set, so focus can always leave.
		/// </summary>
		private void ribeReason_Validating(object sender, CancelEventArgs e)
		{
			string reasoncode = "";
			ButtonEdit be = (sender as ButtonEdit); 
			reasoncode = be.Text;
			// Single quotes are doubled so the typed text stays inside the SQL string literal.
			string m_strSQL = "select id,reasoncode,reason from account_reasoncodes where reasoncode='" + reasoncode.Replace("'","''") + "'";
			clsDbCommon m_objDbCommon = new clsDbCommon();
			System.Data.DataSet dataSet = m_objDbCommon.GetCachedDataset(m_strSQL);
			if (dataSet==null) return;
			if (dataSet.Tables[0].Rows.Count==0) return;
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,gridView1.Columns[10],dataSet.Tables[0].Rows[0]["reasoncode"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,gridView1.Columns[12],dataSet.Tables[0].Rows[0]["id"].ToString());

		}

		/// <summary>
		/// A commission detail is identified by commission number plus material number, so this
		/// handler pairs the edited commission number with the material already in the focused row.
		/// </summary>
		private void ribeCommissionNO_Validating(object sender, CancelEventArgs e)
		{
			string commissionNO;
			string materialNO;
			ButtonEdit be = (sender as ButtonEdit); 
			commissionNO = be.Text.Replace("'","''");

			try
			{
				// An empty material cell makes ToString throw on null, which is caught and treated
				// as an empty material number.
				materialNO = this.gridView1.GetFocusedRowCellValue("materialno").ToString().Replace("'","''");
			}
			catch
			{
				materialNO = "";
			}
			// Both arguments are already quote-escaped because GetCommissionDetail concatenates
			// them into SQL unchanged.
			GetCommissionDetail(commissionNO,materialNO);
		}

		/// <summary>
		/// Mirror of ribeCommissionNO_Validating: the edited material number is paired with the
		/// row's existing commission number.
		/// </summary>
		private void ribeMaterialNO_Validating(object sender, CancelEventArgs e)
		{
			string commissionNO;
			string materialNO;
			ButtonEdit be = (sender as ButtonEdit); 
			materialNO = be.Text.Replace("'","''");

			try
			{
				commissionNO = this.gridView1.GetFocusedRowCellValue("commissionno").ToString().Replace("'","''");
			}
			catch
			{
				commissionNO = "";
			}
			GetCommissionDetail(commissionNO,materialNO);
		}

		/// <summary>
		/// Looks up the commission detail for a commission number and material number pair and
		/// fills the focused row from the first match. Nothing changes when the pair matches no
		/// row.
		/// </summary>
		void GetCommissionDetail(string commissionNO,string materialNO)
		{
			int m_RowHandle = gridView1.FocusedRowHandle;
			double m_quantity = 0,m_recQty = 0;
			double m_pricingQty = 0,m_recPricingQty = 0;
			double m_retQty = 0,m_retPricingQty = 0;

			string m_strSQL ="select * from production_commissiondetails_view where formno='" 
							  + commissionNO + "' and materialno='" + materialNO + "'";
			clsDbCommon m_objDbCommon = new clsDbCommon();
			System.Data.DataSet dataSet = m_objDbCommon.GetCachedDataset(m_strSQL);
			if (dataSet == null) return;
			if (dataSet.Tables[0].Rows.Count == 0) 
			{
				return;
			}
			// Each quantity field parses separately so that one null or non-numeric field counts
			// as 0 without losing the others.
			try
			{
				m_quantity = Convert.ToDouble(dataSet.Tables[0].Rows[0]["quantity"].ToString());
			}
			catch
			{
				m_quantity = 0;
			}
			try
			{
				m_pricingQty = Convert.ToDouble(dataSet.Tables[0].Rows[0]["pricingQty"].ToString());
			}
			catch
			{
				m_pricingQty = 0;
			}
			try
			{
				m_recQty = Convert.ToDouble(dataSet.Tables[0].Rows[0]["recQty"].ToString());
			}
			catch
			{
				m_recQty = 0;
			}
			
			try
			{
				m_recPricingQty = Convert.ToDouble(dataSet.Tables[0].Rows[0]["recPricingQty"].ToString());
			}
			catch
			{
				m_recPricingQty = 0;
			}

			try
			{
				m_retQty = Convert.ToDouble(dataSet.Tables[0].Rows[0]["retQty"].ToString());
			}
			catch
			{
				m_retQty = 0;
			}
			

			try
			{
				m_retPricingQty = Convert.ToDouble(dataSet.Tables[0].Rows[0]["retPricingQty"].ToString());
			}
			catch
			{
				m_retPricingQty = 0;
			}

			// Default receipt quantity is what is still outstanding: ordered minus received plus
			// returned. Example: quantity 100, recQty 60, retQty 5 gives 100 - 60 + 5 = 45. The
			// pricing quantity is derived the same way.
			m_recQty = m_quantity - m_recQty + m_retQty;
			m_recPricingQty = m_pricingQty - m_recPricingQty + m_retPricingQty;

			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,gridView1.Columns[2],dataSet.Tables[0].Rows[0]["formno"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,gridView1.Columns[3],dataSet.Tables[0].Rows[0]["materialno"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,gridView1.Columns[4],dataSet.Tables[0].Rows[0]["materialname"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,gridView1.Columns[5],dataSet.Tables[0].Rows[0]["quantity"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,gridView1.Columns[6],dataSet.Tables[0].Rows[0]["pricingqty"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,gridView1.Columns[7],dataSet.Tables[0].Rows[0]["pricingunit"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,gridView1.Columns[8],m_recQty.ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,gridView1.Columns[9],m_recPricingQty.ToString());
			// Hidden column 11 receives the commission detail id; SaveData skips any row where it
			// is missing or 0.
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,gridView1.Columns[11],dataSet.Tables[0].Rows[0]["id"].ToString());
		}

		/// <summary>
		/// Opens the commission picker, restricted to the selected supplier, and fills consecutive
		/// rows from the focused row, one per chosen commission detail. Each row gets the material
		/// data and the outstanding quantities as editable defaults.
		/// </summary>
		private void ribeCommissionNO_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			string m_IDs = "";
			int m_RowHandle = this.gridView1.FocusedRowHandle;
			double m_quantity = 0,m_recQty = 0;
			double m_pricingQty = 0,m_recPricingQty = 0;
			double m_retQty = 0,m_retPricingQty = 0;

			int m_ProcessorID = 0;
			// Tag must hold a numeric supplier id; otherwise the user is asked to choose a
			// supplier first and nothing else happens.
			try
			{
				m_ProcessorID = Convert.ToInt32(this.bteSupplierNO.Tag.ToString());
			}
			catch
			{
				MessageBox.Show("请选择厂商!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}

			// Row placement works as in ribeReason_ButtonClick: with no focused data row, filling
			// starts at the last row.
			if (m_RowHandle < 0) 
			{
				m_RowHandle = this.gridView1.RowCount-1;
			}
			
			if (this.gridView1.RowCount == 1) 
			{
				this.gridView1.AddNewRow();
			}
			CommonForms.Selector m_objSelector = new CommonForms.Selector();
			// The filter lists only this processor's lines where quantity > recqty - retqty,
			// meaning something is still outstanding. Example: 100 > 60 - 5 = 55, so the line is
			// offered.
			int[] m_FormIDs = m_objSelector.LoadForm(7043 /*委外工单*/,
								"processor=" + m_ProcessorID.ToString()+
								" and quantity>recqty-retqty");
			if ( m_FormIDs == null) 
			{
				return;
			}
			// An empty pick returns before an empty IN clause is built.
			if ( m_FormIDs.Length == 0) 
			{
				return;
			}
			for(int i = 0; i < m_FormIDs.Length; i++ ) 
			{
				if (i < m_FormIDs.Length - 1)
				{
					m_IDs += m_FormIDs[i].ToString() + ",";
				}
				else
				{
					m_IDs += m_FormIDs[i].ToString();
				}
			}

			string m_strSQL ="select * from production_commissiondetails_view where id in (" + m_IDs +")";
			clsDbCommon m_objDbCommon = new clsDbCommon();
			System.Data.DataSet dataSet = m_objDbCommon.GetCachedDataset(m_strSQL);
			if (dataSet == null) return;
			for(int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
			{
				if (!gridView1.IsValidRowHandle(m_RowHandle + i)) 
				{
					gridView1.AddNewRow();
					gridView1.MovePrev();
					gridView1.MoveNext();
				}

				try
				{
					m_quantity = Convert.ToDouble(dataSet.Tables[0].Rows[i]["quantity"].ToString());
				}
				catch
				{
					m_quantity = 0;
				}
				try
				{
					m_pricingQty = Convert.ToDouble(dataSet.Tables[0].Rows[i]["pricingQty"].ToString());
				}
				catch
				{
					m_pricingQty = 0;
				}
				try
				{
					m_recQty = Convert.ToDouble(dataSet.Tables[0].Rows[i]["recQty"].ToString());
				}
				catch
				{
					m_recQty = 0;
				}
				try
				{
					m_recPricingQty = Convert.ToDouble(dataSet.Tables[0].Rows[i]["recPricingQty"].ToString());
				}
				catch
				{
					m_recPricingQty = 0;
				}

				try
				{
					m_retQty = Convert.ToDouble(dataSet.Tables[0].Rows[i]["retQty"].ToString());
				}
				catch
				{
					m_retQty = 0;
				}
				

				try
				{
					m_retPricingQty = Convert.ToDouble(dataSet.Tables[0].Rows[i]["retPricingQty"].ToString());
				}
				catch
				{
					m_retPricingQty = 0;
				}

				// Same outstanding-quantity formula as GetCommissionDetail, applied to each picked
				// row.
				m_recQty = m_quantity - m_recQty + m_retQty;
				m_recPricingQty = m_pricingQty - m_recPricingQty + m_retPricingQty;


				this.gridView1.SetRowCellValue(m_RowHandle + i,gridView1.Columns[2],dataSet.Tables[0].Rows[i]["formno"].ToString());
				this.gridView1.SetRowCellValue(m_RowHandle + i,gridView1.Columns[3],dataSet.Tables[0].Rows[i]["materialno"].ToString());
				this.gridView1.SetRowCellValue(m_RowHandle + i,gridView1.Columns[4],dataSet.Tables[0].Rows[i]["materialname"].ToString());
				this.gridView1.SetRowCellValue(m_RowHandle + i,gridView1.Columns[5],dataSet.Tables[0].Rows[i]["quantity"].ToString());
				this.gridView1.SetRowCellValue(m_RowHandle + i,gridView1.Columns[6],dataSet.Tables[0].Rows[i]["pricingqty"].ToString());
				this.gridView1.SetRowCellValue(m_RowHandle + i,gridView1.Columns[7],dataSet.Tables[0].Rows[i]["pricingunit"].ToString());
				this.gridView1.SetRowCellValue(m_RowHandle + i,gridView1.Columns[8],m_recQty.ToString());
				this.gridView1.SetRowCellValue(m_RowHandle + i,gridView1.Columns[9],m_recPricingQty.ToString());
				this.gridView1.SetRowCellValue(m_RowHandle + i,gridView1.Columns[11],dataSet.Tables[0].Rows[i]["id"].ToString());
			}
		}

		/// <summary>
		/// Hides the id and the two hidden foreign-key columns and locks columns 4 to 7, which only
		/// come from the commission detail. Sno, commission number, material number, both receipt
		/// quantities and the reason code stay editable. Runs only once the grid is bound, because
		/// the columns come from the data source.
		/// </summary>
		protected override void InitGrid() 
		{
			if (this.gridControl1.DataSource==null) return;
			
			this.gridView1.Columns[0].Visible = false;
			this.gridView1.Columns[11].Visible = false;
			this.gridView1.Columns[12].Visible = false;

			this.gridView1.Columns[1].OptionsColumn.AllowEdit = true;
			this.gridView1.Columns[2].OptionsColumn.AllowEdit = true;
			this.gridView1.Columns[3].OptionsColumn.AllowEdit = true;
			this.gridView1.Columns[4].OptionsColumn.AllowEdit = false;
			this.gridView1.Columns[5].OptionsColumn.AllowEdit = false;
			this.gridView1.Columns[6].OptionsColumn.AllowEdit = false;
			this.gridView1.Columns[7].OptionsColumn.AllowEdit = false;
			this.gridView1.Columns[8].OptionsColumn.AllowEdit = true;
			this.gridView1.Columns[9].OptionsColumn.AllowEdit = true;
			this.gridView1.Columns[10].OptionsColumn.AllowEdit = true;

            this.gridView1.Columns[1].Width  = 40;
            this.gridView1.Columns[2].Width  = 100;
            this.gridView1.Columns[3].Width  = 100;
            this.gridView1.Columns[4].Width  = 250;
            this.gridView1.Columns[5].Width  = 80;
            this.gridView1.Columns[6].Width  = 80;
            this.gridView1.Columns[7].Width  = 60;
            this.gridView1.Columns[8].Width  = 80;
            this.gridView1.Columns[9].Width  = 100;

			this.gridView1.Columns[1].Caption = Dictionary["SNO"];
			this.gridView1.Columns[2].Caption = Dictionary["CommissionFormNO"];
			this.gridView1.Columns[3].Caption = Dictionary["MaterialNO"];
			this.gridView1.Columns[4].Caption = Dictionary["MaterialName"];
			this.gridView1.Columns[5].Caption = Dictionary["Job_CommissionQty"];
			this.gridView1.Columns[6].Caption = Dictionary["CommissionPricingQty"];
			this.gridView1.Columns[7].Caption = Dictionary["PricingUnit"];
			this.gridView1.Columns[8].Caption = Dictionary["CommissionReceiptQty"];
			this.gridView1.Columns[9].Caption = Dictionary["ReceiptPricingQty"];
			// This caption is a fixed literal rather than a Dictionary entry.
			this.gridView1.Columns[10].Caption = "原因码";
		}

		/// <summary>
		/// The grid's editability follows the form state after the base toolbar update, so a
		/// view-only form cannot change details through the grid.
		/// </summary>
		protected override void ChangeToolbarStatus()
		{
			base.ChangeToolbarStatus ();
			if (EditingStatus == EDITINGSTATUS.ViewOnly) 
			{
				this.gridView1.OptionsBehavior.Editable = false;
			}
			else
			{
				this.gridView1.OptionsBehavior.Editable = true;
			}
		}

		/// <summary>
		/// Returns true when the header row has checked=1. A null dataset also returns true, so an
		/// unreadable state is treated as checked.
		/// </summary>
		protected override bool FormIsChecked()
		{
			string sqlStr = "select id from production_receivecommitments where id=" 
							+ FormID.ToString()
							+ " and checked=1"; 
			clsDbCommon dbc = new clsDbCommon();
			System.Data.DataSet ds=dbc.GetCachedDataset(sqlStr);
			if (ds==null) return true;
			if (ds.Tables[0].Rows.Count==0) return false;
			return true;
		}

		/// <summary>
		/// abs(checked-1) flips the flag both ways: 1 becomes 0 and 0 becomes 1. Each call also
		/// records the current user and server time as checker and checkeddate.
		/// </summary>
		protected override void CheckForm()
		{
			string sqlStr="";
			clsDbCommon dbc = new clsDbCommon();
			sqlStr = "update production_receivecommitments set checked=abs(checked-1),checkeddate=getdate(),checker=" 
				+ Global.UserID.ToString()
				+ " where id=" + FormID.ToString();
			dbc.ExecuteNonQuery(sqlStr);
		}

		protected override void DeleteData()
		{
			string sqlStr="";
			DbCommon.clsDbCommon dbc = new DbCommon.clsDbCommon();
			// Details are deleted before the header in one batch, so no detail row is left
			// pointing at a missing formid.
			sqlStr="delete from production_receivecommitmentdetails where formid="+FormID.ToString()+";delete from production_receivecommitments where id=" + FormID.ToString();
			dbc.ExecuteNonQuery(sqlStr);
		}

		/// <summary>
		/// These three checks guard SaveData, which reads SelectedItem as ComboItem from each
		/// combo; a supplier check happens inside SaveData itself.
		/// </summary>
		protected override bool IsValidated()
		{
			if (cbeFormTypes.SelectedIndex == -1) 
			{
				MessageBox.Show("请选择单据类型!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			if (cbeStockStaffs.SelectedIndex == -1) 
			{
				MessageBox.Show("请选择仓管人员!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			if (cbeStorehouses.SelectedIndex == -1) 
			{
				MessageBox.Show("请选择收料仓库!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Direction 0 to 3 picks the first, previous, next or last form with ac=1, ordered by
		/// formno text rather than by id. Previous and next compare against the form number
		/// currently shown. Returns 0 when nothing is found or the id cannot be parsed.
		/// </summary>
		protected override int GetNextFormID(int Direction)
		{
			int m_ID = 0;
			string sqlStr = "";
			string m_FormNO = this.txtFromNO.Text.Replace("'", "''");
			DbCommon.clsDbCommon dbc = new DbCommon.clsDbCommon();
			switch (Direction) 
			{
				case 0:		// First Record
					sqlStr = "select top 1 id from production_receivecommitments where ac=1 order by formno asc";
					break;
				case 1:		// Prev Record
					sqlStr = "select top 1 id from production_receivecommitments where ac=1 and formno<'" + m_FormNO + "' order by formno desc";
					break;
				case 2:		// Next Record
					sqlStr = "select top 1 id from production_receivecommitments where ac=1 and  formno>'" + m_FormNO + "' order by formno asc";
					break;
				case 3:		// Last Record
					sqlStr = "select top 1 id from production_receivecommitments where ac=1 order by formno desc";
					break;
			}
			System.Data.DataSet ds=dbc.GetCachedDataset(sqlStr);
			if (ds==null) return 0;
			if (ds.Tables[0].Rows.Count==0) return 0;
			try
			{
				m_ID = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
			}
			catch
			{
				m_ID = 0;
			}
			return m_ID;
		}
		
		/// <summary>
		/// Saves the header first, by stored procedure for a new record or UPDATE otherwise, then
		/// walks every grid row and updates or inserts its detail. Returns false only for a bad
		/// date, a missing supplier, or a new-record insert that yields no id; per-row problems
		/// show a message and the loop continues.
		/// </summary>
		protected override bool SaveData()
		{
			string sqlStr="";
			DbCommon.clsDbCommon dbc = new DbCommon.clsDbCommon();
			int m_CommissionDetailID = 0;
			int m_ProcessorID = 0;
			double m_Quantity = 0;
			double m_PricingQty = 0;
			string m_SNO = "";
			DateTime m_formDate;
			try
			{
				m_formDate = DateTime.Parse(this.dteFormDate.EditValue.ToString());
			}
			catch
			{
				MessageBox.Show(Dictionary["Msg_DateError"], Dictionary["Cap_OperationErrorTip"], MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			try
			{
				m_ProcessorID = Convert.ToInt32(this.bteSupplierNO.Tag.ToString());
			}
			catch
			{
				m_ProcessorID = 0;
			}

			// A Tag that is empty, non-numeric or 0 all land here as "no supplier".
			if (m_ProcessorID == 0)
			{
				MessageBox.Show(Dictionary["Msg_NoSupplierSelected"], Dictionary["Cap_OperationErrorTip"], MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			if (EditingStatus == EDITINGSTATUS.NewRecord)
			{
				// Dates go in as year-month-day with unpadded month and day numbers, both here and
				// in the UPDATE below.
				sqlStr = "execute InsertReceiveCommitment "
							+ (this.cbeFormTypes.SelectedItem as ComboItem).Value 
							+ ",'" + m_formDate.Year.ToString() 
							+ "-" + m_formDate.Month.ToString()
							+ "-" + m_formDate.Day.ToString()
							+ "'," + m_ProcessorID.ToString()
							+ "," + (this.cbeStockStaffs.SelectedItem as ComboItem).Value.ToString() 
							+ "," + (this.cbeStorehouses.SelectedItem as ComboItem).Value.ToString() 
							+ "," + Global.UserID.ToString() 
							+ ",'" + this.mmeDescription.Text.Replace("'", "''") 
							+ "'";
				System.Data.DataSet ds=dbc.GetCachedDataset(sqlStr);
				if (ds==null) return false;
				if (ds.Tables[0].Rows.Count==0) return false;
				// The procedure's first result cell is the new header id; FormID must be set
				// before the detail loop because inserts use it as formid.
				FormID = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
				OldFormID = FormID;
			}
			else
			{
				sqlStr="update production_ReceiveCommitments set formdate='"
						+ m_formDate.Year.ToString() 
						+ "-" + m_formDate.Month.ToString()
						+ "-" + m_formDate.Day.ToString()
						+ "',storehouseid=" 
						+ (this.cbeStorehouses.SelectedItem as ComboItem).Value.ToString()
						+ ",stockstaff=" 
						+ (this.cbeStockStaffs.SelectedItem as ComboItem).Value.ToString()
						+ ",processor=" 
						+ m_ProcessorID.ToString()
						+ ",modifier=" 
						+ Global.UserID.ToString()
						+ ",modifiedDate=getdate(),description='"
						+ this.mmeDescription.Text.Replace("'","''")
						+ "',formtype="
						+ (this.cbeFormTypes.SelectedItem as ComboItem).Value
						+ " where id=" + FormID.ToString();
				dbc.ExecuteNonQuery(sqlStr);
			}	
			int m_RowHandle = 0;
			// The loop runs up to RowCount, so it also reaches the row just added. That row has no
			// commission detail id, so the test below skips it.
			this.gridView1.AddNewRow();
			while (m_RowHandle < this.gridView1.RowCount) 
			{
				string detailID = "";
				int m_ReasonCodeID = 0;
				m_CommissionDetailID = 0;
				try
				{
					m_SNO = this.gridView1.GetRowCellValue(m_RowHandle,this.gridView1.Columns[1]).ToString();
				}
				catch
				{}
				// A row with no sequence number gets its position zero-padded to four digits:
				// handle 0 becomes "0001" and handle 11 becomes "0012".
				if (m_SNO == "") m_SNO = string.Format("{0,4:0000}",m_RowHandle+1);

				try
				{
					detailID = this.gridView1.GetRowCellValue(m_RowHandle,this.gridView1.Columns[0]).ToString();
				}
				catch
				{
					detailID = "";
				}
				try
				{
					m_Quantity = Convert.ToDouble(this.gridView1.GetRowCellValue(m_RowHandle,this.gridView1.Columns[8]).ToString());
				}
				catch
				{
					m_Quantity = 0;
				}
				try
				{
					m_CommissionDetailID = Convert.ToInt32(this.gridView1.GetRowCellValue(m_RowHandle,this.gridView1.Columns[11]).ToString());
				}
				catch
				{
					m_CommissionDetailID = 0;
				}
				try
				{
					m_ReasonCodeID = Convert.ToInt32(this.gridView1.GetRowCellValue(m_RowHandle,this.gridView1.Columns[12]).ToString());
				}
				catch
				{
					m_ReasonCodeID = 0;
				}
				try
				{
					m_PricingQty = Convert.ToDouble(this.gridView1.GetRowCellValue(m_RowHandle,this.gridView1.Columns[9]).ToString());
				}
				catch
				{
					m_PricingQty = 0;
				}

				// Only rows tied to a commission detail and receiving a positive quantity are
				// stored. A row with a saved id is updated; a row without one is inserted under
				// FormID.
				if ((m_CommissionDetailID > 0) && (m_Quantity>0)) 
				{
					if (detailID != "") 
					{
						sqlStr="update production_ReceiveCommitmentDetails set sno='"
							+ m_SNO.Replace("'","''")
							+ "',commissionDetailID=" 
							+ m_CommissionDetailID.ToString()
							+ ",quantity=" 
							+ m_Quantity.ToString()
							+ ",pricingQty=" 
							+ m_PricingQty.ToString()
							+ ",reasoncodeid=" 
							+ m_ReasonCodeID.ToString()
							+ " where id='"
							+ detailID.ToString()
							+ "'";
						int m_row;
						m_row = dbc.ExecuteNonQuery(sqlStr);
						// A nonzero ExecuteNonQuery return triggers the per-row message naming the
						// sequence number; the loop moves on to the next row either way.
						if (m_row != 0) 
						{
							MessageBox.Show(m_SNO + "项更新失败,请检查数量及领料情况!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
					else
					{
						sqlStr="insert into production_ReceiveCommitmentDetails(sno,formid,commissionDetailid,quantity,pricingQty,reasoncodeid) values('"
							+ m_SNO.Replace("'","''")
							+ "',"
							+ FormID.ToString()
							+ "," 
							+ m_CommissionDetailID.ToString()
							+ "," 
							+ m_Quantity.ToString()
							+ "," 
							+ m_PricingQty.ToString()
							+ "," 
							+ m_ReasonCodeID.ToString()
							+ ")";
						int m_row;
						m_row = dbc.ExecuteNonQuery(sqlStr);
						if (m_row != 0) 
						{
							MessageBox.Show(m_SNO + "项更新失败,请检查数量及领料情况!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
				}
				m_RowHandle++;
			}
			return true;
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel3 = new System.Windows.Forms.Panel();
			this.lblFormTypes = new System.Windows.Forms.Label();
			this.cbeFormTypes = new DevExpress.XtraEditors.ComboBoxEdit();
			this.txtSupplierName = new DevExpress.XtraEditors.TextEdit();
			this.lblSupplierName = new System.Windows.Forms.Label();
			this.bteSupplierNO = new DevExpress.XtraEditors.ButtonEdit();
			this.lblSupplierNO = new System.Windows.Forms.Label();
			this.cbeStorehouses = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblStorehouses = new System.Windows.Forms.Label();
			this.cbeStockStaffs = new DevExpress.XtraEditors.ComboBoxEdit();
			this.rbgChecked = new DevExpress.XtraEditors.RadioGroup();
			this.lblChecked = new System.Windows.Forms.Label();
			this.mmeDescription = new DevExpress.XtraEditors.MemoEdit();
			this.lblDescription = new System.Windows.Forms.Label();
			this.dteFormDate = new DevExpress.XtraEditors.DateEdit();
			this.lblStockStaffs = new System.Windows.Forms.Label();
			this.lblFormDate = new System.Windows.Forms.Label();
			this.txtFromNO = new DevExpress.XtraEditors.TextEdit();
			this.lblFormNO = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSupplierName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bteSupplierNO.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeStorehouses.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeStockStaffs.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbgChecked.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dteFormDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFromNO.Properties)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Size = new System.Drawing.Size(760, 28);
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.lblFormTypes);
			this.panel3.Controls.Add(this.cbeFormTypes);
			this.panel3.Controls.Add(this.txtSupplierName);
			this.panel3.Controls.Add(this.lblSupplierName);
			this.panel3.Controls.Add(this.bteSupplierNO);
			this.panel3.Controls.Add(this.lblSupplierNO);
			this.panel3.Controls.Add(this.cbeStorehouses);
			this.panel3.Controls.Add(this.lblStorehouses);
			this.panel3.Controls.Add(this.cbeStockStaffs);
			this.panel3.Controls.Add(this.rbgChecked);
			this.panel3.Controls.Add(this.lblChecked);
			this.panel3.Controls.Add(this.mmeDescription);
			this.panel3.Controls.Add(this.lblDescription);
			this.panel3.Controls.Add(this.dteFormDate);
			this.panel3.Controls.Add(this.lblStockStaffs);
			this.panel3.Controls.Add(this.lblFormDate);
			this.panel3.Controls.Add(this.txtFromNO);
			this.panel3.Controls.Add(this.lblFormNO);
			this.panel3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.panel3.Location = new System.Drawing.Point(0, 44);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(660, 124);
			this.panel3.TabIndex = 19;
			// 
			// lblFormTypes
			// 
			this.lblFormTypes.Location = new System.Drawing.Point(428, 8);
			this.lblFormTypes.Name = "lblFormTypes";
			this.lblFormTypes.Size = new System.Drawing.Size(72, 23);
			this.lblFormTypes.TabIndex = 58;
			this.lblFormTypes.Text = "单据类型:";
			this.lblFormTypes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbeFormTypes
			// 
			this.cbeFormTypes.EditValue = "";
			this.cbeFormTypes.Location = new System.Drawing.Point(500, 8);
			this.cbeFormTypes.Name = "cbeFormTypes";
			this.cbeFormTypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeFormTypes.Size = new System.Drawing.Size(140, 23);
			this.cbeFormTypes.TabIndex = 3;
			// 
			// txtSupplierName
			// 
			this.txtSupplierName.EditValue = "";
			this.txtSupplierName.Location = new System.Drawing.Point(292, 36);
			this.txtSupplierName.Name = "txtSupplierName";
			this.txtSupplierName.Properties.Enabled = false;
			this.txtSupplierName.Size = new System.Drawing.Size(132, 23);
			this.txtSupplierName.TabIndex = 5;
			// 
			// lblSupplierName
			// 
			this.lblSupplierName.Location = new System.Drawing.Point(220, 36);
			this.lblSupplierName.Name = "lblSupplierName";
			this.lblSupplierName.Size = new System.Drawing.Size(72, 23);
			this.lblSupplierName.TabIndex = 53;
			this.lblSupplierName.Text = "厂商名称:";
			this.lblSupplierName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// bteSupplierNO
			// 
			this.bteSupplierNO.EditValue = "";
			this.bteSupplierNO.Location = new System.Drawing.Point(76, 36);
			this.bteSupplierNO.Name = "bteSupplierNO";
			this.bteSupplierNO.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.bteSupplierNO.Size = new System.Drawing.Size(140, 23);
			this.bteSupplierNO.TabIndex = 4;
			this.bteSupplierNO.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bteSupplierNO_ButtonClick);
			this.bteSupplierNO.Validating += new System.ComponentModel.CancelEventHandler(this.bteSupplierNO_Validating);
			// 
			// lblSupplierNO
			// 
			this.lblSupplierNO.Location = new System.Drawing.Point(4, 36);
			this.lblSupplierNO.Name = "lblSupplierNO";
			this.lblSupplierNO.Size = new System.Drawing.Size(72, 23);
			this.lblSupplierNO.TabIndex = 51;
			this.lblSupplierNO.Text = "厂商编号:";
			this.lblSupplierNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbeStorehouses
			// 
			this.cbeStorehouses.EditValue = "";
			this.cbeStorehouses.Location = new System.Drawing.Point(500, 65);
			this.cbeStorehouses.Name = "cbeStorehouses";
			this.cbeStorehouses.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeStorehouses.Size = new System.Drawing.Size(140, 23);
			this.cbeStorehouses.TabIndex = 8;
			// 
			// lblStorehouses
			// 
			this.lblStorehouses.Location = new System.Drawing.Point(428, 65);
			this.lblStorehouses.Name = "lblStorehouses";
			this.lblStorehouses.Size = new System.Drawing.Size(72, 23);
			this.lblStorehouses.TabIndex = 49;
			this.lblStorehouses.Text = "预入仓库:";
			this.lblStorehouses.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbeStockStaffs
			// 
			this.cbeStockStaffs.EditValue = "";
			this.cbeStockStaffs.Location = new System.Drawing.Point(500, 36);
			this.cbeStockStaffs.Name = "cbeStockStaffs";
			this.cbeStockStaffs.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeStockStaffs.Size = new System.Drawing.Size(140, 23);
			this.cbeStockStaffs.TabIndex = 6;
			// 
			// rbgChecked
			// 
			this.rbgChecked.Location = new System.Drawing.Point(504, 93);
			this.rbgChecked.Name = "rbgChecked";
			this.rbgChecked.Properties.Appearance.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.rbgChecked.Properties.Appearance.Options.UseBackColor = true;
			this.rbgChecked.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rbgChecked.Properties.Enabled = false;
			this.rbgChecked.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
																											 new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "已审"),
																											 new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "未审")});
			this.rbgChecked.Size = new System.Drawing.Size(132, 24);
			this.rbgChecked.TabIndex = 9;
			// 
			// lblChecked
			// 
			this.lblChecked.Location = new System.Drawing.Point(432, 93);
			this.lblChecked.Name = "lblChecked";
			this.lblChecked.Size = new System.Drawing.Size(68, 23);
			this.lblChecked.TabIndex = 28;
			this.lblChecked.Text = "单据状态:";
			this.lblChecked.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mmeDescription
			// 
			this.mmeDescription.EditValue = "";
			this.mmeDescription.Location = new System.Drawing.Point(76, 64);
			this.mmeDescription.Name = "mmeDescription";
			this.mmeDescription.Size = new System.Drawing.Size(348, 52);
			this.mmeDescription.TabIndex = 7;
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(4, 64);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(72, 23);
			this.lblDescription.TabIndex = 24;
			this.lblDescription.Text = "备注:";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dteFormDate
			// 
			this.dteFormDate.EditValue = new System.DateTime(2006, 10, 6, 0, 0, 0, 0);
			this.dteFormDate.Location = new System.Drawing.Point(292, 8);
			this.dteFormDate.Name = "dteFormDate";
			this.dteFormDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dteFormDate.Size = new System.Drawing.Size(132, 23);
			this.dteFormDate.TabIndex = 2;
			// 
			// lblStockStaffs
			// 
			this.lblStockStaffs.Location = new System.Drawing.Point(428, 36);
			this.lblStockStaffs.Name = "lblStockStaffs";
			this.lblStockStaffs.Size = new System.Drawing.Size(72, 23);
			this.lblStockStaffs.TabIndex = 17;
			this.lblStockStaffs.Text = "收料员:";
			this.lblStockStaffs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblFormDate
			// 
			this.lblFormDate.Location = new System.Drawing.Point(220, 8);
			this.lblFormDate.Name = "lblFormDate";
			this.lblFormDate.Size = new System.Drawing.Size(72, 23);
			this.lblFormDate.TabIndex = 16;
			this.lblFormDate.Text = "单据日期:";
			this.lblFormDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtFromNO
			// 
			this.txtFromNO.EditValue = "";
			this.txtFromNO.Location = new System.Drawing.Point(76, 8);
			this.txtFromNO.Name = "txtFromNO";
			this.txtFromNO.Size = new System.Drawing.Size(140, 23);
			this.txtFromNO.TabIndex = 1;
			// 
			// lblFormNO
			// 
			this.lblFormNO.Location = new System.Drawing.Point(4, 8);
			this.lblFormNO.Name = "lblFormNO";
			this.lblFormNO.Size = new System.Drawing.Size(72, 23);
			this.lblFormNO.TabIndex = 13;
			this.lblFormNO.Text = "收料单号:";
			this.lblFormNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Location = new System.Drawing.Point(0, 174);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(760, 249);
			this.panel2.TabIndex = 20;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.First.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.Last.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.NextPage.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
			this.gridControl1.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(760, 249);
			this.gridControl1.TabIndex = 14;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										this.gridView1});
			this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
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
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsCustomization.AllowSort = false;
			this.gridView1.OptionsNavigation.AutoFocusNewRow = true;
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
			this.gridView1.OptionsView.EnableAppearanceOddRow = true;
			this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gridView1.OptionsView.ShowFilterPanel = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			// 
			// CommissionReceipt
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(760, 425);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Name = "CommissionReceipt";
			this.Text = "委外收货单";
			this.Controls.SetChildIndex(this.panel3, 0);
			this.Controls.SetChildIndex(this.panel2, 0);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSupplierName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bteSupplierNO.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeStorehouses.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeStockStaffs.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbgChecked.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dteFormDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFromNO.Properties)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gets the supplier picker from the base-data assembly by reflection. It finds a type
		/// named Suppliers, creates BasalData.Suppliers, and calls its LoadForm(false), expecting
		/// an int array of chosen ids. Only the first id is used to fill Tag, number and name.
		/// </summary>
		private void bteSupplierNO_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			int[] FormIDList = new int[0];
			System.Reflection.Assembly m_Assembly = System.Reflection.Assembly.LoadFrom(Global.BasalDataAssemblyFile);
			System.Type[] m_Types=m_Assembly.GetTypes();
			for(int i=0;i<m_Types.Length;i++)
			{
				if (m_Types[i].Name=="Suppliers")
				{
					object m_Object=m_Assembly.CreateInstance("BasalData.Suppliers");
					object[]Arguments=new object[1];
					Arguments[0]=false;
					FormIDList=m_Types[i].InvokeMember("LoadForm",System.Reflection.BindingFlags.InvokeMethod,null,m_Object,Arguments) as int[];
					break;
				}
			}
			// A null result means the picker was dismissed, and the current supplier stays.
			if (FormIDList == null) return;
			string sqlStr="select id,supplierno,shortname as suppliername from basedata_suppliers where id="+FormIDList[0].ToString(); 
			DbCommon.clsDbCommon dbc = new DbCommon.clsDbCommon();
			System.Data.DataSet ds=dbc.GetCachedDataset(sqlStr);
			if (ds==null) return;
			if (ds.Tables[0].Rows.Count==0) return;
			this.bteSupplierNO.Tag = ds.Tables[0].Rows[0]["id"].ToString();
			this.bteSupplierNO.Text = ds.Tables[0].Rows[0]["supplierno"].ToString();
			this.txtSupplierName.Text = ds.Tables[0].Rows[0]["suppliername"].ToString();
		}

		/// <summary>
		/// Resolves a typed supplier number to its id and name. When nothing matches, Text stays as
		/// typed but Tag keeps the previous supplier id, which is the one SaveData and the
		/// commission picker then use.
		/// </summary>
		private void bteSupplierNO_Validating(object sender, CancelEventArgs e)
		{
			string m_supplierno;
			ButtonEdit be = (sender as ButtonEdit); 
			m_supplierno = be.Text;
			string sqlStr="select id,supplierno,shortname as suppliername from basedata_suppliers where supplierno='" + m_supplierno.Replace("'","''") + "'"; 
			clsDbCommon dbc = new DbCommon.clsDbCommon();
			System.Data.DataSet ds=dbc.GetCachedDataset(sqlStr);
			if (ds==null) return;
			if (ds.Tables[0].Rows.Count==0) return;
			this.bteSupplierNO.Tag = ds.Tables[0].Rows[0]["id"].ToString();
			this.bteSupplierNO.Text = ds.Tables[0].Rows[0]["supplierno"].ToString();
			this.txtSupplierName.Text = ds.Tables[0].Rows[0]["suppliername"].ToString();
		}

		/// <summary>
		/// Handles the Delete key while the form is editable, after the user confirms. A row that
		/// has a saved id is deleted in the database first and removed from the grid only when that
		/// call returns 0. An unsaved row is just removed from the grid.
		/// </summary>
		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			string m_ID = "";

			if (e.KeyCode != Keys.Delete) return;
			if (EditingStatus == EDITINGSTATUS.ViewOnly) return;

			if (EditingStatus != EDITINGSTATUS.ViewOnly) 
			{
				if (MessageBox.Show(Dictionary["Msg_DeletingDetailQuery"], 
					Dictionary["Cap_OperationQuery"], 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question) != DialogResult.Yes) 
				{
					return;
				}
				try
				{
					// A new row has no id, so ToString on null throws, and m_ID stays empty; that
					// sends the row down the grid-only branch.
					m_ID = this.gridView1.GetFocusedRowCellValue("id").ToString();
				}
				catch
				{}
				if (m_ID != "") 
				{
					string m_strSQL;
					clsDbCommon m_objDbCommon = new clsDbCommon();
					m_strSQL = "delete from production_ReceiveCommitmentDetails where id='" + m_ID.ToString() + "'";
					int m_row;
					m_row = m_objDbCommon.ExecuteNonQuery(m_strSQL);
					if (m_row != 0) 
					{
                        MessageBox.Show("当前项目不可删除,请检查相关退料情况!", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
                        this.gridView1.DeleteRow(this.gridView1.FocusedRowHandle);
					}
				}
                else
                {
                    this.gridView1.DeleteRow(this.gridView1.FocusedRowHandle);
                }
			}
		}

	}
}
