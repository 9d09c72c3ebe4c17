/*
 * Kind of entry, stored in AudytCheck.Typ as an integer.
 */
namespace Common.Enums
{
    public enum RodzajZapisu
    {
        Wprowadzona,
        Sredkowana
    }
}
