/*
 * Extension methods for day and month bounds. LastMonthDay gives the last day at midnight, e.g.
 * the 31st of a 31-day month. EndDay gives 23:59:59 of the same day.
 */
using System;

namespace Common.Functions
{
    public static class CustomDateTime
    {
        public static DateTime FirstMonthDay(this DateTime data)
        {
            return new DateTime(data.Year, data.Month, 1);
        }

        public static DateTime LastMonthDay(this DateTime data)
        {
            return FirstMonthDay(data).AddMonths(1).AddDays(-1);
        }

        public static DateTime EndDay(this DateTime data)
        {
            return data.Date.AddDays(1).AddSeconds(-1);
        }
    }
}
