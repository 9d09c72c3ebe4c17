/*
 * Status values of an invoice record, kept in the nullable DaneFaktury.Status.
 */
namespace Common.Enums
{
    public enum DaneFakturyStatus
    {
        Rozliczona = 1,
        Poprawiony = 2,
        Przyjeta = 3,
        Rozliczona_Poprawiona = 20,
        Zatwierdzona_Poprawiona = 20
    }
}
