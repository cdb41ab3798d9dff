/*
 * Shared helpers for the list and dialog forms. They build a metadata object for an id, fill a
 * grid from it, read selected ids, and make toolbar buttons from dictionary keys. Fill puts
 * together the select clause, an optional filter and the order clause, then labels, sizes or hides
 * the columns by position.
 */
using System.Data;
using System.Windows.Forms;
using DbCommon;
using SystemFramework;

namespace CommonForms
{
	/// <summary>
	/// 按系统对象的元数据把行装入表格：列标题与宽度取自元数据，宽度为 0 的列隐藏。
	/// </summary>
	internal class ObjectList
	{
		public static clsSystemObjects Get(int objectID)
		{
			return new clsSystemObjects(objectID, Global.LanguageTag, Global.SecurityLevel, Global.CompanyCode);
		}

		public static clsSystemObjects Fill(DataGridView grid, int objectID, string filter, params object[] args)
		{
			return Fill(grid, Get(objectID), filter, args);
		}

		/// <summary>
		/// A list filled again keeps the row that was current, where it is still there.
		/// </summary>
		public static clsSystemObjects Fill(DataGridView grid, clsSystemObjects so, string filter, params object[] args)
		{
			int[] current = SelectedIDs(grid, false);
			string sql = so.GenerateSelectClause();
			if(filter != "")
				sql += (sql.IndexOf("where", 0) > 0 ? " and " : " where ") + filter;
			if(so.OrderClause != "")
				sql += " order by " + so.OrderClause;
			DataSet ds = so.GetCachedDataset(sql, args);
			grid.DataSource = ds == null ? null : ds.Tables[0];
			// Grid and metadata columns are paired by index, up to the shorter count. A width of 0
			// or less hides the column.
			for(int i = 0 ; i < grid.Columns.Count && i < so.Columns.Length ; i ++)
			{
				grid.Columns[i].HeaderText = so.Columns[i].Caption;
				grid.Columns[i].Visible = so.Columns[i].GridColumnWidth > 0;
				if(grid.Columns[i].Visible)
					grid.Columns[i].Width = so.Columns[i].GridColumnWidth;
			}
			// Restores the earlier current row by matching the id column, keeping the column index
			// of the grid's current cell.
			foreach(DataGridViewRow r in grid.Rows)
				if(current.Length > 0 && System.Convert.ToInt32(r.Cells["id"].Value) == current[0])
					grid.CurrentCell = r.Cells[grid.CurrentCell.ColumnIndex];
			return so;
		}

		public static DataGridView NewGrid(bool multiSelect)
		{
			DataGridView grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.MultiSelect = multiSelect;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.RowHeadersVisible = false;
			return grid;
		}

		/// <summary>
		/// 表格当前行（或所有选中行）的 id 列。
		/// </summary>
		public static int[] SelectedIDs(DataGridView grid, bool all)
		{
			System.Collections.ArrayList ids = new System.Collections.ArrayList();
			if(all)
			{
				foreach(DataGridViewRow r in grid.Rows)
					if(r.Selected)
						ids.Add(System.Convert.ToInt32(r.Cells["id"].Value));
			}
			else if(grid.CurrentRow != null)
				ids.Add(System.Convert.ToInt32(grid.CurrentRow.Cells["id"].Value));
			// Every grid passed here needs an id column. An empty array means there is no current
			// or selected row.
			return (int[])ids.ToArray(typeof(int));
		}

		public static ToolBarButton Button(string key, string tag)
		{
			// An empty key makes a separator whose tag is also empty, and no case in the click
			// handlers matches it.
			ToolBarButton b = new ToolBarButton(key == "" ? "" : Texts.Dictionary[key]);
			b.Tag = tag;
			if(key == "")
				b.Style = ToolBarButtonStyle.Separator;
			return b;
		}
	}

	internal class Texts
	{
		/// <summary>
		/// Built once from Global.ResourceDll and Global.LanguageTag, so both must be set before
		/// Texts is first used.
		/// </summary>
		public static SystemFramework.Dictionary.Dictionary Dictionary = new SystemFramework.Dictionary.Dictionary(System.Reflection.Assembly.LoadFrom(Global.ResourceDll), Global.LanguageTag);
	}
}
