/*
 * Setting row found by ConfiguractionWrapper through Pole, with the value as text.
 */
using Common.Enums;

namespace Meltalix.DB.Model
{
    public class Konfiguracja
    {
        public virtual int ID { get; set; }

        public virtual KonfiguracjaField Pole { get; set; }

        public virtual string Wartosc { get; set; }
    }
}
