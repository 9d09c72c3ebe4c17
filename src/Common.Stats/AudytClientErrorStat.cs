/*
 * Counts, for each contractor from DataLoaders.LoadKontrahenci, the AudytCheck records flagged
 * IsError whose DataDokumentu falls within DateRange, both ends inclusive. It returns the counts
 * as a two-column table of the contractor's login field and count. The range and ContextApp are
 * fixed at construction, and LoadData runs one count query per contractor through
 * Context.DbSession.
 */
using Common.Enums;
using Common.Types;
using Meltalix.Business;
using Meltalix.DB;
using System;
using System.Data;
using System.Linq;

namespace Common.Stats
{
    public class AudytClientErrorStat
    {
        public DateRange DateRange { get; private set; }
        public ContextApp Context { get; private set; }
        public AudytClientErrorStat(DateRange dateRange, ContextApp contextApp)
        {
            DateRange = dateRange;
            Context = contextApp;
        }

        public DataTable LoadData()
        {
            DataTable ds = new DataTable("Table1");
            ds.Columns.Add("Argument", typeof(string));
            ds.Columns.Add("Value", typeof(int));

            DataRow row = null;

            foreach (var knt in DataLoaders.LoadKontrahenci(Context.DbSession))
            {
                var ilosc = Context.DbSession.Query<Meltalix.DB.Model.AudytCheck>().Count(q => q.IsError && q.Kontrahenci.ID == knt.ID && q.DataDokumentu.Value >= DateRange.Start && q.DataDokumentu <= DateRange.End);
                // Contractors with no errors in the range get no row, so a quiet range yields a
                // table with both columns but no rows.
                if (ilosc != 0)
                {
                    row = ds.NewRow();
                    row["Argument"] = knt.OptimaLogin;
                    row["Value"] = ilosc;
                    ds.Rows.Add(row);
                }
            }
            return ds;

        }
    }
}
