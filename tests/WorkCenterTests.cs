/*
 * Exercises the work-centre screens end to end through the Ui helpers: each test starts the main
 * window, opens the list from the menu, creates an editor with the "new" button, and then checks
 * results both on screen and in the production_workcenters table. The first test walks a row
 * through insert, update, record browsing and deletion from the list. The second saves invalid
 * input three times and checks that each save only produced a warning.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace Tests
{
	public class WorkCenterTests
	{
		/// <summary>
		/// Writes straight into the editor's private controls; keyCenter is a radio index, and the
		/// tests expect 0 to save as true and 1 as false.
		/// </summary>
		private static void Fill(Form editor, string no, string name, int keyCenter)
		{
			Ui.Get<TextEdit>(editor, "txtCenterNO").Text = no;
			Ui.Get<TextEdit>(editor, "txtCenterName").Text = name;
			Ui.Get<RadioGroup>(editor, "rbgIsKeyCenter").SelectedIndex = keyCenter;
		}

		[Fact]
		public void WorkCentresAreAddedEditedBrowsedAndDeleted()
		{
			Shell.MainForm main = Ui.Start();
			// Removes any row left by an earlier failed run, so the count after saving is exactly
			// 1.
			new DbCommon.clsDbCommon().ExecuteNonQuery("delete from production_workcenters where centerno='T-WC1'");
			Form list = Ui.Open(main, "工作中心");
			Form editor = Ui.Click(list, "new");
			editor.WindowState = FormWindowState.Maximized;
			Assert.IsType<Production.WorkCenter>(editor);
			Fill(editor, "T-WC1", "测试中心", 0);
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = "新建";
			Ui.Click(editor, "save");
			DataTable rows = Ui.Rows("select * from production_workcenters where centerno='T-WC1'");
			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal(true, rows.Rows[0]["iskeycenter"]);
			Assert.Equal(1, rows.Rows[0]["companyid"]);
			Assert.Equal("新建", rows.Rows[0]["description"]);

			Ui.Click(editor, "modify");
			Fill(editor, "T-WC1", "改名中心", 1);
			ComboBoxEdit company = Ui.Get<ComboBoxEdit>(editor, "cbeOrganization");
			// The test expects the last entry in the company list to save as companyid 2.
			company.SelectedIndex = company.Properties.Items.Count - 1;
			Ui.Click(editor, "save");
			rows = Ui.Rows("select * from production_workcenters where centerno='T-WC1'");
			Assert.Equal("改名中心", rows.Rows[0]["centername"]);
			Assert.Equal(false, rows.Rows[0]["iskeycenter"]);
			Assert.Equal(2, rows.Rows[0]["companyid"]);
			Assert.Equal(1, Ui.Get<RadioGroup>(editor, "rbgIsKeyCenter").SelectedIndex);

			// Navigation is checked against centerno order, and the next step needs at least two
			// rows in the table.
			DataTable all = Ui.Rows("select centerno from production_workcenters order by centerno");
			Ui.Click(editor, "first");
			Assert.Equal(all.Rows[0][0], Ui.Get<TextEdit>(editor, "txtCenterNO").Text);
			Ui.Click(editor, "next");
			Assert.Equal(all.Rows[1][0], Ui.Get<TextEdit>(editor, "txtCenterNO").Text);
			Ui.Click(editor, "prev");
			Assert.Equal(all.Rows[0][0], Ui.Get<TextEdit>(editor, "txtCenterNO").Text);
			Ui.Click(editor, "last");
			Assert.Equal(all.Rows[all.Rows.Count - 1][0], Ui.Get<TextEdit>(editor, "txtCenterNO").Text);
			editor.Close();
			Application.DoEvents();
			DataGridView grid = Ui.Get<DataGridView>(list, "grid");
			DataGridViewRow shown = null;
			foreach(DataGridViewRow r in grid.Rows)
				if(r.Cells["centerno"].Value.ToString() == "T-WC1")
					shown = r;
			Assert.NotNull(shown);
			Assert.Equal("改名中心", shown.Cells["centername"].Value);
			// Delete acts on the grid's current row, and any confirming message box is answered
			// Yes by Ui's timer.
			grid.CurrentCell = shown.Cells["centerno"];
			Ui.Click(list, "delete");
			Assert.Equal(0, Ui.Rows("select * from production_workcenters where centerno='T-WC1'").Rows.Count);
			main.Close();
		}

		[Fact]
		public void AMissingNumberNameOrCompanyIsRefused()
		{
			Shell.MainForm main = Ui.Start();
			Form editor = Ui.Click(Ui.Open(main, "工作中心"), "new");
			// Each refused save adds one message to Ui.Messages, so the three saves give three
			// texts, in this order.
			Ui.Click(editor, "save");
			Fill(editor, "T-WC2", "", 0);
			Ui.Click(editor, "save");
			Fill(editor, "T-WC2", "名称", 0);
			Ui.Get<ComboBoxEdit>(editor, "cbeOrganization").SelectedIndex = -1;
			Ui.Click(editor, "save");
			Assert.Equal(new string[] {"请输入中心编号!", "请输入中心名称!", "请选择所属公司!"}, Ui.Messages.ToArray());
			Assert.Equal(0, Ui.Rows("select * from production_workcenters where centerno='T-WC2'").Rows.Count);
			main.Close();
		}
	}
}
