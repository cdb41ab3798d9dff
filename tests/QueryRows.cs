using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace Tests
{
	/// <summary>
	/// Lines for the query screens, written straight into the database, every number prefixed with p:
	/// materials p-A (name p甲) and p-B (name p乙'), an unchecked job p-J with a step of each (装配 for A,
	/// 包装 for B), and for each kind of document a pair: number 1 dated today (material A, 装配车间,
	/// 华达电镀) and number 2 dated 2001-06-15 (material B, 电机车间, 精工喷涂): process orders p-P1/2,
	/// finishing orders p-F1/2 (4 of 10 finished, 20 of 20), subcontract orders p-C1/2 (unchecked), receipts p-R1/2 and returns p-T1/2.
	/// </summary>
	public static class QueryRows
	{
		public static void Make(string p)
		{
			Clear(p);
			DateTime old = new DateTime(2001, 6, 15);
			int job = Insert("insert into production_jobforms(formno, formdate, formtype, workcenterid) values(@p0, @p1, 1, 1)", p + "-J", DateTime.Today);
			for(int i = 1 ; i <= 2 ; i ++)
			{
				DateTime date = i == 1 ? DateTime.Today : old;
				int material = Insert("insert into pbom_materials(materialno, materialname, stockunit) values(@p0, @p1, 1)", p + (i == 1 ? "-A" : "-B"), p + (i == 1 ? "甲" : "乙'"));
				int mrp = Insert("insert into production_jobmrps(jobid, materialid, quantity, manufactureqty) values(@p0, @p1, 100, 100)", job, material);
				int step = Insert("insert into production_jobformdetails(jobmrpid, wpid, quantity, manufactureqty, commissionqty) values(@p0, @p1, 100, 100, 100)", mrp, i == 1 ? 1 : 5);
				int form = Insert("insert into production_processforms(formno, formdate, workcenterid) values(@p0, @p1, @p2)", p + "-P" + i, date, i);
				int line = Insert("insert into production_processformdetails(sno, formid, jobdetailid, quantity) values('0001', @p0, @p1, @p2)", form, step, 10 * i);
				form = Insert("insert into production_finishingforms(formno, formdate, workcenterid) values(@p0, @p1, @p2)", p + "-F" + i, date, i);
				Insert("insert into production_finishingformdetails(sno, formid, processformdetailid, quantity) values('0001', @p0, @p1, @p2)", form, line, i == 1 ? 4 : 20);
				form = Insert("insert into production_commissionforms(formno, formdate, processor, currency, paymentmethodid) values(@p0, @p1, @p2, 1, 1)", p + "-C" + i, date, i);
				line = Insert("insert into production_commissionformdetails(sno, formid, jobdetailid, quantity, price, pricingqty) values('0001', @p0, @p1, @p2, 2, @p2)", form, step, 5 * i);
				form = Insert("insert into production_receivecommitments(formno, formdate, processor, ac) values(@p0, @p1, @p2, true)", p + "-R" + i, date, i);
				Insert("insert into production_receivecommitmentdetails(sno, formid, commissiondetailid, quantity) values('0001', @p0, @p1, @p2)", form, line, 5 * i);
				form = Insert("insert into production_receivecommitments(formno, formdate, processor, ac) values(@p0, @p1, @p2, false)", p + "-T" + i, date, i);
				Insert("insert into production_receivecommitmentdetails(sno, formid, commissiondetailid, quantity) values('0001', @p0, @p1, @p2)", form, line, i);
			}
		}

		public static void Clear(string p)
		{
			new DbCommon.clsDbCommon().ExecuteNonQuery(
				"delete from production_receivecommitmentdetails where formid in (select id from production_receivecommitments where formno like @p0 and not ac);"
				+ "delete from production_receivecommitmentdetails where formid in (select id from production_receivecommitments where formno like @p0);"
				+ "delete from production_receivecommitments where formno like @p0;"
				+ "delete from production_commissionformdetails where formid in (select id from production_commissionforms where formno like @p0);"
				+ "delete from production_commissionforms where formno like @p0;"
				+ "delete from production_finishingformdetails where formid in (select id from production_finishingforms where formno like @p0);"
				+ "delete from production_finishingforms where formno like @p0;"
				+ "delete from production_processformdetails where formid in (select id from production_processforms where formno like @p0);"
				+ "delete from production_processforms where formno like @p0;"
				+ "delete from production_jobformdetails where jobmrpid in (select m.id from production_jobmrps m join production_jobforms j on m.jobid = j.id where j.formno like @p0);"
				+ "delete from production_jobmrps where jobid in (select id from production_jobforms where formno like @p0);"
				+ "delete from production_jobforms where formno like @p0;"
				+ "delete from pbom_materials where materialno like @p0", p + "-%");
		}

		private static int Insert(string sql, params object[] args)
		{
			return Convert.ToInt32(Ui.Rows(sql + " returning id", args).Rows[0][0]);
		}

		/// <summary>
		/// The values of a column in the rows the screen's grid shows, sorted.
		/// </summary>
		public static string[] Shown(Form screen, string column)
		{
			List<string> values = new List<string>();
			foreach(DataRow r in Table(screen).Rows)
				values.Add(r[column].ToString());
			values.Sort(StringComparer.Ordinal);
			return values.ToArray();
		}

		public static DataTable Table(Form screen)
		{
			return (DataTable)Ui.Get<GridControl>(screen, "gridControl1").DataSource;
		}

		/// <summary>
		/// In the condition dialog, enters one condition (column caption, operator, value) and confirms.
		/// </summary>
		public static Action<Form> Condition(string field, string op, string value)
		{
			return delegate(Form f)
			{
				Ui.Get<DataGridView>(f, "grid").Rows.Add("并且", field, op, value);
				f.DialogResult = DialogResult.OK;
			};
		}

		/// <summary>
		/// The report preview that the last print opened: its rows and its parameter line.
		/// </summary>
		public static CommonForms.PrintingForm Preview()
		{
			CommonForms.PrintingForm preview = null;
			foreach(Form f in Application.OpenForms)
				if(f is CommonForms.PrintingForm)
					preview = (CommonForms.PrintingForm)f;
			return preview;
		}
	}
}
