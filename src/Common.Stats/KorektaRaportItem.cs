/*
 * Settable report row with text fields, including dates and a period kept as strings, and two
 * boolean flags.
 */
namespace Common.Stats
{
    public class KorektaRaportItem
    {
        public string Client { get; set; }
        public string DataKorekty { get; set; }
        public string Okres { get; set; }
        public string Opiekun { get; set; }
        public bool Zatwierdzona { get; set; }
        public bool Wyslana { get; set; }
    }
}
