namespace Talmerex.PACS.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using Talmerex.PACS.Data.Models;
    using System.Web;

    public static class ELTF_EmailMessageExtension
    {
        /// <summary>
        /// Gets the messages of a workflow, ordered by their delivery delay.
        /// </summary>
        /// <param name="workflowMessages">The workflow messages.</param>
        /// <param name="workflowId">The workflow id.</param>
        /// <returns></returns>
        public static List<ELTF_EmailMessage> GetByWorkflowId(this DbSet<ELTF_EmailMessage> workflowMessages, Guid workflowId)
        {
            // Messages come back in ascending delivery-delay order, so the earliest message is
            // first.
            return workflowMessages.Where(w => w.WorkflowId == workflowId).OrderBy(w => w.DeliverAfterStarting).ToList();
        }

        /// <summary>
        /// Returns null when no message has this id.
        /// </summary>
        public static ELTF_EmailMessage GetById(this DbSet<ELTF_EmailMessage> workflowMessages, Guid id)
        {
            return workflowMessages.Where(w => w.Id == id).FirstOrDefault();
        }
    }
}
