/*
 * Checks daily counts of scanned documents by DataSkanowania, for one client or for all clients.
 */
using Meltalix.DB.Model;
using System;
using System.Linq;
using Xunit;

namespace Common.Stats.Tests
{
    public class IloscZeskanowanychDokTests : DbTest
    {
        [Fact]
        public void DoAnalize_JedenDzienJednaPozycja_KlientAlboWszyscy()
        {
            var a = Klient("FIRMA_A");
            var b = Klient("FIRMA_B");
            var d = new DateTime(2024, 3, 4);
            Zapisz(a, b,
                new DaneFaktury { Kontrahent = a, DataSkanowania = d.AddHours(9) },
                new DaneFaktury { Kontrahent = a, DataSkanowania = d.AddHours(23) },
                new DaneFaktury { Kontrahent = b, DataSkanowania = d.AddHours(10) },
                new DaneFaktury { Kontrahent = a, DataSkanowania = d.AddDays(2) });
            var stat = new IloscZeskanowanychDokStatystyka(Session);

            stat.DoAnalize(d, d.AddDays(2), "FIRMA_A");
            // There is one item per day from the start day to the end day, and the day without
            // scans appears as 0. The scan at 23:00 still counts on d.
            Assert.Equal(new[] { d, d.AddDays(1), d.AddDays(2) }, stat.StatystykaItems.Select(x => x.DataZdarzenia));
            Assert.Equal(new[] { 2, 0, 1 }, stat.StatystykaItems.Select(x => x.IloscDokMeltalix));

            // Wszyscy counts every client, which adds FIRMA_B's scan on d. The same instance's
            // items are replaced rather than appended, so there are still three.
            stat.DoAnalize(d, d.AddDays(2), "Wszyscy");
            Assert.Equal(new[] { 3, 0, 1 }, stat.StatystykaItems.Select(x => x.IloscDokMeltalix));
        }
    }
}
