/*
 * Seeds an in-memory database through the host class with one user, two clients, scan records and
 * two work-statistics rows. It then runs the scanned-document statistic twice, once per value of
 * klient, exports the last run's items to a CSV file and prints per-user figures from
 * StatystykiMaster. Every read goes through the one session, and only after the seeded data has
 * been flushed and the session cleared.
 */
using Common.Enums;
using Common.Stats;
using Common.Stats.Helper;
using Meltalix.DB.Model;
using Stubs.Hosts;
using System;
using System.IO;

namespace Example
{
    /// <summary>
    /// Statystyki na kilku własnych rekordach w bazie stand-in SQL Server
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The output path is the first argument if one is given, else IloscDok.csv in the temp
            // folder.
            var plik = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "IloscDok.csv");
            var od = new DateTime(2024, 3, 4);
            // @do is midnight two days after od, while the day-2 scans of FIRMA_A fall later that
            // same day.
            var @do = od.AddDays(2);

            using (var baza = new SqlServerDatabase())
            {
                var session = baza.Session;
                var jan = new Users { Name = "jan", Aktywny = true };
                var a = new Kontrahenci { OptimaLogin = "FIRMA_A", NIP = "1111111111", Users = jan };
                var b = new Kontrahenci { OptimaLogin = "FIRMA_B", NIP = "2222222222", Users = jan };
                // jan is saved before the clients because each client row references it through
                // ID_User.
                session.Save(jan);
                session.Save(a);
                session.Save(b);
                // These are the scans per day offset for each client: FIRMA_A gets 3, 0 and 2
                // (five in all) and FIRMA_B gets 1, 4 and 0. The i-th scan of a day is stamped at
                // 9+i o'clock.
                int[] skanyA = { 3, 0, 2 };
                int[] skanyB = { 1, 4, 0 };
                for (int dzien = 0; dzien < 3; dzien++)
                {
                    for (int i = 0; i < skanyA[dzien]; i++)
                        session.Save(new DaneFaktury { Kontrahent = a, DataSkanowania = od.AddDays(dzien).AddHours(9 + i) });
                    for (int i = 0; i < skanyB[dzien]; i++)
                        session.Save(new DaneFaktury { Kontrahent = b, DataSkanowania = od.AddDays(dzien).AddHours(9 + i) });
                }
                session.Save(new Statystyki { User = "jan", Kontrahent = a.NIP, Typ = TypStatystyk.KsiegowanieDokumentow, CzasLogowania = od.AddHours(8), CzasWylogowania = od.AddHours(10), EfektywnyCzasPracy = "01:30:00", IloscFakturWprowadzonych = 45 });
                session.Save(new Statystyki { User = "jan", Kontrahent = b.NIP, Typ = TypStatystyk.KsiegowanieDokumentow, CzasLogowania = od.AddDays(1).AddHours(8), CzasWylogowania = od.AddDays(1).AddHours(9), EfektywnyCzasPracy = "00:40:00", IloscFakturWprowadzonych = 10 });
                // Flush writes the pending inserts. Clear then evicts every loaded object, so
                // later queries build fresh entities and the clients' DaneFaktur bags, never
                // filled in memory here, are loaded from the rows.
                session.Flush();
                session.Clear();

                var stat = new IloscZeskanowanychDokStatystyka(session);
                foreach (var klient in new[] { "FIRMA_A", "Wszyscy" })
                {
                    stat.DoAnalize(od, @do, klient);
                    Console.WriteLine("Zeskanowane dokumenty, " + klient + ":");
                    foreach (var item in stat.StatystykaItems)
                        Console.WriteLine("  " + item.FriendlyPeriod + ": " + item.IloscDokMeltalix);
                }

                // stat still holds the items of the last pass, the one run with "Wszyscy", so the
                // CSV holds those figures.
                new ExportStatToExcel().ExportIloscDok(plik, stat.StatystykaItems);
                Console.WriteLine("CSV: " + plik);
                Console.Write(File.ReadAllText(plik));

                Console.WriteLine("Wydajność użytkowników:");
                foreach (var user in StatystykiMaster.GetAllStats(od, @do, session))
                    Console.WriteLine("  " + user.Key + ": wprowadzone " + user.Value.WprowadzoneAll + ", wpisów " + user.Value.IloscWpisow + ", średnio " + user.Value.GetSredniaRzeczywistaByWpisy() + " dok/min");
            }
        }
    }
}
