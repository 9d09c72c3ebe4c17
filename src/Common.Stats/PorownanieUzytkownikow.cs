/*
 * Declares the PorownanieUzytkownikowTyp enum with the values Dziennie and Miesiecznie.
 */
namespace Common.Stats
{
  public enum PorownanieUzytkownikowTyp { 
    Dziennie,
    Miesiecznie
  }
}
