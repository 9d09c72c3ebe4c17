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
      int num = (int) Math.Round((stop_date - start_date).TotalDays, MidpointRounding.AwayFromZero) + 1;
      for (int index = 0; index < num; ++index)
      {
        DateTime data = start_date.AddDays((double) index);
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
      IQueryable<Statystyki> source = session.Query<Statystyki>().Where<Statystyki>((System.Linq.Expressions.Expression<Func<Statystyki, bool>>) (st => st.CzasLogowania.Value > data && (DateTime?) st.CzasLogowania < d_stop && st.User.ToLower() == user.ToLower()));
      if (source.Count<Statystyki>() == 0)
        return;
      double num2 = 0.0;
      int num3 = source.Sum<Statystyki>((System.Linq.Expressions.Expression<Func<Statystyki, int>>) (s => s.IloscFakturWprowadzonych.Value));
      TimeSpan timeSpan1 = new TimeSpan(0L);
      foreach (Statystyki statystyki in source)
      {
        TimeSpan result1 = new TimeSpan(0L);
        if (TimeSpan.TryParse(statystyki.EfektywnyCzasPracy, out result1))
          timeSpan1 += result1;
        if (statystyki.CzasWylogowania.HasValue)
          num2 += (statystyki.CzasWylogowania.Value - statystyki.CzasLogowania.Value).TotalMinutes;
      }
      if (num3 > 0 && timeSpan1.TotalMinutes == 0.0)
        timeSpan1 = TimeSpan.FromMinutes(num2);
      double totalMinutes = timeSpan1.TotalMinutes;
      double num4 = totalMinutes > 0.0 ? (double) num3 / totalMinutes : 0.0;
      if (!result.ContainsKey(user))
        result.Add(user, new StatsFunctions());
      if (num3 <= 0)
        return;
      result[user].WprowadzoneAll += num3;
      result[user].WydajnoscRzeczywista += num4;
      ++result[user].IloscWpisow;
    }

    public DataTable TableUser { get; set; }

    public DataTable TableZbiorczo { get; set; }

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
      Users user = this.session.Query<Users>().FirstOrDefault<Users>((System.Linq.Expressions.Expression<Func<Users, bool>>) (q => q.Name.Equals(user_name)));
      this.user_stats = new StatsFunctions();
      this.zbiorcze_stats = new StatsFunctions();
      this.TableUser = this.InitTable();
      this.TableZbiorczo = this.InitTable();
      int num = (int) Math.Round((stop_date - start_date).TotalDays, MidpointRounding.AwayFromZero) + 1;
      for (int index = 0; index < num; ++index)
      {
        DateTime dt = start_date.AddDays((double) index);
        DateTime date1 = new DateTime(dt.Year, dt.Month, dt.Day);
        DateTime dt2 = date1.AddDays(1.0);
        DateTime date2 = new DateTime(dt2.Year, dt2.Month, dt2.Day);
        List<DaneFaktury> list = (List<DaneFaktury>) null;
        if (!poprawione)
        {
          list = this.session.Query<DaneFaktury>().Where<DaneFaktury>((System.Linq.Expressions.Expression<Func<DaneFaktury, bool>>) (q => q.DataSkanowania >= (DateTime?) date1 && q.DataSkanowania <= (DateTime?) date2 && (q.Status.Value == (DaneFakturyStatus) 1 || q.Status == (DaneFakturyStatus?) (DaneFakturyStatus) 20))).ToList<DaneFaktury>();
          this.AddRowToTable(this.TableZbiorczo, date1, list, this.zbiorcze_stats);
        }
        else
        {
          list = this.session.Query<DaneFaktury>().Where<DaneFaktury>((System.Linq.Expressions.Expression<Func<DaneFaktury, bool>>) (q => q.DataSkanowania >= (DateTime?) date1 && q.DataSkanowania <= (DateTime?) date2 && (q.Status.Value == (DaneFakturyStatus) 3 || q.Status == (DaneFakturyStatus?) (DaneFakturyStatus) 20))).ToList<DaneFaktury>();
          this.AddRowToTablePoprawione(this.TableZbiorczo, date1, list, this.zbiorcze_stats);
        }
        List<DaneFaktury> list1 = list.Where<DaneFaktury>((Func<DaneFaktury, bool>) (q => q.Kontrahent != null)).ToList<DaneFaktury>();
        if (poprawione)
          list1 = list1.Where<DaneFaktury>((Func<DaneFaktury, bool>) (q =>
          {
            int? poprawil = q.Poprawil;
            int id = user.ID;
            return poprawil.GetValueOrDefault() == id & poprawil.HasValue;
          })).ToList<DaneFaktury>();
        else
          list1 = list1.Where<DaneFaktury>((Func<DaneFaktury, bool>) (q => q.Zatwierdzil == user.Name)).ToList<DaneFaktury>();
        if (!string.IsNullOrEmpty(firma))
        {
          Kontrahenci knt = this.session.Query<Kontrahenci>().FirstOrDefault<Kontrahenci>((System.Linq.Expressions.Expression<Func<Kontrahenci, bool>>) (k => k.OptimaLogin.ToUpper() == firma.ToUpper()));
          if (knt != null)
            list1 = list1.Where<DaneFaktury>((Func<DaneFaktury, bool>) (p => p.Kontrahent.NIP == knt.NIP)).ToList<DaneFaktury>();
        }
        if (!poprawione)
          this.AddRowToTable(this.TableUser, date1, list1, this.user_stats);
        else
          this.AddRowToTablePoprawione(this.TableUser, date1, list1, this.user_stats);
      }
    }

    private void AddRowToTable(
      DataTable table,
      DateTime dt,
      List<DaneFaktury> list,
      StatsFunctions stats)
    {
      TimeSpan timeSpan1 = new TimeSpan(0L);
      TimeSpan timeSpan2 = new TimeSpan(0L);
      DataRow row = table.NewRow();
      row["Argument"] = (object) dt;
      int num1 = 0;
      int num2 = 0;
      int num3 = 0;
      double num4 = 0.0;
      double num5 = 0.0;
      if (list.Count > 0)
      {
        num1 = list.Count;
        num3 = list.Count<DaneFaktury>((Func<DaneFaktury, bool>) (q =>
        {
          if (q.CzasWprowadzenia.HasValue)
          {
            DaneFakturyStatus? status = q.Status;
            DaneFakturyStatus daneFakturyStatus = (DaneFakturyStatus) 1;
            return status.GetValueOrDefault() == daneFakturyStatus & status.HasValue;
          }
          return false;
        }));
        num2 = list.Count<DaneFaktury>((Func<DaneFaktury, bool>) (q =>
        {
          DaneFakturyStatus? status = q.Status;
          DaneFakturyStatus daneFakturyStatus = (DaneFakturyStatus) 20;
          return status.GetValueOrDefault() == daneFakturyStatus & status.HasValue;
        }));
        double num7 = 0.0;
        double num8 = (double) list.Where<DaneFaktury>((Func<DaneFaktury, bool>) (q =>
        {
          if (q.CzasWprowadzenia.HasValue)
          {
            DaneFakturyStatus? status = q.Status;
            DaneFakturyStatus daneFakturyStatus = (DaneFakturyStatus) 1;
            return status.GetValueOrDefault() == daneFakturyStatus & status.HasValue;
          }
          return false;
        })).Sum<DaneFaktury>((Func<DaneFaktury, int>) (q => q.CzasWprowadzenia.Value));
        double num9 = (double) list.Where<DaneFaktury>((Func<DaneFaktury, bool>) (q =>
        {
          if (q.CzasWprowadzenia.HasValue)
          {
            DaneFakturyStatus? status = q.Status;
            DaneFakturyStatus daneFakturyStatus = (DaneFakturyStatus) 20;
            return status.GetValueOrDefault() == daneFakturyStatus & status.HasValue;
          }
          return false;
        })).Sum<DaneFaktury>((Func<DaneFaktury, int>) (q => q.CzasWprowadzenia.Value));
        timeSpan1 = TimeSpan.FromMilliseconds(num8);
        timeSpan2 = TimeSpan.FromMilliseconds(num9);
        double totalMinutes = timeSpan1.TotalMinutes;
        if (totalMinutes > 0.0)
          num4 = (double) num3 / totalMinutes;
        if (num7 > 0.0)
          num5 = (double) num3 / num7;
      }
      stats.WprowadzoneZatwierdzone += num3;
      row["Value"] = (object) num1;
      row["DokMin"] = (object) Math.Round(num5, 2);
      row["DokMinLog"] = (object) Math.Round(num4, 2);
      if (num1 > 0)
        table.Rows.Add(row);
      stats.WprowadzoneAll += num1;
      stats.WprowadzonePoprawione += num2;
      stats.WydajnoscRzeczywista += num4;
      stats.EfektywnyCzasPracy += timeSpan1.TotalMinutes;
      stats.EfektywnyCzasPracyPoprawionych += timeSpan2.TotalMinutes;
      if (num1 <= 0)
        return;
      ++stats.IloscDni;
    }

    private void AddRowToTablePoprawione(
      DataTable table,
      DateTime dt,
      List<DaneFaktury> list,
      StatsFunctions stats)
    {
      TimeSpan timeSpan = new TimeSpan(0L);
      DataRow row = table.NewRow();
      row["Argument"] = (object) dt;
      int num1 = 0;
      double num2 = 0.0;
      if (list.Count > 0)
      {
        num1 = list.Count;
        timeSpan = TimeSpan.FromMilliseconds((double) list.Where<DaneFaktury>((Func<DaneFaktury, bool>) (q => q.CzasPoprawiania.HasValue)).Sum<DaneFaktury>((Func<DaneFaktury, int>) (q => q.CzasPoprawiania.Value)));
        if (timeSpan.TotalMinutes > 0.0)
          num2 = (double) num1 / timeSpan.TotalMinutes;
      }
      row["Value"] = (object) num1;
      row["DokMin"] = (object) Math.Round(num2, 2);
      if (num1 > 0)
        table.Rows.Add(row);
      stats.WprowadzoneAll += num1;
      stats.WydajnoscRzeczywista += num2;
      stats.EfektywnyCzasPracy += timeSpan.TotalMinutes;
    }

    public static TimeSpan GetCzasWprowadzania(
      ISession session,
      DateTime start,
      DateTime stop,
      string user,
      string knt_id = "")
    {
      string str = "SELECT sum(CzasWprowadzenia) FROM [DaneFaktury] where Zatwierdzil=:user and DataDokumentuFK>=:start and DataDokumentuFK<:stop";
      if (!string.IsNullOrEmpty(knt_id))
        str = str + " and ID_Kontrahent=:knt";
      ISQLQuery query = session.CreateSQLQuery(str);
      query.SetParameter("user", user ?? string.Empty);
      query.SetParameter("start", start.Date);
      query.SetParameter("stop", stop.AddDays(1.0).Date);
      if (!string.IsNullOrEmpty(knt_id))
        query.SetParameter("knt", knt_id);
      return TimeSpan.FromMilliseconds((double) query.UniqueResult<int>());
    }
  }
}
