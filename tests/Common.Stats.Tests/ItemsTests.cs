/*
 * Checks the values that statistic item classes derive from their own fields, without a database.
 */
using Common.Stats;
using System;
using Xunit;

namespace Common.Stats.Tests
{
    public class ItemsTests
    {
        [Fact]
        public void GroupClass_Wydajnosc_DokumentyNaMinute()
        {
            // 10 invoices in 4 minutes give 2.50 per minute, and zero time gives 0.00 instead of
            // failing.
            Assert.Equal((2.5).ToString("F2"), new GroupClass { WprowadzoneFaktury = 10, CzasPracy = TimeSpan.FromMinutes(4) }.Wydajnosc);
            Assert.Equal((0.0).ToString("F2"), new GroupClass { WprowadzoneFaktury = 0, CzasPracy = TimeSpan.Zero }.Wydajnosc);
        }

        [Fact]
        public void IloscEtatowUmowZlecenItem_RazemITeksty()
        {
            var item = new IloscEtatowUmowZlecenItem { IloscEtatow = 3, KwotaZaEtat = 12.346m, IloscUmowZlecen = 2, KwotaZaZlecenie = 10m, Wlasciciele = 1, KwotaZaWlascieciela = 7.5m };

            // 3 × 12.346 = 37.038 shows as 37.04, and the per-position amount 12.346 shows as
            // 12.35.
            Assert.Equal(37.04m, item.KwotaZaEtatyRazem);
            Assert.Equal(string.Format("{0} ({1} zł)", 37.04m, 12.35m), item.EtatyTxt);
            Assert.Equal(20m, item.KwotaZaZleceniaRazem);
            Assert.Equal(string.Format("{0} ({1} zł)", 20m, 10m), item.ZleceniaTxt);
            Assert.Equal(string.Format("{0} ({1} zł)", 7.5m, 7.5m), item.WlascicieleTxt);
        }

        [Fact]
        public void StatystykaItem_WydajnosciIOkres()
        {
            var item = new StatystykaItem
            {
                DataZdarzenia = new DateTime(2024, 3, 9),
                IloscDokMeltalix = 6, CzasKsiegowaniaMeltalixMs = 120000,
                IloscDokEva = 3, CzasKsiegowaniaEvaMs = 0,
                IloscDokWczesniejPoprawionych = 1, CzasKsiegowaniaPoprawionychMs = 30000,
                IloscDokPoprawionych = 2, CzasPoprawianiaMs = 60000,
            };

            // Times are in milliseconds. 6 documents in 120000 ms (2 min) give 3, Eva with 0 ms
            // gives 0, 1 document in 30000 ms gives 2, and 2 documents in 60000 ms give 2.
            Assert.Equal(3, item.WydajnoscMeltalixDokMin);
            Assert.Equal(0, item.WydajnoscEvaDokMin);
            Assert.Equal(2, item.WydajnoscPoprawioneDokMin);
            Assert.Equal(2, item.WydajnoscPoprawianiaDokMin);
            // The total is 6 + 3 + 1 + 2 documents. FriendlyPeriod shows the day unless the
            // comparison is monthly.
            Assert.Equal(12, item.DokumentyRazem);
            Assert.Equal("2024-03-09", item.FriendlyPeriod);
            item.PorownanieUzytkownikowTyp = PorownanieUzytkownikowTyp.Miesiecznie;
            Assert.Equal(new DateTime(2024, 3, 9).ToString("yyyy.MM"), item.FriendlyPeriod);
        }

        [Fact]
        public void StatsExt_TotalHours2_GodzinyZDni()
        {
            // 1 day, 3 hours and 59 minutes give 27 whole hours; the minutes are dropped, not
            // rounded up.
            Assert.Equal(27, new TimeSpan(1, 3, 59, 0).TotalHours2());
        }
    }
}
