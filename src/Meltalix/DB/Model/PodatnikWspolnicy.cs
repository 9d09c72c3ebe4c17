/*
 * Partner row, tied to its PodatnikParametry only through ID_PodatnikParametry.
 */
using Common.Enums;

namespace Meltalix.DB.Model
{
    public class PodatnikWspolnicy
    {
        public virtual int ID { get; set; }

        public virtual PodatekDochodowy? PodatekDochodowyZasada { get; set; }
    }
}
