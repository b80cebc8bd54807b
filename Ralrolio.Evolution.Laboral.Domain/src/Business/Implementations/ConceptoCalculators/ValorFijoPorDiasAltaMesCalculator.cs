/*
 * Prorates a monthly amount by the days accrued in the payroll period, as Importe divided by
 * DiasMes and multiplied by DiasDevengados. The calculation refuses to run when the month has zero
 * days. DoCrearConcepto turns the result into a payroll line with accrued days as units. For extra
 * pays and settlements, a settlement yields twelve monthly amounts, a guarantee multiplies Importe
 * by the active days on the guarantee day, and any other case divides Importe by the given days.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
  /// <summary>
  /// Calculador que se aplicará a un concepto fijo mensual siempre y cuando en el mes se diera el alta
  /// </summary>
  internal class ValorFijoPorDiasAltaMesCalculator : ConceptoSalarialTrabajadorCalculator
  {
    internal ValorFijoPorDiasAltaMesCalculator(ConceptoSalarialTrabajador concepto)
      : base(concepto)
    {
    }
    public override decimal DoCalcularImporte(ICalculoNomina calculo)
    {
      decimal diasActivos = 0;
      decimal importeMensual = 0;

      if (calculo == null)
        throw new ArgumentNullException("calculo");

      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      importeMensual = this.concepto.Importe;

      // This guard runs before the division below; without it, a zero-day month would throw a
      // DivideByZeroException instead of the translated domain exception.
      if (calculo.DiasMes == 0)
        throw new NoSePuedeCalcularImporteConceptoException(ResourceProviderFactory.TranslateLabel("NumDiasMesCero"));

      diasActivos = calculo.DiasDevengados;

      // The division happens before the multiplication. For example, 1500 / 30 × 10 gives 50 × 10
      // = 500. With 0 accrued days the result is 0.
      decimal importe = (importeMensual / calculo.DiasMes) * diasActivos;

      return importe;
    }

    public override Concepto DoCrearConcepto(ICalculoNomina calculo)
    {
      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      var importe = this.CalcularImporte(calculo);
      // The units are the accrued days, so the unit price comes back as Importe / DiasMes, for
      // example 500 / 10 = 50. With zero days the price is 0, which avoids a division by zero.
      decimal unidades = calculo.DiasDevengados;
      return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                                                        this.concepto.ConceptoSalarialMaestro.Descripcion,
                                                        unidades,
                                                        unidades > 0 ? importe / unidades : 0,
                                                        importe, 
                                                        0,
                                                        false,
                                                        this.concepto.EsHoraExtra(),
                                                        null,
                                                        this.concepto.ClaveCalculo);
    }

    public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
    {
      if (calculo == null)
        throw new ArgumentNullException("calculo");

      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      if (finiquito)
      {
        // A settlement returns a full year of the monthly amount, for example 1500 × 12 = 18000,
        // with no proration by days.
        return this.concepto.Importe * 12;
      }
      else if (garantia && diaGarantia != null)
      {
        // Active days are counted over the guarantee day alone, from its start of day to its end
        // of day, and the two flags are passed exactly as written.
        decimal dgarantia = calculo.ObtenerDiasActivos(diaGarantia.Value.StartOfDay(), diaGarantia.Value.EndOfDay(), false, true);
        return this.concepto.Importe * dgarantia;
      }

      // When dias is null or not positive, the divisor is 1 and the full Importe is returned.
      // Otherwise, for example, 600 over 30 days gives 20.
      return (this.concepto.Importe / (dias != null && dias > 0 ? dias.Value : 1));
    }
  }
}
