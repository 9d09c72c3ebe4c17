/*
 * Reads the first Konfiguracja row the query returns for a field and converts its text with
 * invariant culture, e.g. "150" becomes 150 as long. A missing row or empty Wartosc gives
 * defaultValue. Text that can't be converted makes Convert.ChangeType throw.
 */
using Common.Enums;
using Meltalix.DB.Model;
using NHibernate;
using System;
using System.Globalization;
using System.Linq;

namespace Meltalix.DB
{
    public static class ConfiguractionWrapper
    {
        public static T GetConfigValue<T>(KonfiguracjaField field, ISession session, T defaultValue = default)
        {
            var konfiguracja = session.Query<Konfiguracja>().FirstOrDefault(q => q.Pole == field);
            if (konfiguracja == null || string.IsNullOrEmpty(konfiguracja.Wartosc))
            {
                return defaultValue;
            }
            return (T)Convert.ChangeType(konfiguracja.Wartosc, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
