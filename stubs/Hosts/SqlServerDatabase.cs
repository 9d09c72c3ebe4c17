// Stand-in for the program's SQL Server database (no SQL Server can be had here).
// An NHibernate session on an in-memory SQLite database (Microsoft.Data.Sqlite) with the library's
// mapping and the schema made from it by SchemaExport; SqlServerDriver runs the library's T-SQL.
using Meltalix.DB;
using Microsoft.Data.Sqlite;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Tool.hbm2ddl;
using System;

namespace Stubs.Hosts
{
    public class SqlServerDatabase : IDisposable
    {
        private const string ConnectionString = "Data Source=:memory:";
        private static readonly Configuration configuration = CreateConfiguration();
        private static readonly ISessionFactory factory = configuration.BuildSessionFactory();
        private readonly SqliteConnection connection;

        public ISession Session { get; }

        public SqlServerDatabase()
        {
            connection = new SqliteConnection(ConnectionString);
            connection.Open();
            SqlServerDriver.AddFunctions(connection);
            new SchemaExport(configuration).Execute(false, true, false, connection, null);
            Session = factory.WithOptions().Connection(connection).OpenSession();
        }

        private static Configuration CreateConfiguration()
        {
            var cfg = new Configuration();
            cfg.DataBaseIntegration(db =>
            {
                db.Dialect<SQLiteDialect>();
                db.Driver<SqlServerDriver>();
                db.ConnectionString = ConnectionString;
                db.KeywordsAutoImport = Hbm2DDLKeyWords.None;
            });
            cfg.AddMapping(Mapowanie.Utworz());
            return cfg;
        }

        public void Dispose()
        {
            Session.Dispose();
            connection.Dispose();
        }
    }
}
