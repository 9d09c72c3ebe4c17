/*
 * Computes per-client profitability figures over a date range and writes them into each
 * RentownoscItem: billed fees, document counts, the cost of work time logged in RejestrPracy, and
 * the cost of booking documents. DoAnalizeAll checks the configured costs, moves stop to the end
 * of its month and counts the months. For each item it then calls InitParams and
 * DoAnalizeOneClient, which resets the item and runs four calculations in a fixed order. The
 * constructor reads the two unit costs and a month-shift flag from configuration once, and every
 * query goes through the shared context.DbSession.
 */
namespace Common.Stats {
  using Common.Enums;
  using Common.Functions;
  using Common.Stats.Items;
  using Common.Types;
  using Common.UI;
  using Meltalix.Business;
  using Meltalix.Data;
  using Meltalix.Data.Interfaces;
  using Meltalix.DB;
  using Meltalix.DB.Model;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public class RentownoscWrapperV2 {
    private readonly ContextApp context;
    private readonly IProgramFKClass program;
    private readonly IStatsFk statsFk_item;
    private readonly decimal koszt_poprawiania;
    private readonly decimal koszt_skanowania;
    private readonly bool rentownoscWgMiesCzynn;

    public RentownoscWrapperV2(ContextApp context, IStatsFk statsFk_item, IProgramFKClass program) {
      this.context = context;
      this.program = program;
      this.statsFk_item = statsFk_item;
      // Both costs are stored as long values and converted with LongToDecimal; an unset value
      // falls back to 0, which Validate then rejects.
      koszt_poprawiania = ConfiguractionWrapper.GetConfigValue<long>(KonfiguracjaField.RentownoscKosztPoprawiania, context.DbSession, default).LongToDecimal();
      koszt_skanowania = ConfiguractionWrapper.GetConfigValue<long>(KonfiguracjaField.RentownoscKosztSkanowania, context.DbSession, default).LongToDecimal();
      rentownoscWgMiesCzynn = ConfiguractionWrapper.GetConfigValue<bool>(KonfiguracjaField.RentownoscWgMiesCzynnosci, context.DbSession, false);
    }
    /// <summary>
    /// Sprawdza wymagane parametry do liczenia rentownosci
    /// </summary>
    private bool Validate() {
      List<string> reason = new();
      // A zero cost counts as unset, and all reasons are collected so the user sees every missing
      // parameter in one message box.
      if (koszt_skanowania == 0) {
        reason.Add("Brak ustawionego kosztu skanowania");
      }
      if (koszt_poprawiania == 0) {
        reason.Add("Brak ustawionego kosztu poprawiania");
      }
      if (reason.Count > 0) {
        CommonDialogs.MessageBoxInfo(string.Join("\n", reason) + "\nAby ustawić te parametry wejdź w Kongiguracja->Uzytkowe->Pozostałe");
        return false;
      }
      return true;
    }
    public void DoAnalizeAll(List<RentownoscItem> items, DateTime start, DateTime stop) {
      if (!Validate()) {
        return;
      }
      //pierwszy dzień miesiąca do ostatniego dnia miesiąca
      stop = stop.LastMonthDay().EndDay();
      var diffMonths = DiffMonths(start, stop);
      if (items.Count == 0) {
        return;
      }
      foreach (var item in items) {
        item.InitParams(koszt_poprawiania, koszt_skanowania);
        DoAnalizeOneClient(item, start, stop, diffMonths);
      }
    }
    public static int DiffMonths(DateTime start, DateTime end) {
      var difference = DateTimeSpan.CompareDates(start, end);
      // The month containing start is also counted, so if CompareDates reports 0 whole months the
      // result is 1.
      return difference.Months + 1;
    }
    public void DoAnalizeOneClient(RentownoscItem r, DateTime start, DateTime end, int monthsDiff) {
      // Reset must come first because later steps accumulate with += into KosztPracyRCP,
      // KosztRejestracji, the time totals and the calculation texts.
      r.Reset();
      PoliczOplateMiesieczna(r, start, monthsDiff, r.Klient.ID);
      // Documents are filtered by DataDokumentuFK with both bounds inclusive, and this one list
      // feeds both the counts and the booking cost.
      var docs = context.DbSession.Query<DaneFaktury>().Where(x => x.Kontrahent.ID == r.Klient.ID && x.DataDokumentuFK >= start && x.DataDokumentuFK <= end).ToList();
      PoliczIloscDokumentow(r, docs, start, end);
      PoliczCzasPracyRCP(r, start, end);
      PoliczKosztKsiegowania(r, docs, start, end);
    }
    /// <summary>
    /// Liczy opłatę miesięczną za zadany okres
    /// </summary>
    private void PoliczOplateMiesieczna(RentownoscItem r, DateTime start, int month_count, int knt_id) {
      var _start = start.FirstMonthDay();
      decimal summa = 0;
      for (int i = 0; i < month_count; i++) {
        var _end = _start.LastMonthDay();
        // For each month this takes the latest-starting payment that covers the whole month, of
        // monthly, yearly or untyped kind. A payment that begins mid-month does not count for that
        // month, and a yearly amount is added once per month.
        var platnosciKnt = context.DbSession.Query<PlatnosciKnt>().OrderByDescending(q => q.DataOd).FirstOrDefault(t => t.DataOd <= _start && t.DataDo >= _end && t.Kontrahenci.ID == knt_id && (t.PlatnoscKntTyp == PlatnoscKntTyp.Miesieczna || t.PlatnoscKntTyp == PlatnoscKntTyp.Roczna || !t.PlatnoscKntTyp.HasValue));
        if (platnosciKnt != null) {
          summa += platnosciKnt.Kwota;
        }
        // Extra payments are matched by the year and month being processed, not by date range.
        var platnosciKntDod = context.DbSession.Query<PlatnoscDodatkowaKnt>().Where(z => z.Klient.ID == knt_id && z.Rok == _start.Year && z.Miesiac == _start.Month).ToList();
        if (platnosciKntDod.Count > 0) {
          summa += platnosciKntDod.Sum(x => x.Kwota);
        }
        _start = _start.AddMonths(1);
      }
      r.KwotaZafakturowania = summa;
    }

    public void PoliczIloscDokumentow(RentownoscItem r, List<DaneFaktury> docs, DateTime start, DateTime stop) {
      r.DokumentyEva = docs.Count(x => x.DaneFakturyType == DaneFakturyType.Eva);
      r.DokumentyPoprawioneZakup = docs.Count(c => c.Status == DaneFakturyStatus.Poprawiony && c.TypeDoc == TypRejestruView.Zakup);
      r.DokumentyPoprawioneSprzedaz = docs.Count(c => c.Status == DaneFakturyStatus.Poprawiony && c.TypeDoc == TypRejestruView.Sprzedaz);
      // FK counts are fetched only when the firm login maps to a non-empty name; otherwise those
      // fields keep their post-Reset values.
      var optimaKnt = program.GetSqlNameByFirmName(r.Klient.OptimaLogin);
      //Pobranie z bazy FK ilości dokumentów
      if (!string.IsNullOrEmpty(optimaKnt)) {
        r.DokumentyFkZakup = statsFk_item.GetFkDocCount(optimaKnt, start, stop, TypRejestru.Zakup);
        r.DokumentyFkSprzedaz = statsFk_item.GetFkDocCount(optimaKnt, start, stop, TypRejestru.Sprzedaz);
      }
      // This runs a separate query on scan date rather than document date, counting only Local
      // documents.
      r.DokumentySkanowaneIlosc = context.DbSession.Query<DaneFaktury>().Count(x => x.Local && x.Kontrahent.ID == r.Klient.ID && x.DataSkanowania >= start && x.DataSkanowania <= stop);
    }
    public void PoliczCzasPracyRCP(RentownoscItem r, DateTime start, DateTime end) {
      // When the flag is false, the window moves one month later; for Jan 1 to Jan 31 it covers
      // entries from Feb 1 up to before Mar 1.
      var addMonthRcp = rentownoscWgMiesCzynn ? 0 : 1;
      var rcp_prac = context.DbSession.Query<RejestrPracy>().Where(a => a.Kontrahenci.ID == r.Klient.ID && a.Start >= start.AddMonths(addMonthRcp) && a.Stop < end.Date.AddDays(1).AddMonths(addMonthRcp)).ToList();
      r.CzasRCPMinut = rcp_prac.Sum(z => z.CzasTrwaniaMin);
      // Grouping by user prices each worker's minutes at their own rate, and each group appends a
      // "+"-terminated part that is trimmed after the loop.
      foreach (var prac in rcp_prac.GroupBy(x => x.Users)) {
        var cost_prac = PobierzKosztPracyPracownikaMin(prac.Key, start, end);
        var czasTrwaniaProcesu_min = prac.Sum(v => v.CzasTrwaniaMin);
        var czasTrwania = System.TimeSpan.FromMinutes(czasTrwaniaProcesu_min);
        r.KosztPracyRCP += cost_prac * czasTrwaniaProcesu_min;
        r.KosztPracyRCPCalcTxt += $"{czasTrwania.TotalHours2()} godz. {czasTrwania.Minutes} min.  * {Math.Round(cost_prac, 2)} zł/min. +";
      }
      r.KosztPracyRCPCalcTxt = r.KosztPracyRCPCalcTxt.TrimEnd('+');
    }
    public decimal PobierzKosztPracyPracownikaMin(Users user, DateTime start, DateTime end) {
      // Averages the salary records overlapping the range, or open-ended records starting before
      // end, then divides by 60; rates 60 and 90 give 75 / 60 = 1.25 per minute. With no records,
      // DefaultIfEmpty makes the rate 0.
      return user.WynagrodzeniaPrac.Where(a => (a.DataDo >= start && a.DataOd <= end) || (a.DataDo == null && a.DataOd <= end)).Select(x => x.Kwota).DefaultIfEmpty().Average() / 60;
    }
    public void PoliczKosztKsiegowania(RentownoscItem r, List<DaneFaktury> docs, DateTime start, DateTime end) {
      // Only documents with an entry time are included, grouped by the approver's name, which is
      // then matched against Users.Name.
      foreach (var zatwierdzajacy_lista in docs.Where(z => z.CzasWprowadzenia.HasValue).GroupBy(z => z.Zatwierdzil)) {
        var user = context.DbSession.Query<Users>().FirstOrDefault(x => x.Name == zatwierdzajacy_lista.Key);
        // CzasWprowadzenia is in milliseconds, so 90000 ms becomes 1.5 minutes, and at 1.25 per
        // minute that costs 1.88 after rounding.
        TimeSpan timeSpan_book = TimeSpan.FromMilliseconds(zatwierdzajacy_lista.Sum(n => n.CzasWprowadzenia.Value));
        var cost = PobierzKosztPracyPracownikaMin(user, start, end);
        var czasKsieg = (decimal)timeSpan_book.TotalMinutes;
        r.CzasPracyKsiegowanie += czasKsieg;
        // Rounding is applied per approver before summing.
        r.KosztRejestracji += Math.Round(czasKsieg * cost, 2);
        r.KosztRejestracjiCalcTxt += $"{timeSpan_book.TotalHours2()} godz. {timeSpan_book.Minutes} min. {timeSpan_book.Seconds} sec. * {Math.Round(cost, 2)} zł/min. +";
        // Correction time is only totalled here and is not turned into a cost.
        var czasPop = TimeSpan.FromMilliseconds(zatwierdzajacy_lista.Where(m => m.CzasPoprawiania.HasValue).Sum(n => n.CzasPoprawiania.Value));
        r.CzasPracyPoprawianie += Convert.ToDecimal(czasPop.TotalMinutes);
      }
      r.KosztRejestracjiCalcTxt = r.KosztRejestracjiCalcTxt.TrimEnd('+');
    }
  }
}
