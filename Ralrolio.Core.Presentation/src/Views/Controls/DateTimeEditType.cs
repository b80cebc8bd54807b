/*
 * Editing modes for a date control: a full date, or month and year only.
 */
namespace Ralrolio.Core.Presentation.Views.Controls
{
    public enum DateTimeEditType
    {
        Date,
        MonthYear
    }
}
