/*
 * Holds one filter choice as text, an integer value and whether it is selected.
 */
namespace PrideRio.Core.Model
{
    public class BasicFilterOption
    {
        public BasicFilterOption()
        {
        }

        public string Option { get; set; }
        public int Value { get; set; }
        public bool IsSelected { get;set; }
    }
}
