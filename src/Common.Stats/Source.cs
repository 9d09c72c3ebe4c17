/*
 * Groups audit-check entries by user for one month and returns the totals as two-column
 * DataTables. GenerateData loads every contractor from the session and selects that contractor's
 * AudytCheck entries according to typ. It then adds the number of entries and the number of failed
 * entries to two dictionaries, keyed by the name of the contractor's assigned user. DockCount and
 * ErrorCount read those dictionaries, so GenerateData must run before them; until it does, both
 * tables are empty.
 */
using Meltalix.DB;
using Meltalix.DB.Model;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Common.Stats
{
    public class Source
    {
        /// <summary>
        /// Totals are keyed by user name, so contractors that share a user are summed into one
        /// entry.
        /// </summary>
        readonly Dictionary<string, int> count_dict;
        readonly Dictionary<string, int> error_dict;
        readonly DateTime okres;
        public DataTable DockCount { get { return GenerateDT( count_dict, "Table1"); } }
        public DataTable ErrorCount { get { return GenerateDT(error_dict, "Table2"); } }

        /// <summary>
        /// Chooses the filter in GenerateData: 0 matches entries by a period string, 1 matches them
        /// by a document date range.
        /// </summary>
        readonly int typ = -1;
        public Source(DateTime okres,int typ)
        {
            count_dict = new Dictionary<string, int>();
            error_dict = new Dictionary<string, int>();
            this.okres = okres;
            this.typ = typ;
        }

        public void GenerateData(ISession session)
        {
            // Clearing first makes every call a fresh recount rather than adding to totals from an
            // earlier run.
            count_dict.Clear();
            error_dict.Clear();

            foreach(var kontrahent in Meltalix.DB.DataLoaders.LoadKontrahenci(session))
            {
                List<AudytCheck> acs = null;
                if(typ==0)
                {
                    // The period is compared as six-digit year-then-month text built from okres.
                    // Only entries whose OkresDokumentu string matches exactly are counted.
                    acs = kontrahent.AudytCheck.Where(a => a.OkresDokumentu == okres.ToString("yyyyMM") &&a.Typ==Common.Enums.RodzajZapisu.Wprowadzona).ToList();
                }
                else if(typ==1)
                {
                    var d_start = Common.Functions.CustomDateTime.FirstMonthDay(okres);
                    var d_stop = Common.Functions.CustomDateTime.LastMonthDay(okres);
                    // Entries without DataDokumentu are skipped. The date part is checked
                    // inclusively against the first and last day computed for okres's month.
                    acs= kontrahent.AudytCheck.Where(a => a.DataDokumentu.HasValue&&a.DataDokumentu.Value.Date>=d_start&& a.DataDokumentu.Value.Date<= d_stop && a.Typ == Common.Enums.RodzajZapisu.Sredkowana).ToList();
                }

                var error_count= acs.Count(q => q.IsError);
                var count = acs.Count;
                // A contractor with no assigned user adds nothing to either table.
                if (kontrahent.Users !=null)
                {
                    if(!count_dict.ContainsKey(kontrahent.Users.Name))
                    {
                        count_dict.Add(kontrahent.Users.Name, 0);
                    }
                    count_dict[kontrahent.Users.Name] += count;
                    if (!error_dict.ContainsKey(kontrahent.Users.Name))
                    {
                        error_dict.Add(kontrahent.Users.Name, 0);
                    }
                    error_dict[kontrahent.Users.Name] += error_count;
                }
            }
        }

        /// <summary>
        /// Builds a new table on every property read, with one row per dictionary entry: Argument
        /// holds the user name and Value holds the count.
        /// </summary>
        private DataTable GenerateDT(Dictionary<string, int> dict,string name)
        {
            var dt = new DataTable(name);
            dt.Columns.Add("Argument", typeof(string));
            dt.Columns.Add("Value", typeof(int));

            foreach (var item in dict)
            {
                var row = dt.NewRow();
                row["Argument"] = item.Key;
                row["Value"] = (item.Value);
                dt.Rows.Add(row);
            }


            return dt;
        }
    }
}
