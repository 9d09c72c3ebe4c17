using Meltalix.Business;
using Meltalix.DB.Model;
using NHibernate;
using Stubs.Hosts;
using System;

namespace Common.Stats.Tests
{
    /// <summary>
    /// Test na własnej bazie stand-in SQL Server
    /// </summary>
    public abstract class DbTest : IDisposable
    {
        private readonly SqlServerDatabase baza = new SqlServerDatabase();

        protected ISession Session => baza.Session;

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

        public void Dispose()
        {
            baza.Dispose();
        }
    }
}
