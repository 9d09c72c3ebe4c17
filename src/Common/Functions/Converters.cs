using System;

namespace Common.Functions
{
    public static class Converters
    {
        public static string DateToString(DateTime data)
        {
            return data.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Kwota zapisana w groszach na złotówki
        /// </summary>
        public static decimal LongToDecimal(this long grosze)
        {
            return grosze / 100m;
        }
    }
}
