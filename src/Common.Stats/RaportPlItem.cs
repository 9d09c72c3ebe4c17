/*
 * Collects one contractor's figures for a profitability report: document counts, costs, fee, times
 * and scores are set from outside, and derived properties combine them. KosztPracy sums four cost
 * parts, and Zyskownosc subtracts that sum from the monthly fee. Efektywnosc relates the fee to
 * cost, and PrzychodRoboczogodzina relates it to worked minutes. Reset zeroes only the
 * accumulators filled per period, leaving the contractor, FK counts, fee, Terminowosc, Wydajnosc
 * and CzynnosciDodatkoweCzasPracy untouched.
 */
using Common.Enums;
using Common.Functions;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;

namespace Common.Stats
{
    public class RaportPlItem
    {
        public Kontrahenci Kontrahent { get; set; }

        public int IloscDokFkZakup { get; set; }

        public int IloscDokFkSprzedaz { get; set; }

        public int IloscDokFk { get { return this.IloscDokFkZakup + this.IloscDokFkSprzedaz; } }

        public int IloscDokMeltalix { get; set; }

        public int IloscDokEva { get; set; }

        public int IloscDokPoprawionych { get; set; }

        public int Czas { get; set; }

        public decimal OplataMiesiecznaKlienta { get; set; }

        public double Wydajnosc { get; set; }

        public decimal Terminowosc { get; set; }

        public decimal Zyskownosc { get { return Math.Round(this.OplataMiesiecznaKlienta - this.KosztPracy, 2); } }

        public int IloscDokRazem { get; set; }

        public decimal KosztPracy { get { return Math.Round(this.KosztKsiegowania + this.KosztPoprawiania + this.KosztSkanowania + this.KosztRCP, 2); } }

        public decimal KosztSkanowania { get; set; }

        public decimal KosztKsiegowania { get; set; }

        public decimal KosztPoprawiania { get; set; }
        public decimal KosztRCP { get; set; }

        public int CzasRCP { get; set; }

        public decimal EfektywnyCzasPracyMin { get; set; }
        public decimal CzynnosciDodatkoweCzasPracy { get; set; }

        public decimal Efektywnosc
        {
            get
            {
                // A zero cost is replaced by 1 so the division cannot fail. A fee of 1000 with
                // cost 400 gives 2.50, and with cost 0 it gives 1000.
                var q = this.KosztPracy == 0 ? 1 : this.KosztPracy;
                return Math.Round(this.OplataMiesiecznaKlienta / q, 2);
            }
        }

        public decimal PrzychodRoboczogodzina
        {
            get
            {
                // Minutes are effective time plus CzasRCP. A fee of 600 over 120 minutes gives 600
                // / 120 × 60 = 300, and with no minutes the result is 0.
                var z = this.EfektywnyCzasPracyMin + this.CzasRCP;
                decimal v = 0;
                if (z > 0)
                {
                    v = this.OplataMiesiecznaKlienta / z * 60;
                }
                // The result is capped at the fee itself: 600 over 30 minutes would give 1200 but
                // returns 600.
                if (v > this.OplataMiesiecznaKlienta)
                {
                    v = this.OplataMiesiecznaKlienta;
                }
                return Math.Round(v, 2);
            }
        }

        public List<decimal> KosztPracyMin { get; set; } = new List<decimal>();

        public RodzajDzialalnosci? RodzajDzialalnosci { get; set; }

        public string PodatekZasadaStr
        {
            get
            {
                // Without a RodzajDzialalnosci value the text is a dash placeholder instead of the
                // enum's description.
                if (this.RodzajDzialalnosci != null)
                {
                    return Tools.DescriptionAttr(RodzajDzialalnosci);
                }
                return "-----";
            }
        }

        public void Reset()
        {
            this.KosztPracyMin.Clear();
            this.EfektywnyCzasPracyMin = 0;
            this.IloscDokMeltalix = 0;
            this.KosztKsiegowania = 0;
            this.KosztPoprawiania = 0;
            this.KosztSkanowania = 0;
            this.KosztRCP = 0;
            this.CzasRCP = 0;
            this.IloscDokRazem = 0;
            this.IloscDokEva = 0;
            this.IloscDokPoprawionych = 0;
        }
    }
}
