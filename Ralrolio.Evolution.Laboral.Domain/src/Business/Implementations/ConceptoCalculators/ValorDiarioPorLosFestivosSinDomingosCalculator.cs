/*
 * Prices a salary concept per holiday by multiplying the concept's unit amount (Importe) by a
 * count of holidays. The count comes from
 * DatosContrato.ObtenerNumDiasFestivosMenosDomingosCentroConDistribucionJornada, using the centre
 * calendar picked by year from DatosCalendarios. DoCalcularImporte counts over the payroll period,
 * reduces the count for leave and keeps it in the numDias field, which DoCrearConcepto then
 * reports as the units. For extra pays and settlements, DoCalcularImporteConceptoPagasFiniquitos
 * counts the whole calendar year for a settlement or a single day for a guarantee, and otherwise
 * returns the unit amount unchanged.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
  internal class ValorDiarioPorLosFestivosSinDomingosCalculator : ConceptoSalarialTrabajadorCalculator
  {
    /// <summary>
    /// Instance state shared by DoCalcularImporte (the only writer) and DoCrearConcepto (the
    /// reader), so one instance should not serve two payrolls at once.
    /// </summary>
    private decimal numDias = 0;

    internal ValorDiarioPorLosFestivosSinDomingosCalculator(ConceptoSalarialTrabajador concepto)
      : base(concepto)
    {
    }

    public override decimal DoCalcularImporte(ICalculoNomina calculo)
    {
      if (calculo == null)
        throw new ArgumentNullException("calculo");

      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      // Stored in the field rather than a local so that DoCrearConcepto can show the same day
      // count as the units of the payroll line.
      numDias = ObtenerNumDiasFestivosMenosDomingos(calculo);

      return (this.concepto.Importe * numDias);
    }


    public override Concepto DoCrearConcepto(ICalculoNomina calculo)
    {
      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      // CalcularImporte is called before numDias is read below, because numDias is written only by
      // DoCalcularImporte.
      var importe = this.CalcularImporte(calculo);
      return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                                                        this.concepto.ConceptoSalarialMaestro.Descripcion,
                                                        numDias,
                                                        this.concepto.Importe,
                                                        importe,
                                                        0,
                                                        false,
                                                        this.concepto.EsHoraExtra(),
                                                        null,
                                                        this.concepto.ClaveCalculo);
    }

    public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
    {
      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      if (finiquito)
      {
        // This local hides the numDias field, so a settlement calculation never changes the units
        // that DoCrearConcepto reports.
        decimal numDias = ObtenerNumDiasFestivosMenosDomingosAnual(calculo);
        return (this.concepto.Importe * numDias);
      }
      else if(garantia && diaGarantia != null)
      {
        // The calendar is chosen by the guarantee day's year. If no calendar matches,
        // FirstOrDefault yields null, and that null is passed on as it is.
        var calendario = calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == diaGarantia.Value.Year).FirstOrDefault();
        // The range is the guarantee day from its start to its end, so only holidays on that one
        // day are counted.
        decimal numDias = calculo.Ficha.DatosContrato.ObtenerNumDiasFestivosMenosDomingosCentroConDistribucionJornada(calendario, diaGarantia.Value.StartOfDay(), diaGarantia.Value.EndOfDay());
        return (this.concepto.Importe * numDias);
      }

      // When the call is neither a settlement nor a guarantee with a day, the unit amount comes
      // back unmultiplied and dias is ignored.
      return (this.concepto.Importe);
    }

    internal decimal ObtenerNumDiasFestivosMenosDomingos(ICalculoNomina calculo)
    {
      if (calculo == null)
        throw new InvalidOperationException("calculo");

      // The calendar follows the year of FechaInicio, so a period that crosses a year end uses the
      // calendar of its starting year.
      var calendario = calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculo.FechaInicio.Year).FirstOrDefault();
      decimal numDias = calculo.Ficha.DatosContrato.ObtenerNumDiasFestivosMenosDomingosCentroConDistribucionJornada(calendario, calculo.FechaInicio, calculo.FechaFin);

      if(calculo.DomingosDeBaja > 0 || calculo.FestivosDeBaja > 0 || calculo.DomingosFestivosDeBaja > 0)
      {
        // The count drops by the leave holidays minus the leave holidays that fall on a Sunday.
        // For example, with FestivosDeBaja 3 and DomingosFestivosDeBaja 1, it drops by 2. If only
        // DomingosDeBaja is positive, the subtraction still runs with whatever the other two hold.
        numDias -= (calculo.FestivosDeBaja - calculo.DomingosFestivosDeBaja);
      }
      
      return numDias;
    }

    private decimal ObtenerNumDiasFestivosMenosDomingosAnual(ICalculoNomina calculo)
    {
      var calendario = calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculo.FechaInicio.Year).FirstOrDefault();

      // The range runs from January 1 to December 31 of FechaInicio's year, whatever the payroll
      // period is.
      DateTime fechaInicio = new DateTime(calculo.FechaInicio.Year, 1, 1).StartOfDay();
      DateTime fechaFin = (fechaInicio.AddYears(1).AddDays(-1)).EndOfDay();

      return calculo.Ficha.DatosContrato.ObtenerNumDiasFestivosMenosDomingosCentroConDistribucionJornada(calendario, fechaInicio, fechaFin);
    }
  }
}
