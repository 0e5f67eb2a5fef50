namespace Talmerex.PACS.Data
{
    using System.Collections.Generic;

    /// <summary>
    /// Status counts with percentage and yearly summary text; every member starts as an empty,
    /// non-null value.
    /// </summary>
    public class LeadStatusCount
    {
        /// <summary>
        /// Gets or sets the lead data.
        /// </summary>
        /// <value>
        /// The lead data.
        /// </value>
        public Dictionary<string, int> LeadData
        {
            get { return _leadData;}
            set { _leadData = value; }
        }
        /// <summary>
        /// Gets or sets the percentage.
        /// </summary>
        /// <value>
        /// The percentage.
        /// </value>
        public string Percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }

        /// <summary>
        /// Gets or sets the current year information.
        /// </summary>
        /// <value>
        /// The current year information.
        /// </value>
        public string CurrentYearInfo
        {
            get { return _currentYearInfo; }
            set { _currentYearInfo = value; }
        }

        /// <summary>
        /// Gets or sets the previous year information.
        /// </summary>
        /// <value>
        /// The previous year information.
        /// </value>
        public string PreviousYearInfo
        {
            get { return _previousYearInfo; }
            set { _previousYearInfo = value; }
        }

        /// <summary>
        /// The setters allow null, so the non-null defaults hold only until a caller assigns null.
        /// </summary>
        private Dictionary<string, int> _leadData = new Dictionary<string, int>();
        private string _percentage = string.Empty;
        private string _currentYearInfo = string.Empty;
        private string _previousYearInfo = string.Empty;
    }
}
