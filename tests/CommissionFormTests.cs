/*
 * Tests the order editor and list end to end: building an order from picked and typed grid lines,
 * checking, browsing and deleting orders, and the messages that refuse an incomplete order. Each
 * test seeds a job under a fresh key from Commission.NewKey, so its job, material and order
 * numbers do not meet other data, and checks results by querying the database through the Lines
 * join or plain selects. NewOrder gives a new editor with a form type and supplier already
 * entered.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Tests
{
	public class CommissionFormTests
	{
		private const string Lines = "select h.paymentmethodid, h.processor, h.currency, h.description, d.* from production_commissionforms h "
			+ "join production_commissionformdetails d on d.formid=h.id join production_jobformdetails_view j on d.jobdetailid=j.id where j.formno=@p0 order by d.sno";

		private static Form NewOrder(Shell.MainForm main, string supplierNO)
		{
			Form editor = Ui.Click(Ui.Open(main, "委外加工单"), "new");
			Ui.Get<ComboBoxEdit>(editor, "cbeFormTypes").SelectedIndex = 0;
			ButtonEdit supplier = Ui.Get<ButtonEdit>(editor, "bteSupplierNO");
			supplier.Text = supplierNO;
			// Leaving the box after typing, as a user would, comes before the first test reads
			// back the supplier's name and currency.
			Ui.Leave(supplier);
			return editor;
		}

		[Fact]
		public void AnOrderIsMadeWithPickedAndTypedLinesEditedAndALineDeleted()
		{
			Shell.MainForm main = Ui.Start();
			string k = Commission.NewKey();
			Commission.Job("CJ" + k, "CA" + k, "CB" + k);
			Form editor = NewOrder(main, "SUP002");
			Assert.IsType<Production.CommissionForm>(editor);
			Assert.Equal("精工喷涂", Ui.Get<TextEdit>(editor, "txtSupplierName").Text);
			Assert.Equal("RMB", Ui.Get<ComboBoxEdit>(editor, "cbeCurrencies").Text);
			Ui.Get<ComboBoxEdit>(editor, "cbePaymentMethods").SelectedIndex = 0;
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = "新建";
			Ui.Dialogs.Enqueue(Ui.Pick("materialno", "CA" + k));
			// Row -1 addresses the row a new line is entered through, and afterwards the line's
			// own index is used (0 here, 1 in the modify step); the pick queued above answers the
			// lookup this button opens.
			Ui.PressButton(Commission.Cell(editor, -1, 2));
			GridView view = Ui.Get<GridView>(editor, "gridView1");
			Assert.Equal(1.5, Convert.ToDouble(view.GetRowCellValue(0, view.Columns[13])));
			ComboBoxEdit unit = (ComboBoxEdit)Commission.Cell(editor, 0, 12);
			unit.SelectedIndex = unit.FindStringExact("KG");
			// Switching the pricing unit to KG turns column 9 into 100, which is saved as
			// pricingqty 100 beside quantity 100 and price 1.5, with pricingunit stored as 2.
			Assert.Equal(100, Convert.ToDouble(view.GetRowCellValue(0, view.Columns[9])));
			Ui.Click(editor, "save");
			DataTable rows = Ui.Rows(Lines, "CJ" + k);
			Assert.Equal(1, rows.Rows.Count);
			// Header columns by position: payment method id 2 for the first list entry (the second
			// entry, index 1, saves id 1 below), then processor 2 and currency 1 with supplier
			// SUP002 and RMB.
			Assert.Equal(new object[] {2, 2, 1, "新建"}, new object[] {rows.Rows[0][0], rows.Rows[0][1], rows.Rows[0][2], rows.Rows[0][3]});
			Assert.Equal(new object[] {100m, 1.5m, 2, 100m}, new object[] {rows.Rows[0]["quantity"], rows.Rows[0]["price"], rows.Rows[0]["pricingunit"], rows.Rows[0]["pricingqty"]});
			Assert.Equal("KG", view.GetRowCellValue(0, view.Columns[12]));

			Ui.Click(editor, "modify");
			Ui.Get<ComboBoxEdit>(editor, "cbePaymentMethods").SelectedIndex = 1;
			Commission.Type(editor, -1, 2, "CJ" + k);
			Commission.Type(editor, 1, 3, "CB" + k);
			Ui.Click(editor, "save");
			rows = Ui.Rows(Lines, "CJ" + k);
			Assert.Equal(2, rows.Rows.Count);
			Assert.Equal(1, rows.Rows[0]["paymentmethodid"]);
			// The typed line has no unit chosen, so it keeps quantity 100 and price 1.5 but saves
			// pricingunit 1 instead of the KG line's 2.
			Assert.Equal(new object[] {100m, 1.5m, 1}, new object[] {rows.Rows[1]["quantity"], rows.Rows[1]["price"], rows.Rows[1]["pricingunit"]});

			Ui.Click(editor, "modify");
			Commission.Cell(editor, 1, 4);
			Commission.Key(editor, Keys.Delete);
			// The line is gone from the database right after the Delete key, before any save; the
			// grid count subtracts one for the row kept for new lines.
			Assert.Equal(1, Ui.Rows(Lines, "CJ" + k).Rows.Count);
			Assert.Equal(1, view.RowCount - 1);
			main.Close();
		}

		[Fact]
		public void OrdersAreBrowsedCheckedAndDeletedFromTheEditorAndTheList()
		{
			Shell.MainForm main = Ui.Start();
			string k = Commission.NewKey();
			Commission.Job("CJ" + k, "CA" + k);
			Commission.Order("CE" + k + "A", "CA" + k, 0);
			Commission.Order("CE" + k + "B", "CA" + k, 0);
			Form list = Ui.Open(main, "委外加工单");
			Commission.Select(list, "formno", "CE" + k + "A");
			Ui.Click(list, "check");
			// Check from the list leaves the order unchecked; only the editor's check below stores
			// true, and its radio group then shows index 0.
			Assert.Equal(false, Ui.Rows("select checked from production_commissionforms where formno=@p0", "CE" + k + "A").Rows[0][0]);
			Form editor = Ui.Click(list, "modify");
			editor.WindowState = FormWindowState.Maximized;
			Ui.Click(editor, "cancel");
			Ui.Click(editor, "check");
			Assert.Equal(0, Ui.Get<RadioGroup>(editor, "rbgChecked").SelectedIndex);
			Assert.Equal(true, Ui.Rows("select checked from production_commissionforms where formno=@p0", "CE" + k + "A").Rows[0][0]);

			TextEdit no = Ui.Get<TextEdit>(editor, "txtFromNO");
			// The fresh key makes the A and B orders neighbours in form-number order, so next from
			// A lands on B and prev returns to A.
			Ui.Click(editor, "next");
			Assert.Equal("CE" + k + "B", no.Text);
			Ui.Click(editor, "prev");
			Assert.Equal("CE" + k + "A", no.Text);
			Ui.Click(editor, "delete");
			Assert.Equal(0, Ui.Rows("select id from production_commissionforms where formno=@p0", "CE" + k + "A").Rows.Count);
			Assert.Equal("CE" + k + "B", no.Text);
			// Read after the delete so the removed order is not counted; first and last must match
			// the lowest and highest form number of all orders.
			DataTable all = Ui.Rows("select formno from production_commissionforms order by formno");
			Ui.Click(editor, "first");
			Assert.Equal(all.Rows[0][0], no.Text);
			Ui.Click(editor, "last");
			Assert.Equal(all.Rows[all.Rows.Count - 1][0], no.Text);
			editor.Close();
			// Lets the list handle the editor's closing before its grid is checked for the deleted
			// order.
			Application.DoEvents();
			Assert.DoesNotContain("CE" + k + "A", Ui.Get<DataGridView>(list, "gridForms").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["formno"].Value));
			Commission.Select(list, "formno", "CE" + k + "B");
			Ui.Click(list, "delete");
			// The pattern CE+k+% covers both orders, so this proves deleting from the list also
			// removed every detail line.
			Assert.Equal(0, Ui.Rows("select id from production_commissionformdetails where formid in (select id from production_commissionforms where formno like @p0)", "CE" + k + "%").Rows.Count);
			Assert.Equal(0, Ui.Rows("select id from production_commissionforms where formno=@p0", "CE" + k + "B").Rows.Count);
			main.Close();
		}

		[Fact]
		public void AMissingTypeCurrencyPaymentSupplierOrPriceIsRefused()
		{
			Shell.MainForm main = Ui.Start();
			string k = Commission.NewKey();
			Commission.Job("CJ" + k, "CA" + k);
			Form editor = Ui.Click(Ui.Open(main, "委外加工单"), "new");
			Ui.PressButton(Commission.Cell(editor, -1, 2));
			Ui.Click(editor, "save");
			Ui.Get<ComboBoxEdit>(editor, "cbeFormTypes").SelectedIndex = 0;
			Ui.Click(editor, "save");
			ButtonEdit supplier = Ui.Get<ButtonEdit>(editor, "bteSupplierNO");
			supplier.Text = "SUP001";
			Ui.Leave(supplier);
			Ui.Click(editor, "save");
			Commission.Type(editor, -1, 3, "CA" + k);
			Commission.Type(editor, 0, 2, "CJ" + k);
			// The five messages raised over the three saves and the two typed lines must come in
			// exactly this order, and no line may reach the database.
			Assert.Equal(new string[] {"请选择厂商!", "请选择单据类型!", "请选择币别!", "请选择付款方式!", "所选项未设定委外单价!"}, Ui.Messages.ToArray());
			Assert.Equal(0, Ui.Rows(Lines, "CJ" + k).Rows.Count);
			main.Close();
		}
	}
}
