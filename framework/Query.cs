using System;
using System.Data;
using System.Windows.Forms;
using DbCommon;

namespace CommonForms
{
	/// <summary>
	/// 查询条件窗体：每行一个条件（并且/或者、系统对象的一列、运算符、值）。LoadForm 返回由这些行
	/// 合成的 SQL 条件，无条件时为 ""；cs 保存各行，下次打开时恢复，取消时不变。
	/// </summary>
	public class Query : Form
	{
		private DataGridView grid;
		private DataGridViewComboBoxColumn colField;

		public Query()
		{
			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.Columns.Add(Combo("QueryJoin", new string[] {"and", "or"}, new string[] {Texts.Dictionary["And"], Texts.Dictionary["Or"]}));
			colField = Combo("QueryField", new string[0], new string[0]);
			colField.Width = 150;
			grid.Columns.Add(colField);
			grid.Columns.Add(Combo("QueryOperator", new string[] {"=", "<>", ">", ">=", "<", "<=", "like"},
				new string[] {"=", "<>", ">", ">=", "<", "<=", Texts.Dictionary["Contains"]}));
			DataGridViewTextBoxColumn colValue = new DataGridViewTextBoxColumn();
			colValue.HeaderText = Texts.Dictionary["QueryValue"];
			colValue.Width = 200;
			grid.Columns.Add(colValue);
			Button btnConfirm = new Button();
			btnConfirm.Text = Texts.Dictionary["btnConfirm_Text"];
			btnConfirm.DialogResult = DialogResult.OK;
			Button btnCancel = new Button();
			btnCancel.Text = Texts.Dictionary["btnCancel_Text"];
			btnCancel.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 34;
			buttons.Controls.AddRange(new Control[] {btnCancel, btnConfirm});
			Controls.Add(grid);
			Controls.Add(buttons);
			AcceptButton = btnConfirm;
			CancelButton = btnCancel;
			Text = Texts.Dictionary["Cap_Query"];
			StartPosition = FormStartPosition.CenterParent;
			Width = 600;
			Height = 300;
		}

		/// <summary>
		/// cs：每行一个条件，各项以制表符分隔（连接、字段、运算符、值）。
		/// </summary>
		public string LoadForm(int objectID, ref string cs)
		{
			DataTable fields = (DataTable)colField.DataSource;
			foreach(SystemObjectColumn c in ObjectList.Get(objectID).Columns)
				if(c.GridColumnWidth > 0)
					fields.Rows.Add(c.FieldName, c.Caption);
			foreach(string line in cs.Split('\n'))
				if(line != "")
					grid.Rows.Add(line.Split('\t'));
			if(ShowDialog() == DialogResult.OK)
			{
				cs = "";
				foreach(DataGridViewRow r in grid.Rows)
					if(!r.IsNewRow && r.Cells[1].Value != null && r.Cells[2].Value != null)
						cs += (r.Cells[0].Value == null ? "and" : r.Cells[0].Value) + "\t" + r.Cells[1].Value + "\t" + r.Cells[2].Value + "\t" + r.Cells[3].Value + "\n";
			}
			string condition = "";
			foreach(string line in cs.Split('\n'))
			{
				if(line == "")
					continue;
				string[] item = line.Split('\t');
				string value = item[2] == "like" ? "%" + item[3] + "%" : item[3];
				condition += (condition == "" ? "" : " " + item[0] + " ") + item[1] + " " + item[2] + " '" + value.Replace("'", "''") + "'";
			}
			return condition;
		}

		/// <summary>
		/// 下拉列：显示 texts，值为对应的 values。
		/// </summary>
		private static DataGridViewComboBoxColumn Combo(string captionKey, string[] values, string[] texts)
		{
			DataTable items = new DataTable();
			items.Columns.Add("value");
			items.Columns.Add("text");
			for(int i = 0 ; i < values.Length ; i ++)
				items.Rows.Add(values[i], texts[i]);
			DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn();
			column.HeaderText = Texts.Dictionary[captionKey];
			column.DataSource = items;
			column.ValueMember = "value";
			column.DisplayMember = "text";
			return column;
		}
	}
}
