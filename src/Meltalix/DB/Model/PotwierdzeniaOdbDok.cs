/*
 * Receipt confirmation per client and month; RokMiesiac is text in yyyy-MM form, unlike
 * AudytCheck's yyyyMM.
 */
using System;

namespace Meltalix.DB.Model
{
    public class PotwierdzeniaOdbDok
    {
        public virtual int ID { get; set; }

        public virtual Kontrahenci Kontrahenci { get; set; }

        /// <summary>
        /// yyyy-MM
        /// </summary>
        public virtual string RokMiesiac { get; set; }

        public virtual DateTime DataOdbioru { get; set; }
    }
}
