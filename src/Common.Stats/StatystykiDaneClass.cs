/*
 * Wraps one Statystyki session record and derives display values from it: the session length from
 * login and logout times, the effective work time parsed from text, and the matching contractor.
 * The contractor is looked up through the injected NHibernate session on every read of Firma.
 * Statystyka must be assigned before any property is read.
 */
using Meltalix;
using Meltalix.DB.Model;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Linq;

namespace Common.Stats
{
    public class StatystykiDaneClass
    {
        private readonly NHibernate.ISession session;

        public StatystykiDaneClass(ISession session) => this.session = session;

        public Meltalix.DB.Model.Statystyki Statystyka { get; set; }

        public TimeSpan CzasPracy
        {
            get
            {
                // A session with no logout yet reports zero. Otherwise CzasLogowania must also
                // hold a value, or reading Value throws.
                if (!this.Statystyka.CzasWylogowania.HasValue)
                    return TimeSpan.Zero;
                TimeSpan timeSpan = TimeSpan.FromMinutes((this.Statystyka.CzasWylogowania.Value - this.Statystyka.CzasLogowania.Value).TotalMinutes);
                // The span is rebuilt from days, hours, minutes and seconds, so any fraction of a
                // second is dropped, e.g. 90.0083 minutes becomes 1:30:00.
                return new TimeSpan(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            }
        }

        public Kontrahenci Firma
        {
            get
            {
                // Matches on NIP. When nothing matches, it returns an empty new Kontrahenci rather
                // than null, so callers can read its fields without a null check.
                return this.session.Query<Kontrahenci>().FirstOrDefault(k => k.NIP == this.Statystyka.Kontrahent) ?? new Kontrahenci();
            }
        }

        public TimeSpan EfektCzasPracy
        {
            get
            {
                if (string.IsNullOrEmpty(this.Statystyka.EfektywnyCzasPracy))
                    return TimeSpan.Zero;
                TimeSpan result;
                // If the text cannot be parsed, TryParse leaves result at TimeSpan.Zero, so bad
                // input reads as no effective time.
                TimeSpan.TryParse(this.Statystyka.EfektywnyCzasPracy, out result);
                return result;
            }
        }
    }
}
