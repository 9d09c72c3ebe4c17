// Stand-in for SQL Server's behaviour on the SQLite connection of SqlServerDatabase: the commands run
// the library's T-SQL (DATEDIFF(mi, a, b), ISNULL(...)), and an integer that fits in Int32 is read back
// as Int32, as SQL Server's int is
// (an integer column is typed Int32).
using Microsoft.Data.Sqlite;
using NHibernate.Driver;
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Stubs.Hosts
{
    public class SqlServerDriver : DriverBase
    {
        public override DbConnection CreateConnection() => new SqliteConnection();

        public override DbCommand CreateCommand() => new SqlServerCommand(new SqliteCommand());

        public override bool UseNamedPrefixInSql => true;

        public override bool UseNamedPrefixInParameter => true;

        public override string NamedPrefix => "@";

        public override bool SupportsMultipleOpenReaders => false;

        /// <summary>
        /// DATEDIFF(mi, a, b): minute boundaries crossed from a to b, as in SQL Server
        /// </summary>
        public static void AddFunctions(SqliteConnection connection)
        {
            // Only the unit text "mi" is accepted, compared case-sensitively. SQL Server also
            // takes MI, minute, n and other dateparts such as dd or hh; here those throw
            // NotSupportedException.
            connection.CreateFunction<string, DateTime?, DateTime?, long?>("DATEDIFF", (unit, a, b) =>
            {
                if (unit != "mi")
                {
                    throw new NotSupportedException("DATEDIFF: " + unit);
                }
                if (!a.HasValue || !b.HasValue)
                {
                    return null;
                }
                return b.Value.Ticks / TimeSpan.TicksPerMinute - a.Value.Ticks / TimeSpan.TicksPerMinute;
            });
        }

        internal static string FromTSql(string sql)
        {
            // Only DATEDIFF and ISNULL are rewritten; any other T-SQL reaches SQLite unchanged,
            // where SQL Server would run it.
            sql = Regex.Replace(sql, @"\bDATEDIFF\s*\(\s*(\w+)\s*,", "DATEDIFF('$1',", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
        }
    }

    internal class SqlServerCommand : DbCommand
    {
        private readonly SqliteCommand inner;

        public SqlServerCommand(SqliteCommand inner) => this.inner = inner;

        public override string CommandText { get => inner.CommandText; set => inner.CommandText = SqlServerDriver.FromTSql(value ?? string.Empty); }
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
        public override bool DesignTimeVisible { get => inner.DesignTimeVisible; set => inner.DesignTimeVisible = value; }
        public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
        protected override DbConnection DbConnection { get => inner.Connection; set => inner.Connection = (SqliteConnection)value; }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;
        protected override DbTransaction DbTransaction { get => inner.Transaction; set => inner.Transaction = (SqliteTransaction)value; }

        public override void Cancel() => inner.Cancel();
        public override int ExecuteNonQuery() => inner.ExecuteNonQuery();
        public override object ExecuteScalar() => SqlServerDataReader.ToInt32(inner.ExecuteScalar());
        public override void Prepare() => inner.Prepare();
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new SqlServerDataReader(inner.ExecuteReader(behavior));

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    internal class SqlServerDataReader : DbDataReader
    {
        private readonly DbDataReader inner;

        public SqlServerDataReader(DbDataReader inner) => this.inner = inner;

        internal static object ToInt32(object value) => value is long l && l >= int.MinValue && l <= int.MaxValue ? (int)l : value;

        public override object GetValue(int ordinal) => ToInt32(inner.GetValue(ordinal));

        public override Type GetFieldType(int ordinal)
        {
            var type = inner.GetFieldType(ordinal);
            return type == typeof(long) ? typeof(int) : type;
        }

        public override int GetValues(object[] values)
        {
            var count = inner.GetValues(values);
            for (int i = 0; i < count; i++)
            {
                values[i] = ToInt32(values[i]);
            }
            return count;
        }

        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override int Depth => inner.Depth;
        public override int FieldCount => inner.FieldCount;
        public override bool HasRows => inner.HasRows;
        public override bool IsClosed => inner.IsClosed;
        public override int RecordsAffected => inner.RecordsAffected;
        public override bool GetBoolean(int ordinal) => inner.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => inner.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => inner.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => inner.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => inner.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => inner.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => inner.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override float GetFloat(int ordinal) => inner.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => inner.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => inner.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => inner.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => inner.GetInt64(ordinal);
        public override string GetName(int ordinal) => inner.GetName(ordinal);
        public override int GetOrdinal(string name) => inner.GetOrdinal(name);
        public override string GetString(int ordinal) => inner.GetString(ordinal);
        public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
        public override bool NextResult() => inner.NextResult();
        public override bool Read() => inner.Read();

        public override void Close() => inner.Close();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
