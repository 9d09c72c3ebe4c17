/*
 * Plain settable holder for one status row with no logic. DataUtworzenia is kept as a string
 * rather than a DateTime, and Typ is a bare integer.
 */
namespace Common.Stats
{
    public class EdekStatusItem
    {
        public string LoginFK { get; set; }

        /// <summary>
        /// Nazwa skrócona kontrahenta z systemu FK
        /// </summary>
        public string NazwaFK { get; set; }

        public string DataUtworzenia { get; set; }

        public int Typ { get; set; }

        public string Wygenerowal { get; set; }

        public string Status { get; set; }

        public bool Korekta { get; set; }
    }
}
