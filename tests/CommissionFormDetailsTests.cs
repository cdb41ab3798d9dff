/*
 * Drives the detail query screen through its filters, print preview, clearing and query dialog
 * against two seeded orders, QC-C1 and QC-C2, then removes the seeded rows; each step's expected
 * order numbers show which filter kept which order.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace Tests
{
	public class CommissionFormDetailsTests
	{
		[Fact]
		public void SubcontractLinesAreQueriedPrintedAndCleared()
		{
			Shell.MainForm main = Ui.Start();
			QueryRows.Make("QC");
			Form screen = Ui.Open(main, "委外明细查询");
			Ui.Get<TextEdit>(screen, "txtFormNO").Text = "QC-";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			// Only QC-C1 shows with the screen's default start date; moving the start back to
			// 2001-01-01 below brings in QC-C2 as well.
			Assert.Equal(new string[] {"QC-C1"}, QueryRows.Shown(screen, "委外单号"));
			Ui.Get<DateEdit>(screen, "dteFormDateS").EditValue = new DateTime(2001, 1, 1);
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QC-C1", "QC-C2"}, QueryRows.Shown(screen, "委外单号"));
			Ui.Get<TextEdit>(screen, "txtSupplierName").Text = "精工";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QC-C2"}, QueryRows.Shown(screen, "委外单号"));
			Ui.Get<TextEdit>(screen, "txtSupplierName").Text = "";
			Ui.Get<TextEdit>(screen, "txtJobNO").Text = "QC-J";
			Ui.Get<ComboBoxEdit>(screen, "cbeWPs").SelectedItem = "装配";
			Ui.Get<TextEdit>(screen, "txtMaterialNO").Text = "QC-A";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QC-C1"}, QueryRows.Shown(screen, "委外单号"));
			Assert.Equal(10m, QueryRows.Table(screen).Rows[0]["金额"]);

			Ui.Click(screen, "Print");
			CommonForms.PrintingForm preview = QueryRows.Preview();
			Assert.Equal(1, Ui.Get<DataGridView>(preview, "grid").Rows.Count);
			// The parameter line begins with the start date set above, four spaces, then an end
			// date in the current month, so only its year and month are pinned.
			Assert.StartsWith("2001-01-01    " + DateTime.Today.ToString("yyyy-MM-"), Ui.Get<Label>(preview, "lblParameters").Text);
			preview.Close();

			Ui.Get<SimpleButton>(screen, "btnCancel").PerformClick();
			Assert.Equal("", Ui.Get<TextEdit>(screen, "txtJobNO").Text);
			Ui.Get<TextEdit>(screen, "txtFormNO").Text = "QC-";
			// The condition is queued ahead of the click so it is waiting when that click opens
			// the query dialog; supplier name containing 华达 keeps only QC-C1, and Refresh then
			// drops it.
			Ui.Dialogs.Enqueue(QueryRows.Condition("厂商名称", "包含", "华达"));
			Ui.Click(screen, "Query");
			Assert.Equal(new string[] {"QC-C1"}, QueryRows.Shown(screen, "委外单号"));
			Ui.Click(screen, "Refresh");
			Assert.Equal(new string[] {"QC-C1", "QC-C2"}, QueryRows.Shown(screen, "委外单号"));
			Ui.Click(screen, "Exit");
			Assert.True(screen.IsDisposed);
			main.Close();
			QueryRows.Clear("QC");
		}
	}
}
