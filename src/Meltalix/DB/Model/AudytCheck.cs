/*
 * Audit check of a client. Kontrahenci writes ID_Kontrahent, the column that the client's inverse
 * AudytCheck bag reads.
 */
using Common.Enums;
using System;

namespace Meltalix.DB.Model
{
    public class AudytCheck
    {
        public virtual int ID { get; set; }

        public virtual Kontrahenci Kontrahenci { get; set; }

        public virtual bool IsError { get; set; }

        public virtual DateTime? DataDokumentu { get; set; }

        /// <summary>
        /// yyyyMM
        /// </summary>
        public virtual string OkresDokumentu { get; set; }

        public virtual RodzajZapisu Typ { get; set; }
    }
}
