/*
 * Work-session statistics row. It refers to user and client by text, not by foreign key: User
 * holds the name and Kontrahent the NIP, so changing either breaks the match. EfektywnyCzasPracy
 * is text, e.g. "01:30:00".
 */
using Common.Enums;
using System;

namespace Meltalix.DB.Model
{
    public class Statystyki
    {
        public virtual int ID { get; set; }

        public virtual DateTime? CzasLogowania { get; set; }

        public virtual DateTime? CzasWylogowania { get; set; }

        public virtual string User { get; set; }

        /// <summary>
        /// NIP klienta
        /// </summary>
        public virtual string Kontrahent { get; set; }

        public virtual TypStatystyk Typ { get; set; }

        public virtual int? IloscFakturWprowadzonych { get; set; }

        /// <summary>
        /// hh:mm:ss
        /// </summary>
        public virtual string EfektywnyCzasPracy { get; set; }
    }
}
