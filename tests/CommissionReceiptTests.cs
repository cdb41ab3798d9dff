/*
 * UI tests of the subcontract receipt screen. Its documents are rows of
 * production_receivecommitments with ac true, and the subcontract return screen keeps its
 * documents in the same tables with ac false. Each test builds its own job order, materials,
 * prices and checked subcontract orders through the Commission helpers, under a fresh key, so
 * order numbers never clash between runs. Saved lines are read back through Lines, matching the
 * subcontract order number with a LIKE pattern. The tests cover making and editing a receipt,
 * deleting a line, refusing an over-quantity line, refusing to delete a line that has a return,
 * checking and deleting receipts, and browsing past the returns.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Tests
{
	public class CommissionReceiptTests
	{
		private const string Lines = "select h.ac, h.processor, h.stockstaff, h.storehouseid, h.description, d.* from production_receivecommitments h "
			+ "join production_receivecommitmentdetails d on d.formid=h.id join production_commissiondetails_view c on d.commissiondetailid=c.id "
			+ "where h.ac and c.formno like @p0 order by d.sno";

		// A new receipt from the menu (which shows the newest receipt, if any) for SUP002, picked, with one
		// line picked from the open lines of the material.
		private static Form NewReceipt(Shell.MainForm main, string materialNO)
		{
			Form receipt = Ui.Open(main, "委外收货单");
			if(Ui.Get<TextEdit>(receipt, "txtFromNO").Text != "")
				Ui.Click(receipt, "new");
			Ui.Get<ComboBoxEdit>(receipt, "cbeFormTypes").SelectedIndex = 0;
			Ui.Get<ComboBoxEdit>(receipt, "cbeStockStaffs").SelectedIndex = 1;
			Ui.Get<ComboBoxEdit>(receipt, "cbeStorehouses").SelectedIndex = 0;
			Ui.Dialogs.Enqueue(Ui.Pick("supplierno", "SUP002"));
			Ui.PressButton(Ui.Get<ButtonEdit>(receipt, "bteSupplierNO"));
			Ui.Dialogs.Enqueue(Ui.Pick("materialno", materialNO));
			// Row -1 is the grid's new-item row; the editor of its column 2 opens the picker of
			// open order lines, and the queued handler chooses the line of the given material.
			Ui.PressButton(Commission.Cell(receipt, -1, 2));
			return receipt;
		}

		[Fact]
		public void AReceiptIsMadeWithPickedAndTypedLinesEditedAndALineDeleted()
		{
			Shell.MainForm main = Ui.Start();
			// The key is eight digits taken from the clock in milliseconds, so each run's order
			// and material numbers are new.
			string k = Commission.NewKey();
			Commission.Job("RJ" + k, "RA" + k, "RB" + k);
			// Both orders are for 100 with nothing received (0), so both have 100 still open.
			Commission.Order("RE" + k + "A", "RA" + k, 0);
			Commission.Order("RE" + k + "B", "RB" + k, 0);
			Form receipt = NewReceipt(main, "RA" + k);
			Assert.IsType<Production.CommissionReceipt>(receipt);
			Assert.Equal("精工喷涂", Ui.Get<TextEdit>(receipt, "txtSupplierName").Text);
			GridView view = Ui.Get<GridView>(receipt, "gridView1");
			// Column 8 holds the quantity; it starts at the open amount, which is the 100 ordered
			// minus 0 received.
			Assert.Equal(100, Convert.ToDouble(view.GetRowCellValue(0, view.Columns[8])));
			Commission.Set(receipt, 0, 8, 60);
			Ui.Dialogs.Enqueue(Ui.Pick("reasoncode", "R02"));
			Ui.PressButton(Commission.Cell(receipt, 0, 10));
			Ui.Get<MemoEdit>(receipt, "mmeDescription").Text = "收货";
			Ui.Click(receipt, "save");
			DataTable rows = Ui.Rows(Lines, "RE" + k + "%");
			Assert.Equal(1, rows.Rows.Count);
			// Processor 2 is the supplier of the orders made by Commission.Order; stockstaff and
			// storehouseid follow the combo indexes chosen in NewReceipt.
			Assert.Equal(new object[] {true, 2, 2, 1, "收货", 60m, 100m, 2}, new object[] {rows.Rows[0]["ac"], rows.Rows[0]["processor"], rows.Rows[0]["stockstaff"],
				rows.Rows[0]["storehouseid"], rows.Rows[0]["description"], rows.Rows[0]["quantity"], rows.Rows[0]["pricingqty"], rows.Rows[0]["reasoncodeid"]});
			Assert.Equal("R02", view.GetRowCellValue(0, view.Columns[10]));

			// In modify mode, typing order B's number into the new-item row and its material into
			// row 1 adds a second line, whose quantity starts at B's open 100.
			Ui.Click(receipt, "modify");
			Commission.Set(receipt, 0, 8, 70);
			Commission.Type(receipt, -1, 2, "RE" + k + "B");
			Commission.Type(receipt, 1, 3, "RB" + k);
			Commission.Type(receipt, 1, 10, "R03");
			Ui.Click(receipt, "save");
			rows = Ui.Rows(Lines, "RE" + k + "%");
			Assert.Equal(2, rows.Rows.Count);
			Assert.Equal(70m, rows.Rows[0]["quantity"]);
			Assert.Equal(new object[] {100m, 3}, new object[] {rows.Rows[1]["quantity"], rows.Rows[1]["reasoncodeid"]});

			Ui.Click(receipt, "modify");
			// The line is removed as soon as Delete is pressed, with no save, as the count read
			// right after shows.
			Commission.Cell(receipt, 1, 4);
			Commission.Key(receipt, Keys.Delete);
			Assert.Equal(1, Ui.Rows(Lines, "RE" + k + "%").Rows.Count);
			main.Close();
		}

		[Fact]
		public void AnOverQuantityLineAndTheDeletionOfAReturnedLineAreRefused()
		{
			Shell.MainForm main = Ui.Start();
			string k = Commission.NewKey();
			Commission.Job("RJ" + k, "RA" + k, "RB" + k);
			Commission.Order("RE" + k + "A", "RA" + k, 0);
			Commission.Order("RE" + k + "B", "RB" + k, 0);
			Form receipt = NewReceipt(main, "RA" + k);
			// 150 is more than the 100 open on the order line, while 50 fits in line B.
			Commission.Set(receipt, 0, 8, 150);
			Commission.Type(receipt, -1, 2, "RE" + k + "B");
			Commission.Type(receipt, 1, 3, "RB" + k);
			Commission.Set(receipt, 1, 8, 50);
			// The save keeps the line that fits and reports the failing one by its number, 0001;
			// only the 50 of line B is stored.
			Ui.Click(receipt, "save");
			DataTable rows = Ui.Rows(Lines, "RE" + k + "%");
			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal(50m, rows.Rows[0]["quantity"]);

			// This inserts a return (ac false) of 20 against the same order line, so the stored
			// receipt line now has goods returned from it.
			new DbCommon.clsDbCommon().ExecuteNonQuery("with r as (insert into production_receivecommitments(formno, processor, ac) values (@p0, 2, false) returning id) "
				+ "insert into production_receivecommitmentdetails(formid, commissiondetailid, quantity) select r.id, @p1, 20 from r", "T" + k, rows.Rows[0]["commissiondetailid"]);
			Ui.Click(receipt, "modify");
			Commission.Cell(receipt, 0, 4);
			Commission.Key(receipt, Keys.Delete);
			// Three messages are recorded in order: the earlier save failure, the delete
			// confirmation, and the refusal to delete a line with a return.
			Assert.Equal(new string[] {"0001项更新失败,请检查数量及领料情况!", "确定要删除当前明细吗?", "当前项目不可删除,请检查相关退料情况!"}, Ui.Messages.ToArray());
			Assert.Equal(1, Ui.Rows(Lines, "RE" + k + "%").Rows.Count);
			main.Close();
		}

		[Fact]
		public void ReceiptsAreCheckedDeletedAndBrowsedWithoutTheReturns()
		{
			Shell.MainForm main = Ui.Start();
			string k = Commission.NewKey();
			Commission.Job("RJ" + k, "RA" + k, "RB" + k);
			// Ten received on order A makes a receipt numbered "R" plus the order number; the
			// return inserted next is numbered so that it sorts among these receipts.
			Commission.Order("RE" + k + "A", "RA" + k, 10);
			Commission.Order("RE" + k + "B", "RB" + k, 0);
			new DbCommon.clsDbCommon().ExecuteNonQuery("insert into production_receivecommitments(formno, processor, ac) values (@p0, 2, false)", "RRE" + k + "AA");
			Form receipt = NewReceipt(main, "RB" + k);
			Ui.Click(receipt, "save");
			string formNO = Ui.Get<TextEdit>(receipt, "txtFromNO").Text;
			receipt.Close();
			// Reopened from the menu, the screen shows the newest receipt, which is the one just
			// saved.
			receipt = Ui.Open(main, "委外收货单");
			TextEdit no = Ui.Get<TextEdit>(receipt, "txtFromNO");
			Assert.Equal(formNO, no.Text);
			// Check sets checked in the table and the radio group to index 0; the second click
			// clears checked again.
			Ui.Click(receipt, "check");
			Assert.Equal(0, Ui.Get<RadioGroup>(receipt, "rbgChecked").SelectedIndex);
			Assert.Equal(true, Ui.Rows("select checked from production_receivecommitments where formno=@p0", formNO).Rows[0][0]);
			Ui.Click(receipt, "check");
			Assert.Equal(false, Ui.Rows("select checked from production_receivecommitments where formno=@p0", formNO).Rows[0][0]);
			Ui.Click(receipt, "delete");
			Assert.Equal(0, Ui.Rows(Lines, "RE" + k + "B").Rows.Count);
			Assert.Equal(0, Ui.Rows("select id from production_receivecommitments where formno=@p0", formNO).Rows.Count);

			DataTable all = Ui.Rows("select formno from production_receivecommitments where ac order by formno");
			Ui.Click(receipt, "first");
			// Each receipt in formno order is shown in turn, and the return inserted above is
			// skipped. The final next at the last receipt stays there, so prev lands on the
			// second-to-last.
			foreach(DataRow r in all.Rows)
			{
				Assert.Equal(r[0], no.Text);
				Ui.Click(receipt, "next");
			}
			Ui.Click(receipt, "prev");
			Assert.Equal(all.Rows[all.Rows.Count - 2][0], no.Text);
			Ui.Click(receipt, "last");
			Assert.Equal(all.Rows[all.Rows.Count - 1][0], no.Text);
			main.Close();
		}
	}
}
