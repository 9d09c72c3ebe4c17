/*
 * User entity whose lists start empty. Kontrahenci is inverse, so the client's Users reference
 * sets ID_User. ZeskanowaneFaktury and WynagrodzeniaPrac write ID_User on their rows when flushed.
 */
using System.Collections.Generic;

namespace Meltalix.DB.Model
{
    public class Users
    {
        public virtual int ID { get; set; }

        public virtual string Name { get; set; }

        public virtual string EvaUser { get; set; }

        public virtual bool Aktywny { get; set; }

        public virtual IList<Kontrahenci> Kontrahenci { get; set; } = new List<Kontrahenci>();

        public virtual IList<DaneFaktury> ZeskanowaneFaktury { get; set; } = new List<DaneFaktury>();

        public virtual IList<WynagrodzeniaPrac> WynagrodzeniaPrac { get; set; } = new List<WynagrodzeniaPrac>();
    }
}
