namespace Talmerex.PACS.Data
{
    /// <summary>
    /// Synchronize means the lead has been exported to Commence.
    /// </summary>
    public enum LeadStatus
    { 
        None = 0,
        Synchronize,//=> Original : Exported in Commence
        NeedToBeExportInCommence,
        Deleted
    }
}
