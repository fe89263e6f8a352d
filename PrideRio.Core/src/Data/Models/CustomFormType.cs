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

        // Names the Android screens use for the same numbers; skip (0) is no field type.
        skip = 0,
        Address = ADDRESS,
        Checkbox = CHECKBOX,
        MultiChoiceCheckBox = CHECKBOX,
        Date = DATE,
        Label = HEADING,
        Title = HEADING,
        DropDown = LIST,
        MutliChoiceDropDown = LIST,
        NumberInput = NUMBER,
        Picker = RADIO,
        SingleChoiceDropDown = RADIO,
        Email = TEXT,
    }
}
