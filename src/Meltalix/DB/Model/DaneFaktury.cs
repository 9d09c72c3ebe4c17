using Common.Enums;
using System;

namespace Meltalix.DB.Model
{
    public class DaneFaktury
    {
        public virtual int ID { get; set; }

        public virtual Kontrahenci Kontrahent { get; set; }

        public virtual DateTime? DataSkanowania { get; set; }

        public virtual DateTime? DataZatwierdzenia { get; set; }

        public virtual DateTime? DataPoprawienia { get; set; }

        public virtual DateTime? DataDokumentuFK { get; set; }

        public virtual bool? PrzetworzonoPlik { get; set; }

        public virtual bool NieKsiegowac { get; set; }

        public virtual bool Local { get; set; }

        public virtual DaneFakturyStatus? Status { get; set; }

        public virtual DaneFakturyType DaneFakturyType { get; set; }

        public virtual TypRejestruView? TypeDoc { get; set; }

        /// <summary>
        /// Czas wprowadzenia w ms
        /// </summary>
        public virtual int? CzasWprowadzenia { get; set; }

        /// <summary>
        /// Czas poprawiania w ms
        /// </summary>
        public virtual int? CzasPoprawiania { get; set; }

        /// <summary>
        /// ID użytkownika, który poprawił dokument
        /// </summary>
        public virtual int? Poprawil { get; set; }

        /// <summary>
        /// Nazwa użytkownika, który zatwierdził dokument
        /// </summary>
        public virtual string Zatwierdzil { get; set; }
    }
}
