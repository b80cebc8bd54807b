/*
 * Input modes for a numeric text control, from integers and decimals to percentages.
 */
namespace Ralrolio.Core.Presentation.Views.Controls
{
    public enum NumericTextEditType
    {
        Integer,
        Decimal,
        Percentage,
        PercentageInteger,
        IntegerWithLeftZeros
    }
}
