namespace Talmerex.PACS.Data
{
    using System;
    using System.Data.Entity;
    using System.Linq;
    using Talmerex.PACS.Data.Models;

    /// <summary>
    /// States search helper.
    /// </summary>
    public static class StateExtension
    {
        /// <summary>
        /// Get a state by its name.
        /// </summary>
        /// <param name="states">States list defined by the entity framework context.</param>
        /// <param name="name">State name.</param>
        /// <returns>Return state</returns>
        public static State GetStateByName(this DbSet<State> states, string name)
        {
           // Case-insensitive match on Name; returns null when nothing matches and the first row
           // when several do. A null name throws before the query runs.
           return  states.Where(state => state.Name.ToLower() == name.ToLower()).FirstOrDefault();
        }
    }



}
