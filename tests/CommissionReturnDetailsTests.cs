/*
 * One UI test of the subcontract return-line query screen. It works on rows that QueryRows.Make
 * creates with the "QR" prefix, which QueryRows.Clear removes at the end. Each filter change is
 * followed by OK and a comparison of the document numbers shown. Print preview, Cancel, a
 * condition query, Refresh and Exit are then exercised in turn.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace Tests
{
	public class CommissionReturnDetailsTests
	{
		[Fact]
		public void ReturnLinesAreQueriedPrintedAndCleared()
		{
			Shell.MainForm main = Ui.Start();
			QueryRows.Make("QR");
			Form screen = Ui.Open(main, "委外退料明细查询");
			Ui.Get<TextEdit>(screen, "txtCommissionFormNO").Text = "QR-C";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QR-T1"}, QueryRows.Shown(screen, "退料单号"));
			// Moving the start date back and adding the form number adds QR-T2, so QR-T2 was
			// outside the date range used before.
			Ui.Get<DateEdit>(screen, "dteFormDateS").EditValue = new DateTime(2001, 1, 1);
			Ui.Get<TextEdit>(screen, "txtFormNO").Text = "QR-T";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QR-T1", "QR-T2"}, QueryRows.Shown(screen, "退料单号"));
			Ui.Get<TextEdit>(screen, "txtSupplierName").Text = "精工";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QR-T2"}, QueryRows.Shown(screen, "退料单号"));
			Ui.Get<TextEdit>(screen, "txtSupplierName").Text = "";
			Ui.Get<ComboBoxEdit>(screen, "cbeWPs").SelectedItem = "装配";
			Ui.Get<TextEdit>(screen, "txtMaterialNO").Text = "QR-A";
			Ui.Get<TextEdit>(screen, "txtMaterialName").Text = "甲";
			Ui.Get<SimpleButton>(screen, "btnOK").PerformClick();
			Assert.Equal(new string[] {"QR-T1"}, QueryRows.Shown(screen, "退料单号"));

			Ui.Click(screen, "Print");
			CommonForms.PrintingForm preview = QueryRows.Preview();
			Assert.Equal(1, Ui.Get<DataGridView>(preview, "grid").Rows.Count);
			// The parameter line starts with the start date, four spaces, then an end date in the
			// current month.
			Assert.StartsWith("2001-01-01    " + DateTime.Today.ToString("yyyy-MM-"), Ui.Get<Label>(preview, "lblParameters").Text);
			preview.Close();

			// Cancel clears the filter fields, as the empty commission order number shows.
			Ui.Get<SimpleButton>(screen, "btnCancel").PerformClick();
			Assert.Equal("", Ui.Get<TextEdit>(screen, "txtCommissionFormNO").Text);
			Ui.Get<TextEdit>(screen, "txtMaterialNO").Text = "QR-";
			// The condition dialog opened by Query is answered by this queued handler; the date
			// condition keeps only QR-T2.
			Ui.Dialogs.Enqueue(QueryRows.Condition("退料日期", "<", "2002-01-01"));
			Ui.Click(screen, "Query");
			Assert.Equal(new string[] {"QR-T2"}, QueryRows.Shown(screen, "退料单号"));
			Ui.Click(screen, "Refresh");
			Assert.Equal(new string[] {"QR-T1", "QR-T2"}, QueryRows.Shown(screen, "退料单号"));
			Ui.Click(screen, "Exit");
			Assert.True(screen.IsDisposed);
			main.Close();
			QueryRows.Clear("QR");
		}
	}
}
