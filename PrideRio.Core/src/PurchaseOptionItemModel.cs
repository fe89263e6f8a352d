/*
 * Pairs an id with a selling price and a service value.
 */
namespace PrideRio.Core
{
    public class PurchaseOptionItemModel
    {
        public int Id { get; set; }
        public decimal SellingPrice { get; set; }
        public decimal ServiceValue { get; set; }
    }
}
