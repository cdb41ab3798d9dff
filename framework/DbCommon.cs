/*
 * Runs SQL through the ADO.NET provider named by the static ProviderName, with a new connection
 * for every call and arguments bound by position as @p0, @p1 and so on. Failures are caught and
 * written to standard error together with the statement; callers get null or 1 instead of an
 * exception. clsSystemObjects builds on this: it reads one object's metadata row from sys_objects
 * and its ordered column list from sys_objectcolumns. These give the list, editor and print forms
 * their select statement, table, order, master field and grid columns.
 */
using System;
using System.Data;
using System.Data.Common;

namespace DbCommon
{
	/// <summary>
	/// 数据库访问：连接由启动程序按配置文件中的数据提供者及连接字符串设置。
	/// </summary>
	public class clsDbCommon
	{
		/// <summary>
		/// Static, so all instances and every form query the same database.
		/// </summary>
		public static string ProviderName = "";
		public static string ConnectionString = "";

		/// <summary>
		/// 执行查询并返回数据集；出错时返回 null。args 依次绑定为 @p0、@p1……
		/// </summary>
		public DataSet GetCachedDataset(string sql, params object[] args)
		{
			try
			{
				DbProviderFactory factory = DbProviderFactories.GetFactory(ProviderName);
				// Fill opens a closed connection itself and closes it again, so this path has no
				// Open call. The using block disposes the connection afterwards.
				using(DbConnection conn = factory.CreateConnection())
				{
					DbDataAdapter adapter = factory.CreateDataAdapter();
					adapter.SelectCommand = CreateCommand(factory, conn, sql, args);
					DataSet ds = new DataSet();
					adapter.Fill(ds);
					return ds;
				}
			}
			catch(Exception e)
			{
				Console.Error.WriteLine(e.Message + " [" + sql + "]");
				return null;
			}
		}

		/// <summary>
		/// 执行命令：成功返回 0，失败返回 1。
		/// </summary>
		public int ExecuteNonQuery(string sql, params object[] args)
		{
			try
			{
				DbProviderFactory factory = DbProviderFactories.GetFactory(ProviderName);
				using(DbConnection conn = factory.CreateConnection())
				{
					DbCommand cmd = CreateCommand(factory, conn, sql, args);
					// Unlike the adapter path, a command needs its connection opened explicitly.
					conn.Open();
					cmd.ExecuteNonQuery();
					// The count of affected rows is discarded, so a statement that matches no rows
					// still returns 0.
					return 0;
				}
			}
			catch(Exception e)
			{
				Console.Error.WriteLine(e.Message + " [" + sql + "]");
				return 1;
			}
		}

		private DbCommand CreateCommand(DbProviderFactory factory, DbConnection conn, string sql, object[] args)
		{
			// The connection string is set here, before the caller opens the connection or the
			// adapter does.
			conn.ConnectionString = ConnectionString;
			DbCommand cmd = conn.CreateCommand();
			cmd.CommandText = sql;
			for(int i = 0 ; i < args.Length ; i ++)
			{
				DbParameter p = factory.CreateParameter();
				// Names follow argument order. For example, args {5, 7} bind @p0=5 and @p1=7, so
				// the SQL must use exactly these names.
				p.ParameterName = "@p" + i.ToString();
				p.Value = args[i];
				cmd.Parameters.Add(p);
			}
			return cmd;
		}
	}

	/// <summary>
	/// 系统对象：按对象编号从元数据表读取其查询语句、排序及各列的标题与宽度。
	/// </summary>
	public class clsSystemObjects : clsDbCommon
	{
		public SystemObjectColumn[] Columns = new SystemObjectColumn[0];
		public string TableName = "";
		public string OrderClause = "";
		public string MasterField = "";
		private string selectClause = "";
		private string reportSql = "";

		public clsSystemObjects(int objectID, string languageTag, int securityLevel, string companyCode)
		{
			DataSet ds = GetCachedDataset("select * from sys_objects where id=@p0", objectID);
			// An unknown id or a failed query leaves every field at its empty default: no columns
			// and empty clauses.
			if(ds == null || ds.Tables[0].Rows.Count == 0) return;
			DataRow row = ds.Tables[0].Rows[0];
			selectClause = row["selectclause"].ToString();
			reportSql = row["reportsql"].ToString();
			TableName = row["tablename"].ToString();
			OrderClause = row["orderclause"].ToString();
			MasterField = row["masterfield"].ToString();
			ds = GetCachedDataset("select * from sys_objectcolumns where objectid=@p0 order by sno", objectID);
			// If only the column query fails, the object keeps its clauses but has no columns.
			if(ds == null) return;
			Columns = new SystemObjectColumn[ds.Tables[0].Rows.Count];
			for(int i = 0 ; i < Columns.Length ; i ++)
			{
				DataRow c = ds.Tables[0].Rows[i];
				// Columns keep the sno order, and ObjectList pairs them with grid columns by
				// position.
				Columns[i] = new SystemObjectColumn(c["fieldname"].ToString(), c["caption"].ToString(), Convert.ToInt32(c["gridcolumnwidth"]));
			}
		}

		public string GenerateSelectClause()
		{
			return selectClause;
		}

		public string GetReportSQL()
		{
			// An empty reportsql falls back to the list query, so printing shows the same rows as
			// the grid.
			return reportSql == "" ? selectClause : reportSql;
		}
	}

	public class SystemObjectColumn
	{
		public string FieldName;
		public string Caption;
		public int GridColumnWidth;

		public SystemObjectColumn(string fieldName, string caption, int gridColumnWidth)
		{
			FieldName = fieldName;
			Caption = caption;
			GridColumnWidth = gridColumnWidth;
		}
	}
}
