/*
 * Checks StatsWrapper.GenereteStat against fixed invoices spread over two consecutive days,
 * reading per-day results from UserStat and ZbiorczeStat, which are both keyed by date. Both tests
 * build their data through ZapiszFaktury, which also fills the EvaAPI check list. The second test
 * also turns on the Eva option and sets the static ContextApp credentials, then restores them.
 */
using Common.Enums;
using Meltalix.Business;
using Meltalix.Business.ExternalApi;
using Meltalix.DB.Model;
using System;
using System.Linq;
using Xunit;

namespace Common.Stats.Tests
{
    public class StatsWrapperTests : DbTest
    {
        private static readonly DateTime Dzien = new DateTime(2024, 3, 4);

        /// <summary>
        /// Saves jan with an Eva login, then five invoices. On Dzien there are two Live ones
        /// approved by jan. On the next day there is an Eva one approved by jan, a Live one
        /// approved by ewa and a Przyjeta one corrected by jan. jan goes in a separate Zapisz call
        /// ahead of the invoices, the last of which refers to jan.ID.
        /// </summary>
        private ContextApp ZapiszFaktury()
        {
            var jan = new Users { Name = "jan", EvaUser = "jan@biuro.pl" };
            Zapisz(jan);
            Zapisz(
                new DaneFaktury { DaneFakturyType = DaneFakturyType.Live, Status = DaneFakturyStatus.Rozliczona, Zatwierdzil = "jan", DataZatwierdzenia = Dzien.AddHours(10), CzasWprowadzenia = 60000 },
                new DaneFaktury { DaneFakturyType = DaneFakturyType.Live, Status = DaneFakturyStatus.Rozliczona_Poprawiona, Zatwierdzil = "jan", DataZatwierdzenia = Dzien.AddHours(11), CzasWprowadzenia = 30000 },
                new DaneFaktury { DaneFakturyType = DaneFakturyType.Eva, Status = DaneFakturyStatus.Rozliczona, Zatwierdzil = "jan", DataZatwierdzenia = Dzien.AddDays(1).AddHours(10) },
                new DaneFaktury { DaneFakturyType = DaneFakturyType.Live, Status = DaneFakturyStatus.Rozliczona, Zatwierdzil = "ewa", DataZatwierdzenia = Dzien.AddDays(1).AddHours(12), CzasWprowadzenia = 60000 },
                new DaneFaktury { DaneFakturyType = DaneFakturyType.Live, Status = DaneFakturyStatus.Przyjeta, Poprawil = jan.ID, DataPoprawienia = Dzien.AddDays(1).AddHours(12), CzasPoprawiania = 120000 });
            // EvaAPI is reached through its type, so its check list is cleared before this
            // fixture's three checks are added: two for jan's login on the second day and one for
            // ewa's.
            EvaAPI.ClearChecks();
            EvaAPI.AddCheck("jan@biuro.pl", Dzien.AddDays(1).AddHours(9));
            EvaAPI.AddCheck("jan@biuro.pl", Dzien.AddDays(1).AddHours(15));
            EvaAPI.AddCheck("ewa@biuro.pl", Dzien.AddDays(1));
            return Context;
        }

        [Fact]
        public void GenereteStat_DzienPoDniuUzytkownikaIZbiorczo()
        {
            var wrapper = new StatsWrapper(ZapiszFaktury());

            wrapper.GenereteStat("jan", Dzien, Dzien.AddDays(1), true, null, null);

            var d1 = wrapper.UserStat[Dzien];
            var d2 = wrapper.UserStat[Dzien.AddDays(1)];
            // Day one splits into separate counters: one approved Live invoice with 60000 ms, and
            // one Rozliczona_Poprawiona with 30000 ms.
            Assert.Equal((1, 60000, 1, 30000), (d1.IloscDokMeltalix, d1.CzasKsiegowaniaMeltalixMs, d1.IloscDokWczesniejPoprawionych, d1.CzasKsiegowaniaPoprawionychMs));
            Assert.Equal((1, 1000, 1, 120000, 0), (d2.IloscDokEva, d2.CzasKsiegowaniaEvaMs, d2.IloscDokPoprawionych, d2.CzasPoprawianiaMs, d2.IloscPoprawionychEva));
            // On day two the collective stats are expected to hold ewa's Live invoice and jan's
            // Eva invoice.
            Assert.Equal((1, 1), (wrapper.ZbiorczeStat[Dzien.AddDays(1)].IloscDokMeltalix, wrapper.ZbiorczeStat[Dzien.AddDays(1)].IloscDokEva));
            var items = wrapper.UserStat.Values.ToList();
            // Each expected average equals documents per minute of recorded time: 1 doc in 60000
            // ms gives 1, 1 in 30000 ms gives 2, 1 Eva doc in 1000 ms gives 60, and 1 correction
            // in 120000 ms gives 0.5.
            Assert.Equal(1, wrapper.PoliczSredniaWydajnoscMeltalixByUser(items));
            Assert.Equal(2, wrapper.PoliczSredniaWydajnoscTrybAsystenckiByUser(items));
            Assert.Equal(60, wrapper.PoliczSredniaWydajnoscEvaByUser(items));
            Assert.Equal(0.5, wrapper.PoliczSredniaWydajnoscPoprawianiaByUser(items));
        }

        [Fact]
        public void GenereteStat_PoprawioneEvaZSerwisuGdyWlaczony()
        {
            var context = ZapiszFaktury();
            context.Vars.EvaEnable = true;
            var wrapper = new StatsWrapper(context);
            try
            {
                ContextApp.EvaApiUser = "";
                // With an empty EvaApiUser, no corrections are expected from the service even
                // though EvaEnable is on.
                wrapper.GenereteStat("jan", Dzien, Dzien.AddDays(1), false, null, null);
                Assert.Equal(0, wrapper.UserStat[Dzien.AddDays(1)].IloscPoprawionychEva);

                ContextApp.EvaApiUser = "meltalix";
                ContextApp.EvaApiPassword = "haslo";
                wrapper.GenereteStat("jan", Dzien, Dzien.AddDays(1), false, null, null);
                Assert.Equal(0, wrapper.UserStat[Dzien].IloscPoprawionychEva);
                // The 2 matches the two checks added for jan's login on the second day. Day one
                // has no checks, and ewa's check does not count for jan.
                Assert.Equal(2, wrapper.UserStat[Dzien.AddDays(1)].IloscPoprawionychEva);
                // With false as the fourth argument, ZbiorczeStat is expected to stay empty,
                // unlike in the first test.
                Assert.Empty(wrapper.ZbiorczeStat);
            }
            finally
            {
                // The credentials are static, so they are reset in finally even when an assertion
                // fails, which keeps them from leaking into other tests.
                ContextApp.EvaApiUser = ContextApp.EvaApiPassword = string.Empty;
            }
        }
    }
}
