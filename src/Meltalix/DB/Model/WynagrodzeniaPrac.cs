/*
 * Pay-rate row between nullable dates; it has no user reference and joins a user only through
 * ID_User.
 */
using System;

namespace Meltalix.DB.Model
{
    public class WynagrodzeniaPrac
    {
        public virtual int ID { get; set; }

        public virtual DateTime? DataOd { get; set; }

        public virtual DateTime? DataDo { get; set; }

        /// <summary>
        /// Stawka godzinowa
        /// </summary>
        public virtual decimal Kwota { get; set; }
    }
}
