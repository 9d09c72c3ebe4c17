/*
 * Client entity. The three lists start empty rather than null. Adding to AudytCheck or DaneFaktur
 * alone writes nothing, because those bags are inverse and the child's reference sets the key.
 */
using System.Collections.Generic;

namespace Meltalix.DB.Model
{
    public class Kontrahenci
    {
        public virtual int ID { get; set; }

        public virtual string OptimaLogin { get; set; }

        public virtual string NIP { get; set; }

        /// <summary>
        /// Opiekun klienta
        /// </summary>
        public virtual Users Users { get; set; }

        public virtual IList<AudytCheck> AudytCheck { get; set; } = new List<AudytCheck>();

        public virtual IList<DaneFaktury> DaneFaktur { get; set; } = new List<DaneFaktury>();

        public virtual IList<PodatnikParametry> PodatnikParametry { get; set; } = new List<PodatnikParametry>();
    }
}
