/*
 * Builds one StatystykaItem per calendar day between two dates, each holding how many DaneFaktury
 * rows have DataSkanowania on that day, optionally for one contractor only. DoAnalize queries
 * through the session given at construction and assigns StatystykaItems only when it finishes, so
 * the property is null before the first call.
 */
using Meltalix.DB.Model;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Stats
{
    public class IloscZeskanowanychDokStatystyka
    {
        public List<StatystykaItem> StatystykaItems { get; private set; }

        private readonly ISession session;
        public IloscZeskanowanychDokStatystyka(ISession session)
        {
            this.session = session;
        }

        public void DoAnalize(DateTime dt_od, DateTime dt_do, string klient)
        {
            var stats = new List<StatystykaItem>();
            // The day count rounds the span away from zero and includes the start day. From
            // midnight of day 1 to noon of day 3 is 2.5 days, which rounds to 3 and gives 4 days,
            // through day 4.
            var days = Convert.ToInt32(Math.Round((dt_do - dt_od).TotalDays, MidpointRounding.AwayFromZero)) + 1;
            Kontrahenci knt = null;
            // "Wszyscy" means no filter. klient must not be null, and a login that matches no
            // contractor also leaves knt null, so all contractors are then counted.
            if (!klient.Equals("Wszyscy"))
            {
                knt = this.session.Query<Kontrahenci>().FirstOrDefault(q => q.OptimaLogin.Equals(klient));
            }
            for (int i = 0; i < days; i++)
            {
                var dt = dt_od.AddDays(i);
                // Each day is cut to midnight and searched as a half-open range up to the next
                // midnight.
                dt = new DateTime(dt.Year, dt.Month, dt.Day);
                var dt_end = dt.AddDays(1);
                dt_end = new DateTime(dt_end.Year, dt_end.Month, dt_end.Day);
                List<DaneFaktury> list = null;
                if (knt == null)
                {
                    list = this.session.Query<DaneFaktury>().Where(q => q.DataSkanowania >= dt && q.DataSkanowania < dt_end).ToList();
                }
                else
                {
                    list = this.session.Query<DaneFaktury>().Where(q => q.DataSkanowania >= dt && q.DataSkanowania < dt_end && q.Kontrahent.ID==knt.ID).ToList();
                }
                stats.Add(new StatystykaItem() { DataZdarzenia = dt, IloscDokMeltalix = list.Count });
            }

            this.StatystykaItems = stats;
        }
    }
}
