/*
 * Settable row of four integer counts keyed by Opiekun, which defaults to an empty string, with no
 * logic.
 */
namespace Common.Stats
{
    public class PorownaniePracownikowKadryItem
    {
        public string Opiekun { get; set; } = string.Empty;
        public int IloscFirm { get; set; }

        public int IloscPracownikow { get; set; }

        public int IloscUmow { get; set; }

        public int Wlasciciele { get; set; }
    }
}
