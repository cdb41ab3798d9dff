/*
 * One UI test of the finishing-line query screen. It works on rows that QueryRows.Make creates
 * with the "QF" prefix and that QueryRows.Clear removes at the end. Each filter change is followed
 * by OK and a comparison of a column of the rows shown. Print preview, Cancel, a condition query,
 * Refresh and Exit follow.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace Tests
{
	public class FinishingFormDetailsTests
	{
		[Fact]
		public void FinishingLinesAreQueriedPrintedAndCleared()
		{
			Shell.MainForm main = Ui.Start();
			QueryRows.Make("QF");
			Form screen = Ui.Open(main, "完工单明细查询");
			Ui.Get<TextEdit>(screen, "txtJobNO").Text = "QF-";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QF-F1"}, QueryRows.Shown(screen, "完工单号"));
			// Moving the start date back brings in QF-F2, so QF-F2 lies before the default start.
			Ui.Get<DateEdit>(screen, "dteFinishingDateS").EditValue = new DateTime(2001, 1, 1);
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QF-F1", "QF-F2"}, QueryRows.Shown(screen, "完工单号"));
			ComboBoxEdit centres = Ui.Get<ComboBoxEdit>(screen, "cbeWorkCenters");
			centres.SelectedItem = "装配车间";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QF-F1"}, QueryRows.Shown(screen, "完工单号"));
			// Index -1 clears the work-centre filter before the step and material-name filters are
			// applied.
			centres.SelectedIndex = -1;
			Ui.Get<ComboBoxEdit>(screen, "cbeWPs").SelectedItem = "包装";
			Ui.Get<TextEdit>(screen, "txtMaterialName").Text = "乙";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QF-B"}, QueryRows.Shown(screen, "物料编号"));

			Ui.Click(screen, "Print");
			CommonForms.PrintingForm preview = QueryRows.Preview();
			Assert.Equal(1, Ui.Get<DataGridView>(preview, "grid").Rows.Count);
			// The parameter line starts with the start date, four spaces, then an end date in the
			// current month.
			Assert.StartsWith("2001-01-01    " + DateTime.Today.ToString("yyyy-MM-"), Ui.Get<Label>(preview, "lblParameters").Text);
			preview.Close();

			Ui.Get<SimpleButton>(screen, "btnCancel").PerformClick();
			Assert.Equal("", Ui.Get<TextEdit>(screen, "txtMaterialName").Text);
			Ui.Get<TextEdit>(screen, "txtFormNO").Text = "QF-F";
			// The handler answers the condition dialog that Query opens; a finished quantity above
			// 10 keeps only QF-F2.
			Ui.Dialogs.Enqueue(QueryRows.Condition("完工数量", ">", "10"));
			Ui.Click(screen, "Query");
			Assert.Equal(new string[] {"QF-F2"}, QueryRows.Shown(screen, "完工单号"));
			Ui.Click(screen, "Refresh");
			Assert.Equal(new string[] {"QF-F1", "QF-F2"}, QueryRows.Shown(screen, "完工单号"));
			Ui.Click(screen, "Exit");
			Assert.True(screen.IsDisposed);
			main.Close();
			QueryRows.Clear("QF");
		}
	}
}
