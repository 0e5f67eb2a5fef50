/*
 * Declares an empty class with no fields, properties or methods.
 */
using System.Web;

namespace Talmerex.PACS.Data
{
    public class EmailSentHistory
    {

    }
}
