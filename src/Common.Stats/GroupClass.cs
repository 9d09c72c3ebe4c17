/*
 * Holds per-user work totals and derives Wydajnosc as WprowadzoneFaktury per minute of CzasPracy,
 * formatted with two decimals in the current culture.
 */
using System;

namespace Common.Stats
{
    public class GroupClass
    {
        public TimeSpan CzasPracy { get; set; }

        public string User { get; set; }

        public string Firma { get; set; }

        public int WprowadzoneFaktury { get; set; }

        public TimeSpan EfektywnyCzasPracy { get; set; }

        public string Wydajnosc
        {
            get
            {
                double v = 0.00;
                // Zero invoices or zero minutes give "0.00". For example, 30 invoices over 120
                // minutes give 0.25.
                if (this.WprowadzoneFaktury > 0 && this.CzasPracy.TotalMinutes > 0)
                {
                    v = this.WprowadzoneFaktury / this.CzasPracy.TotalMinutes;
                }
                return v.ToString("F2");
            }
        }
    }
}
