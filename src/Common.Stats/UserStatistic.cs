/*
 * Counts one user's documents within a day range. The bounds are widened at construction to
 * 00:00:00 on the first day and 23:59:59 on the last, and both comparisons include their bounds.
 * Pending documents are counted across all the user's contractors; entered ones come from the
 * user's own scanned invoices. Dispose drops the user reference, so GetDocumentsCount must be
 * called before it.
 */
using Meltalix.DB.Model;
using System;
using System.Linq;

namespace Common.Stats
{
    public class UserStatistic: IDisposable
    {
        private Users user;
        private readonly DateTime data_od = DateTime.MinValue;
        private readonly DateTime data_do = DateTime.MinValue;

        public UserStatistic(Users user, DateTime data_od, DateTime data_do)
        {
            this.user = user;
            this.data_od = new DateTime(data_od.Year, data_od.Month, data_od.Day, 0, 0, 0);
            this.data_do = new DateTime(data_do.Year, data_do.Month, data_do.Day, 23, 59, 59);
        }

        public void Dispose()
        {
            user = null;
        }

        public DocumentsCounter GetDocumentsCount()
        {
            var result = new DocumentsCounter();

            foreach (Kontrahenci knt in user.Kontrahenci)
            {
                // Pending means scanned within the range and with the file not yet processed.
                result.DoWprowadzenia += knt.DaneFaktur.Count(g => (g.DataSkanowania >= data_od) && (g.DataSkanowania <= data_do) && !g.PrzetworzonoPlik.Value);
            }

            // Entered means processed and not marked NieKsiegowac.
            result.Wprowadzone = user.ZeskanowaneFaktury.Count(h => (h.DataSkanowania >= data_od) && (h.DataSkanowania <= data_do) && h.PrzetworzonoPlik.Value && !(h.NieKsiegowac));

            return result;
        }
    }
}
