/*
 * Checks the document counts from UserStatistic and the time and company values derived by
 * StatystykiDaneClass from a Statystyki entry.
 */
using Meltalix.DB.Model;
using System;
using Xunit;

namespace Common.Stats.Tests
{
    public class UzytkownikTests : DbTest
    {
        [Fact]
        public void UserStatistic_DoWprowadzeniaKlientowOpiekunaIWprowadzone()
        {
            var d = new DateTime(2024, 3, 4, 10, 0, 0);
            var jan = new Users { Name = "jan" };
            var a = Klient("FIRMA_A", opiekun: jan);
            var b = Klient("FIRMA_B");
            // Only doWprowadzenia should count as to-enter. pozaOkresem lies outside the range,
            // and innegoKlienta belongs to a client without jan as opiekun.
            var doWprowadzenia = new DaneFaktury { Kontrahent = a, DataSkanowania = d, PrzetworzonoPlik = false };
            var wprowadzona = new DaneFaktury { Kontrahent = a, DataSkanowania = d.AddDays(1), PrzetworzonoPlik = true };
            var nieKsiegowac = new DaneFaktury { Kontrahent = b, DataSkanowania = d, PrzetworzonoPlik = true, NieKsiegowac = true };
            var pozaOkresem = new DaneFaktury { Kontrahent = a, DataSkanowania = d.AddDays(5), PrzetworzonoPlik = false };
            var innegoKlienta = new DaneFaktury { Kontrahent = b, DataSkanowania = d, PrzetworzonoPlik = false };
            // Wprowadzone is fed from jan.ZeskanowaneFaktury. nieKsiegowac is in that list but
            // flagged NieKsiegowac, so it is expected to be skipped.
            jan.ZeskanowaneFaktury.Add(wprowadzona);
            jan.ZeskanowaneFaktury.Add(nieKsiegowac);
            Zapisz(jan, a, b, doWprowadzenia, wprowadzona, nieKsiegowac, pozaOkresem, innegoKlienta);

            // The range ends at the next day's midnight, yet wprowadzona at 10:00 that day is
            // expected to count.
            var licznik = new UserStatistic(Session.Get<Users>(jan.ID), d.Date, d.Date.AddDays(1)).GetDocumentsCount();

            Assert.Equal(1, licznik.DoWprowadzenia);
            Assert.Equal(1, licznik.Wprowadzone);
        }

        [Fact]
        public void StatystykiDaneClass_CzasPracyFirmaIEfektywnyCzas()
        {
            var d = new DateTime(2024, 3, 4, 8, 0, 0);
            Zapisz(Klient("FIRMA_A", "1111111111"));
            var dane = new StatystykiDaneClass(Session)
            {
                Statystyka = new Statystyki { CzasLogowania = d, CzasWylogowania = d.AddMinutes(105.5), Kontrahent = "1111111111", EfektywnyCzasPracy = "01:20:00" }
            };

            // 105.5 minutes between login and logout gives 1:45:30. Firma is matched by the
            // Kontrahent value, and "01:20:00" gives 80 minutes.
            Assert.Equal(new TimeSpan(1, 45, 30), dane.CzasPracy);
            Assert.Equal("FIRMA_A", dane.Firma.OptimaLogin);
            Assert.Equal(TimeSpan.FromMinutes(80), dane.EfektCzasPracy);

            // Swapping Statystyka on the same object refreshes the derived values: an unknown
            // Kontrahent gives a null OptimaLogin.
            dane.Statystyka = new Statystyki { CzasLogowania = d, CzasWylogowania = d, Kontrahent = "999" };
            Assert.Null(dane.Firma.OptimaLogin);
            Assert.Equal(TimeSpan.Zero, dane.EfektCzasPracy);

            // sesja bez wylogowania nie ma jeszcze czasu pracy
            dane.Statystyka = new Statystyki { CzasLogowania = d };
            Assert.Equal(TimeSpan.Zero, dane.CzasPracy);
        }
    }
}
