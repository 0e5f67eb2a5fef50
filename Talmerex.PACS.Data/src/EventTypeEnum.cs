namespace Talmerex.PACS.Data
{
    /// <summary>
    /// There is no member for 2; Error is 3.
    /// </summary>
    public enum EventTypeEnum
    {
        Normal = 0,   // for an ordinary event
        Important = 1,  // for an important event
        Error = 3,      // for an error event
    }
}
