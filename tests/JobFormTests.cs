/*
 * Exercises the job-form list and editor end to end. Helpers insert jobs, lines, MRP rows, steps
 * and order links straight into the database, and the tests open them through the Ui helper and
 * press toolbar buttons. They then compare the tables and Ui.Messages with the expected text. Grid
 * cells are driven by calling the protected OnCellClick, OnCellDoubleClick, OnLeave and OnKeyDown
 * handlers through reflection. Form numbers and descriptions start with R, so the rows of one run
 * can be told apart from earlier ones. JobMrpGeneratorTests uses R, Job, JobWithMrp and Open from
 * here.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Tests
{
	public class JobFormTests
	{
		/// <summary>
		/// Form numbers (and descriptions) of this run.
		/// </summary>
		internal static readonly string R = "JF" + DateTime.Now.Ticks / 10000000 % 1000000;
		/// <summary>
		/// Finds the protected instance handlers that the helpers below call.
		/// </summary>
		private static readonly BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

		/// <summary>
		/// Opens the in-cell editor of a cell as a click does (the new-item row is row -1).
		/// </summary>
		private static ButtonEdit Edit(GridView view, int row, int column)
		{
			GridControl grid = view.GridControl;
			// Row -1 maps to NewRowIndex, the grid's blank new-item row. The reflected call below
			// only works because grid is a DataGridView.
			grid.CurrentCell = grid.Rows[row < 0 ? grid.NewRowIndex : row].Cells[column];
			typeof(DataGridView).GetMethod("OnCellClick", Hidden).Invoke(grid, new object[] {new DataGridViewCellEventArgs(column, grid.CurrentCell.RowIndex)});
			// Single throws unless exactly one ButtonEdit is hosted in the grid, so the click must
			// have opened exactly one editor.
			return grid.Controls.OfType<ButtonEdit>().Single();
		}

		/// <summary>
		/// Types a text into a cell's button editor and leaves the cell.
		/// </summary>
		private static void Type(GridView view, int row, int column, string text)
		{
			ButtonEdit editor = Edit(view, row, column);
			editor.Text = text;
			// Raising Leave as moving focus would do lets the grid's leave handling run on the
			// typed text before Type returns.
			typeof(Control).GetMethod("OnLeave", Hidden).Invoke(editor, new object[] {EventArgs.Empty});
		}

		/// <summary>
		/// Presses the button of a cell's editor.
		/// </summary>
		private static void Press(GridView view, int row, int column)
		{
			// The dialog this button opens is handled by whatever action the caller queued on
			// Ui.Dialogs before calling Press.
			Ui.PressButton(Edit(view, row, column));
			Ui.Check();
		}

		/// <summary>
		/// Types the quantity of the line of this material.
		/// </summary>
		private static void Quantity(GridView lines, string materialNO, decimal quantity)
		{
			// Column 12 holds the quantity. If no line has this material, Row returns -1, and
			// SetRowCellValue receives -1 unchanged.
			lines.SetRowCellValue(Row(lines, materialNO), lines.Columns[12], quantity);
		}

		/// <summary>
		/// Inserts a bare header with form type 1, work centre 1, storehouse 1 and the current
		/// timestamp for all three dates. It returns the new id through the returning clause.
		/// </summary>
		internal static int Job(string formNO)
		{
			return (int)Ui.Rows("insert into production_jobforms(formno,formtype,formdate,manufacturedate,deliverydate,workcenterid,storehouseid) values(@p0,1,localtimestamp,localtimestamp,localtimestamp,1,1) returning id", formNO).Rows[0][0];
		}

		/// <summary>
		/// A job of one line planned from a new sales order line, with an MRP row and a step (whose
		/// quantity is the order line's id, to find it once its MRP row is gone).
		/// </summary>
		private static int PlannedJob(string formNO, out int line)
		{
			int id = Job(formNO);
			// Order form 1, material 9, quantity 5, already planned; Left counts the line only
			// while planned stays true.
			line = (int)Ui.Rows("insert into sale_orderdetails(formid,materialid,quantity,planned) values(1,9,5,1) returning id").Rows[0][0];
			// @p0 is the job and @p1 the order line. Each currval reads the id of the row inserted
			// just before it in the same batch, chaining the line, the MRP row and a step on
			// procedure 1.
			new DbCommon.clsDbCommon().ExecuteNonQuery("insert into production_jobtoorderdetail(jobid,orderdetailid) values(@p0,@p1);insert into production_jobdetails(jobid,materialid,quantity,orderdetailid) values(@p0,9,5,@p1);"
				+ "insert into production_jobmrps(jobid,jobdetailid,materialid,quantity,manufactureqty) values(@p0,currval('production_jobdetails_id_seq'),9,5,5);"
				+ "insert into production_jobformdetails(jobmrpid,wpid,quantity,manufactureqty) values(currval('production_jobmrps_id_seq'),1,@p1,5)", id, line);
			return id;
		}

		/// <summary>
		/// A job whose MRP makes 10 of this product from 10 of S001 and buys 40 of R004.
		/// </summary>
		internal static int JobWithMrp(string formNO, int product)
		{
			int id = Job(formNO);
			// The first select runs while only the root exists, so material 2 gets exactly one
			// parent. The second select has parentid=0, which keeps material 8 under the root only
			// and not also under material 2.
			new DbCommon.clsDbCommon().ExecuteNonQuery("insert into production_jobdetails(jobid,materialid,quantity,deliverydate) values(@p0,@p1,10,localtimestamp);"
				+ "insert into production_jobmrps(jobid,jobdetailid,materialid,quantity,manufactureqty) values(@p0,currval('production_jobdetails_id_seq'),@p1,10,10);"
				+ "insert into production_jobmrps(jobid,jobdetailid,parentid,materialid,quantity,manufactureqty) select @p0,jobdetailid,id,2,10,10 from production_jobmrps where jobid=@p0;"
				+ "insert into production_jobmrps(jobid,jobdetailid,parentid,materialid,quantity,purchaseqty) select @p0,jobdetailid,id,8,40,40 from production_jobmrps where jobid=@p0 and parentid=0", id, product);
			return id;
		}

		/// <summary>
		/// Double-clicks a cell of a grid.
		/// </summary>
		private static void DoubleClick(GridView view, int row, int column)
		{
			// The same row index is used for CurrentCell and for the event, so row must be a real
			// row, not -1.
			view.GridControl.CurrentCell = view.GridControl.Rows[row].Cells[column];
			typeof(DataGridView).GetMethod("OnCellDoubleClick", Hidden).Invoke(view.GridControl, new object[] {new DataGridViewCellEventArgs(column, row)});
			Ui.Check();
		}

		/// <summary>
		/// A drill-down action: the dialog's open quantities (this column) add up to the figure
		/// double-clicked, and the line of this number shows this open quantity.
		/// </summary>
		private static Action<Form> Sums(Type type, int column, object total, string formNO, decimal open)
		{
			// The returned delegate is queued on Ui.Dialogs before the double-click and receives
			// the dialog that opens. Select() with no filter returns every row. The cast requires
			// the column to be decimal, and Single throws if formNO matches no row or more than
			// one.
			return delegate(Form f)
			{
				Assert.IsType(type, f);
				DataRow[] rows = ((DataTable)Ui.Get<GridControl>(f, "gridControl1").DataSource).Select();
				Assert.Equal(Convert.ToDecimal(total), rows.Sum(r => (decimal)r[column]));
				Assert.Equal(open, rows.Single(r => r[0].ToString() == formNO)[column]);
			};
		}

		private static string Steps(int id)
		{
			// Each step prints as material:procedure:manufactured:commissioned, with whole-number
			// quantities, sorted by material and then procedure. A job without steps gives an
			// empty string.
			DataTable t = Ui.Rows("select m.materialno,w.wpno,a.manufactureqty,a.commissionqty from production_jobformdetails a join production_jobmrps b on a.jobmrpid=b.id join pbom_materials m on b.materialid=m.id join engineering_workingprocedures w on a.wpid=w.id where b.jobid=@p0 order by m.materialno,w.wpno", id);
			return string.Join(" ", t.Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1] + ":" + ((decimal)r[2]).ToString("0") + ":" + ((decimal)r[3]).ToString("0")));
		}

		/// <summary>
		/// What is left of a job: its header, lines, MRP rows, steps and order links, and whether
		/// its order line is still planned.
		/// </summary>
		private static string Left(int id, int line)
		{
			// The fourth count finds the step by the quantity equal to the order line id, which
			// PlannedJob stores there. A new planned job gives 1,1,1,1,1,1 and a fully deleted one
			// gives 0,0,0,0,0,0.
			return Ui.Rows("select (select count(*) from production_jobforms where id=@p0)||','||(select count(*) from production_jobdetails where jobid=@p0)||','||(select count(*) from production_jobmrps where jobid=@p0)||','"
				+ "||(select count(*) from production_jobformdetails where quantity=@p1)||','||(select count(*) from production_jobtoorderdetail where jobid=@p0)||','"
				+ "||(select count(*) from sale_orderdetails where planned and id=@p1)", id, line).Rows[0][0].ToString();
		}

		/// <summary>
		/// Selects the job of this number in the list.
		/// </summary>
		private static void Select(Form list, string formNO)
		{
			// Activate and DoEvents let the list handle pending messages before its rows are read.
			// If no row matches, the current cell stays where it was; if several match, the last
			// one is selected.
			list.Activate();
			Application.DoEvents();
			DataGridView grid = Ui.Get<DataGridView>(list, "gridForms");
			foreach(DataGridViewRow r in grid.Rows)
				if(r.Cells["formno"].Value.ToString() == formNO)
					grid.CurrentCell = r.Cells["formno"];
		}

		/// <summary>
		/// Opens the job of this number from the list, browsing.
		/// </summary>
		internal static Form Open(Form list, string formNO)
		{
			Select(list, formNO);
			return Ui.Click(Ui.Click(list, "modify"), "cancel");
		}

		private static bool IsChecked(int id)
		{
			return (bool)Ui.Rows("select checked from production_jobforms where id=@p0", id).Rows[0][0];
		}

		private static string No(Form editor)
		{
			return Ui.Get<TextEdit>(editor, "txtFromNO").Text;
		}

		private static int Row(GridView lines, string materialNO)
		{
			// Stops before the last row, which the loop leaves out as the new-item row, and
			// returns -1 when the material is not found.
			for(int i = 0 ; i < lines.RowCount - 1 ; i ++)
				if(lines.GetRowCellValue(i, lines.Columns[2]).ToString() == materialNO)
					return i;
			return -1;
		}

		private static void Focus(GridView view, int row)
		{
			// Moves the current cell to column 1 of the row, so a Delete key that follows acts on
			// that row.
			view.GridControl.CurrentCell = view.GridControl.Rows[row].Cells[1];
		}

		private static string Lines(int jobID)
		{
			// Sorted by material number, so the expected strings list R004 before S001.
			DataTable t = Ui.Rows("select m.materialno,d.quantity,d.orderdetailid from production_jobdetails d join pbom_materials m on d.materialid=m.id where d.jobid=@p0 order by m.materialno", jobID);
			return string.Join(" ", t.Rows.Cast<DataRow>().Select(r => r[0] + ":" + ((decimal)r[1]).ToString("0") + ":" + r[2]));
		}

		[Fact]
		public void AJobIsCreatedWithTypedAndPickedLinesEditedAndALineDeleted()
		{
			Shell.MainForm main = Ui.Start();
			// The sales module has planned order line 1 (P001) into a checked job.
			new DbCommon.clsDbCommon().ExecuteNonQuery("insert into production_jobforms(formno,checked) values(@p0,1);insert into production_jobdetails(jobid,materialid,quantity,orderdetailid) values(currval('production_jobforms_id_seq'),1,100,1)", R + "-SO");
			Form editor = Ui.Click(Ui.Open(main, "工作单"), "new");
			Assert.IsType<Production.JobForm>(editor);
			Ui.Get<ComboBoxEdit>(editor, "cbeFormTypes").SelectedIndex = 0;
			Ui.Get<ComboBox>(editor, "cboWorkCenters").SelectedIndex = 1;
			Ui.Get<ComboBox>(editor, "cboStorehouses").SelectedIndex = 2;
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = R;
			GridView lines = Ui.Get<GridView>(editor, "gvwJobDetails");
			// Types S001 into the new-item row. Then the Pick action queued first answers the
			// dialog opened by that cell's button with S002 and R004.
			Type(lines, -1, 2, "S001");
			Quantity(lines, "S001", 40);
			Ui.Dialogs.Enqueue(Ui.Pick("materialno", "S002", "R004"));
			Press(lines, -1, 2);
			Quantity(lines, "S002", 10);
			Quantity(lines, "R004", 400);
			Ui.Click(editor, "save");
			Assert.Empty(Ui.Messages);
			// The form gives the header its own number, so the header is found by the description
			// set to R above.
			int id = (int)Ui.Rows("select id from production_jobforms where description=@p0", R).Rows[0][0];
			Assert.Equal("R004:400:0 S001:40:0 S002:10:0", Lines(id));

			Ui.Click(editor, "modify");
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = R + " 改";
			Quantity(lines, "S001", 45);
			Ui.Dialogs.Enqueue(Ui.Pick("materialno", "P001"));
			Press(lines, Row(lines, "S001"), 15);
			Focus(lines, Row(lines, "R004"));
			// Delete on the focused R004 line is confirmed and removes the line before any save.
			// Substring(11) drops "R004:400:0 " and leaves "S001:40:0 S002:10:0".
			typeof(Control).GetMethod("OnKeyDown", Hidden).Invoke(lines.GridControl, new object[] {new KeyEventArgs(Keys.Delete)});
			Assert.Equal("R004:400:0 S001:40:0 S002:10:0".Substring(11), Lines(id));
			Ui.Click(editor, "save");
			Assert.Equal("S001:45:1 S002:10:0", Lines(id));
			DataRow header = Ui.Rows("select * from production_jobforms where id=@p0", id).Rows[0];
			Assert.Equal(R + " 改", header["description"]);
			// Assert.Equal on the boxed dates needs an exact match, so the stored formdate must
			// have no time part.
			Assert.Equal(DateTime.Today, header["formdate"]);
			Assert.Equal(new string[] {"确定要删除当前明细吗?"}, Ui.Messages.ToArray());
			main.Close();
		}
	
		[Fact]
		public void AJobWithoutFormTypeStorehouseOrWorkCentreIsNotSaved()
		{
			Shell.MainForm main = Ui.Start();
			Form editor = Ui.Click(Ui.Open(main, "工作单"), "new");
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = R + "-V";
			// Each failed save is followed by filling one more field, and cboWorkCenters is never
			// set. Three saves give three refusals, in order: form type, storehouse, work centre.
			Ui.Click(editor, "save");
			Ui.Get<ComboBoxEdit>(editor, "cbeFormTypes").SelectedIndex = 0;
			Ui.Click(editor, "save");
			Ui.Get<ComboBox>(editor, "cboStorehouses").SelectedIndex = 0;
			Ui.Click(editor, "save");
			Assert.Equal(new string[] {"请选择单据类型!", "请选择预入仓库!", "请选择制造单位!"}, Ui.Messages.ToArray());
			Assert.Equal(0, Ui.Rows("select * from production_jobforms where description=@p0", R + "-V").Rows.Count);
			main.Close();
		}

		[Fact]
		public void JobsAreBrowsedByNumberAndDeletedWithTheirRowsFromTheEditorAndTheList()
		{
			Shell.MainForm main = Ui.Start();
			int line1, line2;
			int first = PlannedJob(R + "-N1", out line1), second = PlannedJob(R + "-N2", out line2);
			// A new planned job has one row of each kind, and its order line is still planned.
			Assert.Equal("1,1,1,1,1,1", Left(first, line1));
			Form list = Ui.Open(main, "工作单");
			Select(list, R + "-N1");
			Form editor = Ui.Click(list, "modify");
			Assert.Equal(R + "-N1", No(editor));
			// In modify mode prev does not move away from N1. After cancel, next reaches N2, which
			// follows N1 in formno order.
			Ui.Click(editor, "prev");
			Assert.Equal(R + "-N1", No(editor));
			Ui.Click(editor, "cancel");
			// The first and last records are checked against this list ordered by formno.
			DataTable all = Ui.Rows("select formno from production_jobforms order by formno");
			Ui.Click(editor, "next");
			Assert.Equal(R + "-N2", No(editor));
			Ui.Click(editor, "prev");
			Assert.Equal(R + "-N1", No(editor));
			Ui.Click(editor, "first");
			Assert.Equal(all.Rows[0][0], No(editor));
			Ui.Click(editor, "last");
			Assert.Equal(all.Rows[all.Rows.Count - 1][0], No(editor));
			editor.Close();

			Select(list, R + "-N1");
			editor = Ui.Click(list, "modify");
			Ui.Click(editor, "cancel");
			// Deleting from the editor removes the header, line, MRP row, step and order link,
			// clears planned on the order line, and moves the editor on to N2.
			Ui.Click(editor, "delete");
			Assert.Equal("0,0,0,0,0,0", Left(first, line1));
			Assert.Equal(R + "-N2", No(editor));
			editor.Close();
			Select(list, R + "-N2");
			// Deleting from the list removes N2's rows in the same way.
			Ui.Click(list, "delete");
			Assert.Equal("0,0,0,0,0,0", Left(second, line2));
			main.Close();
		}
	
		[Fact]
		public void AJobIsCheckedAndUncheckedFromTheEditorAndTheList()
		{
			Shell.MainForm main = Ui.Start();
			int line, id = PlannedJob(R + "-C1", out line);
			Form list = Ui.Open(main, "工作单");
			Form editor = Open(list, R + "-C1");
			Ui.Click(editor, "check");
			Assert.True(IsChecked(id));
			// After checking, the radio group is at index 0 and toolbar button 7 shows the uncheck
			// label. Checking again unchecks the job and sets index 1.
			Assert.Equal(0, Ui.Get<RadioGroup>(editor, "rbgChecked").SelectedIndex);
			Assert.Equal("反审核", Ui.Get<ToolBar>(editor, "toolBar1").Buttons[7].Text);
			Ui.Click(editor, "check");
			Assert.False(IsChecked(id));
			Assert.Equal(1, Ui.Get<RadioGroup>(editor, "rbgChecked").SelectedIndex);
			editor.Close();
			Select(list, R + "-C1");
			Ui.Click(list, "check");
			Assert.True(IsChecked(id));
			Ui.Click(list, "check");
			Assert.False(IsChecked(id));
			Assert.Empty(Ui.Messages);
			main.Close();
		}

		[Fact]
		public void UncheckingIsRefusedWhileDocumentsReferToTheJobAndAClosedJobIsRefused()
		{
			Shell.MainForm main = Ui.Start();
			int line, id = PlannedJob(R + "-C2", out line);
			DbCommon.clsDbCommon db = new DbCommon.clsDbCommon();
			db.ExecuteNonQuery("update production_jobforms set checked=1 where id=@p0", id);
			object step = Ui.Rows("select id from production_jobformdetails where jobmrpid in (select id from production_jobmrps where jobid=@p0)", id).Rows[0][0];
			Form list = Ui.Open(main, "工作单");
			Form editor = Open(list, R + "-C2");
			// Each statement makes one kind of document refer to the job: a process line and a
			// commission line on its step (@p0), and a request form on the job itself (@p1,
			// numbered @p2).
			string[] refer = {
				"insert into production_processformdetails(formid,jobdetailid) values(-1,@p0)",
				"insert into production_commissionformdetails(formid,jobdetailid) values(-1,@p0)",
				"insert into purchase_requestforms(formno,jobid) values(@p2,@p1)"};
			foreach(string sql in refer)
			{
				// Unchecking is tried from the editor and from the list, so each reference gives
				// two refusals. All references are deleted before the next one is added, so only
				// one applies at a time.
				db.ExecuteNonQuery(sql, step, id, R);
				Ui.Click(editor, "check");
				Select(list, R + "-C2");
				Ui.Click(list, "check");
				Assert.True(IsChecked(id));
				db.ExecuteNonQuery("delete from production_processformdetails where jobdetailid=@p0;delete from production_commissionformdetails where jobdetailid=@p0;delete from purchase_requestforms where jobid=@p1", step, id);
			}
			// A closed job refuses both attempts with its own message even with no references
			// left, which makes eight messages in all.
			db.ExecuteNonQuery("update production_jobforms set closed=1 where id=@p0", id);
			Ui.Click(editor, "check");
			Select(list, R + "-C2");
			Ui.Click(list, "check");
			Assert.True(IsChecked(id));
			Assert.Equal(new string[] {"工作单已有加工单,不可反审核!", "工作单已有加工单,不可反审核!", "工作单已有委外加工单,不可反审核!", "工作单已有委外加工单,不可反审核!",
				"工作单已转请购单,不可反审核!", "工作单已转请购单,不可反审核!", "工作单已结案,不可审核或反审核!", "工作单已结案,不可审核或反审核!"}, Ui.Messages.ToArray());
			main.Close();
		}
	
		[Fact]
		public void TheTabsShowTheOrderLinesTheMrpAndTheStepsWhichAreEditedWithTheJob()
		{
			Shell.MainForm main = Ui.Start();
			int line, id = PlannedJob(R + "-T1", out line);
			Form editor = Open(Ui.Open(main, "工作单"), R + "-T1");
			GridView orders = Ui.Get<GridView>(editor, "gvwOrderDetails"), mrp = Ui.Get<GridView>(editor, "gvwMRP"), steps = Ui.Get<GridView>(editor, "gvwJobFormDetails");
			// The first order row's first three columns show the order number, the customer and
			// material P002, which is the material 9 planned by PlannedJob.
			Assert.Equal("XS000001 东方电器 P002", string.Join(" ", new int[] {0, 1, 2}.Select(i => orders.GetRowCellValue(0, orders.Columns[i]))));
			Assert.Equal("P002->台灯 TD-1 黑色", mrp.GetRowCellValue(0, mrp.Columns[0]));
			Assert.Equal("装配", steps.GetRowCellValue(0, steps.Columns[3]));
			// Steps are read-only while browsing and become editable only in modify mode.
			Assert.False(steps.OptionsBehavior.Editable);
			Ui.Click(editor, "modify");
			Assert.True(steps.OptionsBehavior.Editable);
			// Columns 5 and 6 of the steps grid are manufactureqty and commissionqty, as the saved
			// row shows.
			steps.SetRowCellValue(0, steps.Columns[5], 3);
			steps.SetRowCellValue(0, steps.Columns[6], 2);
			Ui.Click(editor, "save");
			DataRow saved = Ui.Rows("select * from production_jobformdetails where jobmrpid in (select id from production_jobmrps where jobid=@p0)", id).Rows[0];
			Assert.Equal(3m, saved["manufactureqty"]);
			Assert.Equal(2m, saved["commissionqty"]);
			Assert.Equal(3m, steps.GetRowCellValue(0, steps.Columns[5]));
			main.Close();
		}
	
		[Fact]
		public void StepsAreGeneratedFromTheRoutingsOfTheMrpRowsToMake()
		{
			Shell.MainForm main = Ui.Start();
			int id = JobWithMrp(R + "-G1", 1);
			// A step on procedure 3 is inserted for every MRP row first. The expected result has
			// no WP03, so generating replaces the existing steps.
			new DbCommon.clsDbCommon().ExecuteNonQuery("insert into production_jobformdetails(jobmrpid,wpid,quantity) select id,3,1 from production_jobmrps where jobid=@p0", id);
			Form editor = Open(Ui.Open(main, "工作单"), R + "-G1");
			Ui.Click(editor, "JobFormDetails");
			// Product 1 is P001 and material 2 is S001. R004 is only bought and gets no steps.
			// S001's WP04 has its 10 as commission instead of manufacture.
			Assert.Equal("P001:WP01:10:0 P001:WP05:10:0 S001:WP02:10:0 S001:WP04:0:10", Steps(id));
			Assert.Equal(4, Ui.Get<GridView>(editor, "gvwJobFormDetails").RowCount);
			main.Close();
		}

		[Fact]
		public void GeneratingStepsIsRefusedForACheckedJobAndStopsAtAnUncheckedRouting()
		{
			Shell.MainForm main = Ui.Start();
			int id = JobWithMrp(R + "-G2", 1);
			JobWithMrp(R + "-G3", 9);
			new DbCommon.clsDbCommon().ExecuteNonQuery("update production_jobforms set checked=1 where id=@p0", id);
			Form list = Ui.Open(main, "工作单");
			// G2 is checked, so generating is refused at once. G3 is unchecked, so the regenerate
			// confirmation is shown, and then P002's routing stops generation.
			Ui.Click(Open(list, R + "-G2"), "JobFormDetails");
			Ui.Click(Open(list, R + "-G3"), "JobFormDetails");
			// Steps is read for G2 only, which stays empty.
			Assert.Equal("", Steps(id));
			Assert.Equal(new string[] {"单据已审核,不可修改!", "重新生成将删除现有的制造明细,您确定要生成制造明细吗?", "P002 台灯 的制程未审核。制造明细生成失败!"}, Ui.Messages.ToArray());
			main.Close();
		}
	
		[Fact]
		public void DoubleClickingAnOpenQuantityListsWhatItSums()
		{
			Shell.MainForm main = Ui.Start();
			int id = JobWithMrp(R + "-D1", 1);
			// Seeds a checked job with a step making 10. The step has a process line of 10, 3
			// delivered, 15 of R004 requisitioned and 5 returned, plus a request line of 2 for
			// R004. R004 needs 40, so 40 - (15 - 5) = 30 is left to draw, and 10 - 3 = 7 is left
			// to make.
			new DbCommon.clsDbCommon().ExecuteNonQuery("update production_jobforms set checked=1 where id=@p0;"
				+ "insert into production_jobformdetails(jobmrpid,wpid,quantity,manufactureqty) select id,1,10,10 from production_jobmrps where jobid=@p0 and parentid=0;"
				+ "insert into production_processformdetails(formid,jobdetailid,quantity) values(-1,currval('production_jobformdetails_id_seq'),10);"
				+ "insert into stock_workshopdeliverydetails(processitemid,materialid,quantity) values(currval('production_processformdetails_id_seq'),1,3);"
				+ "insert into stock_batchmaterialrequisitiondetails(processitemid,materialid,quantity) values(currval('production_processformdetails_id_seq'),8,15);"
				+ "insert into stock_batchmaterialreturndetails(processitemid,materialid,quantity) values(currval('production_processformdetails_id_seq'),8,5);"
				+ "insert into purchase_requestforms(formno,formtype) values(@p1,1);insert into purchase_requestformdetails(formid,materialid,quantity) values(currval('purchase_requestforms_id_seq'),8,2)", id, R + "-D1");
			Form editor = Open(Ui.Open(main, "工作单"), R + "-D1");
			GridView lines = Ui.Get<GridView>(editor, "gvwJobDetails"), mrp = Ui.Get<GridView>(editor, "gvwMRP");
			Ui.Dialogs.Enqueue(Sums(typeof(Production.ShowUnShipped), 7, lines.GetRowCellValue(0, lines.Columns[6]), "XS000001", 85));
			DoubleClick(lines, 0, 6);
			Ui.Dialogs.Enqueue(Sums(typeof(Production.ShowUnManufactured), 6, lines.GetRowCellValue(0, lines.Columns[8]), R + "-D1", 7));
			DoubleClick(lines, 0, 8);
			// The R004 row is found by material id 8 in column 9, not by its position.
			int r004 = Enumerable.Range(0, mrp.RowCount).Single(i => mrp.GetRowCellValue(i, mrp.Columns[9]).Equals(8));
			Ui.Dialogs.Enqueue(Sums(typeof(Production.ShowUnPurchased), 7, mrp.GetRowCellValue(r004, mrp.Columns[5]), R + "-D1", 200));
			DoubleClick(mrp, r004, 5);
			Ui.Dialogs.Enqueue(Sums(typeof(Production.ShowUnDrawed), 7, mrp.GetRowCellValue(r004, mrp.Columns[6]), R + "-D1", 30));
			DoubleClick(mrp, r004, 6);
			// The queue is empty only if each of the four queued actions was taken by a dialog.
			Assert.Empty(Ui.Dialogs);
			main.Close();
		}
	
		/// <summary>
		/// Replaces company 1's production settings with request type 1, organization 4 and
		/// requester R. The conversion test expects these in the request header.
		/// </summary>
		private static void Settings()
		{
			new DbCommon.clsDbCommon().ExecuteNonQuery("delete from production_settings where companyid=1;insert into production_settings(rqformtype,rqorganization,requester,companyid) values(1,4,@p0,1)", R);
		}

		[Fact]
		public void ACheckedJobBecomesARequisitionOfItsRowsToBuy()
		{
			Shell.MainForm main = Ui.Start();
			int id = JobWithMrp(R + "-Q1", 1);
			new DbCommon.clsDbCommon().ExecuteNonQuery("update production_jobforms set checked=1 where id=@p0", id);
			Settings();
			Ui.Click(Open(Ui.Open(main, "工作单"), R + "-Q1"), "ToRequest");
			DataRow form = Ui.Rows("select f.*,j.manufacturedate from purchase_requestforms f join production_jobforms j on f.jobid=j.id where j.id=@p0", id).Rows[0];
			// The header's required date is the job's manufacture date with the time dropped.
			Assert.Equal("1 4 " + R + " " + ((DateTime)form["manufacturedate"]).Date, form["formtype"] + " " + form["organization"] + " " + form["requester"] + " " + form["requireddate"]);
			DataTable lines = Ui.Rows("select d.materialid,d.quantity,d.requireddate,m.materialid as mrpmaterial,m.jobid from purchase_requestformdetails d join purchase_rqdetailstomrps l on l.rqdetailid=d.id join production_jobmrps m on l.mrpid=m.id where d.formid=@p0", form["id"]);
			// Only the bought R004 row becomes a line, linked back to its MRP row through
			// purchase_rqdetailstomrps. Its quantity is asserted as 0.4, not the MRP's 40, and
			// 0.## prints 0.4000 as 0.4.
			Assert.Equal("8 0.4 " + DateTime.Today + " 8 " + id, string.Join(" ", lines.Rows[0].ItemArray.Select(v => v is decimal ? ((decimal)v).ToString("0.##") : v.ToString())));
			Assert.Equal(1, lines.Rows.Count);
			Assert.Equal(new string[] {"您确信要转请购单吗?"}, Ui.Messages.ToArray());
			main.Close();
		}

		[Fact]
		public void AnUncheckedOrConvertedJobOrOneWithoutSettingsIsNotConverted()
		{
			Shell.MainForm main = Ui.Start();
			int unchecked_ = JobWithMrp(R + "-Q2", 1), converted = JobWithMrp(R + "-Q3", 1), unset = JobWithMrp(R + "-Q4", 1);
			// Q3 and Q4 are checked, Q3 already has a request form, and company 1's settings are
			// deleted. So Q2 is refused as unchecked, Q3 as converted, and Q4 after its
			// confirmation because the settings are missing. The trailing underscore in unchecked_
			// is needed because unchecked is a C# keyword.
			new DbCommon.clsDbCommon().ExecuteNonQuery("update production_jobforms set checked=1 where id in (@p0,@p1);insert into purchase_requestforms(formno,jobid) values(@p2,@p0);delete from production_settings where companyid=1", converted, unset, R);
			Form list = Ui.Open(main, "工作单");
			foreach(string no in new string[] {"-Q2", "-Q3", "-Q4"})
				Ui.Click(Open(list, R + no), "ToRequest");
			// Q3 is left out because it holds the request form inserted above.
			Assert.Equal(0, Ui.Rows("select * from purchase_requestforms where jobid in (@p0,@p1)", unchecked_, unset).Rows.Count);
			Assert.Equal(new string[] {"工单未审核,不可以转请购单!", "工单的物料计划已转请购单!", "您确信要转请购单吗?", "请设置请购单的类型!"}, Ui.Messages.ToArray());
			main.Close();
		}
	}
}
