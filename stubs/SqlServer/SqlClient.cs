// Stand-in for SQL Server's client (System.Data.SqlClient) over PostgreSQL. An ADO.NET provider
// registered under <system.data><DbProviderFactories> with the invariant name "SqlServerStandIn":
// its command hands every text to Npgsql after rewriting the T-SQL forms that the module sends and
// PostgreSQL lacks, and no others. What PostgreSQL can define itself (getdate(), space(n), + on
// text, boolean compared with 0/1, ...) is defined in sqlserver.sql instead.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn
{
	public sealed class SqlClientFactory : DbProviderFactory
	{
		public static readonly SqlClientFactory Instance = new SqlClientFactory();

		public override DbConnection CreateConnection() { return new SqlConnection(); }
		public override DbCommand CreateCommand() { return new SqlCommand(); }
		/// <summary>
		/// The real SqlClientFactory gives a SqlParameter; this one gives an NpgsqlParameter, the
		/// kind the inner Npgsql command's parameter collection takes.
		/// </summary>
		public override DbParameter CreateParameter() { return new NpgsqlParameter(); }
		public override DbDataAdapter CreateDataAdapter() { return new SqlDataAdapter(); }
	}

	public sealed class SqlConnection : DbConnection
	{
		internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

		public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
		public override string Database { get { return Inner.Database; } }
		public override string DataSource { get { return Inner.DataSource; } }
		public override string ServerVersion { get { return Inner.ServerVersion; } }
		public override ConnectionState State { get { return Inner.State; } }
		public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
		public override void Open() { Inner.Open(); }
		public override void Close() { Inner.Close(); }
		/// <summary>
		/// Hands back Npgsql's own transaction rather than a SqlTransaction as the real
		/// SqlConnection does, and SqlCommand casts any transaction it is given to
		/// NpgsqlTransaction.
		/// </summary>
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }
		protected override DbCommand CreateDbCommand() { return new SqlCommand { Connection = this }; }

		protected override void Dispose(bool disposing)
		{
			if (disposing) Inner.Dispose();
			base.Dispose(disposing);
		}
	}

	public sealed class SqlCommand : DbCommand
	{
		readonly NpgsqlCommand inner = new NpgsqlCommand();
		SqlConnection connection;

		public override string CommandText { get; set; }
		public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
		public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
		protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
		protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (NpgsqlTransaction)value; } }

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set
			{
				connection = (SqlConnection)value;
				inner.Connection = connection == null ? null : connection.Inner;
			}
		}

		public override void Cancel() { inner.Cancel(); }
		protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
		public override int ExecuteNonQuery() { return Ready().ExecuteNonQuery(); }
		public override object ExecuteScalar() { return Ready().ExecuteScalar(); }
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Ready().ExecuteReader(behavior); }
		public override void Prepare() { Ready().Prepare(); }

		NpgsqlCommand Ready()
		{
			// Unlike the real SqlCommand, which sends its text as is, a text command is rewritten
			// by TSql on every execute or prepare, so a CommandText changed in between is picked
			// up; other command types pass through unchanged.
			inner.CommandText = CommandType == CommandType.Text ? TSql.Rewrite(CommandText) : CommandText;
			return inner;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) inner.Dispose();
			base.Dispose(disposing);
		}
	}

	// DbDataAdapter.Fill skips the results without columns, so "insert ...;select @@identity"
	// gives the select's rows as Tables[0].
	public sealed class SqlDataAdapter : DbDataAdapter
	{
	}

	// The rewrites. String literals are set aside first, so text inside quotes is never touched.
	static class TSql
	{
		const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
		static readonly Regex Literal = new Regex("'(?:[^']|'')*'");
		static readonly Regex Placeholder = new Regex("\u0001(\\d+)\u0001");
		static readonly Regex Top = new Regex(@"^(\s*select\s+(?:distinct\s+)?)top\s+(\d+)\s+(.*?)\s*$", Options);
		static readonly Regex Execute = new Regex(@"^\s*exec(?:ute)?\s+([\w.]+)\s*(.*?)\s*$", Options);
		static readonly Regex Identity = new Regex("@@identity", Options);
		static readonly Regex Convert = new Regex(@"\bconvert\s*\(\s*n?varchar\s*\(\s*(\d+)\s*\)\s*,\s*(.+?)\s*,\s*120\s*\)", Options);
		static readonly Regex Like = new Regex(@"\blike\b", Options);
		static readonly Regex Dbo = new Regex(@"\bdbo\.", Options);

		public static string Rewrite(string sql)
		{
			if (sql == null) return null;
			List<string> literals = new List<string>();
			string text = Literal.Replace(sql, m => { literals.Add(m.Value); return "\u0001" + (literals.Count - 1) + "\u0001"; });
			text = Dbo.Replace(text, "");
			text = Identity.Replace(text, "cast(lastval() as integer)");
			text = Convert.Replace(text, "left(to_char($2,'YYYY-MM-DD HH24:MI:SS'),$1)");
			text = Like.Replace(text, "ilike");
			string[] statements = text.Split(';');
			for (int i = 0; i < statements.Length; i++)
			{
				statements[i] = Top.Replace(statements[i], "$1$3 limit $2");
				statements[i] = Execute.Replace(statements[i], "select * from $1($2)");
			}
			text = string.Join(";", statements);
			return Placeholder.Replace(text, m => literals[int.Parse(m.Groups[1].Value)]);
		}
	}
}
