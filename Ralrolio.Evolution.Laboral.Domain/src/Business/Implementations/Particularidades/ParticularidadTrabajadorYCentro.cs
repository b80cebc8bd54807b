namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
    //Particularidad: 14 - 2 - Trabajador - Cálculo de Paga Extra según importe Prorrateado
    internal class CalculoPagasExtraSegunImporteProrrateadoParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        /// <summary>
        /// Worker-only: an unset worker value means it does not apply, with no workplace fallback.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "14";
    }

    //Particularidad: 12 - 2 - Trabajador - Exclusión pagas extras distribuidas por bruto y líquido
    internal class ExclusionPagasExtrasDistribuidasBrutoLiquidoParticularidadCalculator : ParticularidadTrabajadorYCentroBaseCalculator
    {
        /// <summary>
        /// Worker "12" falls back to workplace code 8 when the worker value is unset.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "12";

        internal override int CodigoParticularidadCentro => 8;
    }
}
