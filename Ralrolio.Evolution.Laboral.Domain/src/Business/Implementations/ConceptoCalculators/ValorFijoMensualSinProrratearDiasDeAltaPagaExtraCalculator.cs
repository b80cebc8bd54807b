using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
  /// <summary>
  /// Calculador que se aplica a un concepto fijo mensual que 
  /// se cobre integramente el mes de paga extra
  /// inclusive en mes de alta. 
  /// Por tanto, no dependerá nunca de un concepto antiguedad, ni de paga de beneficios
  /// </summary>
  internal class ValorFijoMensualSinProrratearDiasDeAltaPagaExtraCalculator : ValorFijoMensualSinProrratearDiasDeAltaEnMesCalculator
  {
    internal ValorFijoMensualSinProrratearDiasDeAltaPagaExtraCalculator(ConceptoSalarialTrabajador concepto)
      : base(concepto)
    {
    }

    /// <summary>
    /// Returns nothing in ordinary monthly payroll. This item is only paid through extra payments.
    /// </summary>
    public override decimal DoCalcularImporte(ICalculoNomina calculo)
    {
      return 0;
    }

    public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
    {
      if (calculo == null)
        throw new ArgumentNullException("calculo");

      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      // Final settlements pay nothing for this item.
      if (finiquito)
      {
        return 0;
      }
      else
      {
        // The amount is divided by the day count passed in, falling back to 1 when it is null or
        // not positive. With 5 days, 300 becomes 60 per day.
        return (this.concepto.Importe / (dias != null && dias.Value > 0 ? dias.Value : 1));
      }
    }
  }
}
