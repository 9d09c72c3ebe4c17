/*
 * Kind of invoice record, kept in DaneFaktury.DaneFakturyType.
 */
namespace Common.Enums
{
    public enum DaneFakturyType
    {
        Live,
        Eva,
        Optima
    }
}
