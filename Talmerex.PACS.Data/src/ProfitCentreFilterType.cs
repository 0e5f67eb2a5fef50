namespace Talmerex.PACS.Data
{
  /// <summary>
  /// None is 0, so by default no filter is applied.
  /// </summary>
  public enum ProfitCentreFilterType
  {
      // nothing par défaut
      None,
      // Toutes les autres conditions
      Include,
      Exclude
  }
}
