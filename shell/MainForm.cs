/*
 * Builds the MDI main window, whose single production menu opens child windows. Most entries go
 * through Item, which creates a fresh instance of the given form type on every click. The receipt
 * entry is wired by hand because that form is opened through its own LoadForm instead of Show.
 */
using System;
using System.Windows.Forms;

namespace Shell
{
	/// <summary>
	/// 主窗体：菜单打开生产管理模块的各列表及查询窗体。
	/// </summary>
	public class MainForm : Form
	{
		public MenuStrip menuStrip1;

		public MainForm()
		{
			IsMdiContainer = true;
			Text = "生产管理";
			Width = 1000;
			Height = 700;
			menuStrip1 = new MenuStrip();
			ToolStripMenuItem production = new ToolStripMenuItem("生产管理");
			production.DropDownItems.Add(Item("工作中心", typeof(Production.WorkCenters)));
			production.DropDownItems.Add(Item("单据头码", typeof(Production.FormNOPrefixes)));
			production.DropDownItems.Add(Item("委外单价管理", typeof(Production.CommissionPrices)));
			production.DropDownItems.Add(Item("工作单", typeof(Production.JobForms)));
			production.DropDownItems.Add(Item("加工单", typeof(Production.ProcessForms)));
			production.DropDownItems.Add(Item("完工单", typeof(Production.FinishingForms)));
			production.DropDownItems.Add(Item("委外加工单", typeof(Production.CommissionForms)));
			ToolStripMenuItem receipt = new ToolStripMenuItem("委外收货单");
			// Opened through LoadForm with all three numeric arguments 0 and a new
			// UserPermissions, so this window gets no caption from the menu text.
			receipt.Click += delegate
			{
				Production.CommissionReceipt f = new Production.CommissionReceipt();
				f.MdiParent = this;
				f.LoadForm(0, 0, 0, new SystemFramework.UserPermissions());
			};
			production.DropDownItems.Add(receipt);
			production.DropDownItems.Add(Item("委外退料单", typeof(Production.CommissionReturns)));
			production.DropDownItems.Add(Item("订单需求统计", typeof(Production.OrderMRA)));
			production.DropDownItems.Add(Item("加工明细查询", typeof(Production.ProcessFormDetails)));
			production.DropDownItems.Add(Item("完工单明细查询", typeof(Production.FinishingFormDetails)));
			production.DropDownItems.Add(Item("委外明细查询", typeof(Production.CommissionFormDetails)));
			production.DropDownItems.Add(Item("委外退料明细查询", typeof(Production.CommissionReturnDetails)));
			menuStrip1.Items.Add(production);
			MainMenuStrip = menuStrip1;
			Controls.Add(menuStrip1);
		}

		/// <summary>
		/// The type must derive from Form and have a public parameterless constructor, or
		/// CreateInstance or the cast fails at click time; every click opens one more window,
		/// captioned with the menu text.
		/// </summary>
		private ToolStripMenuItem Item(string text, Type form)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text);
			item.Click += delegate
			{
				Form f = (Form)Activator.CreateInstance(form);
				f.Text = text;
				f.MdiParent = this;
				f.Show();
			};
			return item;
		}
	}
}
