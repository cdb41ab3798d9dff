/*
 * Checks which list and editor screens can print and that each preview they open holds the
 * expected rows. For the work centre list, the subcontract price list and editor, and the process
 * order list and editor, the preview grid's row count or values are compared with a direct query
 * of the table. The work centre editor and both finishing-order screens must hide the print
 * button, which Button finds by its Tag.
 */
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	public class ListPrintTests
	{
		/// <summary>
		/// Matches by tag.Equals(b.Tag), so only a Tag equal to the string counts. Returns null
		/// when no button of toolBar1 matches.
		/// </summary>
		private static ToolBarButton Button(Form form, string tag)
		{
			foreach(ToolBarButton b in Ui.Get<ToolBar>(form, "toolBar1").Buttons)
				if(tag.Equals(b.Tag))
					return b;
			return null;
		}

		[Fact]
		public void ListsAndEditorsWithAReportPrintTheirRows()
		{
			Shell.MainForm main = Ui.Start();
			Form list = Ui.Open(main, "工作中心");
			Form preview = Ui.Click(list, "print");
			Assert.IsType<CommonForms.PrintingForm>(preview);
			Assert.Equal(Ui.Rows("select * from production_workcenters").Rows.Count, Ui.Get<DataGridView>(preview, "grid").Rows.Count);
			Assert.Equal("工作中心", Ui.Get<Label>(preview, "lblParameters").Text);
			preview.Close();
			// The work centre editor hides its print button itself.
			Form editor = Ui.Click(list, "new");
			Assert.False(Button(editor, "print").Visible);
			editor.Close();

			// Deleting before inserting leaves exactly one row described LP-1. The row is removed
			// again after the editor check, so the price tables end as they began.
			new DbCommon.clsDbCommon().ExecuteNonQuery("delete from production_commissionprices where description = 'LP-1';"
				+ "insert into production_commissionprices(processor, materialid, wpid, currency, price, description) values(1, 1, 4, 1, 3, 'LP-1')");
			list = Ui.Open(main, "委外单价管理");
			preview = Ui.Click(list, "print");
			Assert.Equal(Ui.Rows("select * from production_commissionprices").Rows.Count, Ui.Get<DataGridView>(preview, "grid").Rows.Count);
			preview.Close();
			editor = Ui.Click(list, "new");
			// Cancelling the new record and moving to the first one makes the editor show a stored
			// price. The one-row preview must repeat that price's material number.
			Ui.Click(editor, "cancel");
			Ui.Click(editor, "first");
			preview = Ui.Click(editor, "print");
			DataGridView rows = Ui.Get<DataGridView>(preview, "grid");
			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal(Ui.Get<DevExpress.XtraEditors.ButtonEdit>(editor, "bteMaterialNO").Text, rows.Rows[0].Cells["materialno"].Value);
			new DbCommon.clsDbCommon().ExecuteNonQuery("delete from production_commissionprices where description = 'LP-1'");

			list = Ui.Open(main, "加工单");
			preview = Ui.Click(list, "print");
			Assert.Equal(Ui.Rows("select * from production_processforms").Rows.Count, Ui.Get<DataGridView>(preview, "grid").Rows.Count);
			preview.Close();
			editor = Ui.Click(list, "modify");
			Ui.Click(editor, "cancel");
			preview = Ui.Click(editor, "print");
			Assert.Equal(Ui.Rows("select formno from production_processforms order by formno").Rows[0][0], Ui.Get<DataGridView>(preview, "grid").Rows[0].Cells["formno"].Value);
			// Finishing orders have no report.
			list = Ui.Open(main, "完工单");
			Assert.False(Button(list, "print").Visible);
			Assert.False(Button(Ui.Click(list, "new"), "print").Visible);
			main.Close();
		}
	}
}
