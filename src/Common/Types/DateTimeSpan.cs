/*
 * Counts the whole calendar months between two dates.
 */
using System;

namespace Common.Types
{
    public class DateTimeSpan
    {
        /// <summary>
        /// Pełne miesiące kalendarzowe między datami
        /// </summary>
        public int Months { get; private set; }

        public static DateTimeSpan CompareDates(DateTime data_od, DateTime data_do)
        {
            var months = (data_do.Year - data_od.Year) * 12 + data_do.Month - data_od.Month;
            // The plain month difference is one too many when the end day comes earlier: from the
            // 15th to the 10th of the next month gives 1, then 0. AddMonths clamps, so the 31st to
            // the 30th of a 30-day month stays 1.
            if (data_od.AddMonths(months) > data_do)
            {
                months--;
            }
            return new DateTimeSpan { Months = months };
        }
    }
}
