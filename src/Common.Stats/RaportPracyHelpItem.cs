/*
 * Two settable double values, CzasPracy and IloscDok, with no logic.
 */
namespace Common.Stats
{
    public class RaportPracyHelpItem
    {
        public double CzasPracy { get; set; }

        public double IloscDok { get; set; }
    }
}
