/*
 * Register type as stored in the nullable DaneFaktury.TypeDoc.
 */
namespace Common.Enums
{
    public enum TypRejestruView
    {
        Zakup,
        Sprzedaz
    }
}
