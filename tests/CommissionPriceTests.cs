/*
 * UI-driven tests of the subcontract unit price screen, run against a live database. Each test
 * opens the screen through the main window's menu and drives its controls through the Ui helpers,
 * then reads the stored rows back with SQL. The first test adds, modifies, browses and deletes a
 * price. The second saves with fields missing or wrong and checks each refusal message in order.
 * The third opens a price from outside the screen through LoadForm, with a key and permissions.
 * Any dialog that a button press opens is answered by a handler queued in Ui.Dialogs before the
 * press.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace Tests
{
	public class CommissionPriceTests
	{
		/// <summary>
		/// Only rows whose description begins with "CP-" are removed, which is the marker every
		/// price these tests save carries, so the other price rows stay.
		/// </summary>
		private static void ClearPrices()
		{
			new DbCommon.clsDbCommon().ExecuteNonQuery("delete from production_commissionprices where description like 'CP-%'");
		}

		/// <summary>
		/// Setting the text alone does not trigger the form's lookup of the typed code; raising the
		/// leave does, and the name fields asserted after each call are filled by it.
		/// </summary>
		private static void Type(Form editor, string field, string text)
		{
			ButtonEdit edit = Ui.Get<ButtonEdit>(editor, field);
			edit.Text = text;
			Ui.Leave(edit);
		}

		[Fact]
		public void PricesAreAddedEditedBrowsedAndDeleted()
		{
			ClearPrices();
			Shell.MainForm main = Ui.Start();
			Form list = Ui.Open(main, "委外单价管理");
			Form editor = Ui.Click(list, "new");
			// The handler is queued before the press because the press opens a modal picker; the
			// handler chooses the row whose materialno is S002.
			Ui.Dialogs.Enqueue(Ui.Pick("materialno", "S002"));
			Ui.PressButton(Ui.Get<ButtonEdit>(editor, "bteMaterialNO"));
			Assert.Equal("扇叶组件", Ui.Get<TextEdit>(editor, "txtMaterialName").Text);
			Type(editor, "bteSupplierNO", "SUP002");
			Assert.Equal("精工喷涂", Ui.Get<TextEdit>(editor, "txtSupplierName").Text);
			Ui.Dialogs.Enqueue(Ui.Pick("wpno", "WP04"));
			Ui.PressButton(Ui.Get<ButtonEdit>(editor, "bteWPNO"));
			Assert.Equal("电镀", Ui.Get<TextEdit>(editor, "txtWPName").Text);
			Ui.Get<TextEdit>(editor, "txtPrice").Text = "1.25";
			// The first item of each list is chosen; the view later reports the pricing unit of
			// this choice as BOX.
			Ui.Get<ComboBoxEdit>(editor, "cbeCurrencies").SelectedIndex = 0;
			Ui.Get<ComboBoxEdit>(editor, "cbePricingUnit").SelectedIndex = 0;
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = "CP-1";
			Ui.Click(editor, "save");
			DataTable rows = Ui.Rows("select * from production_commissionprices_view where description='CP-1'");
			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal("S002", rows.Rows[0]["materialno"]);
			Assert.Equal("SUP002", rows.Rows[0]["supplierno"]);
			Assert.Equal("WP04", rows.Rows[0]["wpno"]);
			Assert.Equal(1.25m, rows.Rows[0]["price"]);
			Assert.Equal("BOX", rows.Rows[0]["pricingunit"]);

			// Modify returns the saved record to editing, and the material is then replaced by
			// typing a code rather than through the picker.
			Ui.Click(editor, "modify");
			Type(editor, "bteMaterialNO", "R003");
			Ui.Get<TextEdit>(editor, "txtPrice").Text = "2";
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = "CP-2";
			Ui.Click(editor, "save");
			rows = Ui.Rows("select * from production_commissionprices_view where description='CP-2'");
			Assert.Equal("R003", rows.Rows[0]["materialno"]);
			Assert.Equal(2m, rows.Rows[0]["price"]);
			// Another price of the same material is the next one, and this one its previous.
			new DbCommon.clsDbCommon().ExecuteNonQuery("insert into production_commissionprices(processor,materialid,wpid,price,currency,pricingunit,description) select processor,materialid,wpid,3,currency,pricingunit,'CP-5' from production_commissionprices where description='CP-2'");
			Ui.Click(editor, "next");
			Assert.Equal("CP-5", Ui.Get<MemoEdit>(editor, "mmeDescription").Text);
			Ui.Click(editor, "prev");
			Assert.Equal("CP-2", Ui.Get<MemoEdit>(editor, "mmeDescription").Text);

			// First and last are compared with the whole view sorted by materialno, not only the
			// CP- rows, so browsing spans every stored price in that order.
			DataTable all = Ui.Rows("select materialno from production_commissionprices_view order by materialno");
			Ui.Click(editor, "first");
			Assert.Equal(all.Rows[0][0], Ui.Get<ButtonEdit>(editor, "bteMaterialNO").Text);
			Ui.Click(editor, "last");
			Assert.Equal(all.Rows[all.Rows.Count - 1][0], Ui.Get<ButtonEdit>(editor, "bteMaterialNO").Text);
			editor.Close();

			// DoEvents lets the pending window messages run after the editor closes, before the
			// list's grid is read.
			list.Activate();
			Application.DoEvents();
			DataGridView grid = Ui.Get<DataGridView>(list, "grid");
			// The variable rows still holds the CP-2 query result, so this loop makes the modified
			// price's grid row current by matching its id.
			foreach(DataGridViewRow r in grid.Rows)
				if(r.Cells["id"].Value.Equals(rows.Rows[0]["id"]))
					grid.CurrentCell = r.Cells["materialno"];
			Ui.Click(list, "delete");
			Assert.Equal(0, Ui.Rows("select * from production_commissionprices where description='CP-2'").Rows.Count);
			main.Close();
		}

		/// <summary>
		/// Each save is refused on the first field still missing or invalid, so six saves produce
		/// the seven messages asserted below, and a price of -1 counts as invalid.
		/// </summary>
		[Fact]
		public void MissingOrWrongFieldsAreRefused()
		{
			Shell.MainForm main = Ui.Start();
			Form editor = Ui.Click(Ui.Open(main, "委外单价管理"), "new");
			Ui.Click(editor, "save");
			Type(editor, "bteMaterialNO", "R001");
			Ui.Click(editor, "save");
			Type(editor, "bteSupplierNO", "SUP001");
			Ui.Click(editor, "save");
			Ui.Dialogs.Enqueue(Ui.Pick("wpno", "WP01"));
			Ui.PressButton(Ui.Get<ButtonEdit>(editor, "bteWPNO"));
			Ui.Get<TextEdit>(editor, "txtPrice").Text = "-1";
			Ui.Click(editor, "save");
			Ui.Get<TextEdit>(editor, "txtPrice").Text = "1";
			Ui.Click(editor, "save");
			Ui.Get<ComboBoxEdit>(editor, "cbeCurrencies").SelectedIndex = 0;
			Ui.Click(editor, "save");
			Assert.Equal(new string[] {"请输入物料编号!", "请选择供应商!", "请输入工序编号!", "请输入合法单价!", "请选择币别!", "请选择计价单位", "保存失败!"}, Ui.Messages.ToArray());
			// An unknown code clears both the code and the looked-up name, rather than keeping the
			// text that was typed.
			Type(editor, "bteMaterialNO", "NO-SUCH");
			Assert.Equal("", Ui.Get<ButtonEdit>(editor, "bteMaterialNO").Text);
			Assert.Equal("", Ui.Get<TextEdit>(editor, "txtMaterialName").Text);
			Type(editor, "bteSupplierNO", "NO-SUCH");
			Assert.Equal("", Ui.Get<TextEdit>(editor, "txtSupplierName").Text);
			// With the material cleared again, the save stops at the material check first, which
			// is the last message recorded.
			Ui.Click(editor, "save");
			Assert.Equal("请输入物料编号!", Ui.Messages[Ui.Messages.Count - 1]);
			// Despite all the saves above, no row with these ids was stored.
			Assert.Equal(0, Ui.Rows("select * from production_commissionprices where materialid=4 and wpid=1").Rows.Count);
			main.Close();
		}

		[Fact]
		public void AnotherModuleOpensOrCreatesThePriceOfAKey()
		{
			ClearPrices();
			// Values are inserted in the order processor, materialid, wpid, price, currency,
			// pricingunit, so this price has processor 1, material 2, step 4, currency 1 and price
			// 3.5.
			new DbCommon.clsDbCommon().ExecuteNonQuery("insert into production_commissionprices(processor,materialid,wpid,price,currency,pricingunit,description) values(1,2,4,3.5,1,1,'CP-3')");
			Shell.MainForm main = Ui.Start();
			SystemFramework.UserPermissions p = new SystemFramework.UserPermissions();
			string shown = null;
			Ui.Dialogs.Enqueue(delegate(Form f) { shown = Ui.Get<TextEdit>(f, "txtPrice").Text; f.Close(); });
			// The last four arguments are the material, step, processor and currency, as the query
			// at the end of the test confirms: (2, 4, 1, 1) matches the inserted row. The existing
			// price is therefore shown, and the queued handler reads its price text (3.5000, shown
			// with four decimals) and closes the form.
			new Production.CommissionPrice().LoadForm(7902, 7902, p, 57, 2, 4, 1, 1);
			Assert.Equal("3.5000", shown);

			p.IsAddable = false;
			// Material 3 has no price, so the user is asked whether to add one; with IsAddable
			// false the add is refused, and both messages are recorded.
			new Production.CommissionPrice().LoadForm(7902, 7902, p, 57, 3, 4, 1, 1);
			Assert.Equal(new string[] {"委外单价尚未建立,是否新增委外单价?", "您没有权限新增委外单价!"}, Ui.Messages.ToArray());

			p.IsAddable = true;
			Production.CommissionPrice editor = new Production.CommissionPrice();
			// With adding allowed, the editor opens already filled from the key, as the asserts on
			// material, supplier name, step name and currency show (currency 2 is shown as USD).
			editor.LoadForm(7902, 7902, p, 57, 3, 4, 1, 2);
			Assert.Equal("S002", Ui.Get<ButtonEdit>(editor, "bteMaterialNO").Text);
			Assert.Equal("华达电镀", Ui.Get<TextEdit>(editor, "txtSupplierName").Text);
			Assert.Equal("电镀", Ui.Get<TextEdit>(editor, "txtWPName").Text);
			Assert.Equal("USD", Ui.Get<ComboBoxEdit>(editor, "cbeCurrencies").Text);
			Ui.Get<TextEdit>(editor, "txtPrice").Text = "4";
			Ui.Get<ComboBoxEdit>(editor, "cbePricingUnit").SelectedIndex = 0;
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = "CP-4";
			Ui.Click(editor, "save");
			// The saved row carries the key passed to LoadForm plus the fields filled in by hand.
			Assert.Equal(1, Ui.Rows("select * from production_commissionprices where materialid=3 and wpid=4 and processor=1 and currency=2 and description='CP-4'").Rows.Count);
			editor.Close();
			main.Close();
		}
	}
}
