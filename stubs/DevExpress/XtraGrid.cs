// Stand-in for the DevExpress control library (XtraGrid), not the real one: a GridControl on a
// DataGridView and a GridView that gives row handles, the new-item row and in-cell editors over
// the bound DataTable, with only the members the Production screens call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	public class GridControl : DataGridView
	{
		object dataSource;
		BaseView mainView;

		public GridControl()
		{
			AutoGenerateColumns = false;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			MultiSelect = false;
			EmbeddedNavigator = new ControlNavigator();
			ViewCollection = new ViewRepositoryCollection();
		}

		public ControlNavigator EmbeddedNavigator { get; private set; }
		public ViewRepositoryCollection ViewCollection { get; private set; }

		public BaseView MainView
		{
			get { return mainView; }
			set
			{
				mainView = value;
				GridView view = value as GridView;
				if (view != null) view.GridControl = this;
			}
		}

		// A DataTable or DataView; the view makes its columns on the first one.
		public new object DataSource
		{
			get { return dataSource; }
			set
			{
				dataSource = value;
				GridView view = mainView as GridView;
				if (view != null) view.Bind(value);
			}
		}

		// The new-item row stays a placeholder (no AddNew on the list): the view appends the data
		// row when a value is written to it.
		protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
		{
		}

		internal void ShowRows(DataView rows)
		{
			base.DataSource = rows;
		}
	}
}

namespace DevExpress.XtraGrid.Repository
{
	public class ViewRepositoryCollection
	{
		public void AddRange(BaseView[] views)
		{
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public class BaseView : Component, ISupportInitialize
	{
		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class GridColumn
	{
		internal readonly DataGridViewColumn Column;
		internal readonly string FieldName;

		internal GridColumn(DataColumn source)
		{
			FieldName = source.ColumnName;
			Column = source.DataType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
			Column.DataPropertyName = FieldName;
			Column.HeaderText = FieldName;
			if (source.DataType == typeof(DateTime)) Column.DefaultCellStyle.Format = "d";
			OptionsColumn = new OptionsColumn();
		}

		public string Caption
		{
			get { return Column.HeaderText; }
			set { Column.HeaderText = value; }
		}

		public int Width
		{
			get { return Column.Width; }
			set { Column.Width = Math.Max(value, Column.MinimumWidth); }
		}

		public bool Visible
		{
			get { return Column.Visible; }
			set { Column.Visible = value; }
		}

		public OptionsColumn OptionsColumn { get; private set; }
		public RepositoryItem ColumnEdit { get; set; }
	}

	public class GridColumnCollection
	{
		internal readonly List<GridColumn> List = new List<GridColumn>();

		public GridColumn this[int index] { get { return List[index]; } }
	}

	public class OptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum NewItemRowPosition { None, Top, Bottom }

	// Row handles are positions in the bound DataView (what the grid shows, in its order). The
	// new-item row, where a new line is typed, is not a data row: its handle is negative, RowCount
	// counts it, and writing a value to it appends a row to the DataTable.
	public class GridView : BaseView
	{
		const int NewItemRowHandle = -2147483647;
		const int InvalidRowHandle = -2147483648;

		GridControl grid;
		DataView rows;
		int focus = InvalidRowHandle;
		GridColumn focusedColumn;
		// Set while the view itself changes the grid, whose events then are not the user's.
		bool busy;
		// The in-cell editor shown over the cell being edited, and that cell.
		Control editor;
		int editRow;
		GridColumn editColumn;
		bool editModified;

		public GridView()
		{
			Columns = new GridColumnCollection();
			Appearance = new GridViewAppearances();
			OptionsBehavior = new GridOptionsBehavior(this);
			OptionsCustomization = new GridOptionsCustomization(this);
			OptionsNavigation = new GridOptionsNavigation();
			OptionsSelection = new GridOptionsSelection(this);
			OptionsView = new GridOptionsView(this);
		}

		public string Name { get; set; }
		public GridViewAppearances Appearance { get; private set; }
		public GridOptionsBehavior OptionsBehavior { get; private set; }
		public GridOptionsCustomization OptionsCustomization { get; private set; }
		public GridOptionsNavigation OptionsNavigation { get; private set; }
		public GridOptionsSelection OptionsSelection { get; private set; }
		public GridOptionsView OptionsView { get; private set; }
		public GridColumnCollection Columns { get; private set; }

		public event KeyEventHandler KeyDown;
		public event EventHandler DoubleClick;

		public GridControl GridControl
		{
			get { return grid; }
			set
			{
				if (grid == value) return;
				grid = value;
				grid.MainView = this;
				grid.CurrentCellChanged += delegate { if (!busy && grid.CurrentCell != null) FocusCell(grid.CurrentCell.RowIndex, grid.CurrentCell.ColumnIndex); };
				grid.CellClick += GridCellClick;
				grid.CellBeginEdit += GridCellBeginEdit;
				grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0 && DoubleClick != null) DoubleClick(this, EventArgs.Empty); };
				grid.KeyDown += delegate(object s, KeyEventArgs e) { if (KeyDown != null) KeyDown(this, e); };
				grid.Scroll += delegate { CloseEditor(); };
				Apply();
			}
		}

		// The row the grid adds to the DataView while its current cell is on the new-item row; it is
		// not a data row until it is committed.
		DataRowView Pending
		{
			get { return rows != null && rows.Count > 0 && rows[rows.Count - 1].IsNew ? rows[rows.Count - 1] : null; }
		}

		int DataRowCount { get { return rows == null ? 0 : Pending != null ? rows.Count - 1 : rows.Count; } }

		bool HasNewItemRow { get { return OptionsView.NewItemRowPosition != NewItemRowPosition.None; } }

		int NoRow { get { return HasNewItemRow ? NewItemRowHandle : InvalidRowHandle; } }

		public int RowCount { get { return DataRowCount + (HasNewItemRow ? 1 : 0); } }

		public int FocusedRowHandle
		{
			get { return IsValidRowHandle(focus) ? focus : NoRow; }
		}

		public GridColumn FocusedColumn { get { return focusedColumn; } }

		public bool IsValidRowHandle(int rowHandle)
		{
			return rowHandle >= 0 && rowHandle < DataRowCount;
		}

		// The cell value (DBNull for NULL), or null for a handle that is no data row.
		public object GetRowCellValue(int rowHandle, GridColumn column)
		{
			return column == null ? null : Cell(rowHandle, column.FieldName);
		}

		public object GetFocusedRowCellValue(string fieldName)
		{
			return Cell(focus, fieldName);
		}

		public object GetFocusedRowCellValue(GridColumn column)
		{
			return GetRowCellValue(focus, column);
		}

		object Cell(int rowHandle, string fieldName)
		{
			if (!IsValidRowHandle(rowHandle) || !rows.Table.Columns.Contains(fieldName)) return null;
			return rows[rowHandle][fieldName];
		}

		// Writes to the bound row, converted to the column's type by the DataRow ("" is NULL for a
		// non-text column). A value for the new-item row first appends that row.
		public void SetRowCellValue(int rowHandle, GridColumn column, object value)
		{
			if (rows == null || column == null || !rows.Table.Columns.Contains(column.FieldName)) return;
			if (rowHandle == NewItemRowHandle && HasNewItemRow)
			{
				rowHandle = CreateRow();
				if (editor != null && editRow == NewItemRowHandle) editRow = rowHandle;
				SetFocus(rowHandle);
			}
			if (!IsValidRowHandle(rowHandle)) return;
			DataColumn dataColumn = rows.Table.Columns[column.FieldName];
			if (value == null || value as string == "" && dataColumn.DataType != typeof(string)) value = DBNull.Value;
			busy = true;
			try
			{
				rows[rowHandle].Row[dataColumn] = value;
				if (grid != null && rowHandle < grid.Rows.Count) grid.InvalidateRow(rowHandle);
			}
			finally
			{
				busy = false;
			}
			if (editor != null && editRow == rowHandle && editColumn == column) LoadEditor();
		}

		// Posts any edit, makes the new-item row a data row of the DataTable and focuses it.
		public void AddNewRow()
		{
			CommitEdit();
			if (rows != null) SetFocus(CreateRow());
		}

		public void DeleteRow(int rowHandle)
		{
			CommitEdit();
			if (!IsValidRowHandle(rowHandle)) return;
			busy = true;
			try
			{
				rows[rowHandle].Delete();
			}
			finally
			{
				busy = false;
			}
			SetFocus(Math.Min(focus, DataRowCount - 1));
		}

		public void MovePrev()
		{
			CommitEdit();
			SetFocus(focus == NewItemRowHandle ? DataRowCount - 1 : focus - 1);
		}

		public void MoveNext()
		{
			CommitEdit();
			if (IsValidRowHandle(focus + 1)) SetFocus(focus + 1);
			else if (IsValidRowHandle(focus) && HasNewItemRow) SetFocus(NewItemRowHandle);
		}

		public int[] GetSelectedRows()
		{
			List<int> selected = new List<int>();
			if (grid != null)
				foreach (DataGridViewCell cell in grid.SelectedCells)
					if (IsValidRowHandle(cell.RowIndex) && !selected.Contains(cell.RowIndex)) selected.Add(cell.RowIndex);
			if (selected.Count == 0 && IsValidRowHandle(focus)) selected.Add(focus);
			selected.Sort();
			return selected.ToArray();
		}

		internal void Bind(object source)
		{
			CloseEditor();
			DataTable table = source as DataTable;
			rows = table != null ? table.DefaultView : source as DataView;
			if (rows != null)
				for (int i = Columns.List.Count; i < rows.Table.Columns.Count; i++)
				{
					GridColumn column = new GridColumn(rows.Table.Columns[i]);
					Columns.List.Add(column);
					if (grid != null) grid.Columns.Add(column.Column);
				}
			Apply();
			busy = true;
			try
			{
				if (grid != null) grid.ShowRows(rows);
			}
			finally
			{
				busy = false;
			}
			focus = DataRowCount > 0 ? 0 : NoRow;
			focusedColumn = null;
		}

		// Applies the options that change how the grid behaves.
		internal void Apply()
		{
			if (grid == null) return;
			grid.AllowUserToAddRows = OptionsBehavior.Editable && HasNewItemRow;
			grid.MultiSelect = OptionsSelection.MultiSelect;
			grid.SelectionMode = OptionsSelection.MultiSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.RowHeaderSelect;
			foreach (GridColumn column in Columns.List)
				column.Column.SortMode = OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
			if (!OptionsBehavior.Editable) CloseEditor();
		}

		// Commits the grid's pending row, or else appends a blank row; returns its handle.
		int CreateRow()
		{
			DataRowView pending = Pending;
			DataRow row = pending != null ? pending.Row : rows.Table.NewRow();
			busy = true;
			try
			{
				if (pending != null) pending.EndEdit();
				else rows.Table.Rows.Add(row);
			}
			finally
			{
				busy = false;
			}
			for (int i = 0; i < rows.Count; i++)
				if (rows[i].Row == row) return i;
			return InvalidRowHandle;
		}

		// Moves the focus to a data row or the new-item row, and the grid's current cell with it.
		void SetFocus(int rowHandle)
		{
			if (!IsValidRowHandle(rowHandle) && !(rowHandle == NewItemRowHandle && HasNewItemRow)) return;
			focus = rowHandle;
			if (grid == null || !grid.IsHandleCreated) return;
			int index = rowHandle == NewItemRowHandle ? grid.NewRowIndex : rowHandle;
			if (index < 0 || index >= grid.Rows.Count) return;
			DataGridViewColumn column = focusedColumn != null && focusedColumn.Visible ? focusedColumn.Column : grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
			if (column == null) return;
			busy = true;
			try
			{
				grid.CurrentCell = grid.Rows[index].Cells[column.Index];
			}
			catch (InvalidOperationException)
			{
				// The grid refuses while it is inside one of its own events; the focus is kept here.
			}
			finally
			{
				busy = false;
			}
		}

		// The user moved to a cell of the grid.
		void FocusCell(int rowIndex, int columnIndex)
		{
			GridColumn column = columnIndex >= 0 && columnIndex < Columns.List.Count ? Columns.List[columnIndex] : null;
			int rowHandle = HandleOf(rowIndex);
			if (editor != null && (rowHandle != editRow || column != editColumn)) CloseEditor();
			if (rowIndex >= 0) focus = rowHandle;
			if (column != null) focusedColumn = column;
		}

		int HandleOf(int rowIndex)
		{
			return rowIndex < DataRowCount ? rowIndex : NoRow;
		}

		bool CanEdit(int columnIndex)
		{
			return OptionsBehavior.Editable && columnIndex >= 0 && columnIndex < Columns.List.Count && Columns.List[columnIndex].OptionsColumn.AllowEdit;
		}

		void GridCellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
			FocusCell(e.RowIndex, e.ColumnIndex);
			if (CanEdit(e.ColumnIndex) && Columns.List[e.ColumnIndex].ColumnEdit != null) ShowEditor(e.RowIndex, e.ColumnIndex);
		}

		void GridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			bool inCell = CanEdit(e.ColumnIndex) && Columns.List[e.ColumnIndex].ColumnEdit != null;
			e.Cancel = inCell || !CanEdit(e.ColumnIndex);
			if (inCell) ShowEditor(e.RowIndex, e.ColumnIndex);
		}

		// Shows the column's editor (a ButtonEdit, ComboBoxEdit or DateEdit) over the cell; its
		// events reach the repository item's handlers with the editor as sender.
		void ShowEditor(int rowIndex, int columnIndex)
		{
			GridColumn column = Columns.List[columnIndex];
			if (editor != null && editColumn == column && editRow == HandleOf(rowIndex)) return;
			CloseEditor();
			FocusCell(rowIndex, columnIndex);
			editRow = focus;
			editColumn = column;
			editModified = false;
			RepositoryItemComboBox comboItem = column.ColumnEdit as RepositoryItemComboBox;
			RepositoryItemDateEdit dateItem = column.ColumnEdit as RepositoryItemDateEdit;
			if (comboItem != null)
			{
				ComboBoxEdit combo = new ComboBoxEdit(comboItem);
				combo.Changed = delegate { Post(combo.SelectedIndex < 0 ? null : combo.Text); };
				editor = combo;
			}
			else if (dateItem != null)
			{
				DateEdit date = new DateEdit(dateItem);
				date.Changed = delegate { Post(date.EditValue); };
				editor = date;
			}
			else
			{
				ButtonEdit button = new ButtonEdit((RepositoryItemButtonEdit)column.ColumnEdit);
				button.AutoSize = false;
				button.TextChanged += delegate { if (!button.Silent) editModified = true; };
				editor = button;
			}
			LoadEditor();
			editor.Bounds = grid.GetCellDisplayRectangle(columnIndex, rowIndex, false);
			editor.Leave += delegate { CloseEditor(); };
			grid.Controls.Add(editor);
			editor.Focus();
		}

		// Shows the edited cell's value in the editor without raising its events.
		void LoadEditor()
		{
			object value = GetRowCellValue(editRow, editColumn);
			ComboBoxEdit combo = editor as ComboBoxEdit;
			DateEdit date = editor as DateEdit;
			ButtonEdit button = editor as ButtonEdit;
			if (combo != null)
			{
				combo.Silent = true;
				combo.SelectedIndex = value == null ? -1 : combo.FindStringExact(value.ToString());
				combo.Silent = false;
			}
			else if (date != null)
			{
				date.Silent = true;
				date.EditValue = value;
				date.Silent = false;
			}
			else
			{
				button.Silent = true;
				button.Text = value == null ? "" : value.ToString();
				button.Silent = false;
			}
			editModified = false;
		}

		// Writes the editor's value to the edited cell; the new-item row becomes a data row.
		void Post(object value)
		{
			SetRowCellValue(editRow, editColumn, value);
			focus = editRow;
		}

		// Closes the in-cell editor; a ButtonEdit whose text the user changed posts it and raises
		// the repository item's Validating.
		void CloseEditor()
		{
			Control closing = editor;
			if (closing == null) return;
			editor = null;
			ButtonEdit button = closing as ButtonEdit;
			if (button != null && editModified)
			{
				focus = editRow;
				SetRowCellValue(editRow, editColumn, button.Text);
				button.Properties.OnValidating(button);
			}
			if (grid != null) grid.Controls.Remove(closing);
		}

		// Closes the in-cell editor and posts the grid's own cell edit.
		void CommitEdit()
		{
			CloseEditor();
			if (grid == null) return;
			busy = true;
			try
			{
				grid.EndEdit();
			}
			catch (InvalidOperationException)
			{
				// Refused inside one of the grid's own events; the grid posts it itself then.
			}
			finally
			{
				busy = false;
			}
		}
	}

	public class GridViewAppearances
	{
		public AppearanceObject ColumnFilterButton { get; } = new AppearanceObject();
		public AppearanceObject ColumnFilterButtonActive { get; } = new AppearanceObject();
		public AppearanceObject Empty { get; } = new AppearanceObject();
		public AppearanceObject EvenRow { get; } = new AppearanceObject();
		public AppearanceObject FilterCloseButton { get; } = new AppearanceObject();
		public AppearanceObject FilterPanel { get; } = new AppearanceObject();
		public AppearanceObject FixedLine { get; } = new AppearanceObject();
		public AppearanceObject FocusedCell { get; } = new AppearanceObject();
		public AppearanceObject FocusedRow { get; } = new AppearanceObject();
		public AppearanceObject FooterPanel { get; } = new AppearanceObject();
		public AppearanceObject GroupButton { get; } = new AppearanceObject();
		public AppearanceObject GroupFooter { get; } = new AppearanceObject();
		public AppearanceObject GroupPanel { get; } = new AppearanceObject();
		public AppearanceObject GroupRow { get; } = new AppearanceObject();
		public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
		public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
		public AppearanceObject HorzLine { get; } = new AppearanceObject();
		public AppearanceObject OddRow { get; } = new AppearanceObject();
		public AppearanceObject Preview { get; } = new AppearanceObject();
		public AppearanceObject Row { get; } = new AppearanceObject();
		public AppearanceObject RowSeparator { get; } = new AppearanceObject();
		public AppearanceObject SelectedRow { get; } = new AppearanceObject();
		public AppearanceObject TopNewRow { get; } = new AppearanceObject();
		public AppearanceObject VertLine { get; } = new AppearanceObject();
	}

	public class GridOptionsBehavior
	{
		readonly GridView view;
		bool editable = true;

		internal GridOptionsBehavior(GridView view)
		{
			this.view = view;
		}

		public bool Editable
		{
			get { return editable; }
			set { editable = value; view.Apply(); }
		}
	}

	public class GridOptionsCustomization
	{
		readonly GridView view;
		bool allowSort = true;

		internal GridOptionsCustomization(GridView view)
		{
			this.view = view;
		}

		public bool AllowFilter { get; set; }
		public bool AllowGroup { get; set; }

		public bool AllowSort
		{
			get { return allowSort; }
			set { allowSort = value; view.Apply(); }
		}
	}

	public class GridOptionsNavigation
	{
		public bool AutoFocusNewRow { get; set; }
	}

	public class GridOptionsSelection
	{
		readonly GridView view;
		bool multiSelect;

		internal GridOptionsSelection(GridView view)
		{
			this.view = view;
		}

		public bool MultiSelect
		{
			get { return multiSelect; }
			set { multiSelect = value; view.Apply(); }
		}
	}

	public class GridOptionsView
	{
		readonly GridView view;
		NewItemRowPosition newItemRowPosition;

		internal GridOptionsView(GridView view)
		{
			this.view = view;
		}

		public bool ColumnAutoWidth { get; set; }
		public bool EnableAppearanceEvenRow { get; set; }
		public bool EnableAppearanceOddRow { get; set; }
		public bool ShowFilterPanel { get; set; }
		public bool ShowGroupPanel { get; set; }

		public NewItemRowPosition NewItemRowPosition
		{
			get { return newItemRowPosition; }
			set { newItemRowPosition = value; view.Apply(); }
		}
	}
}
