/*
 * Extra payment of a client for one month, given by Rok and Miesiac; Klient maps to ID_Kontrahent.
 */
namespace Meltalix.DB.Model
{
    public class PlatnoscDodatkowaKnt
    {
        public virtual int ID { get; set; }

        public virtual Kontrahenci Klient { get; set; }

        public virtual int Rok { get; set; }

        public virtual int Miesiac { get; set; }

        public virtual decimal Kwota { get; set; }
    }
}
