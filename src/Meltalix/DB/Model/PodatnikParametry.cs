/*
 * Tax parameters linked to a client only through ID_Kontrahent, which the client's non-inverse bag
 * sets. The enum fields may be unset, and the partner list starts empty.
 */
using Common.Enums;
using System.Collections.Generic;

namespace Meltalix.DB.Model
{
    public class PodatnikParametry
    {
        public virtual int ID { get; set; }

        public virtual int? StatusHistoryczny { get; set; }

        public virtual RodzajDzialalnosci? StatusPodatnika { get; set; }

        public virtual PodatekDochodowy? PodatekZasada { get; set; }

        public virtual IList<PodatnikWspolnicy> PodatnikWspolnicy { get; set; } = new List<PodatnikWspolnicy>();
    }
}
