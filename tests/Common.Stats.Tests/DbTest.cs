using Meltalix.Business;
using Meltalix.DB.Model;
using NHibernate;
using Stubs.Hosts;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Stats.Tests
{
    /// <summary>
    /// Test na własnej bazie stand-in SQL Server
    /// </summary>
    public abstract class DbTest : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own database, released in
        /// Dispose. Parallel runs are turned off for the assembly.
        /// </summary>
        private readonly SqlServerDatabase baza = new SqlServerDatabase();

        protected ISession Session => baza.Session;

        /// <summary>
        /// Creates a new ContextApp on each read, all over the same session.
        /// </summary>
        protected ContextApp Context => new ContextApp(Session);

        /// <summary>
        /// Zapisuje rekordy i czyści sesję, aby zadanie czytało je z bazy
        /// </summary>
        protected void Zapisz(params object[] rekordy)
        {
            foreach (var r in rekordy)
            {
                Session.Save(r);
            }
            Session.Flush();
            Session.Clear();
        }

        protected static Kontrahenci Klient(string login, string nip = null, Users opiekun = null)
        {
            return new Kontrahenci { OptimaLogin = login, NIP = nip, Users = opiekun };
        }

        /// <summary>
        /// Wiersze wykresu: Argument i Value
        /// </summary>
        protected static Dictionary<string, int> Wiersze(DataTable table)
        {
            // An Argument text that repeats makes ToDictionary throw; Value must hold an int.
            return table.Rows.Cast<DataRow>().ToDictionary(r => r["Argument"].ToString(), r => (int)r["Value"]);
        }

        public void Dispose()
        {
            baza.Dispose();
        }
    }
}
