/*
 * Simple holder of a string Id and Data; the one-argument constructor sets only Id.
 */
using Talmerex.PACS.Data.Models;
using System.Web;

namespace Talmerex.PACS.Data
{
    public class InternalData 
    {
        public InternalData() { }

        public InternalData(string id)
        {
            Id = id;
        }

        public string Id { get; set; }
        public string Data { get; set; }

    }
}
