/*
 * Plain data holder for a category's id, name and integer priority.
 */
namespace PrideRio.Core.Data.Models
{
    public class Category
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
    }
}
