/*
 * Business form of a taxpayer; each value carries a readable Description, e.g. "Spółka cywilna".
 */
using System.ComponentModel;

namespace Common.Enums
{
    public enum RodzajDzialalnosci
    {
        [Description("Firma")]
        firma,
        [Description("Osoba fizyczna")]
        fizyczna,
        [Description("Spółka cywilna")]
        spolka_cywilna
    }
}
