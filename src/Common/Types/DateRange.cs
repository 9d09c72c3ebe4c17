/*
 * Start and End are set only by the constructor, which keeps them as given, in either order.
 */
using System;

namespace Common.Types
{
    public class DateRange
    {
        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public DateRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }
    }
}
