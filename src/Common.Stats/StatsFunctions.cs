/*
 * Computes productivity statistics for document entry and correction, per day and per user.
 * StatsWrapper.GenereteStat splits a date range into calendar days. For each day it filters
 * approved invoice data and corrected invoice data, and GenerateList turns each day's documents
 * into a StatystykaItem, stored in UserStat and optionally in ZbiorczeStat. External Eva
 * correction counts are fetched once per call and matched to each day by date. StatystykaItem
 * converts document counts and millisecond times into documents per minute, and the PoliczSrednia
 * methods apply the same formula to totals summed over many items. StatsFunctions holds separately
 * filled counters with rounded averages built from them.
 */
using Common.Enums;
using Common.UI;
using Telrivan.API.Items;
using Meltalix.Business;
using Meltalix.Business.ExternalApi;
using Meltalix.DB.Model;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Stats
{
    public class StatsFunctions
    {
        public int WprowadzoneAll { get; set; } = 0;
        public int WprowadzonePoprawione { get; set; } = 0;
        public int WprowadzoneZatwierdzone { get; set; } = 0;
        public int IloscDni { get; set; } = 0;
        public int IloscWpisow { get; set; } = 0;
        public double WydajnoscRzeczywista { get; set; } = 0;

        public double EfektywnyCzasPracy { get; set; }
        public double EfektywnyCzasPracyPoprawionych { get; set; }

        /// <summary>
        /// Divides approved documents by effective working time, rounded to two places; for example
        /// 30 over 12.5 gives 2.4. It returns 0 unless WprowadzoneAll and EfektywnyCzasPracy are
        /// both positive.
        /// </summary>
        public double SredniaWydajnosc()
        {
            if(WprowadzoneAll>0 && EfektywnyCzasPracy>0)
            {
                return Math.Round(WprowadzoneZatwierdzone / EfektywnyCzasPracy, 2);
            }
            else
            {
                return 0;
            }
        }
        public double SredniaWydajnoscAll
        {
            get
            {
                if (WprowadzoneAll > 0 && EfektywnyCzasPracy > 0)
                {
                    return Math.Round(WprowadzoneAll / EfektywnyCzasPracy, 2);
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Same formula for corrected documents over their own working time, guarded on those two
        /// values.
        /// </summary>
        public double SredniaWydajnoscPoprwionych()
        {
            if (WprowadzonePoprawione > 0 && EfektywnyCzasPracyPoprawionych > 0)
            {
                return Math.Round(WprowadzonePoprawione / EfektywnyCzasPracyPoprawionych, 2);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Average of WydajnoscRzeczywista per day; for example 45 over 4 days gives 11.25. It
        /// returns 0 when no days are set.
        /// </summary>
        public double GetSredniaRzeczywista()
        {
            if(IloscDni>0)
            {
                return Math.Round(WydajnoscRzeczywista / IloscDni, 2);
            }
            return 0;
        }

        /// <summary>
        /// Same average, but per entry instead of per day.
        /// </summary>
        public double GetSredniaRzeczywistaByWpisy()
        {
            if (IloscWpisow > 0)
            {
                return Math.Round(WydajnoscRzeczywista / IloscWpisow, 2);
            }
            return 0;
        }
    }

    public class StatsWrapper
    {
        private readonly ContextApp contextApp;

        /// <summary>
        /// Both dictionaries are keyed by the day at midnight and are rebuilt by each GenereteStat
        /// call.
        /// </summary>
        public Dictionary<DateTime, StatystykaItem> UserStat { get; private set; }
        public Dictionary<DateTime, StatystykaItem> ZbiorczeStat { get; private set; }

        public StatsWrapper(ContextApp contextApp)
        {
            this.contextApp = contextApp;
            UserStat = new Dictionary<DateTime, StatystykaItem>();
            ZbiorczeStat = new Dictionary<DateTime, StatystykaItem>();

        }

        public List<DaneFaktury> GetList(DateTime data_od,DateTime data_do)
        {
            // The upper bound is CustomDateTime.EndDay applied to data_do, not data_do itself.
            // GenereteStat runs the same query when it is given no list.
            var list = contextApp.DbSession.Query<DaneFaktury>().Where(q => q.DataZatwierdzenia >= data_od && q.DataZatwierdzenia <= Common.Functions.CustomDateTime.EndDay(data_do)).ToList();
            return list;
        }
        public List<DaneFaktury> GetListPoprawione(DateTime data_od, DateTime data_do)
        {
            // Restricted to the Przyjeta and Zatwierdzona_Poprawiona statuses. The result can be
            // passed to GenereteStat as tmpPoprawione.
            var list = contextApp.DbSession.Query<DaneFaktury>().Where(q => q.DataPoprawienia >= data_od && q.DataPoprawienia <= Common.Functions.CustomDateTime.EndDay(data_do)&& (q.Status==Common.Enums.DaneFakturyStatus.Przyjeta|| q.Status == Common.Enums.DaneFakturyStatus.Zatwierdzona_Poprawiona)).ToList();
            return list;
        }

        /// <summary>
        /// Callers that compute stats for several users can pass lists preloaded by GetList and
        /// GetListPoprawione. Null lists are loaded here for the range.
        /// </summary>
        public  void GenereteStat(string user_name,DateTime data_od,DateTime data_do,bool zbiorczo,List<DaneFaktury> listTmp,List<DaneFaktury> tmpPoprawione)
        {
            // GenerateList uses Dictionary.Add, so leftover entries from an earlier call would
            // make the same dates throw.
            UserStat.Clear();
            ZbiorczeStat.Clear();

            var user = contextApp.DbSession.Query<Users>().FirstOrDefault(q => q.Name.Equals(user_name));
            var evaList = GetFromEva(user.EvaUser, data_od, data_do);
            // Counts days inclusively, rounding half days up. For example, data_do two and a half
            // days after data_od gives 2.5, which rounds to 3, plus 1, for 4 days.
            var ile_dni = (int)Math.Round((data_do - data_od).TotalDays, MidpointRounding.AwayFromZero) + 1;

            if(listTmp==null)
            {
                 listTmp = contextApp.DbSession.Query<DaneFaktury>().Where(q => q.DataZatwierdzenia >= data_od && q.DataZatwierdzenia <= Common.Functions.CustomDateTime.EndDay(data_do)).ToList();
            }
            if(tmpPoprawione==null)
            {
                tmpPoprawione = GetListPoprawione(data_od, data_do);
            }

            for (int tmp = 0; tmp < ile_dni; tmp++)
            {
                var dt = data_od.AddDays(tmp);
                // Truncating to midnight makes dt and dt2 bound a half-open one-day window, so
                // each document falls into exactly one day.
                dt = new DateTime(dt.Year, dt.Month, dt.Day);
                var dt2 = dt.AddDays(1);
                dt2 = new DateTime(dt2.Year, dt2.Month, dt2.Day);
                List<DaneFaktury> list;
                // Only documents with Rozliczona or Rozliczona_Poprawiona status count toward the
                // day. This unfiltered-by-user list also feeds the summary stats.
                list = listTmp.Where(q => q.DataZatwierdzenia >= dt && q.DataZatwierdzenia < dt2 && (q.Status==Common.Enums.DaneFakturyStatus.Rozliczona|| q.Status == Common.Enums.DaneFakturyStatus.Rozliczona_Poprawiona)).ToList();

                List<DaneFaktury> list_user = null;

                // Approved documents are matched to the user by name, but corrections below are
                // matched by the user's ID.
                list_user = list.Where(q => q.Zatwierdzil == user_name).ToList();

                var tmpPoprawione_user = tmpPoprawione.Where(q => q.Poprawil == user.ID && q.DataPoprawienia>=dt && q.DataPoprawienia < dt2).ToList();
                var stat_item = GenerateList(list_user, dt, UserStat);
                // The correction count and time are set after GenerateList, on the item it has
                // already stored in UserStat.
                stat_item.IloscDokPoprawionych = tmpPoprawione_user.Count;
                stat_item.CzasPoprawianiaMs = tmpPoprawione_user.Where(a=>a.CzasPoprawiania.HasValue).Sum(a => a.CzasPoprawiania.Value);

                // Matches Eva data by comparing short date strings, so only the calendar date
                // matters. A day with no Eva record gets 0.
                var eva_day = evaList.FirstOrDefault(q => q.DataSprawdzania.ToShortDateString() == dt.ToShortDateString());
                stat_item.IloscPoprawionychEva = eva_day==null?0:eva_day.Poprawione;

                if (zbiorczo)
                {
                    // The summary view uses all users' documents for the day, and its return value
                    // is not needed.
                    GenerateList(list, dt, ZbiorczeStat);
                }
            }
        }

        

        private List<UserStatItem> GetFromEva(string user_email, DateTime data_od,DateTime data_do)
        {
            // Returns an empty list without contacting the service when the user has no Eva
            // address or Eva is disabled.
            if(string.IsNullOrEmpty(user_email)||!contextApp.Vars.EvaEnable)
            {
                return new List<UserStatItem>();
            }
            var eva_srv = new EvaAPI(contextApp.Licencja.ServiceEvaUrl);
            try
            {
                eva_srv.Login(ContextApp.EvaApiUser, ContextApp.EvaApiPassword);
                var evat_stat_list =eva_srv.GeUsertStatisctic( user_email, data_od, data_do);
                return evat_stat_list;
            }
            catch (Exception ex)
            {
                // On any failure, shows a message and falls through to return an empty list, so
                // statistics are still produced without Eva figures. The finally block disposes
                // the client on every path.
                CommonDialogs.MessageBoxInfo("Nie udało się pobrać statystyk z Eva: " + ex.Message);
            }
            finally
            {
                eva_srv.Dispose();
            }
            return new List<UserStatItem>();
        }

        private StatystykaItem GenerateList(List<DaneFaktury> list, DateTime dt,Dictionary<DateTime,StatystykaItem> stats)
        {
            // The input is already limited to the two Rozliczona statuses, so Eva documents are
            // counted under either one, while Live documents are split by status.
            var list_eva = list.Where(q => q.DaneFakturyType == Common.Enums.DaneFakturyType.Eva).ToList();
            var list_meltalix = list.Where(q => q.DaneFakturyType == Common.Enums.DaneFakturyType.Live && q.Status == Common.Enums.DaneFakturyStatus.Rozliczona).ToList();
            var list_meltalix_popr = list.Where(q => q.DaneFakturyType == Common.Enums.DaneFakturyType.Live && q.Status == Common.Enums.DaneFakturyStatus.Rozliczona_Poprawiona).ToList();
            var czas_prac_eva = list_eva.Where(q => q.CzasWprowadzenia.HasValue).Sum(q => q.CzasWprowadzenia.Value);
            // Each Eva document without a recorded entry time adds 1000 ms. For example, times of
            // 4000 and 6000 plus one missing time give 11000 ms. Live documents without a time add
            // nothing.
            czas_prac_eva+= (list_eva.Count- list_eva.Count(q => q.CzasWprowadzenia.HasValue))*1000;
            var stat_item = new StatystykaItem()
            {
                DataZdarzenia=dt,
                IloscDokEva= list_eva.Count,
                CzasKsiegowaniaEvaMs= czas_prac_eva,
                IloscDokMeltalix= list_meltalix.Count,
                CzasKsiegowaniaMeltalixMs = list_meltalix.Where(q => q.CzasWprowadzenia.HasValue).Sum(q => q.CzasWprowadzenia.Value),
                IloscDokWczesniejPoprawionych= list_meltalix_popr.Count,
                CzasKsiegowaniaPoprawionychMs = list_meltalix_popr.Where(q => q.CzasWprowadzenia.HasValue).Sum(q => q.CzasWprowadzenia.Value),
                PorownanieUzytkownikowTyp=PorownanieUzytkownikowTyp.Dziennie,
            };

            // Throws if the dictionary already holds dt. The item is returned so the caller can
            // fill in further fields.
            stats.Add(dt, stat_item);
            return stat_item;
        }

        /// <summary>
        /// Sums counts and times over all items before dividing, so days with more work weigh more
        /// than in an average of daily rates. The new StatystykaItem only supplies the formula.
        /// </summary>
        public double PoliczSredniaWydajnoscMeltalixByUser(List<StatystykaItem> items)
        {
            var dok_count = items.Sum(q => q.IloscDokMeltalix);
            var czas_meltalix = items.Sum(q => q.CzasKsiegowaniaMeltalixMs);
            var add_stat = new StatystykaItem();
            return add_stat.PoliczWydajnosc(dok_count, czas_meltalix);
        }

        public double PoliczSredniaWydajnoscTrybAsystenckiByUser(List<StatystykaItem> items)
        {
            var dok_count = items.Sum(q => q.IloscDokWczesniejPoprawionych);
            var czas_meltalix = items.Sum(q => q.CzasKsiegowaniaPoprawionychMs);
            var add_stat = new StatystykaItem();
            return add_stat.PoliczWydajnosc(dok_count, czas_meltalix);
        }

        public double PoliczSredniaWydajnoscEvaByUser(List<StatystykaItem> items)
        {
            var dok_count = items.Sum(q => q.IloscDokEva);
            var czas_eva = items.Sum(q => q.CzasKsiegowaniaEvaMs);
            var add_stat = new StatystykaItem();
            return add_stat.PoliczWydajnosc(dok_count, czas_eva);
        }

        public double PoliczSredniaWydajnoscPoprawianiaByUser(List<StatystykaItem> items)
        {
            var dok_count = items.Sum(q => q.IloscDokPoprawionych);
            var czas = items.Sum(q => q.CzasPoprawianiaMs);
            var add_stat = new StatystykaItem();
            return add_stat.PoliczWydajnosc(dok_count, czas);
        }
    }

    public static  class StatsExt
    {
        /// <summary>
        /// Whole hours, ignoring minutes; for example 1 day 5 h 40 min gives 29.
        /// </summary>
        public static int TotalHours2(this TimeSpan ts)
        {
            return ((ts.Days * 24) + ts.Hours);
        }
    }

    public class StatystykaItem
    {
        public PorownanieUzytkownikowTyp PorownanieUzytkownikowTyp { get; set; }

        public DateTime DataZdarzenia { get; set; }
        /// <summary>
        /// Daily items show the full date, and all other comparison types show year and month.
        /// </summary>
        public string FriendlyPeriod
        {
            get
            {
                switch (PorownanieUzytkownikowTyp)
                {
                    case PorownanieUzytkownikowTyp.Dziennie:
                        return Common.Functions.Converters.DateToString(DataZdarzenia);
                    default:
                        return RokMiesiac;
                }
            }
        }
        public string RokMiesiac
        {
            get
            {
                return DataZdarzenia.ToString("yyyy.MM");
            }
        }
        public int IloscDokMeltalix { get; set; }
        public int IloscDokWczesniejPoprawionych { get; set; }
        public int IloscDokEva { get; set; }
        public int IloscPoprawionychEva { get; set; }
        public int IloscDokPoprawionych { get; set; }
        public int CzasKsiegowaniaEvaMs { get; set; }
        public int CzasKsiegowaniaMeltalixMs { get; set; }
        public int CzasKsiegowaniaPoprawionychMs { get; set; }

        public int CzasPoprawianiaMs { get; set; }
        /// <summary>
        /// Adds all five document counts, including the Eva correction count.
        /// </summary>
        public int DokumentyRazem { get { return IloscDokEva + IloscDokMeltalix + IloscDokWczesniejPoprawionych+IloscDokPoprawionych+IloscPoprawionychEva; } }

        public double WydajnoscEvaDokMin { get { return PoliczWydajnosc(IloscDokEva,CzasKsiegowaniaEvaMs); } }
        public double WydajnoscMeltalixDokMin { get { return PoliczWydajnosc(IloscDokMeltalix, CzasKsiegowaniaMeltalixMs); } }
        public double WydajnoscPoprawioneDokMin { get { return PoliczWydajnosc(IloscDokWczesniejPoprawionych, CzasKsiegowaniaPoprawionychMs); } }
        public double WydajnoscPoprawianiaDokMin { get { return PoliczWydajnosc(IloscDokPoprawionych, CzasPoprawianiaMs); } }

        private double MsToMin(int ms)
        {
            return TimeSpan.FromMilliseconds(ms).TotalMinutes;
        }
        /// <summary>
        /// Converts milliseconds to minutes and returns documents per minute, rounded to two
        /// places. For example, 5 documents in 90000 ms, which is 1.5 min, gives 3.33. Zero time
        /// returns 0 instead of dividing by zero.
        /// </summary>
        public double PoliczWydajnosc(int ilosc_dok,int ms)
        {
            var min = MsToMin(ms);
            if(min==0)
            {
                return 0;
            }
            return Math.Round(ilosc_dok / min,2);
        }
    }
}
