/*
 * Kind of Statystyki row; the example seeds KsiegowanieDokumentow rows.
 */
namespace Common.Enums
{
    public enum TypStatystyk
    {
        KsiegowanieDokumentow
    }
}
