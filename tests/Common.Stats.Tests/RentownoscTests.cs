/*
 * Checks the profitability analysis. RentownoscWrapper fills a RaportPlItem for one client and one
 * user, and RentownoscWrapperV2 fills a RentownoscItem for one client and month. Both take
 * per-document costs from Konfiguracja in grosze, hourly wages from WynagrodzeniaPrac, client fees
 * and FK document counts from FkProgram. Unless RentownoscWgMiesCzynnosci is set, work-register
 * time comes from the month after the reported one.
 */
using Common.Enums;
using Common.Stats.Items;
using Meltalix.DB.Model;
using Stubs.Hosts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Common.Stats.Tests
{
    public class RentownoscTests : DbTest
    {
        private static readonly DateTime Marzec = new DateTime(2024, 3, 1);
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test starts with an empty FK
        /// program and registers its own firms and documents.
        /// </summary>
        private readonly FkProgram fk = new FkProgram();

        /// <summary>
        /// Koszty w konfiguracji (1,50 zł poprawienie, 0,50 zł skan), klient FIRMA z opłatą 500 + 100 zł w marcu
        /// i pracownik jan z wynagrodzeniem 30 zł/godz.
        /// </summary>
        private (Users, Kontrahenci) ZapiszKlienta(bool wynagrodzenie = true)
        {
            var jan = new Users { Name = "jan" };
            var k = Klient("FIRMA");
            // 30 zł per hour is 0.50 zł per minute, the rate behind jan's costs below. With
            // wynagrodzenie false the record is still saved, but it is not attached to him.
            var placa = new WynagrodzeniaPrac { DataOd = new DateTime(2024, 1, 1), DataDo = new DateTime(2024, 12, 31), Kwota = 30 };
            if (wynagrodzenie)
                jan.WynagrodzeniaPrac.Add(placa);
            Zapisz(placa, jan, k,
                new Konfiguracja { Pole = KonfiguracjaField.RentownoscKosztPoprawiania, Wartosc = "150" },
                new Konfiguracja { Pole = KonfiguracjaField.RentownoscKosztSkanowania, Wartosc = "50" },
                new PlatnosciKnt { Kontrahenci = k, DataOd = new DateTime(2024, 1, 1), DataDo = new DateTime(2024, 12, 31), Kwota = 500, PlatnoscKntTyp = PlatnoscKntTyp.Miesieczna },
                new PlatnoscDodatkowaKnt { Klient = k, Rok = 2024, Miesiac = 3, Kwota = 100 });
            // These are the firm's FK documents: two purchases and one sale in March, plus one
            // purchase in April that March reports must leave out.
            fk.AddFirm("FIRMA", "OPT_FIRMA");
            fk.AddDocument("OPT_FIRMA", Marzec.AddDays(2), TypRejestru.Zakup);
            fk.AddDocument("OPT_FIRMA", Marzec.AddDays(19), TypRejestru.Zakup);
            fk.AddDocument("OPT_FIRMA", Marzec.AddDays(9), TypRejestru.Sprzedaz);
            fk.AddDocument("OPT_FIRMA", Marzec.AddMonths(1), TypRejestru.Zakup);
            return (jan, k);
        }

        private RaportPlItem Raport(Users user, Kontrahenci k, DateTime start, DateTime stop)
        {
            // Zapisz clears the session, so the client and user are loaded again before the
            // analysis. The same FkProgram serves both as the firm lookup and as the document
            // counter.
            var item = new RaportPlItem { Kontrahent = Session.Get<Kontrahenci>(k.ID) };
            new RentownoscWrapper(Context, fk, fk).DoAnalizeAll(new List<RaportPlItem> { item }, start, stop, Session.Get<Users>(user.ID));
            return item;
        }

        [Fact]
        public void RentownoscWrapper_RaportKsiegowego()
        {
            var (jan, k) = ZapiszKlienta();
            var fkDate = Marzec.AddDays(9);
            // There are three documents with one minute of entry each, one of them Eva and
            // corrected. The receipt confirmation, the extra activity and the work-register entry
            // all fall in April, the month after the report.
            Zapisz(
                new DaneFaktury { Kontrahent = k, Local = true, DaneFakturyType = DaneFakturyType.Optima, DataDokumentuFK = fkDate, Zatwierdzil = "jan", CzasWprowadzenia = 60000 },
                new DaneFaktury { Kontrahent = k, Local = true, DaneFakturyType = DaneFakturyType.Optima, DataDokumentuFK = fkDate, Zatwierdzil = "jan", CzasWprowadzenia = 60000 },
                new DaneFaktury { Kontrahent = k, Local = true, DaneFakturyType = DaneFakturyType.Eva, DataDokumentuFK = fkDate, Zatwierdzil = "jan", CzasWprowadzenia = 60000, DataPoprawienia = Marzec.AddDays(11) },
                new PotwierdzeniaOdbDok { Kontrahenci = k, RokMiesiac = "2024-03", DataOdbioru = new DateTime(2024, 4, 3) },
                new RejestrCzynnosciKnt { Users = jan, Kontrahenci = k, Start = new DateTime(2024, 4, 5), CzasTrwania = 20 },
                new RejestrPracy { Users = jan, Kontrahenci = k, Start = new DateTime(2024, 4, 2, 8, 0, 0), Stop = new DateTime(2024, 4, 2, 17, 57, 0), CzasTrwaniaMin = 597 });

            var r = Raport(jan, k, Marzec, Marzec.AddDays(30));

            // Receipt on the 3rd of the next month gives timeliness 1, and the April activity
            // counts as 20 minutes. FK counts two March purchases and one sale, and the fee is 500
            // + 100.
            Assert.Equal((1m, 20m, 2, 1, 600m), (r.Terminowosc, r.CzynnosciDodatkoweCzasPracy, r.IloscDokFkZakup, r.IloscDokFkSprzedaz, r.OplataMiesiecznaKlienta));
            Assert.Equal((3m, 3, 3, 1, 1, 597), (r.EfektywnyCzasPracyMin, r.IloscDokMeltalix, r.IloscDokRazem, r.IloscDokEva, r.IloscDokPoprawionych, r.CzasRCP));
            // Correction costs (1 corrected + 1 Eva) × 1.50 = 3 and scanning 3 × 0.50 = 1.5. RCP
            // costs 597 × 0.50 = 298.5 and booking 3 min × 0.50 = 1.5. KosztPracy adds all four to
            // 304.5.
            Assert.Equal((3m, 1.5m, 298.5m, 1.5m, 304.5m), (r.KosztPoprawiania, r.KosztSkanowania, r.KosztRCP, r.KosztKsiegowania, r.KosztPracy));
            // Profit is 600 − 304.5 = 295.5 and efficiency 600 / 304.5 ≈ 1.97. The 60 matches 600
            // zł over ten hours, which is 597 RCP minutes plus 3 effective minutes.
            Assert.Equal((295.5m, 1.97m, 60m), (r.Zyskownosc, r.Efektywnosc, r.PrzychodRoboczogodzina));

            // kwiecień: ewa 30 zł/godz. do 15., od 16. bez daty końca 60 zł/godz.; RCP i czynności w maju do 31.
            var ewa = new Users { Name = "ewa" };
            // Per minute these wages are 0.50 zł and 1.00 zł. Booking minutes below are priced by
            // the period in which DataDokumentuFK falls.
            ewa.WynagrodzeniaPrac.Add(new WynagrodzeniaPrac { DataOd = new DateTime(2024, 1, 1), DataDo = new DateTime(2024, 4, 15), Kwota = 30 });
            ewa.WynagrodzeniaPrac.Add(new WynagrodzeniaPrac { DataOd = new DateTime(2024, 4, 16), Kwota = 60 });
            Zapisz(ewa.WynagrodzeniaPrac[0], ewa.WynagrodzeniaPrac[1], ewa,
                new DaneFaktury { Kontrahent = k, Local = true, DaneFakturyType = DaneFakturyType.Eva, DataDokumentuFK = new DateTime(2024, 4, 10), Zatwierdzil = "ewa", CzasWprowadzenia = 60000, DataPoprawienia = new DateTime(2024, 4, 10) },
                new DaneFaktury { Kontrahent = k, Local = true, DaneFakturyType = DaneFakturyType.Optima, DataDokumentuFK = new DateTime(2024, 4, 20), Zatwierdzil = "ewa", CzasWprowadzenia = 120000, DataPoprawienia = new DateTime(2024, 4, 30, 12, 0, 0) },
                new RejestrPracy { Users = ewa, Kontrahenci = k, Start = new DateTime(2024, 5, 5, 8, 0, 0), Stop = new DateTime(2024, 5, 5, 9, 0, 0), CzasTrwaniaMin = 60 },
                new RejestrPracy { Users = ewa, Kontrahenci = k, Start = new DateTime(2024, 5, 31, 8, 0, 0), Stop = new DateTime(2024, 5, 31, 8, 30, 0), CzasTrwaniaMin = 30 },
                new RejestrCzynnosciKnt { Users = ewa, Kontrahenci = k, Start = new DateTime(2024, 5, 31, 10, 0, 0), CzasTrwania = 10 });

            r = Raport(ewa, k, new DateTime(2024, 4, 1), new DateTime(2024, 4, 30));

            // księgowanie 1 min * 0,50 + 2 min * 1,00; poprawianie 2 * 1,50 + Eva 1,50; RCP 60 min * 0,50 + 30 min * 1,00
            Assert.Equal((3m, 2.5m, 2, 4.5m), (r.EfektywnyCzasPracyMin, r.KosztKsiegowania, r.IloscDokPoprawionych, r.KosztPoprawiania));
            // The correction at noon on the last day still counts. The May entry on the 5th is
            // priced at the first rate and the one on the 31st at the second.
            Assert.Equal((90, 60m, 10m), (r.CzasRCP, r.KosztRCP, r.CzynnosciDodatkoweCzasPracy));
        }

        [Fact]
        public void RentownoscWrapper_BrakKosztowWKonfiguracji_KomunikatIBezLiczenia()
        {
            var item = new RaportPlItem { Kontrahent = new Kontrahenci() };
            var konsola = Console.Out;
            var komunikat = new StringWriter();
            // The message goes to the console, so output is captured here and restored in finally.
            // Tests run one at a time, so this global redirect reaches no other test.
            Console.SetOut(komunikat);
            try
            {
                new RentownoscWrapper(Context, fk, fk).DoAnalizeAll(new List<RaportPlItem> { item }, Marzec, Marzec, new Users());
            }
            finally
            {
                Console.SetOut(konsola);
            }

            // The message's own lines are joined by \n, and WriteLine adds Environment.NewLine at
            // the end.
            Assert.Equal("Brak ustawionego kosztu skanowania\nBrak ustawionego kosztu poprawiania\nAby ustawić te parametry wejdź w Kongiguracja->Uzytkowe->Pozostałe" + Environment.NewLine, komunikat.ToString());
            // With the costs missing nothing is computed, so timeliness and the fee stay 0.
            Assert.Equal((0m, 0m), (item.Terminowosc, item.OplataMiesiecznaKlienta));
        }

        [Fact]
        public void RentownoscWrapper_BrakWynagrodzenia_Wyjatek()
        {
            // The wage record exists in the database but belongs to no user, so jan has no wage at
            // all.
            var (jan, k) = ZapiszKlienta(wynagrodzenie: false);

            var e = Assert.Throws<Exception>(() => Raport(jan, k, Marzec, Marzec));
            Assert.Equal("Brak wynagrodzenia dla pracownika", e.Message);
        }

        [Fact]
        public void RentownoscWrapper_TerminowoscWgDniaOdbioru()
        {
            var (jan, k) = ZapiszKlienta();
            // do 5. dnia 1; 6.-15. 0,8; później 0,8 mniej 0,1 za dzień po 15., nie mniej niż 0,1
            var dni = new[] { 5, 10, 20, 28 };
            // These are confirmations for the first four months, received in the following month
            // on the 5th, 10th, 20th and 28th.
            Zapisz(dni.Select((d, i) => (object)new PotwierdzeniaOdbDok { Kontrahenci = k, RokMiesiac = new DateTime(2024, 1 + i, 1).ToString("yyyy-MM"), DataOdbioru = new DateTime(2024, 2 + i, d) }).ToArray());

            // The scores are 1, 0.8, 0.8 − 0.5 = 0.3, and 0.8 − 1.3 held at 0.1. Their mean is 2.2
            // / 4 = 0.55. The range's first day of April brings in the fourth month.
            Assert.Equal(0.55m, Raport(jan, k, new DateTime(2024, 1, 1), new DateTime(2024, 4, 1)).Terminowosc);
        }

        [Fact]
        public void GetKosztPracyMinByOkres_DwaOkresyWynagrodzenia()
        {
            var user = new Users();
            user.WynagrodzeniaPrac.Add(new WynagrodzeniaPrac { DataOd = new DateTime(2024, 1, 1), DataDo = new DateTime(2024, 2, 15), Kwota = 60 });
            user.WynagrodzeniaPrac.Add(new WynagrodzeniaPrac { DataOd = new DateTime(2024, 2, 16), DataDo = new DateTime(2024, 12, 31), Kwota = 120 });

            // 60 zł per hour is 1 zł per minute and 120 zł is 2 zł. Periods are clipped to the
            // requested range, so the second one ends at the range's end, not at its own DataDo.
            var okresy = new RentownoscWrapper(Context, fk, fk).GetKosztPracyMinByOkres(user, new DateTime(2024, 1, 1), new DateTime(2024, 3, 31));

            Assert.Equal(new[] { (new DateTime(2024, 1, 1), new DateTime(2024, 2, 15), 1m), (new DateTime(2024, 2, 16), new DateTime(2024, 3, 31), 2m) },
                okresy.Select(o => (o.Key.Start, o.Key.End, o.Value)));
        }
        private RentownoscItem RentownoscKlienta(Kontrahenci k, DateTime miesiac)
        {
            // The item is bound to the reloaded client before the analysis, which runs for a
            // single month passed as both start and stop.
            var item = new RentownoscItem();
            item.Init(Session.Get<Kontrahenci>(k.ID), Session);
            new RentownoscWrapperV2(Context, fk, fk).DoAnalizeAll(new List<RentownoscItem> { item }, miesiac, miesiac);
            return item;
        }

        [Fact]
        public void RentownoscWrapperV2_RentownoscKlienta()
        {
            var (jan, k) = ZapiszKlienta();
            var fkDate = Marzec.AddDays(9);
            // The first two documents are jan's, with 2 and 4 minutes of entry and 1 minute of
            // correction on the first. The third is not local, and the fourth is scanned in April.
            Zapisz(
                new DaneFaktury { Kontrahent = k, Local = true, DataSkanowania = Marzec.AddDays(4), DataDokumentuFK = fkDate, DaneFakturyType = DaneFakturyType.Eva, Zatwierdzil = "jan", CzasWprowadzenia = 120000, CzasPoprawiania = 60000 },
                new DaneFaktury { Kontrahent = k, Local = true, DataSkanowania = Marzec.AddDays(5), DataDokumentuFK = fkDate, Status = DaneFakturyStatus.Poprawiony, TypeDoc = TypRejestruView.Zakup, Zatwierdzil = "jan", CzasWprowadzenia = 240000 },
                new DaneFaktury { Kontrahent = k, DataSkanowania = Marzec.AddDays(5), DataDokumentuFK = fkDate, Status = DaneFakturyStatus.Poprawiony, TypeDoc = TypRejestruView.Sprzedaz },
                new DaneFaktury { Kontrahent = k, Local = true, DataSkanowania = Marzec.AddMonths(1), DataDokumentuFK = Marzec.AddMonths(1), DaneFakturyType = DaneFakturyType.Eva },
                new RejestrPracy { Users = jan, Kontrahenci = k, Start = new DateTime(2024, 3, 10, 8, 0, 0), Stop = new DateTime(2024, 3, 10, 8, 40, 0), CzasTrwaniaMin = 40 },
                new RejestrPracy { Users = jan, Kontrahenci = k, Start = new DateTime(2024, 4, 2, 8, 0, 0), Stop = new DateTime(2024, 4, 2, 9, 30, 0), CzasTrwaniaMin = 90 });

            var r = RentownoscKlienta(k, Marzec);

            // The April Eva document is left out. The corrected purchase and the non-local
            // corrected sale both count. FK gives 2 + 1 = 3.
            Assert.Equal((600m, 1, 1, 1, 3, 2, 1), (r.KwotaZafakturowania, r.DokumentyEva, r.DokumentyPoprawioneZakup, r.DokumentyPoprawioneSprzedaz, r.DokumentyFk, r.DokumentyFkZakup, r.DokumentyFkSprzedaz));
            // Two of the three March scans count, 2 × 0.50 = 1. Correction costs (1 purchase + 1
            // sale + 1 Eva) × 1.50 = 4.5.
            Assert.Equal((2, 1m, 4.5m), (r.DokumentySkanowaneIlosc, r.KosztSkanowania, r.KosztPoprawiania));
            // RCP is April's 90 minutes, not March's 40, at 0.50 zł per minute, so 45.
            Assert.Equal((90, 45m, $"1 godz. 30 min.  * {0.5m} zł/min. "), (r.CzasRCPMinut, r.KosztPracyRCP, r.KosztPracyRCPCalcTxt));
            // Registration prices only the 6 booking minutes (2 + 4), 6 × 0.50 = 3. The next check
            // is KosztPracy = RCP 45 + registration 3 + scanning 1 + correction 4.5 = 53.5, then
            // profit 546.5, margin 546.5 / 600 ≈ 0.91, and 600 zł over 90 + 6 + 1 minutes ≈ 371.13
            // per hour.
            Assert.Equal((6m, 1m, 3m, $"0 godz. 6 min. 0 sec. * {0.5m} zł/min. "), (r.CzasPracyKsiegowanie, r.CzasPracyPoprawianie, r.KosztRejestracji, r.KosztRejestracjiCalcTxt));
            // 600 zł za 97 minut pracy
            Assert.Equal((53.5m, 546.5m, 0.91m, 371.13m), (r.KosztPracy, r.Zyskownosc, r.Efektywnosc, r.Przychod));

            // kwiecień: ewa 30 zł/godz. do 15., od 16. bez daty końca 90 zł/godz. (średnio 1 zł/min.); RCP w maju do 31.
            var ewa = new Users { Name = "ewa" };
            ewa.WynagrodzeniaPrac.Add(new WynagrodzeniaPrac { DataOd = new DateTime(2024, 1, 1), DataDo = new DateTime(2024, 4, 15), Kwota = 30 });
            ewa.WynagrodzeniaPrac.Add(new WynagrodzeniaPrac { DataOd = new DateTime(2024, 4, 16), Kwota = 90 });
            Zapisz(ewa.WynagrodzeniaPrac[0], ewa.WynagrodzeniaPrac[1], ewa,
                new RejestrPracy { Users = ewa, Kontrahenci = k, Start = new DateTime(2024, 5, 31, 8, 0, 0), Stop = new DateTime(2024, 5, 31, 9, 0, 0), CzasTrwaniaMin = 60 });
            r = RentownoscKlienta(k, new DateTime(2024, 4, 1));
            // April's report takes RCP from May: only the 60 minutes on the 31st, priced at one
            // monthly average rate rather than per period, 60 × 1 = 60.
            Assert.Equal((60, 60m), (r.CzasRCPMinut, r.KosztPracyRCP));

            Zapisz(new Konfiguracja { Pole = KonfiguracjaField.RentownoscWgMiesCzynnosci, Wartosc = "True" });
            // With the flag set, RCP comes from the reported month itself, so March counts its own
            // 40 minutes instead of April's 90.
            Assert.Equal(40, RentownoscKlienta(k, Marzec).CzasRCPMinut);
        }

        [Fact]
        public void RentownoscItem_Init_OpisPodatkuFirmyISpolkiCywilnej()
        {
            var firma = Klient("FIRMA");
            firma.PodatnikParametry.Add(new PodatnikParametry { StatusHistoryczny = 0, StatusPodatnika = RodzajDzialalnosci.spolka_cywilna });
            firma.PodatnikParametry.Add(new PodatnikParametry { StatusHistoryczny = 1, StatusPodatnika = RodzajDzialalnosci.firma, PodatekZasada = PodatekDochodowy.podatek_liniowy });
            var spolka = Klient("SPOLKA");
            var parametry = new PodatnikParametry { StatusHistoryczny = 1, StatusPodatnika = RodzajDzialalnosci.spolka_cywilna };
            parametry.PodatnikWspolnicy.Add(new PodatnikWspolnicy { PodatekDochodowyZasada = PodatekDochodowy.ryczalt_ewidencjonowany });
            spolka.PodatnikParametry.Add(parametry);
            Zapisz(firma.PodatnikParametry[0], firma.PodatnikParametry[1], parametry.PodatnikWspolnicy[0], parametry, firma, spolka);

            var f = new RentownoscItem();
            f.Init(Session.Get<Kontrahenci>(firma.ID), Session);
            var s = new RentownoscItem();
            s.Init(Session.Get<Kontrahenci>(spolka.ID), Session);

            // The expected texts come from the entry with StatusHistoryczny 1, not from the
            // partnership entry with 0.
            Assert.Equal(("Firma", "Podatek liniowy"), (f.PodatekZasadaStr, f.PodatekDochodowyRodzaj));
            // The partnership entry has no tax rule of its own, so the tax text comes from its
            // partner.
            Assert.Equal(("Spółka cywilna", "Ryczałt ewidencjonowany"), (s.PodatekZasadaStr, s.PodatekDochodowyRodzaj));
        }
    }
}
