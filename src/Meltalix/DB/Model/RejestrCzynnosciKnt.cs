/*
 * One logged extra activity of a user for a client; the tests select records by Start within a
 * period and sum their CzasTrwania minutes.
 */
using System;

namespace Meltalix.DB.Model
{
    public class RejestrCzynnosciKnt
    {
        public virtual int ID { get; set; }

        public virtual Users Users { get; set; }

        public virtual Kontrahenci Kontrahenci { get; set; }

        public virtual DateTime Start { get; set; }

        /// <summary>
        /// Czas trwania w minutach
        /// </summary>
        public virtual int CzasTrwania { get; set; }
    }
}
