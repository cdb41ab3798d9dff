/*
 * Drives the MRP dialog that the job editor's MRP button opens. Each test queues an action on
 * Ui.Dialogs and presses the button. The action works the dialog's buttons, tree and fields and
 * records snapshots of production_jobmrps. The snapshots, the final table and Ui.Messages are then
 * compared with expected strings.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Tests
{
	public class JobMrpGeneratorTests
	{
		/// <summary>
		/// Shares JobFormTests' run suffix, so jobs made here carry the same prefix as those made
		/// by its helpers.
		/// </summary>
		private static readonly string R = JobFormTests.R;

		private static int JobOfLine(string formNO, int material)
		{
			int id = JobFormTests.Job(formNO);
			new DbCommon.clsDbCommon().ExecuteNonQuery("insert into production_jobdetails(jobid,materialid,quantity,deliverydate) values(@p0,@p1,10,localtimestamp)", id, material);
			return id;
		}

		/// <summary>
		/// The tree as material numbers, children in brackets.
		/// </summary>
		private static string Tree(TreeNodeCollection nodes)
		{
			// Substring(0, 4) keeps the material number, so every node text needs at least four
			// characters. For example, P001 with children S001 and R004 gives P001(S001,R004).
			return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text.Substring(0, 4) + (n.Nodes.Count > 0 ? "(" + Tree(n.Nodes) + ")" : "")));
		}

		private static void Select(Form f, string materialNO)
		{
			TreeView tree = Ui.Get<TreeView>(f, "treeView1");
			IEnumerable<TreeNode> all = tree.Nodes.Cast<TreeNode>();
			// Each round adds the children of every node gathered so far, so three rounds reach
			// the fourth level. Distinct drops repeats, and First takes the first match in
			// root-first order.
			for(int i = 0 ; i < 3 ; i ++)
				all = all.Concat(all.SelectMany(n => n.Nodes.Cast<TreeNode>())).Distinct();
			tree.SelectedNode = all.First(n => n.Text.StartsWith(materialNO));
		}

		private static void Press(Form f, string button)
		{
			Ui.Get<SimpleButton>(f, button).PerformClick();
		}

		private static void Split(Form f, string materialNO, string make, string buy)
		{
			Select(f, materialNO);
			Ui.Get<TextEdit>(f, "txtManufactureQty").Text = make;
			Ui.Get<TextEdit>(f, "txtPurchaseQty").Text = buy;
			// simpleButton6 applies the make and buy quantities. The other test shows it asks for
			// confirmation and refuses a split whose parts do not add up to the need, or which has
			// a negative part.
			Press(f, "simpleButton6");
		}

		private static int Analysed(Form f)
		{
			return ((DataTable)Ui.Get<GridControl>(f, "gridControl1").DataSource).Rows.Count;
		}

		private static string Mrp(int id)
		{
			// Rows come in fullpath order as material:quantity:make:buy:lc with at most two
			// decimals. The expected strings show lc as 0 for the root and as 1 and 2 for the
			// levels below it.
			DataTable t = Ui.Rows("select m.materialno,a.quantity,a.manufactureqty,a.purchaseqty,a.lc from production_jobmrps a join pbom_materials m on a.materialid=m.id where a.jobid=@p0 order by a.fullpath", id);
			return string.Join(" ", t.Rows.Cast<DataRow>().Select(r => r[0] + ":" + ((decimal)r[1]).ToString("0.##") + ":" + ((decimal)r[2]).ToString("0.##") + ":" + ((decimal)r[3]).ToString("0.##") + ":" + r[4]));
		}

		[Fact]
		public void TheMrpIsSeededGeneratedAnalysedSplitPrunedAndRegenerated()
		{
			Shell.MainForm main = Ui.Start();
			// The job has one line of product 1 and no MRP rows; the first snapshot shows the
			// dialog seeding the root P001:10:10:0:0.
			int id = JobOfLine(R + "-M1", 1);
			Form editor = JobFormTests.Open(Ui.Open(main, "工作单"), R + "-M1");
			List<string> seen = new List<string>();
			Ui.Dialogs.Enqueue(delegate(Form f)
			{
				TreeView tree = Ui.Get<TreeView>(f, "treeView1");
				seen.Add(Tree(tree.Nodes) + " " + Mrp(id));
				// Buttons 2, 7 and 9 are hidden for this job.
				Assert.False(Ui.Get<SimpleButton>(f, "simpleButton2").Visible || Ui.Get<SimpleButton>(f, "simpleButton7").Visible || Ui.Get<SimpleButton>(f, "simpleButton9").Visible);
				// With checkEdit1 off, simpleButton3 generates every lower level and sets buy
				// quantities such as R001's 5.1. After it is turned back on, the final table shows
				// those buy quantities as 0.
				Ui.Get<CheckEdit>(f, "checkEdit1").Checked = false;
				Press(f, "simpleButton3");
				seen.Add(Tree(tree.Nodes) + " " + Mrp(id));
				Select(f, "R001");
				seen.Add(Ui.Get<TextEdit>(f, "txtLossRate").Text);
				Select(f, "S001");
				seen.Add(string.Join(" ", new string[] {"txtMaterialNO", "txtQuantity", "txtManufactureQty", "txtPurchaseQty", "txtUnit", "txtDosage"}.Select(t => Ui.Get<TextEdit>(f, t).Text)) + " " + Analysed(f));
				// simpleButton5 takes the analysed grid from 1 row to 7, and simpleButton4 brings
				// it back to 1.
				Press(f, "simpleButton5");
				seen.Add(Analysed(f).ToString());
				Press(f, "simpleButton4");
				seen.Add(Analysed(f).ToString());
				// Making 0 of S002 and buying 10 brings a warning and removes its R003 child, as
				// the next snapshot shows.
				Split(f, "S002", "0", "10");
				Select(f, "S001");
				// simpleButton8 removes S001 with R001 and R002 under it.
				Press(f, "simpleButton8");
				seen.Add(Tree(tree.Nodes) + " " + Mrp(id));
				// simpleButton1 regenerates after a confirmation and leaves only the root.
				Press(f, "simpleButton1");
				seen.Add(Tree(tree.Nodes) + " " + Mrp(id));
				Ui.Get<CheckEdit>(f, "checkEdit1").Checked = true;
				Press(f, "simpleButton3");
				f.Close();
			});
			Ui.Click(editor, "MRP");
			Assert.Equal(new string[] {
				"P001 P001:10:10:0:0",
				"P001(R004,S001(R001,R002),S002(R003)) P001:10:10:0:0 S001:10:10:0:1 R001:5.1:0:5.1:2 R002:200:0:200:2 S002:10:10:0:1 R003:3.15:0:3.15:2 R004:40:0:40:1",
				"2.0000", "S001 10 10 0 PCS 1 1", "7", "1",
				"P001(R004,S002) P001:10:10:0:0 S002:10:0:10:1 R004:40:0:40:1",
				"P001 P001:10:10:0:0"}, seen.ToArray());
			Assert.Equal("P001:10:10:0:0 S001:10:10:0:1 R001:5.1:0:0:2 R002:200:0:0:2 S002:10:10:0:1 R003:3.15:0:0:2 R004:40:0:0:1", Mrp(id));
			// After the dialog closes, the editor's MRP grid shows all 7 regenerated rows.
			Assert.Equal(7, Ui.Get<GridView>(editor, "gvwMRP").RowCount);
			Assert.Equal(new string[] {"您确定要产生所有下阶物料计划吗?", "您确定要更新当前物料计划吗?", "自制数量为零,系统将会自动删除下阶物料需求及相关的制造明细!确信继续此项修改吗?",
				"您确定要删除当前物料计划及其下阶吗?", "重新生成将删除现有的物料计划及制造明细,您确定要重新生成吗?", "您确定要产生所有下阶物料计划吗?"}, Ui.Messages.ToArray());
			main.Close();
		}

		[Fact]
		public void ACheckedJobAnUnapprovedBomAndASplitThatDoesNotAddUpAreRefused()
		{
			Shell.MainForm main = Ui.Start();
			int checkedJob = JobFormTests.JobWithMrp(R + "-M2", 1), unapproved = JobOfLine(R + "-M3", 9), split = JobFormTests.JobWithMrp(R + "-M4", 1);
			new DbCommon.clsDbCommon().ExecuteNonQuery("update production_jobforms set checked=1 where id=@p0", checkedJob);
			// The M2 and M4 snapshots must be unchanged at the end: M2 because it is checked, M4
			// because both splits are refused.
			string before = Mrp(checkedJob) + Mrp(split);
			Form list = Ui.Open(main, "工作单");
			Ui.Dialogs.Enqueue(delegate(Form f)
			{
				// On the checked job, generate, regenerate, split and delete are each refused with
				// the same message, four in all.
				Press(f, "simpleButton3");
				Press(f, "simpleButton1");
				Split(f, "S001", "0", "10");
				Press(f, "simpleButton8");
			});
			Ui.Click(JobFormTests.Open(list, R + "-M2"), "MRP");
			Ui.Dialogs.Enqueue(delegate(Form f) { Press(f, "simpleButton3"); });
			// M3's product 9 has no usable BOM, so only the seeded root P002 is left.
			Ui.Click(JobFormTests.Open(list, R + "-M3"), "MRP");
			Ui.Dialogs.Enqueue(delegate(Form f)
			{
				// 4 + 5 does not add up to the need of 10, and -1 + 11 adds up but has a negative
				// part. Each split is confirmed and then refused.
				Split(f, "S001", "4", "5");
				Split(f, "S001", "-1", "11");
			});
			Ui.Click(JobFormTests.Open(list, R + "-M4"), "MRP");
			Assert.Equal(before, Mrp(checkedJob) + Mrp(split));
			Assert.Equal("P002:10:10:0:0", Mrp(unapproved));
			string locked = "单据已审核,不可修改!";
			Assert.Equal(new string[] {locked, locked, locked, locked, "没有发现P002 台灯可以使用的BOM!",
				"您确定要更新当前物料计划吗?", "外购数量加自制数量应等于需求数量!", "您确定要更新当前物料计划吗?", "自制数量及外购数量不可小于零!"}, Ui.Messages.ToArray());
			main.Close();
		}
	}
}
