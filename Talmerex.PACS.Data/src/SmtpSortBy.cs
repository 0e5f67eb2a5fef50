namespace Talmerex.PACS.Data
{
  /// <summary>
  /// Tri des Smtp
  /// </summary>
  public enum SmtpSortBy
  {
    /// <summary>
    /// A default value of 0 sorts by Host.
    /// </summary>
    Host,
    UserName,
    StaffFirstName,
    StaffLastName,
    SmtpType,
    EmailSentByDayLimit
  }
}
