/*
 * Settable row with a client name defaulting to empty and three double time values.
 */
namespace Common.Stats
{
    public class RaportPracyChartItem
    {
        public string Klient { get; set; } = string.Empty;
        public double CzasPracy { get; set; }
        public double CzasPracyEVA { get; set; }
        public double CzynnosciDodatkowe { get; set; }
    }
}
