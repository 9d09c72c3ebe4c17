/*
 * Holds counts and per-unit amounts for three groups. For each group it derives a total equal to
 * the count times the amount, rounded to two places, and a text showing that total with the
 * rounded unit amount. The string fields default to empty.
 */
using System;

namespace Common.Stats
{
    public class IloscEtatowUmowZlecenItem
    {
        // etaty
        public int IloscEtatow { get; set; }
        public decimal KwotaZaEtat { get; set; }
        /// <summary>
        /// The product is rounded, not the rate first. For example, 2 × 1500.50 gives 3001.00,
        /// which EtatyTxt shows as "3001.00 (1500.50 zł)" using the current culture's separator.
        /// </summary>
        public decimal KwotaZaEtatyRazem { get { return Math.Round(this.IloscEtatow * this.KwotaZaEtat, 2); } }
        public string EtatyTxt { get { return string.Format("{0} ({1} zł)", this.KwotaZaEtatyRazem, Math.Round(this.KwotaZaEtat, 2)); } }
        // zlecenia/dzieło
        public int IloscUmowZlecen { get; set; }
        public decimal KwotaZaZlecenie { get; set; }
        public decimal KwotaZaZleceniaRazem { get { return Math.Round(this.IloscUmowZlecen * this.KwotaZaZlecenie, 2); } }
        public string ZleceniaTxt { get { return string.Format("{0} ({1} zł)", this.KwotaZaZleceniaRazem, Math.Round(this.KwotaZaZlecenie, 2)); } }
        public int Wlasciciele { get; set; }
        public decimal KwotaZaWlascieciela { get; set; }
        public decimal KwotaZaWlascicieliRazem { get { return Math.Round(this.Wlasciciele * this.KwotaZaWlascieciela, 2); } }
        public string WlascicieleTxt { get { return string.Format("{0} ({1} zł)", this.KwotaZaWlascicieliRazem, Math.Round(this.KwotaZaWlascieciela, 2)); } }

        public string Firma { get; set; } = string.Empty;

        public string LoginFk { get; set; } = string.Empty;

        public string Opiekun { get; set; } = string.Empty;
    }
}
