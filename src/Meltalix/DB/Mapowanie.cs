/*
 * Builds the NHibernate by-code mapping that the host adds to its Configuration. Each entity gets
 * a native-generated ID, and its properties map to same-named columns. Relations share key columns
 * such as ID_Kontrahent and ID_User between a many-to-one on the child and a bag on the parent.
 * Queries in DataLoaders and ConfiguractionWrapper rely on this mapping.
 */
using Meltalix.DB.Model;
using NHibernate.Cfg.MappingSchema;
using NHibernate.Mapping.ByCode;

namespace Meltalix.DB
{
    /// <summary>
    /// Mapowanie modelu na tabele bazy programu
    /// </summary>
    public static class Mapowanie
    {
        public static HbmMapping Utworz()
        {
            var mapper = new ModelMapper();
            mapper.Class<Kontrahenci>(c =>
            {
                c.Id(x => x.ID, Id);
                c.Property(x => x.OptimaLogin);
                c.Property(x => x.NIP);
                // This writes ID_User on the client row, and the Users.Kontrahenci bag reads the
                // same column.
                c.ManyToOne(x => x.Users, m => m.Column("ID_User"));
                // The bag is inverse, so this list is only read. AudytCheck.Kontrahenci writes the
                // key, which means a check added only to this list gets no ID_Kontrahent.
                c.Bag(x => x.AudytCheck, m => { m.Key(k => k.Column("ID_Kontrahent")); m.Inverse(true); }, r => r.OneToMany());
                c.Bag(x => x.DaneFaktur, m => { m.Key(k => k.Column("ID_Kontrahent")); m.Inverse(true); }, r => r.OneToMany());
                // This bag is not inverse, and PodatnikParametry has no client reference.
                // NHibernate sets ID_Kontrahent from this list by an update after the child's
                // insert, so the column must allow null.
                c.Bag(x => x.PodatnikParametry, m => m.Key(k => k.Column("ID_Kontrahent")), r => r.OneToMany());
            });
            mapper.Class<Users>(c =>
            {
                c.Id(x => x.ID, Id);
                c.Property(x => x.Name);
                c.Property(x => x.EvaUser);
                c.Property(x => x.Aktywny);
                c.Bag(x => x.Kontrahenci, m => { m.Key(k => k.Column("ID_User")); m.Inverse(true); }, r => r.OneToMany());
                // DaneFaktury maps no user reference, so its ID_User column exists only through
                // this bag and is set when the user's list is flushed.
                c.Bag(x => x.ZeskanowaneFaktury, m => m.Key(k => k.Column("ID_User")), r => r.OneToMany());
                c.Bag(x => x.WynagrodzeniaPrac, m => m.Key(k => k.Column("ID_User")), r => r.OneToMany());
            });
            // There is no back reference: a rate row gets ID_User only from the
            // Users.WynagrodzeniaPrac bag.
            mapper.Class<WynagrodzeniaPrac>(c =>
            {
                c.Id(x => x.ID, Id);
                c.Property(x => x.DataOd);
                c.Property(x => x.DataDo);
                c.Property(x => x.Kwota);
            });
            mapper.Class<DaneFaktury>(c =>
            {
                c.Id(x => x.ID, Id);
                c.ManyToOne(x => x.Kontrahent, m => m.Column("ID_Kontrahent"));
                c.Property(x => x.DataSkanowania);
                c.Property(x => x.DataZatwierdzenia);
                c.Property(x => x.DataPoprawienia);
                c.Property(x => x.DataDokumentuFK);
                c.Property(x => x.PrzetworzonoPlik);
                c.Property(x => x.NieKsiegowac);
                c.Property(x => x.Local);
                // Enum properties such as Status are stored as integers by NHibernate's default
                // enum type.
                c.Property(x => x.Status);
                c.Property(x => x.DaneFakturyType);
                c.Property(x => x.TypeDoc);
                c.Property(x => x.CzasWprowadzenia);
                c.Property(x => x.CzasPoprawiania);
                c.Property(x => x.Poprawil);
                c.Property(x => x.Zatwierdzil);
            });
            mapper.Class<Statystyki>(c =>
            {
                c.Id(x => x.ID, Id);
                c.Property(x => x.CzasLogowania);
                c.Property(x => x.CzasWylogowania);
                // Backquotes make NHibernate quote the column name in the dialect's style, since
                // USER is a reserved word in T-SQL.
                c.Property(x => x.User, m => m.Column("`User`"));
                c.Property(x => x.Kontrahent);
                c.Property(x => x.Typ);
                c.Property(x => x.IloscFakturWprowadzonych);
                c.Property(x => x.EfektywnyCzasPracy);
            });
            mapper.Class<AudytCheck>(c =>
            {
                c.Id(x => x.ID, Id);
                // This uses the same ID_Kontrahent column as the inverse Kontrahenci.AudytCheck
                // bag, and this side writes it.
                c.ManyToOne(x => x.Kontrahenci, m => m.Column("ID_Kontrahent"));
                c.Property(x => x.IsError);
                c.Property(x => x.DataDokumentu);
                c.Property(x => x.OkresDokumentu);
                c.Property(x => x.Typ);
            });
            mapper.Class<RejestrCzynnosciKnt>(c =>
            {
                c.Id(x => x.ID, Id);
                c.ManyToOne(x => x.Users, m => m.Column("ID_User"));
                c.ManyToOne(x => x.Kontrahenci, m => m.Column("ID_Kontrahent"));
                c.Property(x => x.Start);
                c.Property(x => x.CzasTrwania);
            });
            mapper.Class<RejestrPracy>(c =>
            {
                c.Id(x => x.ID, Id);
                c.ManyToOne(x => x.Users, m => m.Column("ID_User"));
                c.ManyToOne(x => x.Kontrahenci, m => m.Column("ID_Kontrahent"));
                c.Property(x => x.Start);
                c.Property(x => x.Stop);
                c.Property(x => x.CzasTrwaniaMin);
            });
            mapper.Class<PotwierdzeniaOdbDok>(c =>
            {
                c.Id(x => x.ID, Id);
                c.ManyToOne(x => x.Kontrahenci, m => m.Column("ID_Kontrahent"));
                c.Property(x => x.RokMiesiac);
                c.Property(x => x.DataOdbioru);
            });
            mapper.Class<PlatnosciKnt>(c =>
            {
                c.Id(x => x.ID, Id);
                c.ManyToOne(x => x.Kontrahenci, m => m.Column("ID_Kontrahent"));
                c.Property(x => x.DataOd);
                c.Property(x => x.DataDo);
                c.Property(x => x.Kwota);
                c.Property(x => x.PlatnoscKntTyp);
            });
            mapper.Class<PlatnoscDodatkowaKnt>(c =>
            {
                c.Id(x => x.ID, Id);
                // The property is named Klient, but the column keeps the shared ID_Kontrahent
                // name.
                c.ManyToOne(x => x.Klient, m => m.Column("ID_Kontrahent"));
                c.Property(x => x.Rok);
                c.Property(x => x.Miesiac);
                c.Property(x => x.Kwota);
            });
            mapper.Class<PodatnikParametry>(c =>
            {
                c.Id(x => x.ID, Id);
                c.Property(x => x.StatusHistoryczny);
                c.Property(x => x.StatusPodatnika);
                c.Property(x => x.PodatekZasada);
                c.Bag(x => x.PodatnikWspolnicy, m => m.Key(k => k.Column("ID_PodatnikParametry")), r => r.OneToMany());
            });
            mapper.Class<PodatnikWspolnicy>(c =>
            {
                c.Id(x => x.ID, Id);
                c.Property(x => x.PodatekDochodowyZasada);
            });
            mapper.Class<Konfiguracja>(c =>
            {
                c.Id(x => x.ID, Id);
                // Pole is stored as an integer, so reordering the KonfiguracjaField members
                // changes which stored row a field reads.
                c.Property(x => x.Pole);
                c.Property(x => x.Wartosc);
            });
            // Only classes registered with mapper.Class above are compiled, so a new entity must
            // be added here.
            return mapper.CompileMappingForAllExplicitlyAddedEntities();
        }

        /// <summary>
        /// Native lets the dialect choose the generator, e.g. identity on SQL Server and SQLite,
        /// which makes Save insert at once to get the key.
        /// </summary>
        private static void Id(IIdMapper id)
        {
            id.Generator(Generators.Native);
        }
    }
}
