/*
 * Plain data holder pairing an id and name with an integer priority.
 */
namespace PrideRio.Core.Model
{
    public class ServiceCategory
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
    }
}
