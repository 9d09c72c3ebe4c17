/*
 * Income-tax rule of a taxpayer. Tools.DescriptionAttr turns a value into its text, e.g.
 * podatek_liniowy into "Podatek liniowy".
 */
using System.ComponentModel;

namespace Common.Enums
{
    public enum PodatekDochodowy
    {
        [Description("Skala podatkowa")]
        skala_podatkowa,
        [Description("Podatek liniowy")]
        podatek_liniowy,
        [Description("Ryczałt ewidencjonowany")]
        ryczalt_ewidencjonowany,
        [Description("Karta podatkowa")]
        karta_podatkowa
    }
}
