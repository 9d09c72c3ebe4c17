/*
 * Builds work statistics from NHibernate queries. The static GetAllStats and GetUserStatistic fold
 * each active user's login sessions, one day at a time, into a dictionary of StatsFunctions keyed
 * by user name. The instance method CreateChartData builds two DataTables, one for all documents
 * and one for a single user, with one row per day that had documents. It also fills UserStats and
 * ZbiorczeStats, which are replaced on every call. GetCzasWprowadzania sums entry time directly in
 * SQL.
 */
using Common.Enums;
using Meltalix;
using Meltalix.DB;
using Meltalix.DB.Model;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Common.Stats
{
  public class StatystykiMaster
  {
    private StatsFunctions user_stats;
    private StatsFunctions zbiorcze_stats;
    private readonly NHibernate.ISession session;

    public StatsFunctions UserStats => this.user_stats;

    public StatsFunctions ZbiorczeStats => this.zbiorcze_stats;

    public StatystykiMaster(ISession session) => this.session = session;

    public static Dictionary<string, StatsFunctions> GetAllStats(
      DateTime start_date,
      DateTime stop_date,
      ISession session)
    {
      Dictionary<string, StatsFunctions> result = new Dictionary<string, StatsFunctions>();
      // Counts days inclusively, rounding partial days away from zero. A stop 2 days after start
      // gives 3 days, and a gap of 1.5 days rounds to 2, giving 3 days.
      int ile_dni = (int) Math.Round((stop_date - start_date).TotalDays, MidpointRounding.AwayFromZero) + 1;
      for (int index = 0; index < ile_dni; ++index)
      {
        // Each day keeps start_date's time of day, so GetUserStatistic's 24-hour window starts at
        // that time rather than at midnight.
        DateTime data = start_date.AddDays(index);
        // Active users are fetched again for every day, and each call adds that day's figures into
        // the same result dictionary.
        foreach (Users user in DataLoaders.UsersActive(session))
          StatystykiMaster.GetUserStatistic(user.Name, data, result, session);
      }
      return result;
    }

    public static void GetUserStatistic(
      string user,
      DateTime data,
      Dictionary<string, StatsFunctions> result,
      ISession session)
    {
      DateTime d_stop = data.AddDays(1.0);
      // Selects the user's sessions whose login falls within 24 hours from data, comparing user
      // names without regard to case.
      IQueryable<Statystyki> sesje = session.Query<Statystyki>().Where(st => st.CzasLogowania >= data && st.CzasLogowania < d_stop && st.User.ToLower() == user.ToLower());
      // On a day with no sessions, no dictionary entry is created for the user.
      if (sesje.Count() == 0)
        return;
      double czas_sesji = 0.0;
      int wprowadzone = sesje.Sum(s => s.IloscFakturWprowadzonych.Value);
      TimeSpan czas_efektywny = TimeSpan.Zero;
      foreach (Statystyki statystyki in sesje)
      {
        // The effective time of each session is parsed and added. Sessions whose text does not
        // parse add nothing, and only sessions with a logout add to the raw session minutes.
        if (TimeSpan.TryParse(statystyki.EfektywnyCzasPracy, out TimeSpan czas))
          czas_efektywny += czas;
        if (statystyki.CzasWylogowania.HasValue)
          czas_sesji += (statystyki.CzasWylogowania.Value - statystyki.CzasLogowania.Value).TotalMinutes;
      }
      // If documents were entered but no effective time was recorded, the summed session length is
      // used instead.
      if (wprowadzone > 0 && czas_efektywny.TotalMinutes == 0.0)
        czas_efektywny = TimeSpan.FromMinutes(czas_sesji);
      double totalMinutes = czas_efektywny.TotalMinutes;
      // Documents per minute, e.g. 30 documents over 60 minutes gives 0.5. It is 0 when there is
      // no time, which avoids a division by zero.
      double wydajnosc = totalMinutes > 0.0 ? wprowadzone / totalMinutes : 0.0;
      // The entry is created even when nothing was entered, so a user with sessions but no
      // documents still shows up with zero totals.
      if (!result.ContainsKey(user))
        result.Add(user, new StatsFunctions());
      if (wprowadzone <= 0)
        return;
      // Daily rates are summed and IloscWpisow counts the days that added to the sum, so the total
      // rate covers that many days.
      result[user].WprowadzoneAll += wprowadzone;
      result[user].WydajnoscRzeczywista += wydajnosc;
      ++result[user].IloscWpisow;
    }

    public DataTable TableUser { get; set; }

    public DataTable TableZbiorczo { get; set; }

    /// <summary>
    /// Every chart table has the same schema: the day, the document count, and two
    /// documents-per-minute figures.
    /// </summary>
    private DataTable InitTable()
    {
      return new DataTable("Table1")
      {
        Columns = {
          {
            "Argument",
            typeof (DateTime)
          },
          {
            "Value",
            typeof (int)
          },
          {
            "DokMin",
            typeof (double)
          },
          {
            "DokMinLog",
            typeof (double)
          }
        }
      };
    }

    public void CreateChartData(
      DateTime start_date,
      DateTime stop_date,
      string firma,
      string user_name,
      bool poprawione)
    {
      // The user is looked up by exact name. Its ID or Name is used below to filter the per-user
      // list.
      Users user = this.session.Query<Users>().FirstOrDefault(q => q.Name.Equals(user_name));
      this.user_stats = new StatsFunctions();
      this.zbiorcze_stats = new StatsFunctions();
      this.TableUser = this.InitTable();
      this.TableZbiorczo = this.InitTable();
      // Counts days inclusively, in the same way as GetAllStats.
      int ile_dni = (int) Math.Round((stop_date - start_date).TotalDays, MidpointRounding.AwayFromZero) + 1;
      for (int index = 0; index < ile_dni; ++index)
      {
        DateTime dt = start_date.AddDays(index);
        // Each day is truncated to midnight, so the query covers exactly one calendar day.
        DateTime d_start = new DateTime(dt.Year, dt.Month, dt.Day);
        DateTime dt2 = d_start.AddDays(1.0);
        DateTime d_stop = new DateTime(dt2.Year, dt2.Month, dt2.Day);
        List<DaneFaktury> list = null;
        // Without poprawione, documents that are settled or settled after correction are counted;
        // with it, accepted documents and documents approved after correction are counted.
        if (!poprawione)
        {
          list = this.session.Query<DaneFaktury>().Where(q => q.DataSkanowania >= d_start && q.DataSkanowania < d_stop && (q.Status == DaneFakturyStatus.Rozliczona || q.Status == DaneFakturyStatus.Rozliczona_Poprawiona)).ToList();
          this.AddRowToTable(this.TableZbiorczo, d_start, list, this.zbiorcze_stats);
        }
        else
        {
          list = this.session.Query<DaneFaktury>().Where(q => q.DataSkanowania >= d_start && q.DataSkanowania < d_stop && (q.Status == DaneFakturyStatus.Przyjeta || q.Status == DaneFakturyStatus.Zatwierdzona_Poprawiona)).ToList();
          this.AddRowToTablePoprawione(this.TableZbiorczo, d_start, list, this.zbiorcze_stats);
        }
        // Documents without a contractor are dropped first, because the firm filter below
        // dereferences Kontrahent.NIP.
        List<DaneFaktury> list_user = list.Where(q => q.Kontrahent != null).ToList();
        // Corrections are attributed to the user by Poprawil matched against the user's ID; other
        // documents are attributed by Zatwierdzil matched against the user's name.
        if (poprawione)
          list_user = list_user.Where(q => q.Poprawil == user.ID).ToList();
        else
          list_user = list_user.Where(q => q.Zatwierdzil == user.Name).ToList();
        if (!string.IsNullOrEmpty(firma))
        {
          // The firm is matched on OptimaLogin without regard to case. If no contractor matches,
          // the user list is left unfiltered. The lookup is repeated for every day.
          Kontrahenci knt = this.session.Query<Kontrahenci>().FirstOrDefault(k => k.OptimaLogin.ToUpper() == firma.ToUpper());
          if (knt != null)
            list_user = list_user.Where(p => p.Kontrahent.NIP == knt.NIP).ToList();
        }
        if (!poprawione)
          this.AddRowToTable(this.TableUser, d_start, list_user, this.user_stats);
        else
          this.AddRowToTablePoprawione(this.TableUser, d_start, list_user, this.user_stats);
      }
    }

    /// <summary>
    /// Adds one day's row for settled documents and adds the day's totals into stats. The row is
    /// added to the table only if the day had documents, but stats is updated either way.
    /// </summary>
    private void AddRowToTable(
      DataTable table,
      DateTime dt,
      List<DaneFaktury> list,
      StatsFunctions stats)
    {
      TimeSpan czas_wprowadzania = TimeSpan.Zero;
      TimeSpan czas_poprawionych = TimeSpan.Zero;
      DataRow row = table.NewRow();
      row["Argument"] = dt;
      int ilosc = 0;
      int ilosc_poprawionych = 0;
      int ilosc_zatwierdzonych = 0;
      double dok_min_log = 0.0;
      double dok_min = 0.0;
      if (list.Count > 0)
      {
        ilosc = list.Count;
        // Only documents with a recorded entry time and plain settled status count as approved,
        // and only they feed the entry-time total.
        ilosc_zatwierdzonych = list.Count(q => q.CzasWprowadzenia.HasValue && q.Status == DaneFakturyStatus.Rozliczona);
        ilosc_poprawionych = list.Count(q => q.Status == DaneFakturyStatus.Rozliczona_Poprawiona);
        double czas_pracy_min = 0.0;
        // CzasWprowadzenia is in milliseconds, so a sum of 1,800,000 becomes 30 minutes.
        czas_wprowadzania = TimeSpan.FromMilliseconds(list.Where(q => q.CzasWprowadzenia.HasValue && q.Status == DaneFakturyStatus.Rozliczona).Sum(q => q.CzasWprowadzenia.Value));
        czas_poprawionych = TimeSpan.FromMilliseconds(list.Where(q => q.CzasWprowadzenia.HasValue && q.Status == DaneFakturyStatus.Rozliczona_Poprawiona).Sum(q => q.CzasWprowadzenia.Value));
        double totalMinutes = czas_wprowadzania.TotalMinutes;
        if (totalMinutes > 0.0)
          dok_min_log = ilosc_zatwierdzonych / totalMinutes;
        if (czas_pracy_min > 0.0)
          dok_min = ilosc_zatwierdzonych / czas_pracy_min;
      }
      stats.WprowadzoneZatwierdzone += ilosc_zatwierdzonych;
      row["Value"] = ilosc;
      row["DokMin"] = Math.Round(dok_min, 2);
      row["DokMinLog"] = Math.Round(dok_min_log, 2);
      if (ilosc > 0)
        table.Rows.Add(row);
      stats.WprowadzoneAll += ilosc;
      stats.WprowadzonePoprawione += ilosc_poprawionych;
      stats.WydajnoscRzeczywista += dok_min_log;
      stats.EfektywnyCzasPracy += czas_wprowadzania.TotalMinutes;
      stats.EfektywnyCzasPracyPoprawionych += czas_poprawionych.TotalMinutes;
      if (ilosc <= 0)
        return;
      // IloscDni counts only days that had documents.
      ++stats.IloscDni;
    }

    /// <summary>
    /// Adds one day's row for corrected documents, rating them per minute of CzasPoprawiania.
    /// DokMinLog is left unset in these rows, and IloscDni and WprowadzonePoprawione are not
    /// changed.
    /// </summary>
    private void AddRowToTablePoprawione(
      DataTable table,
      DateTime dt,
      List<DaneFaktury> list,
      StatsFunctions stats)
    {
      TimeSpan timeSpan = TimeSpan.Zero;
      DataRow row = table.NewRow();
      row["Argument"] = dt;
      int ilosc = 0;
      double dok_min = 0.0;
      if (list.Count > 0)
      {
        ilosc = list.Count;
        // The count includes every document, but the time sums only documents that have a
        // correction time.
        timeSpan = TimeSpan.FromMilliseconds(list.Where(q => q.CzasPoprawiania.HasValue).Sum(q => q.CzasPoprawiania.Value));
        if (timeSpan.TotalMinutes > 0.0)
          dok_min = ilosc / timeSpan.TotalMinutes;
      }
      row["Value"] = ilosc;
      row["DokMin"] = Math.Round(dok_min, 2);
      if (ilosc > 0)
        table.Rows.Add(row);
      stats.WprowadzoneAll += ilosc;
      stats.WydajnoscRzeczywista += dok_min;
      stats.EfektywnyCzasPracy += timeSpan.TotalMinutes;
    }

    /// <summary>
    /// Sums CzasWprowadzenia in the database for documents approved by user whose DataDokumentuFK
    /// falls from start's date through the whole of stop's date. It can be narrowed to one
    /// contractor, and the millisecond sum is returned as a TimeSpan.
    /// </summary>
    public static TimeSpan GetCzasWprowadzania(
      ISession session,
      DateTime start,
      DateTime stop,
      string user,
      string knt_id = "")
    {
      string sql = "SELECT sum(CzasWprowadzenia) FROM [DaneFaktury] where Zatwierdzil=:user and DataDokumentuFK>=:start and DataDokumentuFK<:stop";
      if (!string.IsNullOrEmpty(knt_id))
        sql += " and ID_Kontrahent=:knt";
      ISQLQuery query = session.CreateSQLQuery(sql);
      // Named parameters carry all values into the SQL. A null user is sent as an empty string.
      query.SetParameter("user", user ?? string.Empty);
      query.SetParameter("start", start.Date);
      // The upper bound is midnight after stop, and the comparison is exclusive, so the stop day
      // is included in full.
      query.SetParameter("stop", stop.AddDays(1.0).Date);
      if (!string.IsNullOrEmpty(knt_id))
        query.SetParameter("knt", knt_id);
      return TimeSpan.FromMilliseconds(query.UniqueResult<int>());
    }
  }
}
