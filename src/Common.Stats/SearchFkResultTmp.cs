namespace Common.Stats {
  /// <summary>
  /// Every property starts as an empty string, so unset fields read as empty, not null.
  /// </summary>
  public class SearchFkResultTmp {
    /// <summary>
    /// Nazwa bazy w Optimie
    /// </summary>
    public string Nazwa { get; set; } = string.Empty;

    public string LoginFk { get; set; } = string.Empty;
    /// <summary>
    /// Nr faktury w optimie
    /// </summary>
    public string NrFaktury { get; set; } = string.Empty;
    /// <summary>
    /// Data z faktury Eva
    /// </summary>
    public string DataFaktury { get; set; } = string.Empty;

  }
}
