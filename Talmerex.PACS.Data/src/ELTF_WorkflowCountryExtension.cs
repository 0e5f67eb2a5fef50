namespace Talmerex.PACS.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    /// <summary>
    /// Workflow country extension methods.
    /// </summary>
    public static class ELTF_WorkflowCountryExtension
    {
        /// <summary>
        /// Gets the countries of a workflow.
        /// </summary>
        /// <param name="workflowCountries">The workflow countries.</param>
        /// <param name="workflowId">The workflow id.</param>
        /// <returns>The countries of the workflow as a collection of <see cref="PACS.Data.ELTF_WorkflowCountry"/></returns>
        public static List<ELTF_WorkflowCountry> GetByWorkflowId(this DbSet<ELTF_WorkflowCountry> workflowCountries, Guid workflowId)
        {
            return workflowCountries.Where(wc => wc.WorkflowId == workflowId).ToList();
        }
    }
}
