/*
 * Drives the form-number prefix list and editor through the Ui helper and checks
 * production_formnoprefixes after each step. The first test adds a prefix, modifies it, and
 * browses first, last, next and prev against the table sorted by prefix. It then deletes the
 * prefix from the list. The second test saves with one field missing at a time and expects one
 * refusal per save and no stored row.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace Tests
{
	public class FormNOPrefixTests
	{
		/// <summary>
		/// Sets the three fields a save needs; formType is a combo index, and the first test shows
		/// index 1 stored as formtype B and index 4 as E.
		/// </summary>
		private static void Fill(Form editor, int formType, string name, string prefix)
		{
			Ui.Get<ComboBoxEdit>(editor, "cbeFormTypes").SelectedIndex = formType;
			Ui.Get<TextEdit>(editor, "txtFormName").Text = name;
			Ui.Get<TextEdit>(editor, "txtFormNOPrefix").Text = prefix;
		}

		[Fact]
		public void PrefixesAreAddedEditedBrowsedAndDeleted()
		{
			// Clears rows left by earlier runs, so the lookups by TPB and TPE below see only the
			// rows this test writes.
			new DbCommon.clsDbCommon().ExecuteNonQuery("delete from production_formnoprefixes where formnoprefix like 'TP%'");
			Shell.MainForm main = Ui.Start();
			Form list = Ui.Open(main, "单据头码");
			Form editor = Ui.Click(list, "new");
			Fill(editor, 1, "测试加工单", "TPB");
			Ui.Get<MemoEdit>(editor, "mmeDescription").Text = "说明";
			Ui.Click(editor, "save");
			DataTable rows = Ui.Rows("select * from production_formnoprefixes where formnoprefix='TPB'");
			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal("B", rows.Rows[0]["formtype"].ToString());
			Assert.Equal("测试加工单", rows.Rows[0]["formname"]);
			Assert.Equal(1, rows.Rows[0]["companyid"]);
			Assert.Equal("说明", rows.Rows[0]["description"]);

			// Modify changes the saved record's prefix from TPB to TPE, so every later lookup goes
			// by TPE.
			Ui.Click(editor, "modify");
			Fill(editor, 4, "测试委外单", "TPE");
			Ui.Click(editor, "save");
			rows = Ui.Rows("select * from production_formnoprefixes where formnoprefix='TPE'");
			Assert.Equal("E", rows.Rows[0]["formtype"].ToString());
			Assert.Equal("测试委外单", rows.Rows[0]["formname"]);

			// Browsing is checked against this order by prefix; next from the first record must
			// reach row 1, so the table needs at least two prefixes.
			DataTable all = Ui.Rows("select formnoprefix from production_formnoprefixes order by formnoprefix");
			Ui.Click(editor, "last");
			Assert.Equal(all.Rows[all.Rows.Count - 1][0], Ui.Get<TextEdit>(editor, "txtFormNOPrefix").Text);
			Ui.Click(editor, "first");
			Assert.Equal(all.Rows[0][0], Ui.Get<TextEdit>(editor, "txtFormNOPrefix").Text);
			Ui.Click(editor, "next");
			Assert.Equal(all.Rows[1][0], Ui.Get<TextEdit>(editor, "txtFormNOPrefix").Text);
			Ui.Click(editor, "prev");
			Assert.Equal(all.Rows[0][0], Ui.Get<TextEdit>(editor, "txtFormNOPrefix").Text);
			editor.Close();

			list.Activate();
			Application.DoEvents();
			DataGridView grid = Ui.Get<DataGridView>(list, "grid");
			foreach(DataGridViewRow r in grid.Rows)
				if(r.Cells["formnoprefix"].Value.ToString() == "TPE")
					grid.CurrentCell = r.Cells["formnoprefix"];
			Assert.Equal("测试委外单", grid.CurrentRow.Cells["formname"].Value);
			// Modify then cancel on the list opens the record and leaves it browsing; delete is
			// pressed on the form the chain returns, and its confirmation is the only message
			// expected.
			Ui.Click(Ui.Click(Ui.Click(list, "modify"), "cancel"), "delete");
			Assert.Equal(new string[] {"确定要删除 当前记录 吗?"}, Ui.Messages.ToArray());
			Assert.Equal(0, Ui.Rows("select * from production_formnoprefixes where formnoprefix='TPE'").Rows.Count);
			main.Close();
		}

		[Fact]
		public void AMissingFieldIsRefused()
		{
			Shell.MainForm main = Ui.Start();
			Form editor = Ui.Click(Ui.Open(main, "单据头码"), "new");
			Ui.Click(editor, "save");
			// Index 0 counts as a chosen type, since the second save is refused on the name, not
			// the type; each later Fill supplies one more field.
			Fill(editor, 0, "", "");
			Ui.Click(editor, "save");
			Fill(editor, 0, "名称", "");
			Ui.Click(editor, "save");
			Fill(editor, 0, "名称", "TPX");
			// Only the company is left empty, so the fourth save is refused on it alone, giving
			// four messages for four saves.
			Ui.Get<ComboBoxEdit>(editor, "cbeOrganization").SelectedIndex = -1;
			Ui.Click(editor, "save");
			Assert.Equal(new string[] {"请选择单据类别!", "请输入单据名称!", "请输入单据单码!", "请选择所属公司!"}, Ui.Messages.ToArray());
			Assert.Equal(0, Ui.Rows("select * from production_formnoprefixes where formnoprefix='TPX'").Rows.Count);
			main.Close();
		}
	}
}
