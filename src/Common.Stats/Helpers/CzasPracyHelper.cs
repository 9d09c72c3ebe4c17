/*
 * Sums durations from the database over a date range through context.DbSession, running a single
 * scalar SQL query and converting the result to double. The upper date is moved forward one day so
 * that the whole of dataDo is included: for dataDo on the 5th, the range ends at the 6th.
 * GetCzasKsiegowaniaDok sums the minutes between login and logout in Statystyki rows of one type,
 * and GetCzynnosciDodatkowe sums CzasTrwania in RejestrCzynnosciKnt.
 */
using System;

using Common.Functions;

using Meltalix.Business;

namespace Common.Stats.Helpers
{
  public class CzasPracyHelper
  {
    public static double GetCzasKsiegowaniaDok(ContextApp context, Common.Enums.TypStatystyk t, DateTime dataOd, DateTime dataDo, string userName, string klientNip)
    {
      var sql = string.Format(@"select Sum(DATEDIFF (mi,[CzasLogowania], [CzasWylogowania])) FROM [Statystyki] where [CzasLogowania] Between '{0}' and '{1}' and Typ={2}",
        Converters.DateToString(dataOd),
        Converters.DateToString(dataDo.AddDays(1)),
        (int)t);

      // Each optional filter is added here and bound under the same condition below, so the two
      // checks must stay in step.
      if (!string.IsNullOrEmpty(userName))
        sql += " and [User]=:userName";

      if (!string.IsNullOrEmpty(klientNip))
        sql += " and Kontrahent=:klientNip";

      var q = context.DbSession.CreateSQLQuery(sql);

      if (!string.IsNullOrEmpty(userName))
        q.SetString("userName", userName);

      if (!string.IsNullOrEmpty(klientNip))
        q.SetString("klientNip", klientNip);

      var res = q.UniqueResult();

      var res_double = Convert.ToDouble(res);

      return res_double;
    }

    public static double GetCzynnosciDodatkowe(ContextApp context, DateTime dataOd, DateTime dataDo, int? userId, int? klientId)
    {
      // ISNULL turns the sum over no matching rows into 0.
      var sql = @"select ISNULL(sum(CzasTrwania),0) from RejestrCzynnosciKnt where [Start] between '" +
                Converters.DateToString(dataOd) +
                "' and '" + Converters.DateToString(dataDo.AddDays(1)) + "'";

      if (userId.HasValue)
        sql += string.Format(" and ID_User={0}", userId.Value);

      if (klientId.HasValue)
        sql += string.Format(" and ID_Kontrahent={0}", klientId.Value);

      var q = context.DbSession.CreateSQLQuery(sql);
      var res = q.UniqueResult();

      var res_double = Convert.ToDouble(res);

      return res_double;
    }
  }
}
