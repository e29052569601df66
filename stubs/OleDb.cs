// Stand-in for Jet OLE DB (System.Data.OleDb with Provider=Microsoft.Jet.OLEDB.4.0), which is
// Windows-only and not implemented on Mono. It keeps the classes and members the site calls and
// hands each command on to SQLite through Mono.Data.Sqlite; the connection string's "Data Source"
// names the SQLite file. It takes the Jet SQL the site sends (TOP n, now(), year(), month(), day(),
// ? and @name parameters bound by position) and gives back Jet's types: Long as Int32, Date/Time as
// DateTime, Yes/No as Boolean. Dates are stored as text in the form "yyyy-MM-dd HH:mm:ss".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType { BigInt, Boolean, Char, Date, Integer, LongVarChar, VarChar }

	public sealed class OleDbConnection : DbConnection
	{
		string connectionString;
		internal SqliteConnection Inner;

		static OleDbConnection()
		{
			SqliteFunction.RegisterFunction(typeof(JetNow));
			SqliteFunction.RegisterFunction(typeof(JetYear));
			SqliteFunction.RegisterFunction(typeof(JetMonth));
			SqliteFunction.RegisterFunction(typeof(JetDay));
		}

		public OleDbConnection() { }
		/// <summary>
		/// Any string is accepted here and only its Data Source is read; the real class needs a
		/// Provider keyword and fails on a string without one.
		/// </summary>
		public OleDbConnection(string connectionString) { this.connectionString = connectionString; }

		public override string ConnectionString { get { return connectionString; } set { connectionString = value; } }

		public override string DataSource
		{
			get
			{
				Match m = Regex.Match(connectionString ?? "", @"Data Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
				return m.Success ? m.Groups[1].Value.Trim() : "";
			}
		}

		public override string Database { get { return DataSource; } }
		/// <summary>
		/// A fixed value; the real class reports the version the provider returns.
		/// </summary>
		public override string ServerVersion { get { return "04.00.0000"; } }
		public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }

		public override void Open()
		{
			if (Inner != null) throw new InvalidOperationException("The connection is already open.");
			SqliteConnection c = new SqliteConnection("Data Source=" + DataSource + ";Version=3;FailIfMissing=True;Default Timeout=30");
			c.Open();
			using (SqliteCommand pragma = new SqliteCommand("PRAGMA busy_timeout=30000", c)) pragma.ExecuteNonQuery();
			Inner = c;
		}

		public override void Close()
		{
			if (Inner == null) return;
			Inner.Close();
			Inner.Dispose();
			Inner = null;
		}

		protected override void Dispose(bool disposing) { if (disposing) Close(); base.Dispose(disposing); }
		public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
		/// <summary>
		/// Transactions are refused here, while the real connection's BeginTransaction starts one.
		/// </summary>
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
		public new OleDbCommand CreateCommand() { return new OleDbCommand(null, this); }
		protected override DbCommand CreateDbCommand() { return CreateCommand(); }
	}

	public sealed class OleDbCommand : DbCommand
	{
		OleDbConnection connection;
		readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand() { }
		public OleDbCommand(string cmdText) { CommandText = cmdText; }
		public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; this.connection = connection; }

		public override string CommandText { get; set; }
		/// <summary>
		/// CommandTimeout and CommandType are kept but never used, and they start at 0 instead of
		/// the real defaults of 30 seconds and Text; DesignTimeVisible starts false instead of
		/// true.
		/// </summary>
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		public new OleDbConnection Connection { get { return connection; } set { connection = value; } }
		protected override DbConnection DbConnection { get { return connection; } set { connection = (OleDbConnection)value; } }
		public new OleDbParameterCollection Parameters { get { return parameters; } }
		protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
		/// <summary>
		/// The transaction is stored but never passed to SQLite, so no command runs inside one.
		/// </summary>
		protected override DbTransaction DbTransaction { get; set; }
		/// <summary>
		/// Cancel and Prepare do nothing here; the real ones cancel a running command and prepare
		/// it with the provider.
		/// </summary>
		public override void Cancel() { }
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }

		SqliteCommand ToSqlite()
		{
			if (connection == null || connection.Inner == null) throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
			SqliteCommand cmd = new SqliteCommand(JetSql.Translate(CommandText, parameters.Count), connection.Inner);
			for (int i = 0; i < parameters.Count; i++)
				cmd.Parameters.Add(new SqliteParameter("@p" + i, parameters[i].SqliteValue()));
			return cmd;
		}

		public new OleDbDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
		public new OleDbDataReader ExecuteReader(CommandBehavior behavior) { return new OleDbDataReader(ToSqlite().ExecuteReader(behavior)); }
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(behavior); }
		public override int ExecuteNonQuery() { using (SqliteCommand cmd = ToSqlite()) return cmd.ExecuteNonQuery(); }

		public override object ExecuteScalar()
		{
			using (OleDbDataReader r = ExecuteReader())
				return r.Read() ? r.GetValue(0) : null;
		}
	}

	public sealed class OleDbParameter : DbParameter
	{
		OleDbType? oleDbType;
		public OleDbParameter() { }
		public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
		public OleDbParameter(string name, OleDbType dataType) { ParameterName = name; oleDbType = dataType; }
		public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType) { Size = size; }

		/// <summary>
		/// With no type set, this reads VarChar whatever Value holds, while the real class infers
		/// the type from Value; DbType is also kept apart from it here, whereas the real class
		/// keeps the two in step.
		/// </summary>
		public OleDbType OleDbType { get { return oleDbType ?? OleDbType.VarChar; } set { oleDbType = value; } }
		public override DbType DbType { get; set; }
		/// <summary>
		/// Direction and SourceVersion start at 0, not at the real defaults Input and Current;
		/// Direction, Size and IsNullable are never used when binding.
		/// </summary>
		public override ParameterDirection Direction { get; set; }
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; }
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; }
		public override object Value { get; set; }
		public override void ResetDbType() { oleDbType = null; }

		// The value as SQLite stores it, converted the way OLE DB converts it to the parameter's type.
		internal object SqliteValue()
		{
			object v = Value;
			if (v == null || v is DBNull) return DBNull.Value;
			if (oleDbType.HasValue)
			{
				switch (oleDbType.Value)
				{
					case OleDbType.Integer: return Convert.ToInt32(v, CultureInfo.CurrentCulture);
					case OleDbType.BigInt: return Convert.ToInt64(v, CultureInfo.CurrentCulture);
					case OleDbType.Boolean: return Convert.ToBoolean(v, CultureInfo.CurrentCulture) ? 1 : 0;
					case OleDbType.Date: return JetSql.DateText(Convert.ToDateTime(v, CultureInfo.CurrentCulture));
					default: return Convert.ToString(v, CultureInfo.CurrentCulture);
				}
			}
			if (v is DateTime) return JetSql.DateText((DateTime)v);
			if (v is bool) return (bool)v ? 1 : 0;
			return v;
		}
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		readonly List<OleDbParameter> items = new List<OleDbParameter>();

		public OleDbParameter Add(OleDbParameter value) { items.Add(value); return value; }
		public OleDbParameter Add(string name, OleDbType type) { return Add(new OleDbParameter(name, type)); }
		public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
		public new OleDbParameter this[int index] { get { return items[index]; } set { items[index] = value; } }
		/// <summary>
		/// An unknown name makes IndexOf give -1, so the list throws ArgumentOutOfRangeException,
		/// where the real collection throws IndexOutOfRangeException.
		/// </summary>
		public new OleDbParameter this[string name] { get { return items[IndexOf(name)]; } set { items[IndexOf(name)] = value; } }

		/// <summary>
		/// Null and a parameter already in another collection are both accepted here; the real
		/// collection throws for both.
		/// </summary>
		public override int Add(object value) { items.Add((OleDbParameter)value); return items.Count - 1; }
		public override void AddRange(Array values) { foreach (object v in values) Add(v); }
		public override void Clear() { items.Clear(); }
		public override bool Contains(object value) { return items.Contains((OleDbParameter)value); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
		public override int Count { get { return items.Count; } }
		public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		protected override DbParameter GetParameter(int index) { return items[index]; }
		protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
		public override int IndexOf(object value) { return items.IndexOf((OleDbParameter)value); }
		public override int IndexOf(string parameterName) { return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
		public override void Insert(int index, object value) { items.Insert(index, (OleDbParameter)value); }
		public override bool IsFixedSize { get { return false; } }
		public override bool IsReadOnly { get { return false; } }
		public override bool IsSynchronized { get { return false; } }
		public override void Remove(object value) { items.Remove((OleDbParameter)value); }
		public override void RemoveAt(int index) { items.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
		protected override void SetParameter(int index, DbParameter value) { items[index] = (OleDbParameter)value; }
		protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (OleDbParameter)value; }
		public override object SyncRoot { get { return items; } }
	}

	public sealed class OleDbDataReader : DbDataReader
	{
		readonly SqliteDataReader inner;
		internal OleDbDataReader(SqliteDataReader inner) { this.inner = inner; }

		// Jet's CLR type for a column, from the type SQLite declares for it (or the value an expression gives).
		public override Type GetFieldType(int i)
		{
			string t = (inner.GetDataTypeName(i) ?? "").ToUpperInvariant();
			if (t.Contains("INT")) return typeof(int);
			if (t.Contains("DOUBLE") || t.Contains("REAL") || t.Contains("FLOAT")) return typeof(double);
			if (t.Contains("DATE") || t.Contains("TIME")) return typeof(DateTime);
			if (t.Contains("YESNO") || t.Contains("BOOL") || t.Contains("BIT")) return typeof(bool);
			if (t.Length > 0) return typeof(string);
			Type f = inner.GetFieldType(i);
			return f == typeof(long) ? typeof(int) : f;
		}

		public override object GetValue(int i)
		{
			object v = inner.GetValue(i);
			if (v == null || v is DBNull) return DBNull.Value;
			Type t = GetFieldType(i);
			if (t == typeof(DateTime) && v is string) return JetSql.ParseDate((string)v);
			if (t != typeof(string) && v.GetType() != t)
			{
				try { return Convert.ChangeType(v, t, CultureInfo.InvariantCulture); }
				catch (FormatException) { return v; }
				catch (OverflowException) { return v; }
				catch (InvalidCastException) { return v; }
			}
			return v;
		}

		public override DataTable GetSchemaTable()
		{
			DataTable schema = inner.GetSchemaTable();
			if (schema == null) return null;
			for (int i = 0; i < schema.Rows.Count; i++)
			{
				schema.Rows[i]["DataType"] = GetFieldType(i);
				if ((bool)schema.Rows[i]["IsKey"] && GetFieldType(i) == typeof(int)) schema.Rows[i]["IsAutoIncrement"] = true;
			}
			return schema;
		}

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < n; i++) values[i] = GetValue(i);
			return n;
		}

		public override object this[int i] { get { return GetValue(i); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
		public override int Depth { get { return 0; } }
		public override int FieldCount { get { return inner.FieldCount; } }
		public override bool HasRows { get { return inner.HasRows; } }
		public override bool IsClosed { get { return inner.IsClosed; } }
		public override int RecordsAffected { get { return inner.RecordsAffected; } }
		public override bool Read() { return inner.Read(); }
		public override bool NextResult() { return inner.NextResult(); }
		public override void Close() { inner.Close(); }
		public override string GetName(int i) { return inner.GetName(i); }
		public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
		/// <summary>
		/// Gives the CLR type's name, such as Int32, where the real reader gives the provider's
		/// type name.
		/// </summary>
		public override string GetDataTypeName(int i) { return GetFieldType(i).Name; }
		public override bool IsDBNull(int i) { return inner.IsDBNull(i); }
		public override bool GetBoolean(int i) { return (bool)GetValue(i); }
		public override byte GetByte(int i) { return Convert.ToByte(GetValue(i)); }
		public override long GetBytes(int i, long o, byte[] b, int bo, int l) { return inner.GetBytes(i, o, b, bo, l); }
		public override char GetChar(int i) { return Convert.ToChar(GetValue(i)); }
		public override long GetChars(int i, long o, char[] b, int bo, int l) { return inner.GetChars(i, o, b, bo, l); }
		public override DateTime GetDateTime(int i) { return (DateTime)GetValue(i); }
		public override decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i)); }
		public override double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
		public override float GetFloat(int i) { return Convert.ToSingle(GetValue(i)); }
		public override Guid GetGuid(int i) { return inner.GetGuid(i); }
		public override short GetInt16(int i) { return Convert.ToInt16(GetValue(i)); }
		public override int GetInt32(int i) { return (int)GetValue(i); }
		public override long GetInt64(int i) { return Convert.ToInt64(GetValue(i)); }
		public override string GetString(int i) { return (string)GetValue(i); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
	}

	public sealed class OleDbDataAdapter : DbDataAdapter
	{
		public OleDbDataAdapter() { }
		public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) { SelectCommand = new OleDbCommand(selectCommandText, selectConnection); }

		public new OleDbCommand SelectCommand { get { return (OleDbCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
		public new OleDbCommand InsertCommand { get { return (OleDbCommand)base.InsertCommand; } set { base.InsertCommand = value; } }
		public new OleDbCommand UpdateCommand { get { return (OleDbCommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
		public new OleDbCommand DeleteCommand { get { return (OleDbCommand)base.DeleteCommand; } set { base.DeleteCommand = value; } }

		/// <summary>
		/// This is internal here and is the only update event; the real adapter has public
		/// RowUpdating and RowUpdated events.
		/// </summary>
		internal event EventHandler<RowUpdatingEventArgs> RowUpdating;
		protected override void OnRowUpdating(RowUpdatingEventArgs value) { if (RowUpdating != null) RowUpdating(this, value); }
	}

	public sealed class OleDbCommandBuilder : DbCommandBuilder
	{
		/// <summary>
		/// Only the constructor that takes an adapter sets ConflictOption to OverwriteChanges; the
		/// real builder's default compares all searchable values.
		/// </summary>
		public OleDbCommandBuilder() { }
		// A changed or deleted row is found by its key alone.
		public OleDbCommandBuilder(OleDbDataAdapter adapter) { ConflictOption = ConflictOption.OverwriteChanges; DataAdapter = adapter; }

		/// <summary>
		/// Does nothing here; the real builder sets each parameter's OleDbType, precision and scale
		/// from the schema row.
		/// </summary>
		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
		protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal; }
		protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
		protected override string GetParameterPlaceholder(int parameterOrdinal) { return "?"; }

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			OleDbDataAdapter a = (OleDbDataAdapter)adapter;
			if (adapter == DataAdapter) a.RowUpdating -= Handler; else a.RowUpdating += Handler;
		}

		void Handler(object sender, RowUpdatingEventArgs e) { RowUpdatingHandler(e); }
	}

	// Turns the Jet SQL this site sends into SQLite's.
	static class JetSql
	{
		const string DateFormat = "yyyy-MM-dd HH:mm:ss";
		static readonly Regex Top = new Regex(@"\bselect\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
		static readonly Regex DateLiteral = new Regex(@"^\d{1,4}[-/.]\d{1,2}[-/.]\d{1,4}( \d{1,2}:\d{2}(:\d{2})?( ?[AaPp][Mm])?)?$");

		internal static string DateText(DateTime d) { return d.ToString(DateFormat, CultureInfo.InvariantCulture); }

		internal static DateTime ParseDate(string s)
		{
			DateTime d;
			if (DateTime.TryParseExact(s, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
			return DateTime.Parse(s, CultureInfo.CurrentCulture);
		}

		internal static string Translate(string sql, int parameterCount)
		{
			StringBuilder sb = new StringBuilder();
			int n = 0;
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '\'' || c == '"')
				{
					int j = i + 1;
					while (j < sql.Length && !(sql[j] == c && (j + 1 >= sql.Length || sql[j + 1] != c))) j += sql[j] == c ? 2 : 1;
					string literal = sql.Substring(i, Math.Min(j + 1, sql.Length) - i);
					string inside = literal.Length >= 2 ? literal.Substring(1, literal.Length - 2) : "";
					DateTime d;
					if (c == '\'' && DateLiteral.IsMatch(inside) && DateTime.TryParse(inside, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
						literal = "'" + DateText(d) + "'";
					sb.Append(literal);
					i = j;
				}
				else if (c == '?')
					sb.Append("@p").Append(n++);
				else if (c == '@' && i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_'))
				{
					while (i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_')) i++;
					sb.Append("@p").Append(n++);
				}
				else
					sb.Append(c);
			}
			string s = sb.ToString();
			for (Match m = Top.Match(s); m.Success; m = Top.Match(s))
			{
				s = s.Remove(m.Index, m.Length).Insert(m.Index, "select ");
				int end = ScopeEnd(s, m.Index);
				s = s.Insert(end, " limit " + m.Groups[1].Value);
			}
			return s;
		}

		// Where the select that starts at 'start' ends: its closing parenthesis, or the end of the text.
		static int ScopeEnd(string s, int start)
		{
			int depth = 0;
			for (int i = start; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\'' || c == '"') { int j = s.IndexOf(c, i + 1); i = j < 0 ? s.Length : j; }
				else if (c == '(') depth++;
				else if (c == ')') { if (depth == 0) return i; depth--; }
			}
			string t = s.TrimEnd();
			return t.EndsWith(";") ? t.Length - 1 : t.Length;
		}
	}

	[SqliteFunction(Name = "now", Arguments = 0, FuncType = FunctionType.Scalar)]
	sealed class JetNow : SqliteFunction
	{
		public override object Invoke(object[] args) { return JetSql.DateText(DateTime.Now); }
	}

	abstract class JetDatePart : SqliteFunction
	{
		protected abstract int Part(DateTime d);
		public override object Invoke(object[] args)
		{
			object v = args[0];
			if (v == null || v is DBNull) return DBNull.Value;
			return Part(v is DateTime ? (DateTime)v : JetSql.ParseDate(Convert.ToString(v, CultureInfo.InvariantCulture)));
		}
	}

	[SqliteFunction(Name = "year", Arguments = 1, FuncType = FunctionType.Scalar)]
	sealed class JetYear : JetDatePart { protected override int Part(DateTime d) { return d.Year; } }

	[SqliteFunction(Name = "month", Arguments = 1, FuncType = FunctionType.Scalar)]
	sealed class JetMonth : JetDatePart { protected override int Part(DateTime d) { return d.Month; } }

	[SqliteFunction(Name = "day", Arguments = 1, FuncType = FunctionType.Scalar)]
	sealed class JetDay : JetDatePart { protected override int Part(DateTime d) { return d.Day; } }
}
