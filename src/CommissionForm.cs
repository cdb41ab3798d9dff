/*
 * Edits one outsourcing form: a header row in production_commissionforms (form type, date,
 * processor supplier, currency, payment method, description, checked flag) and its detail rows in
 * production_commissionformdetails, each tied to a job form detail. The FormEditor overrides fill
 * the lookup combos, load the header and grid for FormID, validate, save, toggle the checked flag,
 * delete, and step between forms by form number. Detail rows are filled by typing a job or
 * material number or by picking job details in a selector. Each filled row takes its price and
 * pricing unit from production_commissionprices, matched on supplier, material, working procedure
 * and currency. The supplier id lives in bteSupplierNO.Tag, and grid columns are addressed by
 * position in the order of the select list in LoadDetails.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

using SystemFramework;
using CommonForms;
using DbCommon;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;											 

namespace Production
{
	 public class CommissionForm :CommonForms.FormEditor 
	 {
		  private System.Windows.Forms.Panel panel3;
		  private DevExpress.XtraEditors.TextEdit txtSupplierName;
		  private System.Windows.Forms.Label lblSupplierName;
		  /// <summary>
		  /// Text shows the supplier number, while Tag holds the supplier id as a string ("" when
		  /// none is set). SaveData and the price lookups read the id from Tag.
		  /// </summary>
		  private DevExpress.XtraEditors.ButtonEdit bteSupplierNO;
		  /// <summary>
		  /// Item 0 carries value 1 and item 1 carries value 0. The control is disabled, so it only
		  /// displays the state that LoadForm reads from the checked column.
		  /// </summary>
		  private DevExpress.XtraEditors.RadioGroup rbgChecked;
		  private System.Windows.Forms.Label lblChecked;
		  private DevExpress.XtraEditors.MemoEdit mmeDescription;
		  private DevExpress.XtraEditors.DateEdit dteFormDate;
		  private System.Windows.Forms.Label lblFormDate;
		  private DevExpress.XtraEditors.TextEdit txtFromNO;
		  private System.Windows.Forms.Label lblFormNO;
		  private DevExpress.XtraEditors.ComboBoxEdit cbeCurrencies;
		  private System.Windows.Forms.Panel panel2;
		  private DevExpress.XtraGrid.GridControl gridControl1;
		  /// <summary>
		  /// Columns are used by index throughout: 0 detail id, 2 job no, 3 material no, 9
		  /// quantity, 10 pricing qty, 11 pricing unit id, 12 unit code, 13 price, 14 draw date, 15
		  /// job detail id.
		  /// </summary>
		  private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		  private System.Windows.Forms.Label lblDescription;
		  private System.Windows.Forms.Label lblSupplierNO;
		  private System.Windows.Forms.Label lblCurrencies;
		  private System.Windows.Forms.Label lblFormTypes;
		  private DevExpress.XtraEditors.ComboBoxEdit cbeFormTypes;
		  private System.Windows.Forms.Label lblPaymentMethods;
		  private DevExpress.XtraEditors.ComboBoxEdit cbePaymentMethods;
		  private System.ComponentModel.Container components = null;

		  public CommissionForm()
		  {
			   InitializeComponent();
		  }


		  protected override void Dispose( bool disposing )
		  {
			   if( disposing )
			   {
					if( components != null )
					{
						 components.Dispose();
					}
			   }
			   base.Dispose( disposing );
		  }

		  /// <summary>
		  /// Fills the currency, form type and payment method combos. LoadForm can only select an
		  /// entry that is already present in these lists.
		  /// </summary>
		  protected override void DoSomething()
		  {
			   this.LoadCurrencies();
			   this.LoadFormNOPrefixes();
			   this.LoadPaymentMethods();
		  }

		  private void LoadCurrencies()
		  {
			   // Each row becomes a ComboItem with the currency code as its text and the row id as
			   // its value. LoadForm and the supplier handlers match that id against Value.
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   string strSQL = "select * from basedata_currencies order by currencycode";
			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet == null) return;

			   for(int i=0; i<TempDataSet.Tables[0].Rows.Count; i++)
			   {
					SystemFramework.ComboItem aItem = new SystemFramework.ComboItem(TempDataSet.Tables[0].Rows[i]["currencycode"].ToString(),TempDataSet.Tables[0].Rows[i]["id"].ToString());
					this.cbeCurrencies.Properties.Items.Add(aItem);
			   }
		  }

		  private void LoadFormNOPrefixes()
		  {
			   // Only prefixes with formtype 'E' for the current company are listed. The row id is
			   // what LoadForm compares with the header's formtype column.
			   string strSQL = "select * from production_formnoprefixes where formtype='E' and companyid="+SystemFramework.Global.CompanyID.ToString();
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet == null) return;

			   for(int i=0; i<TempDataSet.Tables[0].Rows.Count; i++)
			   {
					SystemFramework.ComboItem aItem = new SystemFramework.ComboItem(TempDataSet.Tables[0].Rows[i]["formname"].ToString(),TempDataSet.Tables[0].Rows[i]["id"].ToString());
					this.cbeFormTypes.Properties.Items.Add(aItem);
			   }
		  }

		  private void LoadPaymentMethods()
		  {
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   string strSQL = "select * from basedata_paymentmethods order by methodno";
			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet == null) return;

			   for(int i=0; i<TempDataSet.Tables[0].Rows.Count; i++)
			   {
					// Item value is the payment method id, which later matches paymentmethodid on
					// the header.
					SystemFramework.ComboItem aItem = new SystemFramework.ComboItem(TempDataSet.Tables[0].Rows[i]["methodname"].ToString(),TempDataSet.Tables[0].Rows[i]["id"].ToString());
					this.cbePaymentMethods.Properties.Items.Add(aItem);
			   }
		  }

		  protected override void InitUI()
		  {
			   // Every label gets its caption from Dictionary plus a colon. Radio items 0 and 1
			   // get the checked and unchecked captions, in the same order LoadForm uses when
			   // selecting them.
			   lblFormNO.Text = Dictionary["CommissionFormNO"] + ":";
			   lblFormDate.Text = Dictionary["FormDate"] + ":";
			   lblSupplierName.Text = Dictionary["SupplierName"] + ":";
			   lblSupplierNO.Text = Dictionary["SupplierNO"] +":";
			   lblCurrencies.Text = Dictionary["Currencies"]+":";
			   lblChecked.Text = Dictionary["FormStatus"] + ":";
			   rbgChecked.Properties.Items[0].Description = Dictionary["Checked"];
			   rbgChecked.Properties.Items[1].Description = Dictionary["UnChecked"];
			   lblDescription.Text = Dictionary["Description"] + ":";
		  }

		  protected override void LoadForm()
		  {
			   // The left join to basedata_suppliers brings back the supplier number and short
			   // name for the processor id in one query.
			   string strSQL = "select a.*,b.supplierno,b.shortname as suppliername from production_commissionforms a left join basedata_suppliers b on a.processor=b.id where a.id=" + this.FormID;
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet == null) return;

			   // No header row for this FormID switches the editor to NewRecord and clears every
			   // field. The date defaults to now and bteSupplierNO.Tag is set to "", so SaveData
			   // will reject the form until a supplier is chosen.
			   if(TempDataSet.Tables[0].Rows.Count == 0)
			   {
					this.EditingStatus = EDITINGSTATUS.NewRecord;
					txtFromNO.Text = "";
					cbeFormTypes.SelectedIndex = -1;
					cbeCurrencies.SelectedIndex = -1;
					cbePaymentMethods.SelectedIndex = -1;
					bteSupplierNO.Tag = "";
					bteSupplierNO.Text = "";
					txtSupplierName.Text = "";
					mmeDescription.Text = "";
					dteFormDate.EditValue = DateTime.Now;
					return;
			   }

			   DateTime dt;
			   try
			   {
					// A formdate that is null or does not parse falls back to the current time
					// rather than failing the load.
					dt = DateTime.Parse(TempDataSet.Tables[0].Rows[0]["formdate"].ToString());
			   }
			   catch
			   {
					dt = DateTime.Now;
			   }
			   dteFormDate.EditValue = dt;
			   txtFromNO.Text = TempDataSet.Tables[0].Rows[0]["formno"].ToString();
			   bteSupplierNO.Tag = TempDataSet.Tables[0].Rows[0]["processor"].ToString();
			   bteSupplierNO.Text = TempDataSet.Tables[0].Rows[0]["supplierno"].ToString();
			   txtSupplierName.Text = TempDataSet.Tables[0].Rows[0]["suppliername"].ToString();

			   // Each combo is matched by comparing item Value with the stored id as strings,
			   // stopping at the first hit. If nothing matches, the previous selection stays as it
			   // was.
			   for(int i=0; i<this.cbeFormTypes.Properties.Items.Count; i++)
			   {
					if((cbeFormTypes.Properties.Items[i] as SystemFramework.ComboItem).Value.ToString() == TempDataSet.Tables[0].Rows[0]["formtype"].ToString())
					{
						 cbeFormTypes.SelectedIndex = i;
						 break;
					}
			   }

			   for(int i=0; i<this.cbeCurrencies.Properties.Items.Count; i++)
			   {
					if((cbeCurrencies.Properties.Items[i] as SystemFramework.ComboItem).Value.ToString() == TempDataSet.Tables[0].Rows[0]["currency"].ToString())
					{
						 cbeCurrencies.SelectedIndex = i;
						 break;
					}
			   }

			   for(int i=0; i<this.cbePaymentMethods.Properties.Items.Count; i++)
			   {
					if((cbePaymentMethods.Properties.Items[i] as SystemFramework.ComboItem).Value.ToString() == TempDataSet.Tables[0].Rows[0]["paymentmethodid"].ToString())
					{
						 cbePaymentMethods.SelectedIndex = i;
						 break;
					}
			   }

			   // ToString of a bit column gives "True" or "False", so it is lowercased before the
			   // comparison. True selects item 0 and anything else selects item 1.
			   if(TempDataSet.Tables[0].Rows[0]["checked"].ToString().ToLower() == "true")
			   {
					rbgChecked.SelectedIndex = 0;
			   }
			   else
			   {
					rbgChecked.SelectedIndex = 1;
			   }

			   mmeDescription.Text = TempDataSet.Tables[0].Rows[0]["description"].ToString();
		  }

		  protected override void LoadDetails()
		  {
			   string strSQL = "";
			   // The order of this select list fixes the grid column indices used everywhere else.
			   // For example, position 12 is g.unitcode and gets the unit combo, and position 15
			   // is a.jobdetailid, which SaveData reads as the job detail id.
			   strSQL = "select a.id,a.sno,f.formno,d.materialno,d.materialname+ ' ' + d.standard as materialname,h.colorname,i.stuffname,e.wpname,b.commissionQty,a.quantity,a.pricingqty,a.pricingunit,g.unitcode,a.price,a.drawdate,a.jobdetailid from production_CommissionFormdetails a left join production_jobformdetails b on a.jobdetailid=b.id left join production_jobmrps c on b.jobmrpid=c.id left join pbom_materials d on c.materialid=d.id left join engineering_workingprocedures e on b.wpid=e.id left join production_jobForms f on c.jobid=f.id left join basedata_metricunits g on a.pricingunit=g.id left join basedata_colorcodes h on d.colorid=h.id left join basedata_stuffcodes i on d.stuffid=i.id where a.formid="+this.FormID.ToString()+" order by a.sno ";
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet == null) return;

			   // The data source is bound before the column editors are assigned, because
			   // gridView1.Columns is indexed right after this.
			   this.gridControl1.DataSource = TempDataSet.Tables[0];

			   RepositoryItemComboBox ricboUnits = new RepositoryItemComboBox();
			   // Column 12 shows the unit code through a combo. Its SelectedIndexChanged handler
			   // copies the chosen unit id into hidden column 11.
			   this.gridView1.Columns[12].ColumnEdit  = ricboUnits;
			   this.LoadUnits(ricboUnits);
			   ricboUnits.SelectedIndexChanged +=new EventHandler(ricboUnits_SelectedIndexChanged);

			   RepositoryItemButtonEdit ribeJobNO = new RepositoryItemButtonEdit();
			   RepositoryItemButtonEdit ribeMaterialNO = new RepositoryItemButtonEdit();
			   this.gridView1.Columns[2].ColumnEdit = ribeJobNO;
			   this.gridView1.Columns[3].ColumnEdit = ribeMaterialNO;
			   ribeJobNO.ButtonClick +=new ButtonPressedEventHandler(this.ribeJobNO_ButtonClick);
			   // The job number and material number buttons both open the same multi-select
			   // picker. Each column has its own Validating handler, though, because the typed
			   // value plays a different role in each.
			   ribeMaterialNO.ButtonClick +=new ButtonPressedEventHandler(this.ribeJobNO_ButtonClick);
			   ribeJobNO.Validating +=new System.ComponentModel.CancelEventHandler(this.ribeJobNO_Validating);
			   ribeMaterialNO.Validating +=new System.ComponentModel.CancelEventHandler(this.ribeMaterialNO_Validating);
		  }

		  private void LoadUnits(RepositoryItemComboBox ricbo)
		  {
			   string strSQL = "select * from basedata_metricunits order by unitcode";
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet == null) return;
			   // Items are cleared first, so the unit list holds only the current query result.
			   ricbo.Items.Clear();
			   for(int i=0; i<TempDataSet.Tables[0].Rows.Count; i++)
			   {
					SystemFramework.ComboItem aItem = new SystemFramework.ComboItem(TempDataSet.Tables[0].Rows[i]["unitcode"].ToString(),TempDataSet.Tables[0].Rows[i]["id"].ToString());
					ricbo.Items.Add(aItem);
			   }
		  }
		  /// <summary>
		  /// Column 12 is only the visible unit code; column 11 holds the unit id that SaveData
		  /// stores as pricingUnit.
		  /// </summary>
		  private void ricboUnits_SelectedIndexChanged(object sender, EventArgs e)
		  {
			   // With no unit selected the id is set to 0 and a notice is shown. SaveData would
			   // then write pricingUnit=0 for that row.
			   if((sender as ComboBoxEdit).SelectedIndex < 0)
			   {
					MessageBox.Show(Dictionary["Msg_NoPricingUnitSelected"],Dictionary["Cap_OperationTip"],MessageBoxButtons.OK,MessageBoxIcon.Information);
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[11],0);
					return;
			   }

			   // 取得单位的值
			   this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[11],((sender as ComboBoxEdit).SelectedItem as SystemFramework.ComboItem).Value);
		  }

		  private void ribeJobNO_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		  {
			   string FormNo = "";
			   string MaterialNO = "";

			   // A typed job number is paired with the material number already in the focused row.
			   // Single quotes are doubled because both values go into a quoted SQL literal in
			   // GetJobDetail.
			   FormNo = (sender as ButtonEdit).Text.Replace("'","''");
			   try
			   {
					// The try/catch keeps MaterialNO as "" when the cell is null, so the lookup
					// simply finds no row.
					MaterialNO = this.gridView1.GetFocusedRowCellValue("materialno").ToString().Replace("'","''");
			   }
			   catch
			   {
			   }

			   this.GetJobDetail(FormNo,MaterialNO);
		  }

		  private void ribeMaterialNO_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		  {
			   string FormNo = "";
			   string MaterialNO = "";

			   // The same lookup as ribeJobNO_Validating with the roles swapped: the typed text is
			   // the material number and the job number comes from the focused row.
			   MaterialNO = (sender as ButtonEdit).Text.Replace("'","''");
			   try
			   {
					FormNo = this.gridView1.GetFocusedRowCellValue("formno").ToString().Replace("'","''");
			   }
			   catch
			   {
			   }

			   this.GetJobDetail(FormNo,MaterialNO);
		  }

		  /// <summary>
		  /// Fills the focused grid row from the single job detail matching a job number and
		  /// material number, then prices it from production_commissionprices. Nothing is written
		  /// unless both a supplier and a currency are set and both lookups return rows.
		  /// </summary>
		  private void GetJobDetail(string JobNO, string MaterialNO)
		  {
			   double qty1 = 0;
			   double qty2 = 0;
			   int SupplierID = 0;
			   int CurrencyID = 0;

			   try
			   {
					// An empty or non-numeric Tag throws, and the catch leaves SupplierID at 0,
					// which the next check rejects.
					SupplierID = Convert.ToInt32(this.bteSupplierNO.Tag.ToString());
			   }
			   catch
			   {
			   }

			   if(SupplierID == 0)
			   {
					MessageBox.Show("请选择厂商!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
			   }

			   try
			   {
					CurrencyID = Convert.ToInt32((this.cbeCurrencies.SelectedItem as SystemFramework.ComboItem).Value);
			   }
			   catch
			   {
			   }

			   if(CurrencyID == 0)
			   {
					MessageBox.Show("请选择币别!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
			   }

			   string strSQL = "select * from production_jobformdetails_view where formno='"+JobNO+"' and Materialno='"+MaterialNO+"'";
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet == null) return;
			   // No job detail for this job and material pair returns quietly, leaving the row as
			   // typed.
			   if(TempDataSet.Tables[0].Rows.Count == 0) return;

			   strSQL = "select a.*,b.unitcode from production_commissionprices a left join basedata_metricunits b on a.pricingunit=b.id where a.processor="+SupplierID.ToString()+" and a.materialid="+TempDataSet.Tables[0].Rows[0]["materialid"].ToString()+" and a.wpid="+TempDataSet.Tables[0].Rows[0]["wpid"].ToString()+" and currency="+CurrencyID.ToString();
			   DataSet TempDataSet1 = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet1 == null) return;
			   // Only the first matching price row is used, even if several exist for the
			   // supplier, material, procedure and currency.
			   if(TempDataSet1.Tables[0].Rows.Count > 0)
			   {
					try
					{
						 qty1 = Convert.ToDouble(TempDataSet.Tables[0].Rows[0]["commissionqty"].ToString());
					}
					catch
					{
					}
					try
					{
						 qty2 = Convert.ToDouble(TempDataSet.Tables[0].Rows[0]["commissionedQty"].ToString());
					}
					catch
					{
					}
					// The default quantity is what is still open. For example, commissionqty 100
					// with commissionedQty 30 puts 70 into column 9. An unreadable value counts as
					// 0.
					qty1 = qty1 - qty2;

					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[2],TempDataSet.Tables[0].Rows[0]["formno"].ToString());
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[3],TempDataSet.Tables[0].Rows[0]["materialno"].ToString());
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[4],TempDataSet.Tables[0].Rows[0]["materialname"].ToString());
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[5],TempDataSet.Tables[0].Rows[0]["colorname"].ToString());
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[6],TempDataSet.Tables[0].Rows[0]["stuffname"].ToString());
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[7],TempDataSet.Tables[0].Rows[0]["wpname"].ToString());
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[8],TempDataSet.Tables[0].Rows[0]["commissionqty"].ToString());
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[9],qty1.ToString());
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[14],TempDataSet.Tables[0].Rows[0]["deliverydate"].ToString());
					// The job detail's ID goes into hidden column 15. SaveData requires it to be
					// greater than 0 before it saves the row.
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[15],TempDataSet.Tables[0].Rows[0]["ID"].ToString());

					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[11],TempDataSet1.Tables[0].Rows[0]["pricingunit"].ToString());
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[12],TempDataSet1.Tables[0].Rows[0]["unitcode"].ToString());
					this.gridView1.SetRowCellValue(this.gridView1.FocusedRowHandle,this.gridView1.Columns[13],TempDataSet1.Tables[0].Rows[0]["price"].ToString());
			   }
			   else
			   {
					MessageBox.Show("所选项未设定委外单价!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
			   }
		  }

		  /// <summary>
		  /// Opens the job detail picker (the selector is loaded with id 7013, and only rows whose
		  /// commissionqty-commissionedqty is above 0 are offered), then writes one priced grid row
		  /// per picked detail. Writing starts at the focused row, or at the last row when no row
		  /// is focused.
		  /// </summary>
		  private void ribeJobNO_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		  {
			   string strJobDetailIDs = "";
			   string strSQL = "";
			   int rowHandle = 0;
			   int SupplierID = 0;
			   int CurrencyID = 0;

			   try
			   {
					SupplierID = Convert.ToInt32(this.bteSupplierNO.Tag.ToString());
			   }
			   catch
			   {
			   }

			   if(SupplierID == 0)
			   {
					MessageBox.Show("请选择厂商!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
			   }

			   try
			   {
					CurrencyID = Convert.ToInt32((this.cbeCurrencies.SelectedItem as SystemFramework.ComboItem).Value);
			   }
			   catch
			   {
			   }

			   if(CurrencyID == 0)
			   {
					MessageBox.Show("请选择币别!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
			   }

			   rowHandle = this.gridView1.FocusedRowHandle;
			   // A negative handle means no data row has focus, so writing starts at RowCount-1.
			   if(rowHandle < 0)
			   {
					rowHandle = this.gridView1.RowCount - 1;
			   }
			   if(this.gridView1.RowCount == 1)
			   {
					this.gridView1.AddNewRow();
			   }

			   Selector1 selector = new Selector1();
			   // A null result means the picker returned nothing, and the method leaves the grid
			   // alone.
			   int[] JobDetailIDs = selector.LoadForm(7013,"commissionqty-commissionedqty>0",SupplierID,CurrencyID);
			   if(JobDetailIDs == null) return;

			   // Builds a comma-separated list for the IN clause. For example, picked ids {5, 8,
			   // 9} give "5,8,9", with no comma after the last id.
			   for(int i=0; i<JobDetailIDs.Length; i++)
			   {
					if(i< (JobDetailIDs.Length-1))
					{
						 strJobDetailIDs = strJobDetailIDs + JobDetailIDs[i].ToString() + ",";
					}
					else
					{
						 strJobDetailIDs += JobDetailIDs[i].ToString();
					}
			   }

			   strSQL = "select * from production_jobformdetails_view where id in ("+strJobDetailIDs+")";
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet == null) return;

			   for(int i=0; i<TempDataSet.Tables[0].Rows.Count; i++)
			   {
					// Each picked detail is priced separately, and this query also brings in the
					// material's stock unit from pbom_materials.
					strSQL = "select a.*,b.unitcode,c.stockunit from production_commissionprices a left join basedata_metricunits b on a.pricingunit=b.id left join pbom_materials c on a.materialid=c.id where a.processor="+SupplierID.ToString()+" and a.materialid="+TempDataSet.Tables[0].Rows[i]["materialid"].ToString()+" and a.wpid="+TempDataSet.Tables[0].Rows[i]["wpid"].ToString()+" and a.currency="+CurrencyID.ToString();
					DataSet TempDataSet1 = DbCommon.GetCachedDataset(strSQL);
					if(TempDataSet1 == null) return;
					if(TempDataSet1.Tables[0].Rows.Count > 0)
					{
						 // Row i is written at handle rowHandle+i. When that handle does not exist
						 // yet, a new row is appended before it is written.
						 if(!this.gridView1.IsValidRowHandle(rowHandle+i))
						 {
							  this.gridView1.AddNewRow();
							  this.gridView1.MovePrev();
							  this.gridView1.MoveNext();
						 }

						 double qty1 = 0;
						 double qty2 = 0;
						 try
						 {
							  qty1 = Convert.ToDouble(TempDataSet.Tables[0].Rows[i]["commissionqty"].ToString());
						 }
						 catch
						 {
						 }
						 try
						 {
							  qty2 = Convert.ToDouble(TempDataSet.Tables[0].Rows[i]["commissionedQty"].ToString());
						 }
						 catch
						 {
						 }
						 qty1 = qty1 - qty2;

						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[2],TempDataSet.Tables[0].Rows[i]["formno"].ToString());
						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[3],TempDataSet.Tables[0].Rows[i]["materialno"].ToString());
						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[4],TempDataSet.Tables[0].Rows[i]["materialname"].ToString());
						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[5],TempDataSet.Tables[0].Rows[i]["colorname"].ToString());
						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[6],TempDataSet.Tables[0].Rows[i]["stuffname"].ToString());
						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[7],TempDataSet.Tables[0].Rows[i]["wpname"].ToString());
						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[8],TempDataSet.Tables[0].Rows[i]["commissionqty"].ToString());
						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[9],qty1.ToString());
						 // Pricing quantity is prefilled with the open quantity only when the
						 // pricing unit id equals the material's stock unit. Otherwise column 10
						 // is left for the user.
						 if(TempDataSet1.Tables[0].Rows[0]["pricingunit"].ToString() == TempDataSet1.Tables[0].Rows[0]["stockunit"].ToString())
						 {
							  this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[10],qty1.ToString());
						 }
						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[14],TempDataSet.Tables[0].Rows[i]["deliverydate"].ToString());
						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[15],TempDataSet.Tables[0].Rows[i]["ID"].ToString());

						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[11],TempDataSet1.Tables[0].Rows[0]["pricingunit"].ToString());
						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[12],TempDataSet1.Tables[0].Rows[0]["unitcode"].ToString());
						 this.gridView1.SetRowCellValue(rowHandle+i,this.gridView1.Columns[13],TempDataSet1.Tables[0].Rows[0]["price"].ToString());
					}
					else
					{
						 // A picked detail without a price is reported by its 1-based position in
						 // the picked list. Its target row rowHandle+i is not written.
						 MessageBox.Show("所选的第"+(i+1).ToString()+ "项未设定委外单价!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
			   }
		  }

		  protected override void InitGrid()
		  {
			   // Hides the detail id (0), the pricing unit id (11) and the job detail id (15).
			   // These columns are read by index in SaveData, so they must stay in the source even
			   // though they are hidden.
			   this.gridView1.Columns[0].Visible = false;
			   this.gridView1.Columns[11].Visible = false;
			   this.gridView1.Columns[15].Visible = false;

			   this.gridView1.Columns[1].OptionsColumn.AllowEdit = true;
			   this.gridView1.Columns[2].OptionsColumn.AllowEdit = true;
			   this.gridView1.Columns[3].OptionsColumn.AllowEdit = true;
			   // Name, colour, material, procedure and job quantity are read-only because they
			   // come from the job detail lookup.
			   this.gridView1.Columns[4].OptionsColumn.AllowEdit = false;
			   this.gridView1.Columns[5].OptionsColumn.AllowEdit = false;
			   this.gridView1.Columns[6].OptionsColumn.AllowEdit = false;
			   this.gridView1.Columns[7].OptionsColumn.AllowEdit = false;
			   this.gridView1.Columns[8].OptionsColumn.AllowEdit = false;
			   this.gridView1.Columns[9].OptionsColumn.AllowEdit = true;
			   this.gridView1.Columns[10].OptionsColumn.AllowEdit = true;
			   this.gridView1.Columns[11].OptionsColumn.AllowEdit = false;
			   this.gridView1.Columns[12].OptionsColumn.AllowEdit = true;
			   this.gridView1.Columns[13].OptionsColumn.AllowEdit = true;
			   this.gridView1.Columns[14].OptionsColumn.AllowEdit = true;

			   this.gridView1.Columns[1].Width = 40;
			   this.gridView1.Columns[2].Width = 100;
			   this.gridView1.Columns[3].Width = 100;
			   this.gridView1.Columns[4].Width = 250;
			   this.gridView1.Columns[5].Width = 60;
			   this.gridView1.Columns[6].Width = 60;
			   this.gridView1.Columns[7].Width = 60;
			   this.gridView1.Columns[8].Width = 60;
			   this.gridView1.Columns[9].Width = 60;
			   this.gridView1.Columns[10].Width = 60;
			   this.gridView1.Columns[12].Width = 60;
			   this.gridView1.Columns[13].Width = 60;
			   this.gridView1.Columns[14].Width = 90;

			   this.gridView1.Columns[1].Caption = Dictionary["SNO"];
			   this.gridView1.Columns[2].Caption = Dictionary["JobNO"];
			   this.gridView1.Columns[3].Caption = Dictionary["MaterialNO"];
			   this.gridView1.Columns[4].Caption = Dictionary["MaterialName"];
			   this.gridView1.Columns[5].Caption = "颜色";
			   this.gridView1.Columns[6].Caption = "材质";
			   this.gridView1.Columns[7].Caption = Dictionary["WPName"];
			   this.gridView1.Columns[8].Caption = Dictionary["CommissionForm_ManufactureQty"];
			   this.gridView1.Columns[9].Caption = Dictionary["Job_CommissionQty"];
			   this.gridView1.Columns[10].Caption = Dictionary["PricingQty"];
			   this.gridView1.Columns[12].Caption = Dictionary["PricingUnit"];
			   this.gridView1.Columns[13].Caption = Dictionary["Price"];
			   this.gridView1.Columns[14].Caption = Dictionary["DeliveryDate"];
		  }

		  /// <summary>
		  /// Runs the base toolbar update first, then makes the grid editable in every status
		  /// except ViewOnly.
		  /// </summary>
		  protected override void ChangeToolbarStatus()
		  {
			   base.ChangeToolbarStatus();
			   if(this.EditingStatus == EDITINGSTATUS.ViewOnly)
			   {
					this.gridView1.OptionsBehavior.Editable = false;
			   }
			   else
			   {
					this.gridView1.OptionsBehavior.Editable = true;
			   }
		  }

		  protected override bool FormIsChecked()
		  {
			   // Returns true if the header row exists with checked=1. A null DataSet also returns
			   // true, so a failed query is treated as checked.
			   string strSQL = "select id from production_commissionforms where id=" + this.FormID + " and checked=1";

			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet == null) return true;
			   if(TempDataSet.Tables[0].Rows.Count == 0) return false;

			   return true;
		  }

		  protected override bool CanBeUnChecked()
		  {
			   return base.CanBeUnChecked();
		  }

		  protected override void CheckForm()
		  {
			   string strSQL = "";
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();

			   // abs(checked-1) flips the flag: 1 becomes 0 and 0 becomes 1. The same call
			   // therefore both checks and unchecks, and it records the current user and time
			   // either way.
			   strSQL = "update production_commissionforms set checked=abs(checked-1),checkeddate=getdate(),checker=" + Global.UserID + " where id=" + this.FormID;
			   DbCommon.ExecuteNonQuery(strSQL);
		  }

		  protected override void DeleteData()
		  {
			   // Detail rows are deleted before the header, in a single batch sent to
			   // ExecuteNonQuery.
			   string strSQL = "delete from production_commissionformdetails where formid=" + this.FormID + ";delete from production_commissionforms where id=" + this.FormID;
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   DbCommon.ExecuteNonQuery(strSQL);
		  }

		  /// <summary>
		  /// Finds the neighbouring form by the current form number's sort order. Direction 0 gives
		  /// the first, 1 the previous, 2 the next and 3 the last.
		  /// </summary>
		  protected override int GetNextFormID(int Direction)
		  {
			   int NewFormID = 0;
			   string strSQL = "";
			   string strFormNO = this.txtFromNO.Text.Replace("'","''");
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();

			   switch(Direction)
			   {
					case 0:		// first record
						 strSQL = "select top 1 id from production_commissionforms order by formno asc";
						 break;
					case 1:		// previous record
						 // Previous is the largest formno below the current one. For example,
						 // between numbers A, B and C with B current, direction 1 gives A and
						 // direction 2 gives C.
						 strSQL = "select top 1 id from production_commissionforms where formno<'" + strFormNO + "' order by formno desc";
						 break;
					case 2:		// next record
						 strSQL = "select top 1 id from production_commissionforms where formno>'" + strFormNO + "' order by formno asc";
						 break;
					case 3:		// last record
						 strSQL = "select top 1 id from production_commissionforms order by formno desc";
						 break;
			   }

			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   // Returns 0 when no form is found or the id cannot be read.
			   if(TempDataSet == null) return 0;
			   if(TempDataSet.Tables[0].Rows.Count == 0) return 0;

			   try
			   {
					NewFormID = Convert.ToInt32(TempDataSet.Tables[0].Rows[0][0].ToString());
			   }
			   catch
			   {
					NewFormID = 0;
			   }
			   return NewFormID;
		  }

		  /// <summary>
		  /// Checks only the three combos. The supplier and date are checked later in SaveData.
		  /// </summary>
		  protected override bool IsValidated()
		  {
			   if(this.cbeFormTypes.SelectedIndex == -1)
			   {
					MessageBox.Show("请选择单据类型!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
			   }
			   if(this.cbeCurrencies.SelectedIndex == -1)
			   {
					MessageBox.Show("请选择币别!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
			   }
			   if(this.cbePaymentMethods.SelectedIndex == -1)
			   {
					MessageBox.Show("请选择付款方式!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
			   }
			   return true;
		  }

		  protected override bool SaveData()
		  {
			   string strSQL = "";
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();

			   int JobDetailID = 0;
			   int ProcessorID = 0;
			   double qty = 0;
			   double price = 0;
			   double pricingQty = 0;
			   string strSNO = "";

			   DateTime WarantDate;

			   // An unreadable form date fails the save without any message.
			   try
			   {
					WarantDate = DateTime.Parse(this.dteFormDate.EditValue.ToString());
			   }
			   catch
			   {
					return false;
			   }

			   try
			   {
					// A Tag of "" (as LoadForm sets for a new record) does not convert, so the
					// save stops with the no-supplier message.
					ProcessorID = Convert.ToInt32(this.bteSupplierNO.Tag.ToString());
			   }
			   catch
			   {
					MessageBox.Show(Dictionary["Msg_NoSupplierSelected"],Dictionary["Cap_OperationErrorTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
			   }

			   if(this.EditingStatus == EDITINGSTATUS.NewRecord)
			   {
					// A new header is created through the insertCommissionForm procedure with the
					// date passed as year-month-day without zero padding. The first cell of its
					// result becomes FormID and OldFormID, and the detail inserts below use that
					// id.
					strSQL = "execute insertCommissionForm " + (cbeFormTypes.SelectedItem as SystemFramework.ComboItem).Value + ",'" + WarantDate.Year + "-" + WarantDate.Month + "-" + WarantDate.Day + "'," + ProcessorID + "," + (this.cbeCurrencies.SelectedItem as SystemFramework.ComboItem).Value.ToString() + "," + (this.cbePaymentMethods.SelectedItem as SystemFramework.ComboItem).Value.ToString() + "," + Global.UserID + ",'" + this.mmeDescription.Text.Replace("'","''") + "'";

					DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
					if(TempDataSet == null) return false;
					if(TempDataSet.Tables[0].Rows.Count == 0) return false;

					this.FormID = Convert.ToInt32(TempDataSet.Tables[0].Rows[0][0].ToString());
					this.OldFormID = this.FormID;
			   }
			   else
			   {
					// For an existing form the header is updated in place, and the modifier and
					// modifiedDate are recorded.
					strSQL = "update production_CommissionForms set formdate='" + WarantDate.Year + "-" + WarantDate.Month + "-" + WarantDate.Day + "',processor=" + ProcessorID + ",modifier=" + Global.UserID + ",modifiedDate=getdate(),currency=" + (this.cbeCurrencies.SelectedItem as SystemFramework.ComboItem).Value.ToString() + ",paymentmethodid=" + (this.cbePaymentMethods.SelectedItem as SystemFramework.ComboItem).Value.ToString() + ",description='" + this.mmeDescription.Text.Replace("'","''") + "',formtype="+((cbeFormTypes.SelectedItem as SystemFramework.ComboItem).Value) +" where id=" + this.FormID;
					DbCommon.ExecuteNonQuery(strSQL);
			   }

			   this.gridView1.AddNewRow();
			   // Each grid row is read by column index. Any cell that is missing or will not
			   // convert becomes 0, or the current time for the draw date.
			   for(int i=0; i<this.gridView1.RowCount; i++)
			   {
					int DetailID = 0;
					int PricingUnitID = 0;

					try
					{
						 // strSNO is declared outside the loop, so if this read throws, the
						 // previous row's value is kept.
						 strSNO = this.gridView1.GetRowCellValue(i,this.gridView1.Columns[1]).ToString().Replace("'","''");
					}
					catch
					{}
					// An empty serial becomes the 1-based row position padded to four digits. For
					// example, row index 2 gives "0003".
					if(strSNO == "") strSNO = string.Format("{0,4:0000}",i+1);

					try
					{
						 DetailID = Convert.ToInt32(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[0]).ToString());
					}
					catch
					{
						 DetailID = 0;
					}
					try
					{
						 qty = Convert.ToDouble(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[9]).ToString());
					}
					catch
					{
						 qty = 0;
					}
					try
					{
						 pricingQty = Convert.ToDouble(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[10]).ToString());
					}
					catch
					{
						 pricingQty = 0;
					}
					try
					{
						 JobDetailID = Convert.ToInt32(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[15]).ToString());
					}
					catch
					{
						 JobDetailID = 0;
					}
					try
					{
						 PricingUnitID = Convert.ToInt32(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[11]).ToString());
					}
					catch
					{
						 PricingUnitID = 0;
					}
					try
					{
						 price = Convert.ToDouble(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[13]).ToString());
					}
					catch
					{
						 price = 0;
					}
					DateTime dt;
					try
					{
						 dt = DateTime.Parse(this.gridView1.GetRowCellValue(i,this.gridView1.Columns[14]).ToString());
					}
					catch 
					{
						 dt = DateTime.Now;
					}
					// Rows without a job detail id or with a quantity of 0 or less are skipped and
					// not written.
					if(JobDetailID > 0 && qty > 0)
					{
						 // A detail id from column 0 means the row already exists and is updated.
						 // Otherwise it is inserted under this.FormID.
						 if(DetailID > 0)
						 {
							  strSQL = "update production_CommissionFormDetails set sno='" + strSNO.Replace("'","''") + "',jobdetailID=" + JobDetailID + ",quantity=" + qty + ",price=" + price + ",pricingUnit=" + PricingUnitID + ",pricingQty=" + pricingQty + ",drawdate='" + dt.Year+"-"+dt.Month+"-"+dt.Day + "' where id=" + DetailID;
							  DbCommon.ExecuteNonQuery(strSQL);
						 }
						 else
						 {
							  strSQL = "insert into production_CommissionFormdetails(sno,formid,jobdetailid,quantity,price,pricingUnit,pricingQty,DrawDate) values('" + strSNO.Replace("'","''") + "'," + this.FormID + "," + JobDetailID + "," + qty + "," + price + "," + PricingUnitID + "," + pricingQty + ",'" + dt.Year+"-"+dt.Month+"-"+dt.Day + "')";
							  DbCommon.ExecuteNonQuery(strSQL);
						 }
					}
			   }
			   return true;
		  }

		  /// <summary>
		  /// Required method for Designer support - do not modify
		  /// the contents of this method with the code editor.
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
			   this.rbgChecked = new DevExpress.XtraEditors.RadioGroup();
			   this.lblChecked = new System.Windows.Forms.Label();
			   this.mmeDescription = new DevExpress.XtraEditors.MemoEdit();
			   this.lblDescription = new System.Windows.Forms.Label();
			   this.dteFormDate = new DevExpress.XtraEditors.DateEdit();
			   this.lblFormDate = new System.Windows.Forms.Label();
			   this.txtFromNO = new DevExpress.XtraEditors.TextEdit();
			   this.lblFormNO = new System.Windows.Forms.Label();
			   this.lblCurrencies = new System.Windows.Forms.Label();
			   this.cbeCurrencies = new DevExpress.XtraEditors.ComboBoxEdit();
			   this.panel2 = new System.Windows.Forms.Panel();
			   this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			   this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			   this.lblPaymentMethods = new System.Windows.Forms.Label();
			   this.cbePaymentMethods = new DevExpress.XtraEditors.ComboBoxEdit();
			   this.panel3.SuspendLayout();
			   ((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).BeginInit();
			   ((System.ComponentModel.ISupportInitialize)(this.txtSupplierName.Properties)).BeginInit();
			   ((System.ComponentModel.ISupportInitialize)(this.bteSupplierNO.Properties)).BeginInit();
			   ((System.ComponentModel.ISupportInitialize)(this.rbgChecked.Properties)).BeginInit();
			   ((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).BeginInit();
			   ((System.ComponentModel.ISupportInitialize)(this.dteFormDate.Properties)).BeginInit();
			   ((System.ComponentModel.ISupportInitialize)(this.txtFromNO.Properties)).BeginInit();
			   ((System.ComponentModel.ISupportInitialize)(this.cbeCurrencies.Properties)).BeginInit();
			   this.panel2.SuspendLayout();
			   ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			   ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			   ((System.ComponentModel.ISupportInitialize)(this.cbePaymentMethods.Properties)).BeginInit();
			   this.SuspendLayout();
			   // 
			   // toolBar1
			   // 
			   this.toolBar1.Size = new System.Drawing.Size(752, 28);
			   // 
			   // panel3
			   // 
			   this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			   this.panel3.Controls.Add(this.lblPaymentMethods);
			   this.panel3.Controls.Add(this.cbePaymentMethods);
			   this.panel3.Controls.Add(this.lblFormTypes);
			   this.panel3.Controls.Add(this.cbeFormTypes);
			   this.panel3.Controls.Add(this.txtSupplierName);
			   this.panel3.Controls.Add(this.lblSupplierName);
			   this.panel3.Controls.Add(this.bteSupplierNO);
			   this.panel3.Controls.Add(this.lblSupplierNO);
			   this.panel3.Controls.Add(this.rbgChecked);
			   this.panel3.Controls.Add(this.lblChecked);
			   this.panel3.Controls.Add(this.mmeDescription);
			   this.panel3.Controls.Add(this.lblDescription);
			   this.panel3.Controls.Add(this.dteFormDate);
			   this.panel3.Controls.Add(this.lblFormDate);
			   this.panel3.Controls.Add(this.txtFromNO);
			   this.panel3.Controls.Add(this.lblFormNO);
			   this.panel3.Controls.Add(this.lblCurrencies);
			   this.panel3.Controls.Add(this.cbeCurrencies);
			   this.panel3.ForeColor = System.Drawing.SystemColors.WindowText;
			   this.panel3.Location = new System.Drawing.Point(0, 44);
			   this.panel3.Name = "panel3";
			   this.panel3.Size = new System.Drawing.Size(664, 124);
			   this.panel3.TabIndex = 20;
			   // 
			   // lblFormTypes
			   // 
			   this.lblFormTypes.Location = new System.Drawing.Point(434, 8);
			   this.lblFormTypes.Name = "lblFormTypes";
			   this.lblFormTypes.Size = new System.Drawing.Size(66, 23);
			   this.lblFormTypes.TabIndex = 62;
			   this.lblFormTypes.Text = "单据类型:";
			   this.lblFormTypes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			   // 
			   // cbeFormTypes
			   // 
			   this.cbeFormTypes.EditValue = "";
			   this.cbeFormTypes.Location = new System.Drawing.Point(501, 8);
			   this.cbeFormTypes.Name = "cbeFormTypes";
			   this.cbeFormTypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			   this.cbeFormTypes.Size = new System.Drawing.Size(147, 23);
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
			   // rbgChecked
			   // 
			   this.rbgChecked.Location = new System.Drawing.Point(501, 91);
			   this.rbgChecked.Name = "rbgChecked";
			   this.rbgChecked.Properties.Appearance.BackColor = System.Drawing.SystemColors.InactiveBorder;
			   this.rbgChecked.Properties.Appearance.Options.UseBackColor = true;
			   this.rbgChecked.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			   this.rbgChecked.Properties.Enabled = false;
			   this.rbgChecked.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
																												  new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(1)), "已审"),
																												  new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(0)), "未审")});
			   this.rbgChecked.Size = new System.Drawing.Size(143, 24);
			   this.rbgChecked.TabIndex = 8;
			   // 
			   // lblChecked
			   // 
			   this.lblChecked.Location = new System.Drawing.Point(434, 92);
			   this.lblChecked.Name = "lblChecked";
			   this.lblChecked.Size = new System.Drawing.Size(66, 23);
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
			   // lblCurrencies
			   // 
			   this.lblCurrencies.Location = new System.Drawing.Point(434, 36);
			   this.lblCurrencies.Name = "lblCurrencies";
			   this.lblCurrencies.Size = new System.Drawing.Size(66, 23);
			   this.lblCurrencies.TabIndex = 48;
			   this.lblCurrencies.Text = "币别:";
			   this.lblCurrencies.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			   // 
			   // cbeCurrencies
			   // 
			   this.cbeCurrencies.EditValue = "";
			   this.cbeCurrencies.Location = new System.Drawing.Point(501, 36);
			   this.cbeCurrencies.Name = "cbeCurrencies";
			   this.cbeCurrencies.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			   this.cbeCurrencies.Size = new System.Drawing.Size(147, 23);
			   this.cbeCurrencies.TabIndex = 6;
			   // 
			   // panel2
			   // 
			   this.panel2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				   | System.Windows.Forms.AnchorStyles.Left) 
				   | System.Windows.Forms.AnchorStyles.Right);
			   this.panel2.Controls.Add(this.gridControl1);
			   this.panel2.Location = new System.Drawing.Point(0, 174);
			   this.panel2.Name = "panel2";
			   this.panel2.Size = new System.Drawing.Size(752, 274);
			   this.panel2.TabIndex = 21;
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
			   this.gridControl1.Size = new System.Drawing.Size(752, 274);
			   this.gridControl1.TabIndex = 14;
			   this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										this.gridView1});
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
			   this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
			   // 
			   // lblPaymentMethods
			   // 
			   this.lblPaymentMethods.Location = new System.Drawing.Point(434, 64);
			   this.lblPaymentMethods.Name = "lblPaymentMethods";
			   this.lblPaymentMethods.Size = new System.Drawing.Size(66, 23);
			   this.lblPaymentMethods.TabIndex = 64;
			   this.lblPaymentMethods.Text = "付款方式:";
			   this.lblPaymentMethods.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			   // 
			   // cbePaymentMethods
			   // 
			   this.cbePaymentMethods.EditValue = "";
			   this.cbePaymentMethods.Location = new System.Drawing.Point(501, 64);
			   this.cbePaymentMethods.Name = "cbePaymentMethods";
			   this.cbePaymentMethods.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			   this.cbePaymentMethods.Size = new System.Drawing.Size(147, 23);
			   this.cbePaymentMethods.TabIndex = 63;
			   // 
			   // CommissionForm
			   // 
			   this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			   this.ClientSize = new System.Drawing.Size(752, 449);
			   this.Controls.Add(this.panel2);
			   this.Controls.Add(this.panel3);
			   this.Name = "CommissionForm";
			   this.Text = "委外加工单";
			   this.Controls.SetChildIndex(this.panel3, 0);
			   this.Controls.SetChildIndex(this.panel2, 0);
			   this.panel3.ResumeLayout(false);
			   ((System.ComponentModel.ISupportInitialize)(this.cbeFormTypes.Properties)).EndInit();
			   ((System.ComponentModel.ISupportInitialize)(this.txtSupplierName.Properties)).EndInit();
			   ((System.ComponentModel.ISupportInitialize)(this.bteSupplierNO.Properties)).EndInit();
			   ((System.ComponentModel.ISupportInitialize)(this.rbgChecked.Properties)).EndInit();
			   ((System.ComponentModel.ISupportInitialize)(this.mmeDescription.Properties)).EndInit();
			   ((System.ComponentModel.ISupportInitialize)(this.dteFormDate.Properties)).EndInit();
			   ((System.ComponentModel.ISupportInitialize)(this.txtFromNO.Properties)).EndInit();
			   ((System.ComponentModel.ISupportInitialize)(this.cbeCurrencies.Properties)).EndInit();
			   this.panel2.ResumeLayout(false);
			   ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			   ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			   ((System.ComponentModel.ISupportInitialize)(this.cbePaymentMethods.Properties)).EndInit();
			   this.ResumeLayout(false);
		  }

		  /// <summary>
		  /// Loads the suppliers picker from the assembly at Global.BasalDataAssemblyFile by
		  /// reflection. It calls LoadForm(false) on BasalData.Suppliers and takes the first
		  /// returned id as the supplier.
		  /// </summary>
		  private void bteSupplierNO_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		  {
			   int[] SupplierIDs = new int[]{};
			   Assembly BasalData = Assembly.LoadFrom(Global.BasalDataAssemblyFile);
			   Type[] Types = BasalData.GetTypes();
			   for(int i=0; i<Types.Length; i++)
			   {
					if(Types[i].Name == "Suppliers")
					{
						 object obj = BasalData.CreateInstance("BasalData.Suppliers");
						 object[] args = new object[]{false};
						 SupplierIDs = Types[i].InvokeMember("LoadForm",BindingFlags.InvokeMethod,null,obj,args) as int[];

						 break;
					}
			   }

			   if(SupplierIDs == null) return;

			   string strSQL;
			   // Only SupplierIDs[0] is used, even if the picker returned more than one id.
			   strSQL = "select id,supplierno,shortname as suppliername,currency from basedata_suppliers where id=" + SupplierIDs[0];
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet == null) return;

			   if(TempDataSet.Tables[0].Rows.Count == 0) return;

			   this.bteSupplierNO.Tag = TempDataSet.Tables[0].Rows[0]["id"].ToString();
			   this.bteSupplierNO.Text = TempDataSet.Tables[0].Rows[0]["supplierno"].ToString();
			   this.txtSupplierName.Text = TempDataSet.Tables[0].Rows[0]["suppliername"].ToString();

			   // The currency combo switches to the supplier's default currency when one of its
			   // items carries that id. Otherwise the current currency selection is kept.
			   for(int i=0; i<this.cbeCurrencies.Properties.Items.Count; i++)
			   {
					if((this.cbeCurrencies.Properties.Items[i] as SystemFramework.ComboItem).Value == TempDataSet.Tables[0].Rows[0]["currency"].ToString())
					{
						 this.cbeCurrencies.SelectedIndex = i;
						 return;
					}
			   }
		  }

		  /// <summary>
		  /// Resolves a typed supplier number within the current company. If nothing matches, Tag,
		  /// the number and the name are left as they were.
		  /// </summary>
		  private void bteSupplierNO_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		  {
			   string aText = (sender as ButtonEdit).Text;

			   string strSQL = "select id,supplierno,shortname as suppliername,currency from basedata_suppliers where supplierno='" + aText.Replace("'","''") + "' and companyid=" + Global.CompanyID;
			   DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
			   DataSet TempDataSet = DbCommon.GetCachedDataset(strSQL);
			   if(TempDataSet == null) return;

			   if(TempDataSet.Tables[0].Rows.Count == 0) return;

			   this.bteSupplierNO.Tag = TempDataSet.Tables[0].Rows[0]["id"].ToString();
			   this.bteSupplierNO.Text = TempDataSet.Tables[0].Rows[0]["supplierno"].ToString();
			   this.txtSupplierName.Text = TempDataSet.Tables[0].Rows[0]["suppliername"].ToString();

			   for(int i=0; i<this.cbeCurrencies.Properties.Items.Count; i++)
			   {
					if((this.cbeCurrencies.Properties.Items[i] as SystemFramework.ComboItem).Value == TempDataSet.Tables[0].Rows[0]["currency"].ToString())
					{
						 this.cbeCurrencies.SelectedIndex = i;
						 return;
					}
			   }

		  }

		  /// <summary>
		  /// Delete removes the focused detail row only outside ViewOnly and only after the user
		  /// confirms.
		  /// </summary>
		  private void gridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		  {
			   int DetailID = 0;
			   string strSQL;
			   if(e.KeyCode == Keys.Delete)
			   {
					if(this.EditingStatus != EDITINGSTATUS.ViewOnly)
					{
						 if(MessageBox.Show(Dictionary["Msg_DeletingDetailQuery"],Dictionary["Cap_OperationQuery"],MessageBoxButtons.YesNo,MessageBoxIcon.Question)!= DialogResult.Yes)
						 {
							  return;
						 }
						 try
						 {
							  DetailID = Convert.ToInt32(this.gridView1.GetFocusedRowCellValue("id").ToString());
						 }
						 catch
						 {
						 }
						 // A row already in the database (id above 0) is deleted from
						 // production_commissionformdetails at once, before any save. A row that
						 // was never saved is only removed from the grid.
						 if(DetailID > 0)
						 {
							  strSQL = "delete from production_commissionformdetails where id=" + DetailID;
							  DbCommon.clsDbCommon DbCommon = new DbCommon.clsDbCommon();
							  DbCommon.ExecuteNonQuery(strSQL);

							  this.gridView1.DeleteRow(this.gridView1.FocusedRowHandle);
						 }
						 else
						 {
							  this.gridView1.DeleteRow(this.gridView1.FocusedRowHandle);
						 }
					}
			   }
		  }
	 }
}
