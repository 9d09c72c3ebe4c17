/*
 * Checks the audit statistics. AudytClientErrorStat counts erroneous checks per client within a
 * date range. Source counts checked documents and errors per caretaker user for the month of a
 * given date, and its type 0 and type 1 pick different records by different period rules. Wiersze
 * turns the resulting chart rows into name-to-count maps.
 */
using Common.Enums;
using Common.Types;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;
using Xunit;

namespace Common.Stats.Tests
{
    public class AudytTests : DbTest
    {
        private static AudytCheck Check(Kontrahenci k, RodzajZapisu typ, bool blad, string okres = null, DateTime? data = null)
        {
            return new AudytCheck { Kontrahenci = k, Typ = typ, IsError = blad, OkresDokumentu = okres, DataDokumentu = data };
        }

        [Fact]
        public void AudytClientErrorStat_BledyKlientaWZakresie_KlienciBezBleduPominieci()
        {
            var a = Klient("FIRMA_A");
            var b = Klient("FIRMA_B");
            var d = new DateTime(2024, 3, 10);
            Zapisz(a, b,
                Check(a, RodzajZapisu.Wprowadzona, true, data: d), Check(a, RodzajZapisu.Sredkowana, true, data: d.AddDays(5)),
                Check(a, RodzajZapisu.Wprowadzona, true, data: d.AddDays(-20)), Check(a, RodzajZapisu.Wprowadzona, false, data: d),
                Check(b, RodzajZapisu.Wprowadzona, false, data: d));

            // The range runs from five days before d to ten days after it. The errors on d and on
            // d+5 count, while the error 20 days earlier and the non-error checks do not. So
            // FIRMA_A gets 2, and FIRMA_B, with no error, gets no row at all.
            var table = new AudytClientErrorStat(new DateRange(d.AddDays(-5), d.AddDays(10)), Context).LoadData();

            Assert.Equal(new Dictionary<string, int> { ["FIRMA_A"] = 2 }, Wiersze(table));
        }

        [Fact]
        public void Source_Typ0WgOkresuWprowadzonych_Typ1WgDatySredkowanych()
        {
            var jan = new Users { Name = "jan" };
            var ewa = new Users { Name = "ewa" };
            var a = Klient("FIRMA_A", opiekun: jan);
            var b = Klient("FIRMA_B", opiekun: jan);
            var c = Klient("FIRMA_C", opiekun: ewa);
            var bezOpiekuna = Klient("FIRMA_D");
            Zapisz(jan, ewa, a, b, c, bezOpiekuna,
                Check(a, RodzajZapisu.Wprowadzona, true, "202403"), Check(a, RodzajZapisu.Wprowadzona, false, "202403"),
                Check(a, RodzajZapisu.Wprowadzona, true, "202402"), Check(b, RodzajZapisu.Wprowadzona, false, "202403"),
                Check(a, RodzajZapisu.Sredkowana, true, "202403", new DateTime(2024, 3, 10)),
                Check(a, RodzajZapisu.Sredkowana, true, "202403", new DateTime(2024, 4, 1)),
                Check(c, RodzajZapisu.Sredkowana, false, "202403", new DateTime(2024, 3, 31, 15, 0, 0)),
                Check(bezOpiekuna, RodzajZapisu.Wprowadzona, true, "202403"));

            // Type 0 counts only Wprowadzona checks whose OkresDokumentu is the date's month: two
            // for FIRMA_A plus one for FIRMA_B, one of them an error. The February and Sredkowana
            // checks are left out, ewa still gets a zero row, and the client without a caretaker
            // gives none.
            var wprowadzone = new Source(new DateTime(2024, 3, 15), 0);
            wprowadzone.GenerateData(Session);
            Assert.Equal(new Dictionary<string, int> { ["jan"] = 3, ["ewa"] = 0 }, Wiersze(wprowadzone.DockCount));
            Assert.Equal(new Dictionary<string, int> { ["jan"] = 1, ["ewa"] = 0 }, Wiersze(wprowadzone.ErrorCount));

            // Type 1 counts Sredkowana checks by DataDokumentu within the month. The check on the
            // 10th counts, the one on the first of the next month does not, and FIRMA_C's check at
            // 15:00 on the last day still counts for ewa.
            var sredkowane = new Source(new DateTime(2024, 3, 15), 1);
            sredkowane.GenerateData(Session);
            Assert.Equal(new Dictionary<string, int> { ["jan"] = 1, ["ewa"] = 1 }, Wiersze(sredkowane.DockCount));
            Assert.Equal(new Dictionary<string, int> { ["jan"] = 1, ["ewa"] = 0 }, Wiersze(sredkowane.ErrorCount));
        }
    }
}
