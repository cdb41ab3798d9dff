/*
 * Tests the process order editor and list through the running shell, on rows written directly to
 * the database. Job builds a checked job order with two steps, and Order builds a process order
 * through insertprocessform. The helpers click grid cells, answer the step picker, fill the
 * header, and select or open orders in the list. Several of them call non-public handlers by
 * reflection and then Application.DoEvents, so the screens react as they would to real input.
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
	public class ProcessFormTests
	{
		/// <summary>
		/// Returns the first column of the first row, and throws if the query returns no rows.
		/// </summary>
		public static object Scalar(string sql, params object[] args)
		{
			return Ui.Rows(sql, args).Rows[0][0];
		}

		/// <summary>
		/// A checked job order of work centre wc with one manufacturing step per material (S001, S002):
		/// 10 to make of each. Returns the step ids.
		/// </summary>
		public static int[] Job(string no, int wc)
		{
			// Removes any earlier job with this number, step lines first, then MRP lines, then the
			// header, so the job can be rebuilt on every run.
			new DbCommon.clsDbCommon().ExecuteNonQuery("delete from production_jobformdetails where jobmrpid in (select m.id from production_jobmrps m join production_jobforms j on m.jobid=j.id where j.formno=@p0);"
				+ "delete from production_jobmrps where jobid in (select id from production_jobforms where formno=@p0);delete from production_jobforms where formno=@p0", no);
			int job = Convert.ToInt32(Scalar("insert into production_jobforms(formno,formtype,workcenterid,storehouseid,checked) values(@p0,1,@p1,1,true) returning id", no, wc));
			int[] steps = new int[2];
			for(int i = 0 ; i < 2 ; i ++)
			{
				// Material and working procedure ids are i + 2, so the two steps use materials 2
				// and 3 and procedures 2 and 3, each with quantity 10.
				int mrp = Convert.ToInt32(Scalar("insert into production_jobmrps(jobid,materialid,quantity,manufactureqty) values(@p0,@p1,10,10) returning id", job, i + 2));
				steps[i] = Convert.ToInt32(Scalar("insert into production_jobformdetails(jobmrpid,wpid,quantity,manufactureqty,deliverydate) values(@p0,@p1,10,10,'2030-1-1') returning id", mrp, i + 2));
			}
			return steps;
		}

		/// <summary>
		/// Clicks a cell of the grid as the user does; returns the in-cell editor it opened, if any.
		/// </summary>
		public static ButtonEdit Cell(GridControl grid, int row, int column)
		{
			// Calls the grid's protected OnCellClick by reflection, as a click would. DoEvents
			// then processes the pending messages so the cell editor exists before grid.Controls
			// is searched. Returns null when no ButtonEdit was opened.
			typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] {new DataGridViewCellEventArgs(column, row)});
			Application.DoEvents();
			foreach(Control c in grid.Controls)
				if(c is ButtonEdit)
					return (ButtonEdit)c;
			return null;
		}

		/// <summary>
		/// Presses the button of the cell's editor; the picker that opens records the ids it lists and
		/// confirms the rows with the given ids.
		/// </summary>
		public static List<int> Pick(ButtonEdit editor, params int[] ids)
		{
			List<int> listed = new List<int>();
			// The handler fills listed when the picker appears and then lets Ui.Pick choose the
			// given ids. The returned list stays empty unless pressing the button opened a picker.
			Ui.Dialogs.Enqueue(delegate(Form f)
			{
				foreach(DataGridViewRow r in Ui.Get<DataGridView>(f, "grid").Rows)
					listed.Add(Convert.ToInt32(r.Cells["id"].Value));
				Ui.Pick("id", Array.ConvertAll(ids, i => i.ToString()))(f);
			});
			Ui.PressButton(editor);
			return listed;
		}

		public static void Header(Form editor, int workCenter, string description)
		{
			Ui.Get<ComboBoxEdit>(editor, "cbeFormTypes").SelectedIndex = 0;
			ComboBoxEdit centers = Ui.Get<ComboBoxEdit>(editor, "cbeWorkCenters");
			// Matches the ComboItem's Value string. If several items match, the last one wins; if
			// none matches, the selection is left unchanged.
			for(int i = 0 ; i < centers.Properties.Items.Count ; i ++)
				if(((SystemFramework.ComboItem)centers.Properties.Items[i]).Value == workCenter.ToString())
					centers.SelectedIndex = i;
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = description;
		}

		/// <summary>
		/// A process order of work centre 1 with one line of the step, numbered by insertprocessform.
		/// </summary>
		public static int Order(string description, int step)
		{
			// insertprocessform returns the new order's id. The single line is numbered 0001 and
			// takes 3 of the step.
			int id = Convert.ToInt32(Scalar("select insertprocessform(2,'2030-1-1',1,1,@p0)", description));
			new DbCommon.clsDbCommon().ExecuteNonQuery("insert into production_processformdetails(sno,formid,jobdetailid,quantity) values('0001',@p0,@p1,3)", id, step);
			return id;
		}

		/// <summary>
		/// Makes the order the current row of the list's upper grid.
		/// </summary>
		public static DataGridView Select(Form list, int id)
		{
			// The list is activated and its messages processed first. If no row has the id,
			// CurrentCell is left as it was.
			list.Activate();
			Application.DoEvents();
			DataGridView grid = Ui.Get<DataGridView>(list, "gridForms");
			foreach(DataGridViewRow r in grid.Rows)
				if(Convert.ToInt32(r.Cells["id"].Value) == id)
					grid.CurrentCell = r.Cells["formno"];
			return grid;
		}

		/// <summary>
		/// Double-clicks the order in the list, which opens it in the editor.
		/// </summary>
		public static Form Open(Form list, int id)
		{
			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Select(list, id), new object[] {EventArgs.Empty});
			Application.DoEvents();
			// The double-click opens the editor as another MDI child, which then becomes the
			// active one.
			return list.MdiParent.ActiveMdiChild;
		}

		private static DataTable Lines(int formID)
		{
			return Ui.Rows("select jobdetailid,quantity from production_processformdetails where formid=@p0 order by sno", formID);
		}

		[Fact]
		public void ProcessOrdersAreCreatedWithPickedAndTypedLinesEditedAndLinesDeleted()
		{
			Shell.MainForm main = Ui.Start();
			int[] steps = Job("PF-J1", 1);
			int[] elsewhere = Job("PF-J2", 2);
			Form editor = Ui.Click(Ui.Open(main, "加工单"), "new");
			Assert.IsType<Production.ProcessForm>(editor);
			GridControl grid = Ui.Get<GridControl>(editor, "gridControl1");
			GridView view = Ui.Get<GridView>(editor, "gridView1");
			// Pressing a cell's button before a work centre is chosen must give only this message.
			Ui.PressButton(Cell(grid, 0, 2));
			Assert.Equal(new string[] {"请选择工作中心!"}, Ui.Messages.ToArray());

			Header(editor, 1, "新加工单");
			// Only the steps of PF-J1, which belongs to work centre 1, may be listed. PF-J2
			// belongs to work centre 2.
			List<int> listed = Pick(Cell(grid, 0, 2), steps[0]);
			Assert.Contains(steps[0], listed);
			Assert.Contains(steps[1], listed);
			Assert.DoesNotContain(elsewhere[0], listed);
			Assert.Equal("PF-J1", view.GetRowCellValue(0, view.Columns[2]));
			Assert.Equal("S001", view.GetRowCellValue(0, view.Columns[3]));
			Assert.Equal("10", view.GetRowCellValue(0, view.Columns[6]).ToString());
			// Lowers the quantity from the step's 10 to 4, and the saved line must keep 4.
			view.SetRowCellValue(0, view.Columns[6], 4);
			Ui.Click(editor, "save");
			int id = Ui.Get<int>(editor, "FormID");
			Assert.StartsWith("JG", Ui.Get<TextEdit>(editor, "txtFromNO").Text);
			Assert.Equal(1, Scalar("select workcenterid from production_processforms where id=@p0", id));
			DataTable lines = Lines(id);
			Assert.Equal(1, lines.Rows.Count);
			Assert.Equal(steps[0], lines.Rows[0][0]);
			Assert.Equal(4m, lines.Rows[0][1]);

			Ui.Click(editor, "modify");
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = "改过的加工单";
			// Typing the job and step numbers into the second row and then clicking its quantity
			// cell fills the row from step S002. Its quantity of 10 is what gets saved.
			Cell(grid, 1, 2).Text = "PF-J1";
			Cell(grid, 1, 3).Text = "S002";
			Cell(grid, 1, 6);
			Assert.Equal("注塑", view.GetRowCellValue(1, view.Columns[5]));
			Ui.Click(editor, "save");
			lines = Lines(id);
			Assert.Equal(2, lines.Rows.Count);
			Assert.Equal(steps[1], lines.Rows[1][0]);
			Assert.Equal(10m, lines.Rows[1][1]);
			Assert.Equal("改过的加工单", Scalar("select description from production_processforms where id=@p0", id));

			Ui.Click(editor, "modify");
			Cell(grid, 0, 6);
			// Sends Delete through the protected OnKeyDown while the first row is current, which
			// removes that line on save.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] {new KeyEventArgs(Keys.Delete)});
			Ui.Click(editor, "save");
			lines = Lines(id);
			Assert.Equal(1, lines.Rows.Count);
			Assert.Equal(steps[1], lines.Rows[0][0]);
			Assert.Equal("S002", view.GetRowCellValue(0, view.Columns[3]));
			main.Close();
		}
	
		[Fact]
		public void ProcessOrdersAreBrowsedAndDeletedFromTheEditorAndTheList()
		{
			Shell.MainForm main = Ui.Start();
			int[] steps = Job("PF-J3", 1);
			int first = Order("PF-导航一", steps[0]);
			int second = Order("PF-导航二", steps[1]);
			Form list = Ui.Open(main, "加工单");
			Form editor = Open(list, first);
			TextEdit no = Ui.Get<TextEdit>(editor, "txtFromNO");
			Assert.Equal(Scalar("select formno from production_processforms where id=@p0", first), no.Text);
			// The expected browse order comes from all orders sorted by number, so orders from
			// other runs also take part in first, next, last and prev.
			DataTable all = Ui.Rows("select formno from production_processforms order by formno");
			Ui.Click(editor, "first");
			Assert.Equal(all.Rows[0][0], no.Text);
			Ui.Click(editor, "next");
			Assert.Equal(all.Rows[1][0], no.Text);
			Ui.Click(editor, "last");
			Assert.Equal(all.Rows[all.Rows.Count - 1][0], no.Text);
			Ui.Click(editor, "prev");
			Assert.Equal(all.Rows[all.Rows.Count - 2][0], no.Text);
			// A work centre of another company is not listed, so none is shown.
			new DbCommon.clsDbCommon().ExecuteNonQuery("update production_processforms set workcenterid=4 where id=@p0", second);
			Assert.Equal(-1, Ui.Get<ComboBoxEdit>(Open(list, second), "cbeWorkCenters").SelectedIndex);

			editor = Open(list, first);
			Ui.Click(editor, "delete");
			Assert.Equal(0, Ui.Rows("select id from production_processforms where id=@p0", first).Rows.Count);
			Assert.Equal(0, Lines(first).Rows.Count);
			Select(list, second);
			Ui.Click(list, "delete");
			Assert.Equal(0, Ui.Rows("select id from production_processforms where id=@p0", second).Rows.Count);
			Assert.Equal(0, Lines(second).Rows.Count);
			main.Close();
		}

		[Fact]
		public void CheckingRefusesWhileLaterDocumentsReferToTheLines()
		{
			Shell.MainForm main = Ui.Start();
			int[] steps = Job("PF-J4", 1);
			int id = Order("PF-审核", steps[0]);
			int line = Convert.ToInt32(Scalar("select id from production_processformdetails where formid=@p0", id));
			Form list = Ui.Open(main, "加工单");
			Form editor = Open(list, id);
			Ui.Click(editor, "check");
			Assert.Equal(true, Scalar("select checked from production_processforms where id=@p0", id));
			Assert.Equal("反审核", Ui.Get<ToolBar>(editor, "toolBar1").Buttons[7].Text);
			DbCommon.clsDbCommon db = new DbCommon.clsDbCommon();
			// For each table, one referring row is inserted, check (now meaning uncheck) is
			// clicked, and the row is deleted again. Each click therefore meets a single reference
			// and gives its own message. Finishing lines refer by processformdetailid, the others
			// by processitemid.
			foreach(string table in new string[] {"stock_batchmaterialreturndetails", "stock_workshopdeliverydetails", "production_finishingformdetails"})
			{
				db.ExecuteNonQuery(table == "production_finishingformdetails" ? "insert into " + table + "(formid,processformdetailid,quantity) values(0,@p0,1)"
					: "insert into " + table + "(processitemid,materialid,quantity) values(@p0,2,1)", line);
				Ui.Click(editor, "check");
				db.ExecuteNonQuery("delete from " + table + " where " + (table == "production_finishingformdetails" ? "processformdetailid" : "processitemid") + "=@p0", line);
			}
			db.ExecuteNonQuery("insert into stock_batchmaterialrequisitiondetails(processitemid,materialid,quantity) values(@p0,2,1)", line);
			Select(list, id);
			Ui.Click(list, "check");
			// The first three messages come from the loop and the fourth from the list after the
			// requisition row was added. The order stays checked until that row is removed.
			Assert.Equal(new string[] {"已有退料发生,不可反审!", "已有缴库发生,不可反审!", "该加工单已有完工单,不可审核或反审!", "已有领料发生,不可反审!"}, Ui.Messages.ToArray());
			Assert.Equal(true, Scalar("select checked from production_processforms where id=@p0", id));
			db.ExecuteNonQuery("delete from stock_batchmaterialrequisitiondetails where processitemid=@p0", line);
			Ui.Click(list, "check");
			Assert.Equal(false, Scalar("select checked from production_processforms where id=@p0", id));
			main.Close();
		}
	}
}
