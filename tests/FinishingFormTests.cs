/*
 * UI tests of the finishing order screen. A finishing order reports quantities against lines of
 * checked process orders. ProcessFormTests supplies the jobs, process orders, line picking, form
 * opening and list selection. The first test covers the header checks, picking lines, saving with
 * a WG number, removing a line, the finished quantity seen on the process line, and the lock this
 * puts on the process order. The second test browses, checks and deletes finishing orders from
 * both the editor and the list, and confirms their lines go with them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Tests
{
	public class FinishingFormTests
	{
		private static object Scalar(string sql, params object[] args)
		{
			return ProcessFormTests.Scalar(sql, args);
		}

		/// <summary>
		/// A checked process order (work centre 1) with a line of 3 and a line of 5; returns the line ids.
		/// </summary>
		private static int[] ProcessLines(string job)
		{
			// Job returns the step ids of a new job in work centre 1; the order made on the first
			// step holds the line of 3.
			int[] steps = ProcessFormTests.Job(job, 1);
			int order = ProcessFormTests.Order(job + "-加工", steps[0]);
			// A second line of 5 on the second step is added as 0002, and the order is then
			// checked so its lines can be picked.
			new DbCommon.clsDbCommon().ExecuteNonQuery("insert into production_processformdetails(sno,formid,jobdetailid,quantity) values('0002',@p0,@p1,5);update production_processforms set checked=true where id=@p0", order, steps[1]);
			DataTable lines = Ui.Rows("select id from production_processformdetails where formid=@p0 order by sno", order);
			// Element 2 is the process order id, not a line id; the first test opens the process
			// order with it.
			return new int[] {(int)lines.Rows[0][0], (int)lines.Rows[1][0], order};
		}

		private static DataTable Lines(int formID)
		{
			return Ui.Rows("select processformdetailid,quantity from production_finishingformdetails where formid=@p0 order by sno", formID);
		}

		[Fact]
		public void FinishingOrdersReportPickedProcessLinesAndLockTheProcessOrder()
		{
			Shell.MainForm main = Ui.Start();
			int[] lines = ProcessLines("FF-J1");
			// An unchecked process order on the same step, whose line the picker must not offer.
			int notChecked = ProcessFormTests.Order("FF-未审", (int)Scalar("select jobdetailid from production_processformdetails where id=@p0", lines[0]));
			int notCheckedLine = (int)Scalar("select id from production_processformdetails where formid=@p0", notChecked);
			Form editor = Ui.Click(Ui.Open(main, "完工单"), "new");
			Assert.IsType<Production.FinishingForm>(editor);
			GridControl grid = Ui.Get<GridControl>(editor, "gridControl1");
			GridView view = Ui.Get<GridView>(editor, "gridView1");
			// The save on the blank form and the press of the cell button between them record the
			// form-type and work-centre messages.
			Ui.Click(editor, "save");
			Ui.PressButton(ProcessFormTests.Cell(grid, 0, 2));
			Assert.Equal(new string[] {"请选择单据类型!", "请选择工作中心!"}, Ui.Messages.ToArray());

			ProcessFormTests.Header(editor, 1, "新完工单");
			// Pick opens the picker from the cell, chooses the two given lines and returns the ids
			// it listed.
			List<int> listed = ProcessFormTests.Pick(ProcessFormTests.Cell(grid, 0, 2), lines[0], lines[1]);
			Assert.Contains(lines[0], listed);
			Assert.DoesNotContain(notCheckedLine, listed);
			Assert.Equal("S002", view.GetRowCellValue(1, view.Columns[4]));
			Assert.Equal(5m, view.GetRowCellValue(1, view.Columns[8]));
			// The second line starts at its ordered 5 and is reduced to 2; the first keeps its 3.
			view.SetRowCellValue(1, view.Columns[8], 2);
			Ui.Click(editor, "save");
			int id = Ui.Get<int>(editor, "FormID");
			Assert.StartsWith("WG", Ui.Get<TextEdit>(editor, "txtFromNO").Text);
			DataTable saved = Lines(id);
			Assert.Equal(2, saved.Rows.Count);
			Assert.Equal(lines[0], saved.Rows[0][0]);
			Assert.Equal(3m, saved.Rows[0][1]);
			Assert.Equal(2m, saved.Rows[1][1]);

			Ui.Click(editor, "modify");
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = "改过的完工单";
			// Focusing row 0 and sending Delete to the grid removes the first line, so after the
			// save only the second line's 2 remains.
			ProcessFormTests.Cell(grid, 0, 8);
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] {new KeyEventArgs(Keys.Delete)});
			Ui.Click(editor, "save");
			saved = Lines(id);
			Assert.Equal(1, saved.Rows.Count);
			Assert.Equal(lines[1], saved.Rows[0][0]);
			Assert.Equal("改过的完工单", Scalar("select description from production_finishingforms where id=@p0", id));
			Assert.Equal("S002", view.GetRowCellValue(0, view.Columns[4]));
			// The process line's finished quantity now equals the 2 reported on it.
			Assert.Equal(2m, Scalar("select finishedqty from production_processformdetails_view where id=@p0", lines[1]));

			Form process = ProcessFormTests.Open(Ui.Open(main, "加工单"), lines[2]);
			Ui.Click(process, "check");
			// A process order that has a finishing order can be neither checked nor unchecked, so
			// it stays checked.
			Assert.Equal("该加工单已有完工单,不可审核或反审!", Ui.Messages[Ui.Messages.Count - 1]);
			Assert.Equal(true, Scalar("select checked from production_processforms where id=@p0", lines[2]));
			main.Close();
		}

		[Fact]
		public void FinishingOrdersAreBrowsedCheckedAndDeleted()
		{
			Shell.MainForm main = Ui.Start();
			int[] lines = ProcessLines("FF-J2");
			DbCommon.clsDbCommon db = new DbCommon.clsDbCommon();
			int[] ids = new int[2];
			for(int i = 0 ; i < 2 ; i ++)
			{
				// Two finishing orders are made through the database function, each with one line
				// of 1 on a different process line.
				ids[i] = Convert.ToInt32(Scalar("select insertfinishingform(3,'2030-1-1',1,1,'FF-导航')"));
				db.ExecuteNonQuery("insert into production_finishingformdetails(sno,formid,processformdetailid,quantity) values('0001',@p0,@p1,1)", ids[i], lines[i]);
			}
			Form list = Ui.Open(main, "完工单");
			Form editor = ProcessFormTests.Open(list, ids[0]);
			TextEdit no = Ui.Get<TextEdit>(editor, "txtFromNO");
			DataTable all = Ui.Rows("select formno from production_finishingforms order by formno");
			Ui.Click(editor, "last");
			Assert.Equal(all.Rows[all.Rows.Count - 1][0], no.Text);
			Ui.Click(editor, "prev");
			Assert.Equal(all.Rows[all.Rows.Count - 2][0], no.Text);
			Ui.Click(editor, "first");
			Assert.Equal(all.Rows[0][0], no.Text);
			Ui.Click(editor, "next");
			Assert.Equal(all.Rows[1][0], no.Text);

			// The editor is reopened on the first order because the browsing above moved it to
			// another one.
			editor = ProcessFormTests.Open(list, ids[0]);
			Ui.Click(editor, "check");
			Assert.Equal(true, Scalar("select checked from production_finishingforms where id=@p0", ids[0]));
			// A checked order shows radio index 0.
			Assert.Equal(0, Ui.Get<RadioGroup>(editor, "rbgChecked").SelectedIndex);
			Ui.Click(editor, "check");
			Assert.Equal(false, Scalar("select checked from production_finishingforms where id=@p0", ids[0]));
			ProcessFormTests.Select(list, ids[1]);
			Ui.Click(list, "check");
			Assert.Equal(true, Scalar("select checked from production_finishingforms where id=@p0", ids[1]));
			Ui.Click(list, "check");
			Assert.Equal(false, Scalar("select checked from production_finishingforms where id=@p0", ids[1]));

			editor = ProcessFormTests.Open(list, ids[0]);
			Ui.Click(editor, "delete");
			Assert.Equal(0, Ui.Rows("select id from production_finishingforms where id=@p0", ids[0]).Rows.Count);
			// Deleting the header also removes its lines, from the editor here and from the list
			// below.
			Assert.Equal(0, Lines(ids[0]).Rows.Count);
			ProcessFormTests.Select(list, ids[1]);
			Ui.Click(list, "delete");
			Assert.Equal(0, Ui.Rows("select id from production_finishingforms where id=@p0", ids[1]).Rows.Count);
			Assert.Equal(0, Lines(ids[1]).Rows.Count);
			main.Close();
		}
	}
}
