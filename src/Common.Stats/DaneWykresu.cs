/*
 * Accumulates a running decimal sum together with a count of contributions, and the constructor's
 * value counts as the first contribution.
 */
using Common.Enums;
using Common.Types;
using Meltalix.Business;
using Meltalix.DB;

namespace Common.Stats
{
    public class DaneWykresu
    {
        public int Ilosc { get { return ilosc; } }

        public decimal Suma { get { return suma; } }

        /// <summary>
        /// Starts at 1 because the constructor already recorded one value. AddIlosc and AddSuma are
        /// independent, so each later value needs both calls.
        /// </summary>
        private int ilosc=1;

        private decimal suma;
        public DaneWykresu(decimal v)
        {
            this.suma = v;
        }

        public void AddIlosc()
        {
            ilosc++;
        }

        public void AddSuma(decimal v)
        {
            this.suma += v;
        }
    }
}
