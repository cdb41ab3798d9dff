/*
 * Tests the order requirement analysis screen on a fixed data set. Setup writes the materials,
 * stock, sales order and requisition settings, and Analyse opens the screen for March 2001. The
 * tests narrow the shown rows by material number, name and net quantity, print what is shown, and
 * turn selected rows into a purchase requisition. Requisitions reads the requisition's lines back.
 * Each test calls Ui.Start before Setup and Analyse.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Xunit;

namespace Tests
{
	public class OrderMRATests
	{
		/// <summary>
		/// Materials OM-1 (name OM需求甲, 10 in stock, ptos 1) and OM-2 (OM需求乙, none in stock, ptos 4),
		/// ordered 100 and 40 on the checked sales order OM000001 of 2001-03-05, due 2001-03-20; the
		/// requisition settings of company 2 come first, then those of company 1 unless left out.
		/// </summary>
		private static void Setup(bool settings)
		{
			// Deletes child rows before the rows they refer to and clears the settings of
			// companies 1 and 2. Each run therefore starts from the same rows, whatever an earlier
			// run left behind.
			new DbCommon.clsDbCommon().ExecuteNonQuery(
				"delete from purchase_requestformdetails where materialid in (select id from pbom_materials where materialno like 'OM-%');"
				+ "delete from purchase_requestforms where requester like 'OM%';"
				+ "delete from stock_stockbalances where materialid in (select id from pbom_materials where materialno like 'OM-%');"
				+ "delete from sale_orderdetails where formid in (select id from sale_orders where formno = 'OM000001');"
				+ "delete from sale_orders where formno = 'OM000001';"
				+ "delete from pbom_materials where materialno like 'OM-%';"
				+ "delete from production_settings where companyid in (1, 2);"
				+ "insert into pbom_materials(materialno, materialname, stockunit, ptos) values('OM-1', 'OM需求甲', 1, 1), ('OM-2', 'OM需求乙', 1, 4);"
				+ "insert into stock_stockbalances(materialid, companyid, balance) select id, 1, 10 from pbom_materials where materialno = 'OM-1';"
				+ "insert into sale_orders(formno, formdate, formtype, customerid, checked) values('OM000001', '2001-03-05', 1, 1, true);"
				+ "insert into sale_orderdetails(formid, sno, materialid, quantity, deliverydate) select o.id, m.materialno, m.id,"
				+ " case m.materialno when 'OM-1' then 100 else 40 end, '2001-03-20' from sale_orders o, pbom_materials m where o.formno = 'OM000001' and m.materialno like 'OM-%';"
				+ "insert into production_settings(rqformtype, rqorganization, requester, companyid) values(1, 5, 'OM乙请购', 2);"
				+ (settings ? "insert into production_settings(rqformtype, rqorganization, requester, companyid) values(1, 4, 'OM甲请购', 1);" : ""));
		}

		/// <summary>
		/// Opens the screen and analyses the orders of March 2001.
		/// </summary>
		private static Form Analyse(Shell.MainForm main)
		{
			Form screen = Ui.Open(main, "订单需求统计");
			// Both ranges span March 2001, which holds the order date 2001-03-05 and the due date
			// 2001-03-20 that Setup writes.
			foreach(string date in new string[] {"dteDeliveryDateS", "dteFormDateS"})
				Ui.Get<DateEdit>(screen, date).EditValue = new DateTime(2001, 3, 1);
			foreach(string date in new string[] {"dteDeliveryDateE", "dteFormDateE"})
				Ui.Get<DateEdit>(screen, date).EditValue = new DateTime(2001, 3, 31);
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			return screen;
		}

		private static DataTable Requisitions()
		{
			// Limits the join to requesters starting with OM and sorts by material number, so
			// OM-1's line is row 0 in the assertions.
			return Ui.Rows("select f.requester, f.organization, m.materialno, d.quantity, d.confirmqty from purchase_requestforms f"
				+ " join purchase_requestformdetails d on d.formid = f.id join pbom_materials m on d.materialid = m.id where f.requester like 'OM%' order by m.materialno");
		}

		[Fact]
		public void RequirementsAreAnalysedAndNarrowed()
		{
			Shell.MainForm main = Ui.Start();
			Setup(true);
			Form screen = Analyse(main);
			Assert.Equal(new string[] {"OM-1", "OM-2"}, QueryRows.Shown(screen, "materialno"));
			DataRow first = QueryRows.Table(screen).Rows[0];
			// Worked number for OM-1: 100 ordered and 10 in stock give the expected net
			// requirement 90 = 100 − 10.
			Assert.Equal(new object[] {100m, 10m, 10m, 90m}, new object[] {first["requiredqty"], first["stockbalance"], first["netqty"], first["netrequirement"]});
			Assert.Equal("需求数量", Ui.Get<GridControl>(screen, "gridControl1").Columns[3].HeaderText);
			Ui.Get<TextEdit>(screen, "txtMaterialNO").Text = "OM-2";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"OM-2"}, QueryRows.Shown(screen, "materialno"));
			// The assertions expect each filter on its own, so btnCancel is pressed between them
			// to clear the previous material number or name.
			Ui.Get<SimpleButton>(screen, "btnCancel").PerformClick();
			Ui.Get<TextEdit>(screen, "txtMaterialName").Text = "甲";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"OM-1"}, QueryRows.Shown(screen, "materialno"));
			Ui.Get<SimpleButton>(screen, "btnCancel").PerformClick();
			Ui.Get<ComboBoxEdit>(screen, "cbeOPerators").SelectedItem = ">";
			Ui.Get<TextEdit>(screen, "txtNetQty").Text = "5";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"OM-1"}, QueryRows.Shown(screen, "materialno"));
			// Without stock OM-1 has nothing left either.
			Ui.Get<CheckEdit>(screen, "chkUseStock").Checked = false;
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Empty(QueryRows.Shown(screen, "materialno"));
			main.Close();
		}

		[Fact]
		public void ShownRowsArePrinted()
		{
			Shell.MainForm main = Ui.Start();
			Setup(true);
			Form screen = Analyse(main);
			Ui.Get<TextEdit>(screen, "txtMaterialNO").Text = "OM-1";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Ui.Click(screen, "Print");
			CommonForms.PrintingForm preview = QueryRows.Preview();
			Assert.Equal(1, Ui.Get<DataGridView>(preview, "grid").Rows.Count);
			// The parameter line is the date range that Analyse entered, with four spaces between
			// the two dates.
			Assert.Equal("2001-03-01    2001-03-31", Ui.Get<Label>(preview, "lblParameters").Text);
			preview.Close();
			Ui.Get<TextEdit>(screen, "txtMaterialNO").Text = "OM-X";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Ui.Click(screen, "Print");
			// With OM-X no rows are shown, so printing must give only this message and open no
			// preview.
			Assert.Equal(new string[] {"没有可打印的数据!"}, Ui.Messages.ToArray());
			Assert.Null(QueryRows.Preview());
			main.Close();
		}

		[Fact]
		public void SelectedRowsBecomeARequisitionWithTheCompanysSettings()
		{
			Shell.MainForm main = Ui.Start();
			Setup(true);
			Form screen = Analyse(main);
			Type opened = null;
			// The queued handler records which form Setting opens and then cancels it, so the
			// settings stay as Setup wrote them.
			Ui.Dialogs.Enqueue(delegate(Form f) { opened = f.GetType(); f.DialogResult = DialogResult.Cancel; });
			Ui.Click(screen, "Setting");
			Assert.Equal(typeof(Production.TOPQSettings), opened);
			Ui.Get<GridControl>(screen, "gridControl1").SelectAll();
			Ui.Click(screen, "ToPQ");
			DataTable lines = Requisitions();
			Assert.Equal(2, lines.Rows.Count);
			// Both lines carry company 1's requester and organization (OM甲请购, 4), not company 2's.
			// For OM-1, 90 is the net requirement traced above.
			Assert.Equal(new object[] {"OM甲请购", 4, "OM-1", 90m, 90m}, lines.Rows[0].ItemArray);
			Assert.Equal(new object[] {"OM甲请购", 4, "OM-2", 10m, 10m}, lines.Rows[1].ItemArray);
			main.Close();
		}

		[Fact]
		public void NoSelectionOrNoSettingsOfTheCompanyCreatesNothing()
		{
			Shell.MainForm main = Ui.Start();
			Setup(false);
			Form screen = Analyse(main);
			Ui.Get<GridControl>(screen, "gridControl1").SelectAll();
			Ui.Click(screen, "ToPQ");
			// Company 1 had no settings at the first ToPQ, which gives the first message. The
			// settings are inserted only now, but OM-X leaves nothing to select, which gives the
			// second message. No requisition may result.
			new DbCommon.clsDbCommon().ExecuteNonQuery("insert into production_settings(rqformtype, rqorganization, requester, companyid) values(1, 4, 'OM甲请购', 1)");
			Ui.Get<TextEdit>(screen, "txtMaterialNO").Text = "OM-X";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Ui.Click(screen, "ToPQ");
			Assert.Equal(new string[] {"请首选在设置按钮中进行转请购单参数设置!", "请选择需要转请购的项目!"}, Ui.Messages.ToArray());
			Assert.Equal(0, Ui.Rows("select * from purchase_requestforms where requester like 'OM%'").Rows.Count);
			main.Close();
		}
	}
}
