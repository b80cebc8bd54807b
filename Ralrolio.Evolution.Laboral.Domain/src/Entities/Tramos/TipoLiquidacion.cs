namespace Ralrolio.Evolution.Laboral.Domain.Entities.Tramos
{
    /// <summary>
    /// Liquidation type of a Siltra request; its text is the code written in the Tipo element.
    /// </summary>
    public class TipoLiquidacion
    {
        public TipoLiquidacion(TipoLiquidacionEnum value)
        {
            Value = value;
        }

        public TipoLiquidacionEnum Value { get; private set; }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
