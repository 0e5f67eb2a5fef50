using Talmerex.PACS.Data.Infrastructure;

namespace Talmerex.PACS.Data
{
    /// <summary>
    /// Price helpers for order lines.
    /// </summary>
    public static class OrderLineExt
    {
        /// <summary>
        /// On fait le calcul du total HT
        /// C'est ce calcul qui doit être fait partout où l'on a besoin du total HT
        /// </summary>
        public static decimal GetPrice(this OrderLine orderline)
        { 
            // Discount is a percentage applied to the gross amount: unit price 50, quantity 3 and
            // discount 10 give 150 × 0.9 = 135. A discount of 0 leaves the gross amount and 100
            // gives 0.
            return (orderline.UnitPrice * orderline.Quantity) * ((100 - orderline.Discount) / 100);
        }
    }
}
