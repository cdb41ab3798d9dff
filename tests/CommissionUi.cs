using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Tests
{
	/// <summary>
	/// What the subcontract screens' tests need beyond Ui: working the in-cell editors of a
	/// document's grid, choosing a list's row, and checked job orders with a step to subcontract.
	/// </summary>
	public static class Commission
	{
		public static string NewKey()
		{
			return (DateTime.Now.Ticks / 10000 % 100000000).ToString("00000000");
		}

		/// <summary>
		/// A checked job order (no company prefix, so outside the pipeline figures) with one step 电镀
		/// to subcontract (100) for each new material, priced for SUP002 in RMB per PCS (1.5).
		/// </summary>
		public static void Job(string jobNo, params string[] materialNos)
		{
			DbCommon.clsDbCommon db = new DbCommon.clsDbCommon();
			db.ExecuteNonQuery("insert into production_jobforms(formno, checked) values (@p0, true)", jobNo);
			foreach(string m in materialNos)
				db.ExecuteNonQuery("with m as (insert into pbom_materials(materialno, materialname, standard, stockunit) values (@p1, '委外件', 'T', 1) returning id), "
					+ "r as (insert into production_jobmrps(jobid, materialid, quantity, manufactureqty) select j.id, m.id, 100, 100 from m, production_jobforms j where j.formno=@p0 returning id, materialid), "
					+ "d as (insert into production_jobformdetails(jobmrpid, wpid, quantity, commissionqty) select id, 4, 100, 100 from r) "
					+ "insert into production_commissionprices(processor, materialid, wpid, currency, price, pricingunit) select 2, materialid, 4, 1, 1.5, 1 from r", jobNo, m);
		}

		/// <summary>
		/// A checked subcontract order of SUP002 with one line of 100 for the job step of the
		/// material, of which received is taken in by a receipt (none when 0).
		/// </summary>
		public static void Order(string formNo, string materialNo, int received)
		{
			new DbCommon.clsDbCommon().ExecuteNonQuery("with f as (insert into production_commissionforms(formno, formtype, processor, currency, paymentmethodid, checked) "
				+ "values (@p0, 5, 2, 1, 1, true) returning id), "
				+ "d as (insert into production_commissionformdetails(sno, formid, jobdetailid, quantity, price, pricingunit, pricingqty) "
				+ "select '0001', f.id, j.id, 100, 1.5, 1, 100 from f, production_jobformdetails_view j where j.materialno=@p1 returning id), "
				+ "r as (insert into production_receivecommitments(formno, formtype, processor, storehouseid, stockstaff, ac) select 'R' || @p0, 1, 2, 2, 1, true where @p2 > 0 returning id) "
				+ "insert into production_receivecommitmentdetails(sno, formid, commissiondetailid, quantity, pricingqty) select '0001', r.id, d.id, @p2, @p2 from r, d", formNo, materialNo, received);
		}

		/// <summary>
		/// Clicks a cell of the form's grid (row -1: the new-item row) and returns the in-cell editor
		/// it opens, if any.
		/// </summary>
		public static Control Cell(Form form, int row, int column)
		{
			GridControl grid = Ui.Get<GridControl>(form, "gridControl1");
			typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] {new DataGridViewCellEventArgs(column, row < 0 ? grid.NewRowIndex : row)});
			foreach(Control c in grid.Controls)
				if(c is TextEdit || c is ComboBoxEdit)
					return c;
			return null;
		}

		/// <summary>
		/// Types a text into a cell and leaves it, as a user does.
		/// </summary>
		public static void Type(Form form, int row, int column, string text)
		{
			Cell(form, row, column).Text = text;
			typeof(GridView).GetMethod("CloseEditor", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ui.Get<GridView>(form, "gridView1"), null);
		}

		/// <summary>
		/// Types a value into a plain cell of the form's grid.
		/// </summary>
		public static void Set(Form form, int row, int column, object value)
		{
			Ui.Get<GridControl>(form, "gridControl1").Rows[row].Cells[column].Value = value;
		}

		public static void Key(Form form, Keys key)
		{
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ui.Get<GridControl>(form, "gridControl1"), new object[] {new KeyEventArgs(key)});
		}

		/// <summary>
		/// Makes the list's row whose column shows the value the current one.
		/// </summary>
		public static void Select(Form list, string column, string value)
		{
			DataGridView grid = Ui.Get<DataGridView>(list, "gridForms");
			foreach(DataGridViewRow r in grid.Rows)
				if(r.Cells[column].Value.ToString() == value)
					grid.CurrentCell = r.Cells[column];
		}
	}
}
