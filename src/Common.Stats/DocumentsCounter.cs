/*
 * Mutable pair of document counts: how many still await entry and how many are entered.
 */
namespace Common.Stats
{
  public class DocumentsCounter
  {
    private int do_wprowadzenia;
    private int wprowadzone;

    public int DoWprowadzenia { get => do_wprowadzenia; set => do_wprowadzenia = value; }

    public int Wprowadzone { get => wprowadzone; set => wprowadzone = value; }
  }
}
