/*
 * Work log entry of a user for a client. CzasTrwaniaMin is stored on its own and is not computed
 * from Start and Stop here.
 */
using System;

namespace Meltalix.DB.Model
{
    public class RejestrPracy
    {
        public virtual int ID { get; set; }

        public virtual Users Users { get; set; }

        public virtual Kontrahenci Kontrahenci { get; set; }

        public virtual DateTime Start { get; set; }

        public virtual DateTime Stop { get; set; }

        public virtual int CzasTrwaniaMin { get; set; }
    }
}
