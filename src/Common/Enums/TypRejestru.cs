/*
 * Register type; TypRejestruView repeats the same two members in order.
 */
namespace Common.Enums
{
    public enum TypRejestru
    {
        Zakup,
        Sprzedaz
    }
}
