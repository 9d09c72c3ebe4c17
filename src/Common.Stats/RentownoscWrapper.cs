/*
 * Fills RaportPlItem rows with profitability figures for one user over a month range. DoAnalizeAll
 * checks that scanning and correction costs are configured, splits the range into periods by the
 * user's WynagrodzeniaPrac entries with a per-minute rate for each, and then runs DoAnalizeOne for
 * every item. DoAnalizeOne first sets the whole-range values, calls Reset, and then adds counts
 * and costs period by period through PoliczKosztPracy. Unit costs and the month-shift flag are
 * read from configuration once, in the constructor.
 */
using Common.Enums;
using Common.Functions;
using Common.Types;
using Common.UI;
using Meltalix.Business;
using Meltalix.DB;
using Meltalix.DB.Model;
using Meltalix.Data.Interfaces;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Stats
{
    public class RentownoscWrapper
    {
        private readonly ContextApp context;
        private readonly IProgramFKClass program;
        private readonly IStatsFk statsFk_item;
        private readonly decimal koszt_poprawiania;
        private readonly decimal koszt_skanowania;
        /// <summary>
        /// When false, PoliczKosztPracy reads RejestrPracy entries from one month after the costed
        /// period. When true, it reads entries from the period itself.
        /// </summary>
        private readonly bool rentownoscWgMiesCzynn;

        public RentownoscWrapper(ContextApp context, IProgramFKClass program, IStatsFk statsFk_item)
        {
            this.context = context;
            this.program = program;
            this.statsFk_item = statsFk_item;
            this.koszt_poprawiania = ConfiguractionWrapper.GetConfigValue<long>(KonfiguracjaField.RentownoscKosztPoprawiania, context.DbSession).LongToDecimal();
            this.koszt_skanowania = ConfiguractionWrapper.GetConfigValue<long>(KonfiguracjaField.RentownoscKosztSkanowania, context.DbSession).LongToDecimal();
            this.rentownoscWgMiesCzynn = ConfiguractionWrapper.GetConfigValue<bool>(KonfiguracjaField.RentownoscWgMiesCzynnosci, context.DbSession, false);
        }

        /// <summary>
        /// Reports all missing unit costs in one message box and returns false, so DoAnalizeAll
        /// changes nothing. The month-shift flag is not checked.
        /// </summary>
        private bool Validate()
        {
            var comments = new List<string>();
            if (this.koszt_skanowania == 0)
            {
                comments.Add("Brak ustawionego kosztu skanowania");
            }
            if (this.koszt_poprawiania == 0)
            {
                comments.Add("Brak ustawionego kosztu poprawiania");
            }
            if (comments.Count > 0)
            {
                CommonDialogs.MessageBoxInfo($"{String.Join("\n", comments)}\nAby ustawić te parametry wejdź w Kongiguracja->Uzytkowe->Pozostałe");
                return false;
            }
            return true;
        }

        public void DoAnalizeAll(List<RaportPlItem> items, DateTime start, DateTime stop, Users user)
        {
            if (!this.Validate())
            {
                return;
            }
            // stop passes through LastMonthDay before the month count and the cost periods are
            // derived from it.
            stop = stop.LastMonthDay();
            var month_count = DiffMonths(start, stop);
            if (items.Count == 0)
            {
                return;
            }
            // Periods and rates are computed once and shared by all items. This throws when the
            // user has no matching pay entry, before any item is touched.
            var koszt_min_pracy = this.GetKosztPracyMinByOkres(user, start, stop);
            foreach (var k in items.ToList())
            {
                this.DoAnalizeOne(k, start, stop, user, month_count, koszt_min_pracy);
            }
        }

        /// <summary>
        /// Maps date ranges to per-minute rates, each being Kwota divided by 60. Several entries
        /// are chained so that each range starts the day after the previous one ended. Entries are
        /// taken in the order WynagrodzeniaPrac yields them.
        /// </summary>
        public Dictionary<DateRange, decimal> GetKosztPracyMinByOkres(Users user, DateTime start, DateTime stop)
        {
            // An entry matches when it overlaps the range, or when it is open-ended and starts on
            // or before stop.
            var koszty_pracy = user.WynagrodzeniaPrac.Where(a =>
                (a.DataDo >= start && a.DataOd <= stop) ||
                (a.DataDo == null && a.DataOd <= stop)
            ).ToList();

            if (koszty_pracy.Count == 0)
            {
                throw new Exception("Brak wynagrodzenia dla pracownika");
            }

            var dict = new Dictionary<DateRange, decimal>();

            if (koszty_pracy.Count == 1)
            {
                // The single entry's own dates are ignored and the whole range gets its rate;
                // Kwota 90 gives 1.5 per minute.
                dict.Add(new DateRange(start, stop), koszty_pracy[0].Kwota / 60);
            }
            else
            {
                var _start = start;
                foreach (var u in koszty_pracy)
                {
                    DateTime _end;
                    // An end after stop is clipped to stop, and an open end becomes stop. For
                    // example, a three-month range with one entry ending after month 1 and one
                    // open-ended entry gives month 1, then months 2–3.
                    if (u.DataDo != null && u.DataDo > stop)
                    {
                        _end = stop;
                    }
                    else
                    {
                        _end = u.DataDo ?? stop;
                    }
                    dict.Add(new DateRange(_start, _end), u.Kwota / 60);
                    _start = _end.AddDays(1);
                }
            }

            return dict;
        }

        /// <summary>
        /// Document and cost fields accumulate over the periods in koszt_min_pracy. month_count
        /// only drives the fee sum.
        /// </summary>
        public void DoAnalizeOne(RaportPlItem k, DateTime start, DateTime stop, Users user, int month_count, Dictionary<DateRange, decimal> koszt_min_pracy)
        {
            k.Terminowosc = this.GetTerminowosc(k.Kontrahent.ID, start, stop);
            k.CzynnosciDodatkoweCzasPracy = this.GetCzasPracyCzynnosciDod(start, stop, user, k.Kontrahent);

            // FK counts are set only when the FK program resolves a name for the contractor's
            // login. Otherwise the item keeps its earlier values, since Reset does not clear them.
            var fk_name = this.program.GetSqlNameByFirmName(k.Kontrahent.OptimaLogin);
            if (!string.IsNullOrEmpty(fk_name))
            {
                k.IloscDokFkZakup = this.statsFk_item.GetFkDocCount(fk_name, start, stop, TypRejestru.Zakup);
                k.IloscDokFkSprzedaz = this.statsFk_item.GetFkDocCount(fk_name, start, stop, TypRejestru.Sprzedaz);
            }
            k.OplataMiesiecznaKlienta = this.PlatnoscByMonths(start, month_count, k.Kontrahent.ID);
            // Reset must come after the whole-range assignments and before the loop. It clears the
            // per-period accumulators so repeated calls do not add up, and it keeps the values set
            // above.
            k.Reset();
            foreach (var kp in koszt_min_pracy)
            {
                k.KosztPracyMin.Add(kp.Value);
                var time = StatystykiMaster.GetCzasWprowadzania(context.DbSession, kp.Key.Start, kp.Key.End, user.Name, k.Kontrahent.ID.ToString());
                k.EfektywnyCzasPracyMin += Convert.ToDecimal(time.TotalMinutes);
                // Counts local documents per DaneFakturyType with DataDokumentuFK from the
                // period's start date to its end date, both inclusive.
                var results = context.DbSession.CreateSQLQuery("select [DaneFakturyType], count(*) FROM [DaneFaktury] " +
                    "where DataDokumentuFK>=:start and DataDokumentuFK<=:stop and [ID_Kontrahent]=:knt and Local=1" +
                    " group by [DaneFakturyType]")
                    .SetParameter("start", kp.Key.Start.Date)
                    .SetParameter("stop", kp.Key.End.Date)
                    .SetParameter("knt", k.Kontrahent.ID)
                    .List<object>();
                var dict = new Dictionary<DaneFakturyType, int>();
                foreach (object[] r in results)
                {
                    dict.Add((DaneFakturyType)r[0], Convert.ToInt32(r[1]));
                }
                k.IloscDokMeltalix += dict.Sum(x => x.Value);
                // Each document corrected within the period adds koszt_poprawiania. This comes on
                // top of the per-type correction cost added in PoliczKosztPracy.
                var poprawione = this.GetPoprawione(kp.Key, k.Kontrahent);
                k.IloscDokPoprawionych += poprawione;
                k.KosztPoprawiania += poprawione * this.koszt_poprawiania;

                this.PoliczKosztPracy(kp.Key.Start, kp.Key.End, k, dict, kp.Value, Convert.ToDecimal(time.TotalMinutes));
            }
        }

        /// <summary>
        /// Sums CzasTrwania of the user's RejestrCzynnosciKnt entries for the contractor, always
        /// one month after the range. A range over month M takes entries starting in month M+1. The
        /// rows are loaded first and summed in memory.
        /// </summary>
        private int GetCzasPracyCzynnosciDod(DateTime start, DateTime stop, Users u, Kontrahenci k)
        {
            var rejestr_plus = this.context.DbSession.Query<RejestrCzynnosciKnt>()
                .Where(a => a.Users.ID == u.ID && a.Kontrahenci.ID == k.ID && a.Start >= start.AddMonths(1) && a.Start < stop.AddDays(1).AddMonths(1)).ToList().Sum(x => x.CzasTrwania);
            return rejestr_plus;
        }

        private int GetPoprawione(DateRange dr, Kontrahenci k)
        {
            // Adding a day makes the end exclusive, so corrections at any time on the period's
            // last day still count.
            var rejestr = this.context.DbSession
                .CreateSQLQuery("select count(*) FROM [DaneFaktury] where DataPoprawienia>=:start and DataPoprawienia<:stop and [ID_Kontrahent]=:knt")
                .SetParameter("start", dr.Start.Date)
                .SetParameter("stop", dr.End.AddDays(1).Date)
                .SetParameter("knt", k.ID)
                .UniqueResult<int>();
            return rejestr;
        }

        /// <summary>
        /// Adds one period's costs to the item: per-type document costs, RejestrPracy minutes times
        /// the period's rate, and booking minutes from GetCzasWprowadzania times the same rate.
        /// </summary>
        private void PoliczKosztPracy(DateTime start, DateTime stop, RaportPlItem k, Dictionary<DaneFakturyType, int> counts, decimal koszt_min_pracy, decimal czas_pracy_min)
        {
            foreach (var v in counts)
            {
                k.IloscDokRazem += v.Value;

                // Every type adds to IloscDokRazem. One type adds only scanning cost. The other
                // also raises its own counter and adds correction cost, and any further type adds
                // no cost.
                if (v.Key == DaneFakturyType.Optima)
                {
                    k.KosztSkanowania += v.Value * this.koszt_skanowania;
                }
                else if (v.Key == DaneFakturyType.Eva)
                {
                    k.IloscDokEva += v.Value;
                    k.KosztPoprawiania += v.Value * this.koszt_poprawiania;
                    k.KosztSkanowania += v.Value * this.koszt_skanowania;
                }
            }

            // With the flag off, a period over month M takes entries starting from the 1st of
            // month M+1 and stopping before the 1st of month M+2. With the flag on, the window is
            // month M itself.
            var addMonthRcp = this.rentownoscWgMiesCzynn ? 0 : 1;
            var rejestr_pracy = this.context.DbSession.Query<RejestrPracy>().Where(a => a.Kontrahenci.ID == k.Kontrahent.ID && a.Start >= start.AddMonths(addMonthRcp) && a.Stop < stop.AddDays(1).AddMonths(addMonthRcp));
            if (rejestr_pracy.Count() > 0)
            {
                var czas_rcp = rejestr_pracy.Sum(z => z.CzasTrwaniaMin);
                k.CzasRCP += czas_rcp;
                k.KosztRCP += czas_rcp * koszt_min_pracy;
            }

            k.KosztKsiegowania += czas_pracy_min * koszt_min_pracy;
        }

        /// <summary>
        /// Scores each month from start to stop by the day of month of its PotwierdzeniaOdbDok
        /// DataOdbioru. It returns the average over the months that have a record, rounded to two
        /// places, or 0 when none do. Months without a record do not lower the average.
        /// </summary>
        private decimal GetTerminowosc(int knt_id, DateTime start, DateTime stop)
        {
            var info = new Dictionary<string, decimal>();
            // The month difference is exclusive of the first month, and the loop's <= adds it
            // back: months 3 to 5 give 2, so three months are visited.
            var count = ((stop.Month + (stop.Year * 12)) - (start.Month + (start.Year * 12)));
            var k = start.Date;
            for (int i = 0; i <= count; k = k.AddMonths(1), i++)
            {
                var rok_mies = k.ToString("yyyy-MM");
                var potwierdzenie = this.context.DbSession.Query<PotwierdzeniaOdbDok>().FirstOrDefault(q => q.RokMiesiac == rok_mies && q.Kontrahenci.ID == knt_id);

                if (potwierdzenie != null)
                {
                    if (potwierdzenie.DataOdbioru.Day <= 5)
                    {
                        info.Add(k.ToString("yyyyMM"), 1);
                    }
                    if (potwierdzenie.DataOdbioru.Day > 5 && potwierdzenie.DataOdbioru.Day <= 15)
                    {
                        info.Add(k.ToString("yyyyMM"), 0.8m);
                    }
                    // Past day 15, each day removes 0.1 from 0.8, with a floor of 0.1. Day 18
                    // scores 0.5, and day 23 would score 0.0 but is raised to 0.1.
                    if (potwierdzenie.DataOdbioru.Day > 15)
                    {
                        var p = potwierdzenie.DataOdbioru.Day - 15;
                        var v = 0.8m - (p * 0.1m);
                        if (v < 0.1m)
                        {
                            v = 0.1m;
                        }
                        info.Add(k.ToString("yyyyMM"), v);
                    }
                }
            }

            if (info.Count == 0)
            {
                return 0;
            }
            var x = Math.Round(info.Sum(w => w.Value) / info.Count, 2);
            return x;
        }

        /// <summary>
        /// For month_count months, starting from the first day of start's month, adds the
        /// latest-starting PlatnosciKnt whose range spans that first day through LastMonthDay. It
        /// also adds every PlatnoscDodatkowaKnt amount for that year and month. A month with
        /// neither adds nothing.
        /// </summary>
        private decimal PlatnoscByMonths(DateTime start, int month_count, int knt_id)
        {
            var _start = start.FirstMonthDay();
            decimal v = 0;
            for (int i = 0; i < month_count; i++)
            {
                var _end = _start.LastMonthDay();
                var platnosc = this.context.DbSession.Query<PlatnosciKnt>().OrderByDescending(q => q.DataOd)
                    .FirstOrDefault(t => t.DataOd <= _start && t.DataDo >= _end && t.Kontrahenci.ID == knt_id);
                if (platnosc != null)
                {
                    v += platnosc.Kwota;
                }

                var platnosci_dodatkowe = this.context.DbSession.Query<PlatnoscDodatkowaKnt>().Where(z => z.Klient.ID == knt_id && z.Rok == _start.Year && z.Miesiac == _start.Month).ToList();
                if (platnosci_dodatkowe.Count > 0)
                {
                    v += platnosci_dodatkowe.Sum(x => x.Kwota);
                }

                _start = _start.AddMonths(1);
            }

            return v;
        }

        /// <summary>
        /// Adds one to the Months value from DateTimeSpan.CompareDates. The result sets how many
        /// months PlatnoscByMonths sums.
        /// </summary>
        public static int DiffMonths(DateTime start, DateTime end)
        {
            var diff = DateTimeSpan.CompareDates(start, end);
            return diff.Months + 1;
        }
    }
}
