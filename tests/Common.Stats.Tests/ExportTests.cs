/*
 * Checks the text files that ExportStatToExcel writes: Export puts users in columns and dates in
 * rows, and ExportIloscDok writes one date and count per line.
 */
using Common.Stats;
using Common.Stats.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Common.Stats.Tests
{
    public class ExportTests
    {
        private static StatystykaItem Item(int dzien, int ilosc)
        {
            return new StatystykaItem { DataZdarzenia = new DateTime(2024, 3, dzien), IloscDokMeltalix = ilosc };
        }

        [Fact]
        public void Export_PorownanieUzytkownikow_UzytkownicyWPoziomieOkresyWPionie()
        {
            var plik = Path.GetTempFileName();
            var stats = new Dictionary<string, List<StatystykaItem>>
            {
                ["Kowalski, Jan"] = new List<StatystykaItem> { Item(1, 4), Item(2, 7) },
                ["Nowak"] = new List<StatystykaItem> { Item(1, 1), Item(2, 0) },
            };

            new ExportStatToExcel().Export(plik, stats);

            // The header starts with two spaces and quotes a name containing a comma. Each row
            // then gives the date as yyyy-MM-dd and each user's IloscDokMeltalix.
            Assert.Equal(new[] { "  ,\"Kowalski, Jan\",Nowak", "2024-03-01,4,1", "2024-03-02,7,0" }, File.ReadAllLines(plik));
            File.Delete(plik);
        }

        [Fact]
        public void ExportIloscDok_DataIIloscWWierszu()
        {
            var plik = Path.GetTempFileName();

            new ExportStatToExcel().ExportIloscDok(plik, new List<StatystykaItem> { Item(5, 12), Item(6, 3) });

            // There is no header line here, only the date and count of each item.
            Assert.Equal(new[] { "2024-03-05,12", "2024-03-06,3" }, File.ReadAllLines(plik));
            File.Delete(plik);
        }
    }
}
