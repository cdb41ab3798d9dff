/*
 * Drives the process detail query screen over the QP rows that QueryRows.Make writes. It narrows
 * the rows by number, date, finished filter, work centre, working procedure and material, then
 * prints, applies a condition from the query dialog, refreshes and exits. QueryRows.Clear removes
 * the rows at the end. Assertions compare the sorted values of a column, so the order of rows on
 * screen does not matter.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace Tests
{
	public class ProcessFormDetailsTests
	{
		[Fact]
		public void ProcessLinesAreQueriedPrintedAndCleared()
		{
			Shell.MainForm main = Ui.Start();
			QueryRows.Make("QP");
			Form screen = Ui.Open(main, "加工明细查询");
			// The QP- prefix matches only the rows Make wrote. QP-P2 is dated 2001-06-15, so only
			// QP-P1 is expected until the start date is moved back.
			Ui.Get<TextEdit>(screen, "txtJobNO").Text = "QP-";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QP-P1"}, QueryRows.Shown(screen, "加工单号"));
			// P2 is dated 2001 and fully finished: "不显示已完工项目" is on at first.
			Ui.Get<DateEdit>(screen, "dteProcessDateS").EditValue = new DateTime(2001, 1, 1);
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QP-P1"}, QueryRows.Shown(screen, "加工单号"));
			Ui.Get<CheckEdit>(screen, "chkFilter").Checked = false;
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QP-P1", "QP-P2"}, QueryRows.Shown(screen, "加工单号"));
			ComboBoxEdit centres = Ui.Get<ComboBoxEdit>(screen, "cbeWorkCenters");
			centres.SelectedItem = "电机车间";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QP-P2"}, QueryRows.Shown(screen, "加工单号"));
			centres.SelectedIndex = -1;
			ComboBoxEdit steps = Ui.Get<ComboBoxEdit>(screen, "cbeWPs");
			steps.SelectedItem = "装配";
			Ui.Get<TextEdit>(screen, "txtMaterialNO").Text = "QP-A";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QP甲"}, QueryRows.Shown(screen, "物料名称"));

			// The report's parameters are the dates and the working procedure (not the work centre).
			Ui.Click(screen, "Print");
			CommonForms.PrintingForm preview = QueryRows.Preview();
			Assert.Equal(1, Ui.Get<DataGridView>(preview, "grid").Rows.Count);
			// The expected end date is the last day of the current month, built from today's year,
			// month and DaysInMonth.
			Assert.Equal("2001-01-01    " + DateTime.Today.ToString("yyyy-MM-") + DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month) + "    装配",
				Ui.Get<Label>(preview, "lblParameters").Text);
			preview.Close();

			Ui.Get<SimpleButton>(screen, "btnCancel").PerformClick();
			Assert.Equal("", Ui.Get<TextEdit>(screen, "txtMaterialNO").Text);
			Assert.Equal(-1, steps.SelectedIndex);
			Ui.Get<TextEdit>(screen, "txtProcessFormNO").Text = "QP-P";
			// The value keeps the quote that ends material B's name as Make writes it, so the
			// condition must carry the quote through to the query.
			Ui.Dialogs.Enqueue(QueryRows.Condition("物料名称", "=", "QP乙'"));
			Ui.Click(screen, "Query");
			Assert.Equal(new string[] {"QP-P2"}, QueryRows.Shown(screen, "加工单号"));
			Assert.Equal(20m, QueryRows.Table(screen).Rows[0]["完工数量"]);
			Ui.Click(screen, "Refresh");
			Assert.Equal(new string[] {"QP-P1", "QP-P2"}, QueryRows.Shown(screen, "加工单号"));
			Ui.Click(screen, "Exit");
			Assert.True(screen.IsDisposed);
			main.Close();
			QueryRows.Clear("QP");
		}
	}
}
