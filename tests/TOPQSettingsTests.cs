/*
 * Tests the requisition settings dialog opened by the job order editor's Setting button. Fill
 * answers the dialog with form type, department, organization and requester, and Settings reads a
 * company's production_settings rows back as type:organization:requester. The tests check that
 * saved settings are shown again. They also check that an incomplete dialog, or a save for another
 * company, leaves company 1's row as it was.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace Tests
{
	public class TOPQSettingsTests
	{
		private static readonly string R = JobFormTests.R;

		private static void Choose(Form f, string combo, string text)
		{
			ComboBoxEdit c = Ui.Get<ComboBoxEdit>(f, combo);
			// Selects the item whose text equals text. The last match wins, and no match leaves
			// the selection unchanged.
			for(int i = 0 ; i < c.Properties.Items.Count ; i ++)
				if(c.Properties.Items[i].ToString() == text)
					c.SelectedIndex = i;
		}

		private static System.Action<Form> Fill(string organization, string requester)
		{
			return delegate(Form f)
			{
				Choose(f, "cbeFormTypes", "请购单");
				Choose(f, "cbeDepartments", "采购部");
				Choose(f, "cbeOrganization", organization);
				Ui.Get<TextEdit>(f, "txtRequester").Text = requester;
				Ui.Get<SimpleButton>(f, "btnOK").PerformClick();
			};
		}

		private static string Settings(int company)
		{
			DataTable t = Ui.Rows("select rqformtype,rqorganization,requester from production_settings where companyid=@p0", company);
			// Rows are joined by spaces, so a single saved row reads like "1:4:" followed by the
			// requester.
			return string.Join(" ", t.Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1] + ":" + r[2]));
		}

		[Fact]
		public void RequisitionSettingsAreSavedForTheCompanyAndShownAgain()
		{
			Shell.MainForm main = Ui.Start();
			Form editor = Ui.Click(Ui.Open(main, "工作单"), "new");
			Ui.Dialogs.Enqueue(Fill("华南机电有限公司", R));
			Ui.Click(editor, "Setting");
			string shown = null;
			Ui.Dialogs.Enqueue(delegate(Form f)
			{
				shown = f.Text + " " + string.Join(" ", new string[] {"cbeFormTypes", "cbeDepartments", "cbeOrganization"}.Select(c => Ui.Get<ComboBoxEdit>(f, c).SelectedItem)) + " " + Ui.Get<TextEdit>(f, "txtRequester").Text;
			});
			Ui.Click(editor, "Setting");
			Assert.Equal("转请购单设置 请购单 采购部 华南机电有限公司 " + R, shown);
			Assert.Equal("1:4:" + R, Settings(1));
			main.Close();
		}

		[Fact]
		public void AnIncompleteFormSavesNothingAndAnotherCompanysSettingsLeaveTheCurrentOnes()
		{
			Shell.MainForm main = Ui.Start();
			new DbCommon.clsDbCommon().ExecuteNonQuery("delete from production_settings;insert into production_settings(rqformtype,rqorganization,requester,companyid) values(1,3,@p0,1)", R + "-1");
			Form editor = Ui.Click(Ui.Open(main, "工作单"), "new");
			bool open = false;
			Ui.Dialogs.Enqueue(delegate(Form f)
			{
				Fill("华南机电东莞分公司", "")(f);
				// With an empty requester, the dialog is expected to stay open after OK, and
				// Visible records whether it did.
				open = f.Visible;
			});
			Ui.Dialogs.Enqueue(Fill("华南机电东莞分公司", R + "-2"));
			Ui.Dialogs.Enqueue(Fill("华南机电东莞分公司", R + "-3"));
			Ui.Click(editor, "Setting");
			Ui.Click(editor, "Setting");
			Ui.Click(editor, "Setting");
			Assert.True(open);
			Assert.Equal("1:3:" + R + "-1", Settings(1));
			// Company 1 keeps its first row, while company 2 holds only the last of the two
			// complete saves.
			Assert.Equal("1:4:" + R + "-3", Settings(2));
			main.Close();
		}
	}
}
