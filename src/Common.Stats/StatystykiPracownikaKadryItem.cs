/*
 * Plain data row holding a period label and counts of firms, employees and contracts.
 */
namespace Common.Stats
{
  public class StatystykiPracownikaKadryItem
  {
    public string Okres { get; set; } = string.Empty;

    public int IloscFirm { get; set; }

    public int IloscPracownikow { get; set; }

    public int IloscUmow { get; set; }
  }
}
