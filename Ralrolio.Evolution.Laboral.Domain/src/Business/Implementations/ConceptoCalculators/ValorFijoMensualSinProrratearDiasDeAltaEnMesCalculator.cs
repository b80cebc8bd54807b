using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
  /// <summary>
  /// Calculador que se aplica a un concepto fijo mensual que 
  /// se cobre integramente el mes de alta. 
  /// Por tanto, no dependerá nunca de un concepto antiguedad, ni de paga de beneficios
  /// </summary>
  internal class ValorFijoMensualSinProrratearDiasDeAltaEnMesCalculator : ConceptoSalarialTrabajadorCalculator
  {
    internal ValorFijoMensualSinProrratearDiasDeAltaEnMesCalculator(ConceptoSalarialTrabajador concepto)
      : base(concepto)
    { }

    public override decimal DoCalcularImporte(ICalculoNomina calculo)
    {
      decimal importeAsignado = 0;

      if (calculo == null)
        throw new ArgumentNullException("calculo");

      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      // The entered amount is used as it is, with no proration by days in service.
      importeAsignado = this.concepto.ImporteInformado;


      // For back-pay wages (salarios de tramitación) the monthly calculator replaces the entered
      // amount.
      if (calculo.Ficha != null && calculo.Ficha.IsSalariosTramitacion)
      {
        //Calculamos el importe mensual del concepto para los salarios de tramitación
        ImporteMensualCalculator calculadorConceptoMensual = new ImporteMensualCalculator(this.concepto);
        importeAsignado = calculadorConceptoMensual.CalcularImporte(calculo);
      }
      return importeAsignado;
    }

    public override Concepto DoCrearConcepto(ICalculoNomina calculo)
    {
      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      var importe = this.CalcularImporte(calculo);
      // A single unit is written. EsDescuento sends the amount to the deduction column instead of
      // the accrual column.
      return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                                                        this.concepto.ConceptoSalarialMaestro.Descripcion,
                                                        1,
                                                        importe,
                                                        this.EsDescuento(calculo) ? 0 : importe,
                                                        this.EsDescuento(calculo) ? importe : 0,
                                                        false,
                                                        this.concepto.EsHoraExtra(),
                                                        null,
                                                        this.concepto.ClaveCalculo);
    }

    public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = default(decimal?), bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
    {
      // El importe de un concepto fijo mensual no se puede prorratear por los días del mes en el momento de pagar la paga extra,
      // ya que el día del pago de la paga extra no tiene por qué ser obligatoriamente 30, 31 o 28 (días de un mes)
      // Por ejemplo, el día del pago de la paga extra podría ser el día 5. Y el importe de ese cálculo de conceptos mensuales nunca debería ser 0

      if (finiquito)
      {
        // A final settlement pays twelve monthly amounts.
        return this.DoCalcularImporte(calculo) * 12;
      }
      else
      {
        // A missing or non-positive day count divides by 1, so the amount is never divided by
        // zero.
        return (this.DoCalcularImporte(calculo) / (dias != null && dias.Value > 0 ? dias.Value : 1));
      }
    }
  }
}
