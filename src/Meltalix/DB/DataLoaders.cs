/*
 * Loads whole tables into new lists, each call running a fresh query: every Kontrahenci row, and
 * only the Users with Aktywny set.
 */
using Meltalix.DB.Model;
using NHibernate;
using System.Collections.Generic;
using System.Linq;

namespace Meltalix.DB
{
    public static class DataLoaders
    {
        public static List<Kontrahenci> LoadKontrahenci(ISession session)
        {
            return session.Query<Kontrahenci>().ToList();
        }

        public static List<Users> UsersActive(ISession session)
        {
            return session.Query<Users>().Where(q => q.Aktywny).ToList();
        }
    }
}
