/*
 * Checks two CzasPracyHelper sums in minutes: the lengths of sessions of one statistics type, and
 * the CzasTrwania of registered extra activities. Each is limited to a day range and to an
 * optional user and client.
 */
using Common.Enums;
using Common.Stats.Helpers;
using Meltalix.DB.Model;
using System;
using Xunit;

namespace Common.Stats.Tests
{
    public class CzasPracyTests : DbTest
    {
        private static Statystyki Sesja(string user, string nip, DateTime od, int minut)
        {
            return new Statystyki { User = user, Kontrahent = nip, CzasLogowania = od, CzasWylogowania = od.AddMinutes(minut), Typ = TypStatystyk.KsiegowanieDokumentow };
        }

        [Fact]
        public void GetCzasKsiegowaniaDok_SumaMinutZSesji()
        {
            var d = new DateTime(2024, 3, 4, 8, 0, 0);
            Zapisz(Sesja("jan", "111", d, 30), Sesja("jan", "222", d.AddHours(2), 45), Sesja("ewa", "111", d, 10), Sesja("jan", "111", d.AddDays(5), 100));

            // With both range days set to the session day, sessions at 8:00 and 10:00 still count,
            // 30 + 45 + 10 = 85, and the session five days later is out. Naming jan drops ewa's
            // 10, and also naming client 111 leaves 30.
            Assert.Equal(85, CzasPracyHelper.GetCzasKsiegowaniaDok(Context, TypStatystyk.KsiegowanieDokumentow, d.Date, d.Date, null, null));
            Assert.Equal(75, CzasPracyHelper.GetCzasKsiegowaniaDok(Context, TypStatystyk.KsiegowanieDokumentow, d.Date, d.Date, "jan", null));
            Assert.Equal(30, CzasPracyHelper.GetCzasKsiegowaniaDok(Context, TypStatystyk.KsiegowanieDokumentow, d.Date, d.Date, "jan", "111"));
        }

        [Fact]
        public void GetCzynnosciDodatkowe_SumaCzasuTrwaniaLubZero()
        {
            var jan = new Users { Name = "jan" };
            var ewa = new Users { Name = "ewa" };
            var k = Klient("FIRMA");
            var d = new DateTime(2024, 3, 4, 9, 0, 0);
            Zapisz(jan, ewa, k,
                new RejestrCzynnosciKnt { Users = jan, Kontrahenci = k, Start = d, CzasTrwania = 20 },
                new RejestrCzynnosciKnt { Users = ewa, Kontrahenci = k, Start = d.AddDays(1), CzasTrwania = 15 });

            // The second record starts at 9:00 on the end day and still counts, so 20 + 15 = 35.
            // The user and client IDs select jan's 20, and a range with no records returns 0
            // rather than failing.
            Assert.Equal(35, CzasPracyHelper.GetCzynnosciDodatkowe(Context, d.Date, d.Date.AddDays(1), null, null));
            Assert.Equal(20, CzasPracyHelper.GetCzynnosciDodatkowe(Context, d.Date, d.Date.AddDays(1), jan.ID, k.ID));
            Assert.Equal(0, CzasPracyHelper.GetCzynnosciDodatkowe(Context, d.Date.AddDays(10), d.Date.AddDays(11), null, null));
        }
    }
}
