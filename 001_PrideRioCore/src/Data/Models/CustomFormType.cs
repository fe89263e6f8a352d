namespace PrideRio.Core.Data.Models
{
    /// <summary>
    /// The numbers are explicit because form field types are stored and exchanged as integers.
    /// Changing a value misreads saved forms.
    /// </summary>
    public enum CustomFormType
    {
        ADDRESS = 1,
        CHECKBOX = 2,
        DATE = 3,
        HEADING = 4,
        LIST = 5,
        NUMBER = 6,
        RADIO = 7,
        TEXT = 8,
    }
}
