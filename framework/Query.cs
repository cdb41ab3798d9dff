/*
 * Lets the user build filter rows in an editable grid and turns them into a SQL condition. The
 * field choices are the object's visible columns; fields maps each caption to its field name.
 * words maps the translated and, or and contains texts back to SQL words. Rows round-trip through
 * the cs string, so the same text restores the grid next time. The condition is rebuilt from cs
 * whether or not the dialog was confirmed.
 */
using System;
using System.Collections;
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
		private Hashtable fields = new Hashtable();
		/// <summary>
		/// Keys are the translated texts, so And, Or and Contains must translate to distinct
		/// strings.
		/// </summary>
		private Hashtable words = new Hashtable();

		public Query()
		{
			words[Texts.Dictionary["And"]] = "and";
			words[Texts.Dictionary["Or"]] = "or";
			words[Texts.Dictionary["Contains"]] = "like";
			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.Columns.Add(Combo("QueryJoin", Texts.Dictionary["And"], Texts.Dictionary["Or"]));
			colField = Combo("QueryField");
			colField.Width = 150;
			grid.Columns.Add(colField);
			grid.Columns.Add(Combo("QueryOperator", "=", "<>", ">", ">=", "<", "<=", Texts.Dictionary["Contains"]));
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
		/// cs：每行一个条件，各项为界面上所选所填的文字，以制表符分隔（并且/或者、列标题、运算符、值）。
		/// </summary>
		public string LoadForm(int objectID, ref string cs)
		{
			foreach(SystemObjectColumn c in ObjectList.Get(objectID).Columns)
				if(c.GridColumnWidth > 0)
				{
					// Only columns with a positive width are offered, the same ones the list grids
					// show.
					colField.Items.Add(c.Caption);
					fields[c.Caption] = c.FieldName;
				}
			foreach(string line in cs.Split('\n'))
				if(line != "")
					grid.Rows.Add(line.Split('\t'));
			if(ShowDialog() == DialogResult.OK)
			{
				cs = "";
				foreach(DataGridViewRow r in grid.Rows)
					if(!r.IsNewRow && r.Cells[1].Value != null && r.Cells[2].Value != null)
						cs += (r.Cells[0].Value == null ? Texts.Dictionary["And"] : r.Cells[0].Value) + "\t" + r.Cells[1].Value + "\t" + r.Cells[2].Value + "\t" + r.Cells[3].Value + "\n";
			}
			string condition = "";
			foreach(string line in cs.Split('\n'))
			{
				if(line == "")
					continue;
				string[] item = line.Split('\t');
				// Comparison symbols are not in words and pass through unchanged; only Contains
				// maps to like.
				string op = words.ContainsKey(item[2]) ? (string)words[item[2]] : item[2];
				string value = op == "like" ? "%" + item[3] + "%" : item[3];
				// The first row's join word is left out and single quotes in values are doubled.
				// For example, rows (And, Name, Contains, ab'c) and (Or, Code, =, 5) give "name
				// like '%ab''c%' or code = '5'", taking the field names from fields.
				condition += (condition == "" ? "" : " " + words[item[0]] + " ") + fields[item[1]] + " " + op + " '" + value.Replace("'", "''") + "'";
			}
			return condition;
		}

		private static DataGridViewComboBoxColumn Combo(string captionKey, params string[] items)
		{
			DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn();
			column.HeaderText = Texts.Dictionary[captionKey];
			column.Items.AddRange(items);
			return column;
		}
	}
}
