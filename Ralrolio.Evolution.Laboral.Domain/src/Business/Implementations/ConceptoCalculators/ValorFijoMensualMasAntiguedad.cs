/*
 * Adds the worker's seniority (Antiguedad) amount to a monthly fixed amount computed by
 * ImporteMensualCalculator. Both the ordinary calculation and the extra-pay or settlement
 * calculation first take the base result. They then look up the seniority concept in
 * calculo.ConceptosSalariales by its master code, get a calculator for it from
 * ConceptoCalculatorFactory, and add that calculator's result for the same inputs. If the concept
 * or its calculator is missing, only the base amount is returned. DoCrearConcepto reports the
 * summed amount as accrued days times a daily price.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System.Linq;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
  /// <summary>
  /// Inherits the monthly proration from ImporteMensualCalculator and overrides only the three
  /// entry points, adding the seniority amount in each.
  /// </summary>
  internal class ValorFijoMensualMasAntiguedad : ImporteMensualCalculator
  {
    internal ValorFijoMensualMasAntiguedad(ConceptoSalarialTrabajador concepto)
      : base(concepto)
    {
    }

    /* ADVERTENCIA - IMPORTANTE
     * este cálculo depende del importe de la antigüedad
     */
    public override decimal DoCalcularImporte(ICalculoNomina calculo)
    {
      decimal mensual = base.DoCalcularImporte(calculo);
      // Only the first concept with the seniority code is used; any further concepts with that
      // code are ignored.
      ConceptoSalarialTrabajador conceptoSalarialTrabajadorAntiguedad = calculo.ConceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo == ConceptosNominaEnum.Antiguedad.GetIntValue()).FirstOrDefault();
      if(conceptoSalarialTrabajadorAntiguedad != null)
      {
        // A fresh calculator is created from the factory on each call, so the seniority amount is
        // recomputed here rather than taken from a line already on the payroll.
        IConceptoCalculator antiguedadCalculator = ConceptoCalculatorFactory.ObtenerCalculador(conceptoSalarialTrabajadorAntiguedad);
        // A seniority concept that the factory cannot map to a calculator adds nothing, and no
        // error is raised.
        if(antiguedadCalculator != null)
        {
          mensual += antiguedadCalculator.CalcularImporte(calculo);
        }
      }

      return mensual;
    }

    /* ADVERTENCIA - IMPORTANTE
     * este cálculo depende del importe del concepto ANTIGÜEDAD
     */
    public override Concepto DoCrearConcepto(ICalculoNomina calculo)
    {
      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      var importe = this.CalcularImporte(calculo);
      // The units are the accrued days, and the price is the sum divided by them. For example, 900
      // over 30 days gives 30 units at 30. With 0 days the price is set to 0 instead of dividing
      // by zero.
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
      // The base receives every flag unchanged, and the same flags are passed to the seniority
      // calculator below so that both parts are priced for the same kind of pay.
      decimal importeMensual = base.DoCalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
      ConceptoSalarialTrabajador conceptoSalarialTrabajadorAntiguedad = calculo.ConceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo == ConceptosNominaEnum.Antiguedad.GetIntValue()).FirstOrDefault();
      if(conceptoSalarialTrabajadorAntiguedad != null)
      {
        IConceptoCalculator antiguedadCalculator = ConceptoCalculatorFactory.ObtenerCalculador(conceptoSalarialTrabajadorAntiguedad);
        if(antiguedadCalculator != null)
        {
          // The seniority concept's own extra-pay or settlement rule is applied, not its ordinary
          // monthly amount.
          importeMensual += antiguedadCalculator.CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
        }
      }
      return importeMensual;
    }


  }
}
