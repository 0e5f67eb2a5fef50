using System;
using System.Linq.Expressions;

namespace Talmerex.PACS.Data.Infrastructure
{
    /// <summary>
    /// This abstracts the access to the repository
    /// </summary>
    public interface IRepository<T> where T : class
    {
        /// <summary>
        /// Add new Item to repository
        /// </summary>
        /// <param name="entity">Item to be added</param>
        /// <returns>the Item that was added</returns>
        T Add(T entity);
        /// <summary>
        /// Update item in the repository
        /// </summary>
        /// <param name="entity">Item to be updated</param>
        void Update(T entity);
        /// <summary>
        /// Delete Item from repository
        /// </summary>
        /// <param name="entity">Item to be deleted</param>
        void Delete(T entity);
        /// <summary>
        /// Delete multiple items based on a lambda expression
        /// </summary>
        /// <param name="where">A funciton to determine the items to be deleted</param>
        void Delete(Expression<Func<T, bool>> where);
        /// <summary>
        /// Get a single item based on a key
        /// </summary>
        /// <param name="Id">The key of the item to be retrived</param>
        /// <returns>One item that corresponds to a key</returns>
        T GetById(long Id);
        /// <summary>
        /// Get an item by lambda expression
        /// </summary>
        /// <param name="where">Expression to determine the item</param>
        /// <returns>item that was retrived</returns>
        T Get(Expression<Func<T, bool>> where);
        /// <summary>
        /// Gets all of the items in a repository
        /// </summary>
        /// <returns>Item that was retrived</returns>
        PACSList<T> GetAll();
        /// <summary>
        /// Get multiple items based on a lambda expression
        /// </summary>
        /// <param name="where">Expression to determine the item</param>
        /// <returns>PACSList to allow Pagination</returns>
        PACSList<T> GetMany(Expression<Func<T, bool>> where);
    }
}
