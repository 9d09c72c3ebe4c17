/*
 * Client payment with a date span and amount. PlatnoscKntTyp is nullable, so a row may carry no
 * period kind.
 */
using Common.Enums;
using System;

namespace Meltalix.DB.Model
{
    public class PlatnosciKnt
    {
        public virtual int ID { get; set; }

        public virtual Kontrahenci Kontrahenci { get; set; }

        public virtual DateTime DataOd { get; set; }

        public virtual DateTime DataDo { get; set; }

        public virtual decimal Kwota { get; set; }

        public virtual PlatnoscKntTyp? PlatnoscKntTyp { get; set; }
    }
}
