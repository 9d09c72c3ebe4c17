/*
 * Checks StatystykiMaster in two ways: GetAllStats, which folds login entries into per-user
 * totals, and CreateChartData, which fills TableZbiorczo, TableUser, ZbiorczeStats and UserStats
 * for a date range, a user and an optional company filter. The chart tests share the six invoices
 * from ZapiszFaktury and read table columns through Kolumna.
 */
using Common.Enums;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace Common.Stats.Tests
{
    public class StatystykiMasterTests : DbTest
    {
        private static readonly DateTime Dzien = new DateTime(2024, 3, 4);

        [Fact]
        public void GetAllStats_WydajnoscAktywnychUzytkownikowZDni()
        {
            Zapisz(new Users { Name = "jan", Aktywny = true }, new Users { Name = "ewa", Aktywny = false }, new Users { Name = "bez_wpisow", Aktywny = true }, new Users { Name = "bez_wylogowania", Aktywny = true },
                new Statystyki { User = "jan", CzasLogowania = Dzien.AddHours(8), CzasWylogowania = Dzien.AddHours(10), EfektywnyCzasPracy = "01:30:00", IloscFakturWprowadzonych = 45 },
                new Statystyki { User = "JAN", CzasLogowania = Dzien.AddHours(12), CzasWylogowania = Dzien.AddHours(12.5), IloscFakturWprowadzonych = 15 },
                new Statystyki { User = "jan", CzasLogowania = Dzien.AddDays(1).AddHours(8), CzasWylogowania = Dzien.AddDays(1).AddHours(9), IloscFakturWprowadzonych = 30 },
                new Statystyki { User = "ewa", CzasLogowania = Dzien.AddHours(8), CzasWylogowania = Dzien.AddHours(9), IloscFakturWprowadzonych = 10 },
                new Statystyki { User = "bez_wylogowania", CzasLogowania = Dzien.AddHours(8), IloscFakturWprowadzonych = 5 });

            var stats = StatystykiMaster.GetAllStats(Dzien, Dzien.AddDays(1), Session);

            // ewa is inactive and bez_wpisow has no entries, so only two users are expected. The
            // entry saved as JAN is merged into jan, giving 45 + 15 + 30 = 90 documents over two
            // days.
            Assert.Equal(new[] { "jan", "bez_wylogowania" }, stats.Keys);
            Assert.Equal(90, stats["jan"].WprowadzoneAll);
            Assert.Equal(2, stats["jan"].IloscWpisow);
            // dzień 1: 60 dok / 90 min efektywnego czasu; dzień 2 bez efektywnego czasu: 30 dok / 60 min zalogowania
            Assert.Equal(60.0 / 90 + 0.5, stats["jan"].WydajnoscRzeczywista, 10);
            // 0.58 is the mean of the two daily rates, (0.667 + 0.5) / 2 = 0.583, rounded to two
            // places.
            Assert.Equal(0.58, stats["jan"].GetSredniaRzeczywistaByWpisy());
            // bez czasu wylogowania i efektywnego czasu nie ma z czego liczyć wydajności
            Assert.Equal((5, 1, 0.0), (stats["bez_wylogowania"].WprowadzoneAll, stats["bez_wylogowania"].IloscWpisow, stats["bez_wylogowania"].WydajnoscRzeczywista));
        }

        /// <summary>
        /// Five invoices fall on Dzien: two approved by jan, one Rozliczona_Poprawiona approved by
        /// ewa and corrected by jan, one Przyjeta corrected by jan, and one Poprawiony approved by
        /// jan. A sixth, approved by ewa, falls on the next day.
        /// </summary>
        private (Users, Users) ZapiszFaktury()
        {
            var jan = new Users { Name = "jan" };
            var ewa = new Users { Name = "ewa" };
            var a = Klient("FIRMA_A", "111");
            var b = Klient("FIRMA_B", "222");
            Zapisz(jan, ewa, a, b);
            Zapisz(
                new DaneFaktury { Kontrahent = a, DataSkanowania = Dzien.AddHours(9), Status = DaneFakturyStatus.Rozliczona, Zatwierdzil = "jan", CzasWprowadzenia = 60000 },
                new DaneFaktury { Kontrahent = b, DataSkanowania = Dzien.AddHours(10), Status = DaneFakturyStatus.Rozliczona, Zatwierdzil = "jan", CzasWprowadzenia = 180000 },
                new DaneFaktury { Kontrahent = a, DataSkanowania = Dzien.AddHours(11), Status = DaneFakturyStatus.Rozliczona_Poprawiona, Zatwierdzil = "ewa", CzasWprowadzenia = 120000, Poprawil = jan.ID, CzasPoprawiania = 30000 },
                new DaneFaktury { Kontrahent = a, DataSkanowania = Dzien.AddHours(12), Status = DaneFakturyStatus.Przyjeta, Poprawil = jan.ID, CzasPoprawiania = 90000 },
                new DaneFaktury { Kontrahent = a, DataSkanowania = Dzien.AddHours(13), Status = DaneFakturyStatus.Poprawiony, Zatwierdzil = "jan", CzasWprowadzenia = 60000 },
                new DaneFaktury { Kontrahent = a, DataSkanowania = Dzien.AddDays(1).AddHours(9), Status = DaneFakturyStatus.Rozliczona, Zatwierdzil = "ewa", CzasWprowadzenia = 60000 });
            return (jan, ewa);
        }

        /// <summary>
        /// Reads one column from every row, in table order, as doubles, so the expected arrays need
        /// not match the stored numeric type.
        /// </summary>
        private static double[] Kolumna(DataTable table, string kolumna)
        {
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r[kolumna])).ToArray();
        }

        [Fact]
        public void CreateChartData_WprowadzoneUzytkownikaIZbiorczo()
        {
            ZapiszFaktury();
            var master = new StatystykiMaster(Session);

            master.CreateChartData(Dzien, Dzien.AddDays(1), "", "jan", false);

            // Only Rozliczona and Rozliczona_Poprawiona invoices are expected to count: three on
            // day one and one on day two.
            Assert.Equal(new double[] { 3, 1 }, Kolumna(master.TableZbiorczo, "Value"));
            // Day one has 3 docs over 60000 + 180000 + 120000 ms = 6 min, giving 0.5. Day two has
            // 1 doc over 1 min, giving 1.
            Assert.Equal(new double[] { 0.5, 1 }, Kolumna(master.TableZbiorczo, "DokMinLog"));
            // jan's two counted invoices are both on day one, so there is one row: 2 docs over 1 +
            // 3 min gives 0.5.
            Assert.Equal(new double[] { 2 }, Kolumna(master.TableUser, "Value"));
            Assert.Equal(new double[] { 0.5 }, Kolumna(master.TableUser, "DokMinLog"));
            var z = master.ZbiorczeStats;
            Assert.Equal((4, 3, 1, 2), (z.WprowadzoneAll, z.WprowadzoneZatwierdzone, z.WprowadzonePoprawione, z.IloscDni));
            // 0.6 is three Rozliczona invoices over their 5 minutes. 0.5 is the
            // Rozliczona_Poprawiona invoice over its 120000 ms entry time, not its 30000 ms
            // correction time. 0.75 is the mean of the daily rates 0.5 and 1.
            Assert.Equal(0.6, z.SredniaWydajnosc());
            Assert.Equal(0.8, z.SredniaWydajnoscAll);
            Assert.Equal(0.5, z.SredniaWydajnoscPoprwionych());
            Assert.Equal(0.75, z.GetSredniaRzeczywista());
            Assert.Equal((2, 1, 0.5), (master.UserStats.WprowadzoneAll, master.UserStats.IloscDni, master.UserStats.GetSredniaRzeczywista()));
        }

        [Fact]
        public void CreateChartData_PoprawioneIFiltrFirmy()
        {
            ZapiszFaktury();
            var master = new StatystykiMaster(Session);

            master.CreateChartData(Dzien, Dzien.AddDays(1), "", "jan", true);
            // With the last argument true, counts follow corrections: jan corrected two invoices
            // on day one in 30000 + 90000 ms = 2 min, giving 1 per minute.
            Assert.Equal(new double[] { 2 }, Kolumna(master.TableZbiorczo, "Value"));
            Assert.Equal(new double[] { 1 }, Kolumna(master.TableZbiorczo, "DokMin"));
            Assert.Equal(new double[] { 2 }, Kolumna(master.TableUser, "Value"));
            Assert.Equal((2, 2.0), (master.UserStats.WprowadzoneAll, master.UserStats.EfektywnyCzasPracy));

            // The same master is reused, so each call is expected to rebuild its tables. The
            // lower-case filter still matches FIRMA_B.
            master.CreateChartData(Dzien, Dzien.AddDays(1), "firma_b", "jan", false);
            Assert.Equal(new double[] { 1 }, Kolumna(master.TableUser, "Value"));
            // The company filter narrows only the user table; the collective table keeps the
            // unfiltered 3 and 1.
            Assert.Equal(new double[] { 3, 1 }, Kolumna(master.TableZbiorczo, "Value"));
        }
    }
}
