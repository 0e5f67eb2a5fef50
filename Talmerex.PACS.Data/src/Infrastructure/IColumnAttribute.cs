namespace Talmerex.PACS.Data.Infrastructure
{
    /// <summary>
    /// Infrastructure of  custom attribute for entity required column information
    /// </summary>
    public interface IColumnAttribute
    {
        /// <summary>
        /// The order and name a column takes in a file.
        /// </summary>
        int ColumnOrder { get; }
        string ColumnName { get; }
    }
}
