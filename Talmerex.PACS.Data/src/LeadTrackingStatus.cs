namespace Talmerex.PACS.Data
{
    /// <summary>
    /// There is a gap after Tracking (2); the next values are SetSuccess at 8 and Success at 10.
    /// </summary>
    public enum LeadTrackingStatus
    {
        Evaluate = 0,    // Should be evaluate to validate
        UnTracker,       // Do not make any actions validations, discard
        Tracking,
        SetSuccess = 8,
        Success = 10 // All targets reach to complete success
    }
}
