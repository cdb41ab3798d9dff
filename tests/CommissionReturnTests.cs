/*
 * UI tests of the subcontract return screen. A return is a production_receivecommitments row with
 * ac false, so Lines keeps only those rows. A return can take back at most what a receipt took in:
 * the test orders have 80 and 40 received, and a line above the received amount is refused on
 * save. The second test inserts returns directly in the database, then checks, browses and deletes
 * them from the editor and from the list.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Tests
{
	public class CommissionReturnTests
	{
		private const string Lines = "select h.ac, h.processor, h.stockstaff, h.storehouseid, d.* from production_receivecommitments h "
			+ "join production_receivecommitmentdetails d on d.formid=h.id join production_commissiondetails_view c on d.commissiondetailid=c.id "
			+ "where not h.ac and c.formno like @p0 order by d.sno";

		[Fact]
		public void AReturnIsMadeWithPickedAndTypedLinesEditedAndALineDeleted()
		{
			Shell.MainForm main = Ui.Start();
			string k = Commission.NewKey();
			Commission.Job("TJ" + k, "TA" + k, "TB" + k);
			// Receiving 80 makes a receipt of 80 against order A's line, and that 80 is the most
			// that can be returned, as the column 8 default shows.
			Commission.Order("TE" + k + "A", "TA" + k, 80);
			Commission.Order("TE" + k + "B", "TB" + k, 40);
			Form editor = Ui.Click(Ui.Open(main, "委外退料单"), "new");
			Assert.IsType<Production.CommissionReturn>(editor);
			Ui.Get<ComboBoxEdit>(editor, "cbeFormTypes").SelectedIndex = 0;
			Ui.Get<ComboBoxEdit>(editor, "cbeStorehouses").SelectedIndex = 1;
			Ui.Get<ComboBoxEdit>(editor, "cbeStockStaffs").SelectedIndex = 0;
			ButtonEdit supplier = Ui.Get<ButtonEdit>(editor, "bteSupplierNO");
			// The supplier is typed and left, rather than picked, to exercise the lookup by code.
			supplier.Text = "SUP002";
			Ui.Leave(supplier);
			Ui.Dialogs.Enqueue(Ui.Pick("materialno", "TA" + k));
			Ui.PressButton(Commission.Cell(editor, -1, 2));
			GridView view = Ui.Get<GridView>(editor, "gridView1");
			Assert.Equal(80, Convert.ToDouble(view.GetRowCellValue(0, view.Columns[8])));
			Commission.Set(editor, 0, 8, 30);
			Ui.Click(editor, "save");
			DataTable rows = Ui.Rows(Lines, "TE" + k + "%");
			// The expected values follow from the choices above: storehouse index 1 is stored as
			// 2, stock staff index 0 as 1, and processor 2 is SUP002's.
			Assert.Equal(new object[] {1, false, 2, 1, 2, 30m}, new object[] {rows.Rows.Count, rows.Rows[0]["ac"], rows.Rows[0]["processor"],
				rows.Rows[0]["stockstaff"], rows.Rows[0]["storehouseid"], rows.Rows[0]["quantity"]});

			Ui.Click(editor, "modify");
			Commission.Set(editor, 0, 8, 35);
			Commission.Type(editor, -1, 2, "TE" + k + "B");
			Commission.Type(editor, 1, 3, "TB" + k);
			Assert.Equal(40, Convert.ToDouble(view.GetRowCellValue(1, view.Columns[8])));
			Commission.Set(editor, 1, 8, 50);
			Ui.Click(editor, "save");
			Assert.Equal(new string[] {"0002项更新失败,请检查数量及领料情况!"}, Ui.Messages.ToArray());
			rows = Ui.Rows(Lines, "TE" + k + "%");
			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal(35m, rows.Rows[0]["quantity"]);

			Ui.Click(editor, "modify");
			// Deleting the only remaining line removes it at once, leaving the return with no
			// lines.
			Commission.Cell(editor, 0, 4);
			Commission.Key(editor, Keys.Delete);
			Assert.Equal(0, Ui.Rows(Lines, "TE" + k + "%").Rows.Count);
			main.Close();
		}

		[Fact]
		public void ReturnsAreCheckedBrowsedWithoutTheReceiptsAndDeletedFromTheEditorAndTheList()
		{
			Shell.MainForm main = Ui.Start();
			string k = Commission.NewKey();
			Commission.Job("TJ" + k, "TA" + k);
			Commission.Order("X" + k, "TA" + k, 80);
			// Two returns of 10 each are made against order X's line, both unchecked.
			foreach(string formNO in new string[] {"RW" + k, "RY" + k})
				new DbCommon.clsDbCommon().ExecuteNonQuery("with r as (insert into production_receivecommitments(formno, processor, ac) values (@p0, 2, false) returning id) "
					+ "insert into production_receivecommitmentdetails(formid, commissiondetailid, quantity) select r.id, c.id, 10 from r, production_commissiondetails_view c where c.formno=@p1", formNO, "X" + k);
			Form list = Ui.Open(main, "委外退料单");
			Commission.Select(list, "formno", "RW" + k);
			Ui.Click(list, "check");
			Assert.Equal(true, Ui.Rows("select checked from production_receivecommitments where formno=@p0", "RW" + k).Rows[0][0]);
			Form editor = Ui.Click(list, "modify");
			Ui.Click(editor, "cancel");
			// Unchecking from the editor sets the radio group to index 1 and clears checked in the
			// table.
			Ui.Click(editor, "check");
			Assert.Equal(1, Ui.Get<RadioGroup>(editor, "rbgChecked").SelectedIndex);
			Assert.Equal(false, Ui.Rows("select checked from production_receivecommitments where formno=@p0", "RW" + k).Rows[0][0]);

			TextEdit no = Ui.Get<TextEdit>(editor, "txtFromNO");
			DataTable all = Ui.Rows("select formno from production_receivecommitments where not ac order by formno");
			Ui.Click(editor, "first");
			// Browsing visits every return in formno order and skips the receipts; next at the
			// last return stays there, so prev gives the second-to-last.
			foreach(DataRow r in all.Rows)
			{
				Assert.Equal(r[0], no.Text);
				Ui.Click(editor, "next");
			}
			Ui.Click(editor, "prev");
			Assert.Equal(all.Rows[all.Rows.Count - 2][0], no.Text);
			Ui.Click(editor, "first");
			while(no.Text != "RW" + k)
				Ui.Click(editor, "next");
			// After a delete, the editor moves to the next return, RY.
			Ui.Click(editor, "delete");
			Assert.Equal("RY" + k, no.Text);
			Assert.Equal(0, Ui.Rows("select id from production_receivecommitments where formno=@p0", "RW" + k).Rows.Count);
			editor.Close();

			list.Activate();
			Application.DoEvents();
			Commission.Select(list, "formno", "RY" + k);
			Ui.Click(list, "delete");
			Assert.Equal(0, Ui.Rows(Lines, "X" + k).Rows.Count);
			// Both returns are gone; the only match left for "R_" plus the key is the receipt RX
			// that Commission.Order made for its 80 received.
			Assert.Equal(1, Ui.Rows("select id from production_receivecommitments where formno like @p0", "R_" + k).Rows.Count);
			main.Close();
		}
	}
}
