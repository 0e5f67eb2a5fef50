using System;

namespace Talmerex.PACS.Data.Infrastructure
{

    /// <summary>
    /// The basic entity contract: an identifier and a flag showing whether the entity is newly
    /// added.
    /// </summary>
    public interface IEntity
    {
        int Id { get; }

        bool IsAdded { get; set; }
    }

    /// <summary>
    /// The contract for entities kept in step with Commence. It carries the Commence identifiers
    /// and synchronisation times.
    /// </summary>
    public interface IEntityCommence
    {
        bool IsAdded { get; set; }

        /// <summary>
        /// Name of the DDE column that holds the PACS identifier.
        /// </summary>
        string DDEColumnPacsID { get; }

        /// <summary>
        /// Entity Id
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Verify if an Entity has an Id
        /// </summary>
        bool HasId { get; }



        /// <summary>
        /// Entity Modification date time
        /// </summary>
        DateTime ModificationDateTime { get; }

        /// <summary>
        /// Entity Last Commence Client/Server synchronization date time
        /// </summary>
        DateTime? CommenceDateTime { get; }

        /// <summary>
        ///  Commence Id.  
        ///  Example of storing lead=>  "~PACS_LEAD~" + lead.Id
        /// </summary>
        string CommenceId { get; set; }

        /// <summary>
        /// Entity Last Commence Client/Server Local Id
        /// </summary>
        int CommenceLocalID { get; set; }

        /// <summary>
        /// TransactionId used by Commence Repository SSA
        /// </summary>
        string TransactionId { get; set; }

        bool IsDeleted { get; set; }
        DateTime LastCheckIsDeleted { get; set; }
    }

    /// <summary>
    /// Redeclares the two deletion members that IEntityCommence already has, which hides them.
    /// </summary>
    public interface IEntityCommenceDeleted : IEntityCommence
    {
        /// <summary>
        /// Purpose show this record was deleted.
        /// This is used just for Flag purpose.. 
        /// </summary>
        bool IsDeleted { get; set; }

        /// <summary>
        /// Purpose show this record was deleted.
        /// No data take in account just record existed in Commence Client.
        /// This is used ust for Flag purpose.. 
        /// </summary>
        DateTime LastCheckIsDeleted { get; set; }
    }

    public interface IEntityModificationDateTime
    {

        /// <summary>
        /// Entity Modification date time
        /// Exemple When update workflow
        /// </summary>
        DateTime ModificationDateTime { get; }
    }
}
