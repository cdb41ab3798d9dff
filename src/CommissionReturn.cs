/*
 * Provides a Windows Forms editor for one return document: a header row in
 * production_receivecommitments and detail rows in production_receivecommitmentdetails, which are
 * read back through the commission receipt details view. The FormEditor base calls the overrides
 * here: DoSomething fills the storehouse, staff and form-type combos, LoadForm fills the header
 * and selects combo entries by id, LoadDetails binds the grid and attaches lookup editors, and
 * SaveData writes the header and then each detail row. Grid columns are addressed by position, so
 * their order must match the select list in LoadDetails. The supplier id is kept in
 * bteSupplierNO.Tag and read by the commission picker and by SaveData.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SystemFramework;
using CommonForms;
using DbCommon;

namespace Production
{
	/// <summary>
	/// CommissionReturn 的摘要说明。
	/// </summary>
	public class CommissionReturn : CommonForms.FormEditor
	{
		/// <summary>
		/// Header fields sit in panel3 and the detail grid sits in panel2.
		/// </summary>
		private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Item 0 means checked and item 1 means unchecked. LoadForm picks the index from the
        /// checked column and InitUI relabels both items. The designer disables this control, so it
        /// only displays the status.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup rbgChecked;
        private System.Windows.Forms.Label lblChecked;
        private DevExpress.XtraEditors.MemoEdit mmeDescription;
        private DevExpress.XtraEditors.DateEdit dteFormDate;
        private System.Windows.Forms.Label lblFormDate;
        private DevExpress.XtraEditors.TextEdit txtFromNO;
        private System.Windows.Forms.Label lblFormNO;
        private System.Windows.Forms.Label lblStockStaffs;
        private DevExpress.XtraEditors.ComboBoxEdit cbeStockStaffs;
        private DevExpress.XtraEditors.ComboBoxEdit cbeStorehouses;
        private System.Windows.Forms.Label lblStorehouses;
        private DevExpress.XtraEditors.TextEdit txtSupplierName;
        /// <summary>
        /// Text shows the supplier number and Tag holds the supplier id as a string. SaveData and
        /// the commission picker parse the Tag, and an empty or non-numeric Tag counts as no
        /// supplier.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit bteSupplierNO;
        private System.Windows.Forms.Label lblSupplierName;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.Label lblSupplierNO;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblFormTypes;
        /// <summary>
        /// Holds ComboItem entries whose Value is a prefix row id. SaveData sends that Value as the
        /// form type.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbeFormTypes;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CommissionReturn()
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

		#region 重载函数
		/// <summary>
		/// Fills the three lookup combos. The storehouse and staff loaders clear their list before
		/// refilling it, while LoadFormNOPrefixes adds to the existing items without clearing them.
		/// </summary>
		protected override void DoSomething()
		{
			LoadStorehouses();
			LoadStockStaffs();
			LoadFormNOPrefixes();
		}

		private void LoadFormNOPrefixes()     
		{
			// Only prefixes with formtype 'K' for the current company are listed. Each one becomes
			// a ComboItem that shows formname and carries the row id as its Value.
			string pSql="select * from stock_formnoprefixes where formtype='K' and companyid="+Global.CompanyID.ToString();
			clsDbCommon pBll=new clsDbCommon();
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);
			
			// A null dataset leaves the combo as it is.
			if(ds==null)return;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				ComboItem pItem=new ComboItem(ds.Tables[0].Rows[i]["formname"].ToString(),ds.Tables[0].Rows[i]["id"].ToString());
				cbeFormTypes.Properties.Items.Add(pItem);
			}
		}

		/// <summary>
		/// Replaces the designer captions with dictionary texts. The two rbgChecked descriptions
		/// rely on the checked item being at index 0.
		/// </summary>
		protected override void InitUI()
		{
			this.lblFormNO.Text=FormEditor.Dictionary["CommissionReturnNO"]+":";
			this.lblFormDate.Text=FormEditor.Dictionary["FormDate"]+":";
			this.lblStockStaffs.Text=FormEditor.Dictionary["StockStaffs"]+":";
			this.lblSupplierName.Text=FormEditor.Dictionary["SupplierName"]+":";
			this.lblSupplierNO.Text=FormEditor.Dictionary["SupplierNO"]+":";
			this.lblStorehouses.Text=FormEditor.Dictionary["CommissionReturn_lblStorehouses"]+":";
			this.lblChecked.Text=FormEditor.Dictionary["FormStatus"]+":";
			this.rbgChecked.Properties.Items[0].Description=FormEditor.Dictionary["Checked"];
			this.rbgChecked.Properties.Items[1].Description=FormEditor.Dictionary["UnChecked"];
			this.lblDescription.Text=FormEditor.Dictionary["Description"]+":";
		}
		private void LoadStorehouses()
		{
			string pSql="";
 			clsDbCommon pBll=new clsDbCommon();
			pSql= "select * from basedata_storehouses order by storehouseno";
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);	
			
			if(ds==null)return;
			// An empty result returns before Clear, so any earlier items stay in the list.
			if(ds.Tables[0].Rows.Count==0)return;
			this.cbeStorehouses.Properties.Items.Clear();
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// The display text joins the number and the name with '-->', e.g. '01' and 'Main'
				// give '01-->Main'. Value is the row id that LoadForm matches against and SaveData
				// writes.
				ComboItem pItem=new ComboItem(ds.Tables[0].Rows[i]["storehouseno"].ToString()+"-->"+ds.Tables[0].Rows[i]["storehousename"].ToString(),ds.Tables[0].Rows[i]["id"].ToString());
				this.cbeStorehouses.Properties.Items.Add(pItem);
			}
		}
		private void LoadStockStaffs()
		{
			string pSql="";
 			clsDbCommon pBll=new clsDbCommon();
			pSql= "select * from stock_staffs order by staffno";
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);	
			
			if(ds==null)return;
			// Same pattern as the storehouse list: an empty result keeps the old items, otherwise
			// the list is rebuilt from staffno, staffname and id.
			if(ds.Tables[0].Rows.Count==0)return;
			this.cbeStockStaffs.Properties.Items.Clear();
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				ComboItem pItem=new ComboItem(ds.Tables[0].Rows[i]["staffno"].ToString()+"-->"+ds.Tables[0].Rows[i]["staffname"].ToString(),ds.Tables[0].Rows[i]["id"].ToString());
				this.cbeStockStaffs.Properties.Items.Add(pItem);
			}
		}
		/// <summary>
		/// Reads the header by FormID, left-joined to the supplier to get its number and short
		/// name. When no row comes back, the form switches to NewRecord and every header field is
		/// reset, with the current time as the date.
		/// </summary>
		protected override void LoadForm()
		{
			string pSql=@"select a.*,b.supplierno,b.shortname as suppliername 
                            from production_receivecommitments a 
                            left join basedata_suppliers b on a.processor=b.id 
                            where a.id="+this.FormID.ToString();
			clsDbCommon pBll=new clsDbCommon();
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);	

			// A null dataset returns early and leaves every header field unchanged.
			if(ds==null)return;

			if(ds.Tables[0].Rows.Count==0)
			{
				this.EditingStatus=EDITINGSTATUS.NewRecord;

				this.txtFromNO.Text="";
				// An index of -1 clears the selection. IsValidated rejects the save until the user
				// picks an entry.
				this.cbeFormTypes.SelectedIndex=-1;
				this.cbeStorehouses.SelectedIndex=-1;
				this.cbeStockStaffs.SelectedIndex=-1;
				this.bteSupplierNO.Tag="";
				this.bteSupplierNO.Text="";
				this.txtSupplierName.Text="";
				this.mmeDescription.Text="";

				this.dteFormDate.EditValue=System.DateTime.Now;
			}
			else
			{
				DateTime pFormDate;
				// A null or unparseable formdate falls back to the current time so the load does
				// not fail.
				try
				{
					pFormDate=System.DateTime.Parse(ds.Tables[0].Rows[0]["formdate"].ToString());
				}
				catch
				{
					pFormDate=System.DateTime.Now;
				}
				this.dteFormDate.EditValue=pFormDate;
				this.txtFromNO.Text=ds.Tables[0].Rows[0]["formno"].ToString();
				// The processor column holds the supplier id, and it is put in Tag for later
				// parsing.
				this.bteSupplierNO.Tag=ds.Tables[0].Rows[0]["processor"].ToString();
				this.bteSupplierNO.Text=ds.Tables[0].Rows[0]["supplierno"].ToString();
				this.txtSupplierName.Text=ds.Tables[0].Rows[0]["suppliername"].ToString();

				// Each combo is matched by comparing the stored id, as text, with the ComboItem
				// Value. With no match the loop never sets SelectedIndex, so the earlier selection
				// stays.
				for(int i=0;i<this.cbeFormTypes.Properties.Items.Count;i++)
				{
					if((this.cbeFormTypes.Properties.Items[i] as ComboItem).Value.ToString()==
						ds.Tables[0].Rows[0]["formtype"].ToString())
					{
						this.cbeFormTypes.SelectedIndex=i;
						break;
					}
				}
				for(int i=0;i<this.cbeStorehouses.Properties.Items.Count;i++)
				{
					if((this.cbeStorehouses.Properties.Items[i] as ComboItem).Value.ToString()==
						ds.Tables[0].Rows[0]["storehouseid"].ToString())
					{
						this.cbeStorehouses.SelectedIndex=i;
						break;
					}
				}

				for(int i=0;i<this.cbeStockStaffs.Properties.Items.Count;i++)
				{
					if((this.cbeStockStaffs.Properties.Items[i] as ComboItem).Value.ToString()==
						ds.Tables[0].Rows[0]["stockstaff"].ToString())
					{
						this.cbeStockStaffs.SelectedIndex=i;
						break;
					}
				}

				// The checked value is compared as lower-case text, so a boolean read as 'True'
				// selects item 0. Any other value, including null, shows unchecked.
				if(ds.Tables[0].Rows[0]["checked"].ToString().ToLower()=="true")
				{
					this.rbgChecked.SelectedIndex=0;
				}
				else
				{
					this.rbgChecked.SelectedIndex=1;
				}
				this.mmeDescription.Text=ds.Tables[0].Rows[0]["description"].ToString();
			}
		}

		/// <summary>
		/// Binds this form's detail rows ordered by sno. The column order of this select fixes the
		/// indexes 0 to 12 used throughout the class: id, sno, commissionno, materialno,
		/// materialname, commissionqty, commissionpricingqty, pricingunit, quantity, pricingqty,
		/// reasoncode, commissiondetailid, reasoncodeid.
		/// </summary>
		protected override void LoadDetails()
		{
			string pSql=@"select id,sno,commissionno,materialno,materialname,
                    commissionqty,commissionpricingqty,pricingunit,
                    quantity,pricingqty,reasoncode,commissiondetailid,
                    reasoncodeid 
                    from production_commissionreceiptdetails_view 
                    where formid="+this.FormID.ToString()+" order by sno";
			clsDbCommon pBll=new clsDbCommon();
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);	

			// With a null dataset the grid keeps its previous source and no editors are attached.
			if(ds==null)return;

			this.gridControl1.DataSource=ds.Tables[0];

			// Each call creates new repository editors and attaches them to column 2 (commission
			// number), column 3 (material number) and column 10 (reason code).
			DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribeCommissionNO=new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribeMaterialNO=new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.gridView1.Columns[2].ColumnEdit=ribeCommissionNO;
			this.gridView1.Columns[3].ColumnEdit=ribeMaterialNO;
            
			ribeCommissionNO.ButtonClick+=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(ribeCommissionNO_ButtonClick);
			// Both button editors share the commission picker, so the button in the material
			// column also opens the commission selection.
			ribeMaterialNO.ButtonClick+=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(ribeCommissionNO_ButtonClick);
            
			// Each validating handler combines the typed value with the other number from the
			// focused row and fills the row through GetCommissionDetail.
			ribeCommissionNO.Validating+=new CancelEventHandler(ribeCommissionNO_Validating);
			ribeMaterialNO.Validating+=new CancelEventHandler(ribeMaterialNO_Validating);

			DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribeReason=new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.gridView1.Columns[10].ColumnEdit=ribeReason;
			ribeReason.ButtonClick+=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(ribeReason_ButtonClick);
			ribeReason.Validating+=new CancelEventHandler(ribeReason_Validating);
		}
		/// <summary>
		/// Opens the selector and writes each chosen reason code into column 10 and its id into
		/// column 12. Writing starts at the focused row and moves down one row per code.
		/// </summary>
		private void ribeReason_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			string pIDs="";
			string pSql="";

			int thisRowHandle=this.gridView1.FocusedRowHandle;

			// A negative handle falls back to the last data row, e.g. with 5 rows the start handle
			// becomes 4.
			if(thisRowHandle<0)
			{
				thisRowHandle=this.gridView1.RowCount-1;
			}
			if(this.gridView1.RowCount==1)
			{
				this.gridView1.AddNewRow();
			}
			
			CommonForms.Selector pSelector=new Selector();
			// A null result ends the handler with no change to the grid.
			int[] IDs=pSelector.LoadForm( 8036,"",true);
			if(IDs==null)return;

			// Builds a comma-separated id list for the IN clause, e.g. {3,7,9} gives '3,7,9'.
			for(int i=0;i<IDs.Length;i++)
			{
				if(i<IDs.Length-1)
				{
					pIDs+=IDs[i].ToString()+",";
				}
				else
				{
					pIDs+=IDs[i].ToString();
				}	
			}
			pSql="select * from Account_ReasonCodes_View where id in ("+pIDs+")";
			clsDbCommon pBll=new clsDbCommon();
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);				
			if(ds==null)return;
			if(ds.Tables[0].Rows.Count==0)return;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// Rows are written in the order the query returns them. When thisRowHandle+i is
				// not a valid row, a new row is appended and focus is moved back and forward
				// before the values are set.
				if(!this.gridView1.IsValidRowHandle(thisRowHandle+i))
				{
					this.gridView1.AddNewRow();
					this.gridView1.MovePrev();
					this.gridView1.MoveNext();
				}
				this.gridView1.SetRowCellValue(thisRowHandle+i,this.gridView1.Columns[10],ds.Tables[0].Rows[i]["reasoncode"].ToString());
				this.gridView1.SetRowCellValue(thisRowHandle+i,this.gridView1.Columns[12],ds.Tables[0].Rows[i]["id"].ToString());
			}
		}

		private void ribeReason_Validating(object sender, CancelEventArgs e)
		{
			string pSql="";

			// Looks up the typed code with an exact match. On a hit, column 10 gets the stored
			// code and column 12 gets its id on the focused row. An unknown code returns silently
			// and leaves the typed text and any earlier id in place.
			string strReasonCode=((DevExpress.XtraEditors.ButtonEdit)sender).Text;

			pSql=@"select id,reasoncode,reason from account_reasoncodes 
                    where reasoncode='"+strReasonCode.Replace("'","''")+"'";
			clsDbCommon pBll=new clsDbCommon();
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);	

			if(ds==null)return;
			if(ds.Tables[0].Rows.Count==0)return;

			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[10],ds.Tables[0].Rows[0]["reasoncode"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[12],ds.Tables[0].Rows[0]["id"].ToString());
		}


		/// <summary>
		/// Pairs the commission number just typed with the material number already in the focused
		/// row, with single quotes doubled in both. If reading the material cell throws, an empty
		/// material number is used.
		/// </summary>
		private void ribeCommissionNO_Validating(object sender, CancelEventArgs e)
		{
			string strCommissionNO=((DevExpress.XtraEditors.ButtonEdit)sender).Text.Replace("'","''");
			string strMaterialNO="";
				
			try
			{
				strMaterialNO=this.gridView1.GetFocusedRowCellValue("materialno").ToString().Replace("'","''");
			}
			catch
			{
			}
			GetCommissionDetail(strCommissionNO,strMaterialNO);
		}

		/// <summary>
		/// Mirror of the commission handler: the typed material number is paired with the
		/// commission number already in the focused row.
		/// </summary>
		private void ribeMaterialNO_Validating(object sender, CancelEventArgs e)
		{
			string strMaterialNO=((DevExpress.XtraEditors.ButtonEdit)sender).Text.Replace("'","''");
			string strCommissionNO="";
				
			try
			{
				strCommissionNO=this.gridView1.GetFocusedRowCellValue("commissionno").ToString().Replace("'","''");
			}
			catch
			{
			}
			GetCommissionDetail(strCommissionNO,strMaterialNO);
		}

		/// <summary>
		/// Finds the commission detail that matches both numbers and fills columns 2 to 9 and 11 of
		/// the focused row. Callers must pass values with quotes already doubled. Only the first
		/// matching row is used, and no match leaves the row unchanged.
		/// </summary>
		private void GetCommissionDetail(string commissionNO,string materialNO)
		{
			double dblCommissionQty=0;
			double dblCommissionReceiveQty=0;
			double dblCommissionPricingQty=0;
			double dblCommissionReceivePricingQty=0;
			double dblRetQty=0;
			double dblRetPricingQty=0;

			string pSql="select * from production_commissiondetails_view where formno='"+commissionNO+"' and materialno='"+materialNO+"'";
			clsDbCommon pBll=new clsDbCommon();
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);	
			if(ds==null)return;
			if(ds.Tables[0].Rows.Count==0)
			{
				return;
			}

			// Each quantity is parsed on its own, and a null or non-numeric value becomes 0.
			try
			{
				dblCommissionQty=System.Convert.ToDouble(ds.Tables[0].Rows[0]["quantity"].ToString());
			}
			catch
			{
				dblCommissionQty=0;
			}
			try
			{
				dblCommissionPricingQty=System.Convert.ToDouble(ds.Tables[0].Rows[0]["pricingQty"].ToString());
			}
			catch
			{
				dblCommissionPricingQty=0;
			}
			try
			{
				dblCommissionReceiveQty=System.Convert.ToDouble(ds.Tables[0].Rows[0]["recQty"].ToString());
			}
			catch
			{
				dblCommissionReceiveQty=0;
			}
			try
			{
				dblCommissionReceivePricingQty=System.Convert.ToDouble(ds.Tables[0].Rows[0]["recPricingQty"].ToString());
			}
			catch
			{
				dblCommissionReceivePricingQty=0;
			}
			try
			{
				dblRetQty=System.Convert.ToDouble(ds.Tables[0].Rows[0]["retQty"].ToString());
			}
			catch
			{
				dblRetQty=0;
			}
			try
			{
				dblRetPricingQty=System.Convert.ToDouble(ds.Tables[0].Rows[0]["retPricingQty"].ToString());
			}
			catch
			{
				dblRetPricingQty=0;
			}

			// The quantity columns 8 and 9 get received minus already returned, e.g. recQty 100
			// and retQty 30 give 70. SaveData stores these columns as the return quantities.
			dblCommissionReceiveQty=dblCommissionReceiveQty-dblRetQty;
			dblCommissionReceivePricingQty=dblCommissionReceivePricingQty-dblRetPricingQty;

			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[2],ds.Tables[0].Rows[0]["formno"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[3],ds.Tables[0].Rows[0]["materialno"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[4],ds.Tables[0].Rows[0]["materialname"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[5],ds.Tables[0].Rows[0]["quantity"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[6],ds.Tables[0].Rows[0]["pricingqty"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[7],ds.Tables[0].Rows[0]["pricingunit"].ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[8],dblCommissionReceiveQty.ToString());
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[9],dblCommissionReceivePricingQty.ToString());
			// Column 11 gets the commission detail id. SaveData skips any row where this id is not
			// positive.
			this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[11],ds.Tables[0].Rows[0]["id"].ToString());
		}

		/// <summary>
		/// Requires a supplier first. It then opens the selector limited to that processor's
		/// commission details and fills one grid row per selected detail, starting at the focused
		/// row.
		/// </summary>
		private void ribeCommissionNO_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			string pIDs="";
			int thisRowHandle=this.gridView1.FocusedRowHandle;
			double dblCommissionQty=0;
			double dblCommissionReceiveQty=0;
			double dblCommissionPricingQty=0;
			double dblCommissionReceivePricingQty=0;
			double dblRetQty=0;
			double dblRetPricingQty=0;
			int processor=0;

			try
			{
				// Tag is parsed as the supplier id. An empty or non-numeric Tag shows a prompt and
				// stops, but a Tag of 0 passes this check.
				processor=System.Convert.ToInt32(this.bteSupplierNO.Tag.ToString());
			}
			catch
			{
				MessageBox.Show("请选择厂商!","操作提示" ,MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if(thisRowHandle<0)
			{
				thisRowHandle=this.gridView1.RowCount-1;
			}
			if(this.gridView1.RowCount==1)
			{
				this.gridView1.AddNewRow();
			}
			
			CommonForms.Selector pSelector=new Selector();
			// The condition text restricts the choice to this processor's details where
			// recqty-retqty is above zero, e.g. received 50 and returned 50 is excluded.
			int[] IDs=pSelector.LoadForm( 7043, "processor="+processor.ToString()+" and recqty-retqty>0");
			if(IDs==null)return;
			// An empty selection also returns here, so the IN clause below always has at least one
			// id.
			if(IDs.Length==0)return;
			for(int i=0;i<IDs.Length;i++)
			{
				if(i<IDs.Length-1)
				{
					pIDs+=IDs[i].ToString()+",";
				}
				else
				{
					pIDs+=IDs[i].ToString();
				}	
			}
			string pSql="select * from production_commissiondetails_view where id in ("+pIDs+")";
			clsDbCommon pBll=new clsDbCommon();
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);				
			if(ds==null)return;
			// Row placement works as in the reason picker, writing to thisRowHandle+i and
			// appending a row when that handle is invalid. The values for each row are computed
			// the same way as in GetCommissionDetail.
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				if(!this.gridView1.IsValidRowHandle(thisRowHandle+i))
				{
					this.gridView1.AddNewRow();
					this.gridView1.MovePrev();
					this.gridView1.MoveNext();
				}

				try
				{
					dblCommissionQty=System.Convert.ToDouble(ds.Tables[0].Rows[i]["quantity"].ToString());
				}
				catch
				{
					dblCommissionQty=0;
				}
				try
				{
					dblCommissionPricingQty=System.Convert.ToDouble(ds.Tables[0].Rows[i]["pricingQty"].ToString());
				}
				catch
				{
					dblCommissionPricingQty=0;
				}
				try
				{
					dblCommissionReceiveQty=System.Convert.ToDouble(ds.Tables[0].Rows[i]["recQty"].ToString());
				}
				catch
				{
					dblCommissionReceiveQty=0;
				}
				try
				{
					dblCommissionReceivePricingQty=System.Convert.ToDouble(ds.Tables[0].Rows[i]["recPricingQty"].ToString());
				}
				catch
				{
					dblCommissionReceivePricingQty=0;
				}
				try
				{
					dblRetQty=System.Convert.ToDouble(ds.Tables[0].Rows[i]["retQty"].ToString());
				}
				catch
				{
					dblRetQty=0;
				}
				try
				{
					dblRetPricingQty=System.Convert.ToDouble(ds.Tables[0].Rows[i]["retPricingQty"].ToString());
				}
				catch
				{
					dblRetPricingQty=0;
				}
                
				dblCommissionReceiveQty=dblCommissionReceiveQty-dblRetQty;
				dblCommissionReceivePricingQty=dblCommissionReceivePricingQty-dblRetPricingQty;

				this.gridView1.SetRowCellValue(thisRowHandle+i,this.gridView1.Columns[2],ds.Tables[0].Rows[i]["formno"].ToString());
				this.gridView1.SetRowCellValue(thisRowHandle+i,this.gridView1.Columns[3],ds.Tables[0].Rows[i]["materialno"].ToString());
				this.gridView1.SetRowCellValue(thisRowHandle+i,this.gridView1.Columns[4],ds.Tables[0].Rows[i]["materialname"].ToString());
				this.gridView1.SetRowCellValue(thisRowHandle+i,this.gridView1.Columns[5],ds.Tables[0].Rows[i]["quantity"].ToString());
				this.gridView1.SetRowCellValue(thisRowHandle+i,this.gridView1.Columns[6],ds.Tables[0].Rows[i]["pricingqty"].ToString());
				this.gridView1.SetRowCellValue(thisRowHandle+i,this.gridView1.Columns[7],ds.Tables[0].Rows[i]["pricingunit"].ToString());
				this.gridView1.SetRowCellValue(thisRowHandle+i,this.gridView1.Columns[8],dblCommissionReceiveQty.ToString());
				this.gridView1.SetRowCellValue(thisRowHandle+i,this.gridView1.Columns[9],dblCommissionReceivePricingQty.ToString());
				this.gridView1.SetRowCellValue(thisRowHandle+i,this.gridView1.Columns[11],ds.Tables[0].Rows[i]["id"].ToString());
			}		
		}
		/// <summary>
		/// Runs only when a data source is bound. It hides the id columns 0, 11 and 12 and makes
		/// the lookup-filled columns 4 to 7 read-only. Sno, both numbers, both return quantities
		/// and the reason code stay editable.
		/// </summary>
		protected override void InitGrid()
		{
			if(this.gridControl1.DataSource==null)return;
			this.gridView1.Columns[0].Visible=false;
			this.gridView1.Columns[11].Visible=false;
			this.gridView1.Columns[12].Visible=false;

			this.gridView1.Columns[1].OptionsColumn.AllowEdit=true;
			this.gridView1.Columns[2].OptionsColumn.AllowEdit=true;
			this.gridView1.Columns[3].OptionsColumn.AllowEdit=true;
			this.gridView1.Columns[4].OptionsColumn.AllowEdit=false;
			this.gridView1.Columns[5].OptionsColumn.AllowEdit=false;
			this.gridView1.Columns[6].OptionsColumn.AllowEdit=false;
			this.gridView1.Columns[7].OptionsColumn.AllowEdit=false;
			this.gridView1.Columns[8].OptionsColumn.AllowEdit=true;
			this.gridView1.Columns[9].OptionsColumn.AllowEdit=true;
			this.gridView1.Columns[10].OptionsColumn.AllowEdit=true;
            

			this.gridView1.Columns[1].Width=40;
			this.gridView1.Columns[2].Width=100;
			this.gridView1.Columns[3].Width=100;
			this.gridView1.Columns[4].Width=250;
			this.gridView1.Columns[5].Width=80;
			this.gridView1.Columns[6].Width=80;
			this.gridView1.Columns[7].Width=60;
			this.gridView1.Columns[8].Width=80;
			this.gridView1.Columns[9].Width=100;
			this.gridView1.Columns[10].Width=80;

			this.gridView1.Columns[1].Caption=FormEditor.Dictionary["SNO"];
			this.gridView1.Columns[2].Caption=FormEditor.Dictionary["CommissionFormNO"];
			this.gridView1.Columns[3].Caption=FormEditor.Dictionary["MaterialNO"];
			this.gridView1.Columns[4].Caption=FormEditor.Dictionary["MaterialName"];
			this.gridView1.Columns[5].Caption=FormEditor.Dictionary["Job_CommissionQty"];
			this.gridView1.Columns[6].Caption=FormEditor.Dictionary["CommissionPricingQty"];
			this.gridView1.Columns[7].Caption=FormEditor.Dictionary["PricingUnit"];
			this.gridView1.Columns[8].Caption=FormEditor.Dictionary["CommissionReturnQty"];
			this.gridView1.Columns[9].Caption=FormEditor.Dictionary["ReturnPricingQty"];
			// Unlike the other columns, the caption of column 10 is fixed text and not a
			// dictionary entry.
			this.gridView1.Columns[10].Caption="原因码";
		}

		/// <summary>
		/// After the base toolbar update, the grid becomes read-only in ViewOnly and editable in
		/// every other status.
		/// </summary>
		protected override void ChangeToolbarStatus()
		{
			base.ChangeToolbarStatus ();
			if(this.EditingStatus==EDITINGSTATUS.ViewOnly)
			{
				this.gridView1.OptionsBehavior.Editable=false;
			}
			else
			{
				this.gridView1.OptionsBehavior.Editable=true;
			}
		}
		/// <summary>
		/// Returns true when the header row has checked=1. A null dataset also returns true, and a
		/// missing or unchecked row returns false.
		/// </summary>
		protected override bool FormIsChecked()
		{
			string pSql="select id from production_receivecommitments where id="+this.FormID.ToString()+" and checked=1";
			clsDbCommon pBll=new clsDbCommon();
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);	
			
			if(ds==null)return true;
			if(ds.Tables[0].Rows.Count==0)return false;
			
			return true;
		}
		/// <summary>
		/// abs(checked-1) turns 0 into 1 and 1 into 0, so the same call both checks and unchecks.
		/// The checker and the date are stamped in both directions.
		/// </summary>
		protected override void CheckForm()
		{
			string pSql="";
			clsDbCommon pBll=new clsDbCommon();
			pSql="update production_receivecommitments set checked=abs(checked-1),checkeddate=getdate(),checker="+Global.UserID.ToString()+
				" where id="+this.FormID.ToString();
			pBll.ExecuteNonQuery(pSql);
		}
		/// <summary>
		/// Both deletes are sent in one batch, with the details removed before the header.
		/// </summary>
		protected override void DeleteData()
		{
			string pSql="delete from production_receivecommitmentdetails where formid="+this.FormID.ToString()+
				";delete from production_receivecommitments where id="+this.FormID.ToString();
			clsDbCommon pBll=new clsDbCommon();
			pBll.ExecuteNonQuery(pSql);		
		}
		/// <summary>
		/// Direction 0 to 3 selects the first, previous, next or last form by formno among rows
		/// with ac=0. Returns 0 when nothing is found or the id cannot be parsed.
		/// </summary>
		protected override int GetNextFormID(int Direction)
		{
			int intFormID=0;
			string pSql="";
			string strFormNO=this.txtFromNO.Text.Replace("'","''");
			clsDbCommon pBll=new clsDbCommon();
			switch(Direction)
			{
				case 0:		//First
					pSql="select top 1 id from production_receivecommitments where ac=0 order by formno asc";
					break;
				case 1:		//Prev
					// Previous and next compare formno as text against the number in txtFromNO, so
					// ordering is by characters, e.g. 'R10' sorts before 'R9'.
					pSql="select top 1 id from production_receivecommitments where ac=0 and formno<'"+strFormNO+"' order by formno desc";
					break;
				case 2:		//Next	
					pSql="select top 1 id from production_receivecommitments where ac=0 and  formno>'"+strFormNO+"' order by formno asc";
					break;
				case 3:		//Last
					pSql="select top 1 id from production_receivecommitments where ac=0 order by formno desc";
					break;
			}
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);
			if(ds==null)return 0;
			if(ds.Tables[0].Rows.Count==0)return 0;
			try
			{
				intFormID=System.Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
			}
			catch
			{
				intFormID=0;
			}				
			return intFormID;
		}
		/// <summary>
		/// Only the three combos are checked here. The date and the supplier are checked inside
		/// SaveData.
		/// </summary>
		protected override bool IsValidated()
		{
			if(this.cbeFormTypes.SelectedIndex==-1)
			{
				MessageBox.Show("请选择单据类型!","操作提示" ,MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			if(this.cbeStockStaffs.SelectedIndex==-1)
			{
				MessageBox.Show("请选择仓管人员!","操作提示" ,MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			if(this.cbeStorehouses.SelectedIndex==-1)
			{
				MessageBox.Show("请选择退料仓库!","操作提示" ,MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Checks the date and the supplier, writes the header, then walks every grid row to update
		/// or insert its detail. It returns true once the header is written, even if a detail
		/// statement reports failure.
		/// </summary>
		protected override bool SaveData()
		{
			string pSql="";
			clsDbCommon pBll=new clsDbCommon();
			int iCommissionDetailID=0;
			int processor=0;
			double dblCommissionQty=0;
			double dblQty=0;
			string strSNO="";
			DateTime pFormDate;
			try
			{
				// EditValue is parsed from its text. A null or unparseable value shows the date
				// error and aborts before anything is written.
				pFormDate=DateTime.Parse(this.dteFormDate.EditValue.ToString());
			}
			catch
			{
				MessageBox.Show(FormEditor.Dictionary["Msg_DateError"],FormEditor.Dictionary["Cap_OperationErrorTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

			try
			{
				processor=System.Convert.ToInt32(this.bteSupplierNO.Tag.ToString());
			}
			catch
			{
				processor=0;
			}
			// A missing, non-numeric or zero Tag all end up as 0 and abort the save.
			if(processor==0)
			{
				MessageBox.Show(FormEditor.Dictionary["Msg_NoSupplierSelected"],FormEditor.Dictionary["Cap_OperationErrorTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			if(this.EditingStatus==EDITINGSTATUS.NewRecord)
			{
				// The date is sent as year, month and day joined by dashes without zero padding.
				// The first column of the procedure's first row is taken as the new id and stored
				// in FormID and OldFormID, so the detail inserts below use it.
				pSql="execute InsertReturnCommitment "+(this.cbeFormTypes.SelectedItem as ComboItem).Value+",'"+pFormDate.Year.ToString()+"-"+pFormDate.Month.ToString()+"-"+pFormDate.Day.ToString()+"',"+
					processor.ToString()+","+(this.cbeStorehouses.SelectedItem as ComboItem).Value.ToString()+","+(this.cbeStockStaffs.SelectedItem as ComboItem).Value.ToString()+
					","+Global.UserID.ToString()+",'"+this.mmeDescription.Text.Replace("'","''")+"'";
				System.Data.DataSet ds=pBll.GetCachedDataset(pSql);	
				if(ds==null)return false;
				// If the procedure returns no row, the method returns false without touching the
				// details.
				if(ds.Tables[0].Rows.Count==0)return false;
				this.FormID=System.Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
				this.OldFormID=this.FormID;
			}
			else
			{
				pSql="update production_ReceiveCommitments set formdate='"+pFormDate.Year.ToString()+"-"+pFormDate.Month.ToString()+"-"+pFormDate.Day.ToString()+"',"+
					"storehouseid="+(this.cbeStorehouses.SelectedItem as ComboItem).Value.ToString()+",stockstaff="+
					(this.cbeStockStaffs.SelectedItem as ComboItem).Value.ToString()+",processor="+processor.ToString()+
					",modifier="+Global.UserID.ToString()+",modifiedDate=getdate(),description='"+this.mmeDescription.Text.Replace("'","''")+"',"+
					"formtype="+(this.cbeFormTypes.SelectedItem as ComboItem).Value+" where id="+this.FormID.ToString();
				pBll.ExecuteNonQuery(pSql);
			}
			this.gridView1.AddNewRow();
			// The loop index is used as the row handle. This lines up with the rows because the
			// designer turns off sorting, grouping and filtering for users.
			for(int i=0;i<this.gridView1.RowCount;i++)
			{
				int commissionDetailID=0;
				try
				{
					strSNO=this.gridView1.GetRowCellValue(i,gridView1.Columns[1]).ToString();
				}
				catch
				{
				}
				// An empty sno becomes the row position padded to four digits, e.g. the third row
				// gets '0003'.
				if(strSNO=="")strSNO=string.Format("{0,4:0000}",(i+1));

				string strDetailID="";
				try
				{
					// An empty id means the row is not stored yet and is inserted. Otherwise the
					// existing detail is updated.
					strDetailID=this.gridView1.GetRowCellValue(i,gridView1.Columns[0]).ToString();
				}
				catch
				{
					strDetailID="";
				}

				try
				{
					// Column 8 holds the return quantity and column 9 the return pricing quantity.
					// Unreadable values become 0.
					dblCommissionQty=System.Convert.ToDouble(this.gridView1.GetRowCellValue(i,gridView1.Columns[8]).ToString());
				}
				catch
				{
					dblCommissionQty=0;
				}
				try
				{
					commissionDetailID=System.Convert.ToInt32(this.gridView1.GetRowCellValue(i,gridView1.Columns[11]).ToString());
				}
				catch
				{
					commissionDetailID=0;
				}
				int iReasonCodeID=0;
				try
				{
					iReasonCodeID=System.Convert.ToInt32(this.gridView1.GetRowCellValue(i,gridView1.Columns[12]).ToString());
				}
				catch
				{
					iReasonCodeID=0;
				}
				
				try
				{
					dblQty=System.Convert.ToDouble(this.gridView1.GetRowCellValue(i,gridView1.Columns[9]).ToString());
				}
				catch
				{
					dblQty=0;
				}
				
				// Rows without a positive commission detail id, or with a return quantity of zero
				// or less, are skipped. This also drops blank rows.
				if(commissionDetailID>0 && dblCommissionQty>0)
				{
					if(strDetailID!="")
					{
						pSql="update production_ReceiveCommitmentDetails set sno='"+strSNO.Replace("'","''")+
							"',commissionDetailID="+commissionDetailID.ToString()+",quantity="+dblCommissionQty.ToString()
							+",pricingQty="+dblQty.ToString()+",reasoncodeid="+iReasonCodeID.ToString()+
							" where id='"+strDetailID.ToString()+"'";
						int iRetvalue=pBll.ExecuteNonQuery(pSql);
						// A non-zero result from ExecuteNonQuery is treated as failure: a message
						// names the sno and the loop moves on to the next row.
						if(iRetvalue!=0)
						{
							MessageBox.Show(strSNO+"项更新失败,请检查数量及领料情况!","操作提示" ,MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
					else
					{
						pSql="insert into production_ReceiveCommitmentDetails(sno,formid,commissionDetailid,quantity,pricingQty,reasoncodeid) values('"+
							strSNO.Replace("'","''")+"',"+this.FormID.ToString()+","+commissionDetailID.ToString()+
							","+dblCommissionQty.ToString()+","+dblQty.ToString()+","+iReasonCodeID.ToString()+")";
						int iRetvalue=pBll.ExecuteNonQuery(pSql);
						if(iRetvalue!=0)
						{
							MessageBox.Show(strSNO+"项更新失败,请检查数量及领料情况!","操作提示" ,MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
				}
			}

			return true;
		}
		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel3 = new System.Windows.Forms.Panel();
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
			this.lblFormTypes = new System.Windows.Forms.Label();
			this.cbeFormTypes = new DevExpress.XtraEditors.ComboBoxEdit();
			this.panel3.SuspendLayout();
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
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Size = new System.Drawing.Size(748, 28);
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
			this.panel3.Size = new System.Drawing.Size(648, 123);
			this.panel3.TabIndex = 19;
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
			this.cbeStorehouses.Location = new System.Drawing.Point(500, 63);
			this.cbeStorehouses.Name = "cbeStorehouses";
			this.cbeStorehouses.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeStorehouses.Size = new System.Drawing.Size(140, 23);
			this.cbeStorehouses.TabIndex = 8;
			// 
			// lblStorehouses
			// 
			this.lblStorehouses.Location = new System.Drawing.Point(428, 63);
			this.lblStorehouses.Name = "lblStorehouses";
			this.lblStorehouses.Size = new System.Drawing.Size(72, 23);
			this.lblStorehouses.TabIndex = 49;
			this.lblStorehouses.Text = "退料仓库:";
			this.lblStorehouses.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbeStockStaffs
			// 
			this.cbeStockStaffs.EditValue = "";
			this.cbeStockStaffs.Location = new System.Drawing.Point(500, 35);
			this.cbeStockStaffs.Name = "cbeStockStaffs";
			this.cbeStockStaffs.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeStockStaffs.Size = new System.Drawing.Size(140, 23);
			this.cbeStockStaffs.TabIndex = 6;
			// 
			// rbgChecked
			// 
			this.rbgChecked.Location = new System.Drawing.Point(504, 92);
			this.rbgChecked.Name = "rbgChecked";
			this.rbgChecked.Properties.Appearance.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.rbgChecked.Properties.Appearance.Options.UseBackColor = true;
			this.rbgChecked.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rbgChecked.Properties.Enabled = false;
			this.rbgChecked.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
																											   new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "已审"),
																											   new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "未审")});
			this.rbgChecked.Size = new System.Drawing.Size(132, 24);
			this.rbgChecked.TabIndex = 8;
			// 
			// lblChecked
			// 
			this.lblChecked.Location = new System.Drawing.Point(432, 92);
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
			this.mmeDescription.Size = new System.Drawing.Size(348, 51);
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
			this.lblStockStaffs.Location = new System.Drawing.Point(428, 35);
			this.lblStockStaffs.Name = "lblStockStaffs";
			this.lblStockStaffs.Size = new System.Drawing.Size(72, 23);
			this.lblStockStaffs.TabIndex = 17;
			this.lblStockStaffs.Text = "退料员:";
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
			this.lblFormNO.Text = "退料单号:";
			this.lblFormNO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Location = new System.Drawing.Point(0, 180);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(748, 244);
			this.panel2.TabIndex = 20;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl1.EmbeddedNavigator
			// 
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
			this.gridControl1.Size = new System.Drawing.Size(748, 244);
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
			// lblFormTypes
			// 
			this.lblFormTypes.Location = new System.Drawing.Point(428, 6);
			this.lblFormTypes.Name = "lblFormTypes";
			this.lblFormTypes.Size = new System.Drawing.Size(72, 23);
			this.lblFormTypes.TabIndex = 58;
			this.lblFormTypes.Text = "单据类型:";
			this.lblFormTypes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbeFormTypes
			// 
			this.cbeFormTypes.EditValue = "";
			this.cbeFormTypes.Location = new System.Drawing.Point(500, 6);
			this.cbeFormTypes.Name = "cbeFormTypes";
			this.cbeFormTypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeFormTypes.Size = new System.Drawing.Size(140, 23);
			this.cbeFormTypes.TabIndex = 3;
			// 
			// CommissionReturn
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(748, 425);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Name = "CommissionReturn";
			this.Text = "委外收料单";
			this.Controls.SetChildIndex(this.panel3, 0);
			this.Controls.SetChildIndex(this.panel2, 0);
			this.panel3.ResumeLayout(false);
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
			((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Loads the assembly named by Global.BasalDataAssemblyFile, finds the type named Suppliers
		/// and calls LoadForm(false) on a new BasalData.Suppliers instance through reflection to
		/// get the selected supplier ids.
		/// </summary>
		private void bteSupplierNO_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			int[] IDs=new int[0]; 
			System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFrom(Global.BasalDataAssemblyFile);
			Type[] ts=asm.GetTypes(); //获取这个类库里面所有的类型
			for(int i=0;i<ts.Length;i++) //循环遍历
			{
				if(ts[i].Name=="Suppliers")
				{
					object o = asm.CreateInstance("BasalData.Suppliers"); //创建这个类型的实例
					object[] PValue = new Object[1]; //声明参数数组
					PValue[0]=false;
					IDs=ts[i].InvokeMember("LoadForm",System.Reflection.BindingFlags.InvokeMethod,null,o,PValue) as int[];//调用方法
					break;
				}
			} 
			// A null result returns without changing the supplier. Otherwise only the first id is
			// used to refresh Tag, the number and the name.
			if(IDs==null)return;
			string pSql="select id,supplierno,shortname as suppliername from basedata_suppliers where id="+IDs[0].ToString();
			clsDbCommon pBll=new clsDbCommon();
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);	
			if(ds==null)return;
			if(ds.Tables[0].Rows.Count==0)return;		
			this.bteSupplierNO.Tag=ds.Tables[0].Rows[0]["id"].ToString();
			this.bteSupplierNO.Text=ds.Tables[0].Rows[0]["supplierno"].ToString();
			this.txtSupplierName.Text=ds.Tables[0].Rows[0]["suppliername"].ToString();
		}

		/// <summary>
		/// Looks up the typed supplier number with an exact match and, on a hit, refreshes Tag,
		/// Text and the name. An unknown number returns silently, so Tag keeps the previous
		/// supplier's id.
		/// </summary>
		private void bteSupplierNO_Validating(object sender, CancelEventArgs e)
		{
			string strSupplierNO=((DevExpress.XtraEditors.ButtonEdit)sender).Text;
			string pSql="select id,supplierno,shortname as suppliername from basedata_suppliers where supplierno='"+strSupplierNO.Replace("'","''")+"'";
			clsDbCommon pBll=new clsDbCommon();
			System.Data.DataSet ds=pBll.GetCachedDataset(pSql);	
			if(ds==null)return;
			if(ds.Tables[0].Rows.Count==0)return;		
			this.bteSupplierNO.Tag=ds.Tables[0].Rows[0]["id"].ToString();
			this.bteSupplierNO.Text=ds.Tables[0].Rows[0]["supplierno"].ToString();
			this.txtSupplierName.Text=ds.Tables[0].Rows[0]["suppliername"].ToString();
		}

		/// <summary>
		/// Handles only the Delete key, and only outside ViewOnly, after a Yes to the confirmation.
		/// A stored row, one with an id, is deleted from the database first. A row without an id is
		/// only removed from the grid.
		/// </summary>
		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			string id="";
			if(e.KeyCode!=Keys.Delete)return;
			if(this.EditingStatus!=EDITINGSTATUS.ViewOnly)
			{
				if(MessageBox.Show(FormEditor.Dictionary["Msg_DeletingDetailQuery"],FormEditor.Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return ;
				}
				try
				{
					id="";
				    id=this.gridView1.GetFocusedRowCellValue("id").ToString();
				}
				catch
				{
				}

				if(id!="")
				{
					clsDbCommon pBll=new clsDbCommon();
					string pSql="delete from production_ReceiveCommitmentDetails where id='"+id.ToString()+"'";
					int iRetvalue=pBll.ExecuteNonQuery(pSql);
					// As in SaveData, a non-zero result counts as refusal: a message is shown and
					// the grid row stays.
					if(iRetvalue!=0)
					{
						MessageBox.Show("当前项目不可删除,请检查领料情况!","操作提示" ,MessageBoxButtons.OK, MessageBoxIcon.Information);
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
