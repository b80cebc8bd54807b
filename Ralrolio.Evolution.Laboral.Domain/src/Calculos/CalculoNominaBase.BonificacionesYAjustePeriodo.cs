/*
 * Builds the bonus lines a payroll's salary (Sueldo) carries, and decides whether and where the
 * month's calculation periods are brought to 30 days. Each bonus method follows the same path: it
 * checks its gate, fills a BonificacionTrabajador from a salary concept or fixed text, works out
 * an amount from contribution bases and percentages, turns it into a payroll bonus with
 * NominasFactory.CrearBonificacion and adds it to the Sueldo over Nomina.Tramos. For the 30-day
 * adjustment, AjustarPeridodosA30Dias first asks AjustarPeriodo whether to adjust, and then asks
 * BuscarPeriodoAAjustar which period. AjustarPeriodo turns to
 * AjustarPeriodoPorVariasFichasMismoMes when the month has several worker records. All of them
 * read shared state: PeriodosCalculo, FichasDelMes, the month's IT and ERE variations, and
 * FechaInicio and FechaFin.
 */
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Caliburn.Micro;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
  public abstract partial class CalculoNominaBase : ICalculoNomina
  {
    #region Private Methods

    /// <summary>
    /// Adds a bonus only when the contribution-increment percentage is positive. Its amount is that
    /// percentage of the company's common-contingency quota on bcc.
    /// </summary>
    private void AnyadirBonificacionIncrementoCotizacionContingenciasComunesContratosMenorSieteDias(Sueldo sueldo, decimal bcc)
    {
      if (this.IncrementoCotizacionContingenciasComunesContratosMenos7o6Dias > 0)
      {
        ConceptoSalarial concepto057 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.IncrementoCotizacionContratoTemporalMenor30Dias);

        BonificacionTrabajador bonificacion = TrabajadorFactory.CreateBonificacion();
        bonificacion.WithBonificacionNew(new Bonificacion());
        bonificacion.FechaConcesion = Ficha.DatosContrato.FechaAlta.Value;
        bonificacion.Bonificacion.Descripcion = concepto057.Descripcion;
        bonificacion.Bonificacion.Codigo = concepto057.Codigo;

        // Example: bcc 1000 and a company rate of 23.6 give a quota of 236; with an increment of
        // 40, the amount is 236 * 40 / 100 = 94.40, rounded with Redondear.
        bonificacion.Importe = ((bcc * PorcentajesCotizacion.ContingenciasComunesEmpresa / 100) * this.IncrementoCotizacionContingenciasComunesContratosMenos7o6Dias / 100).Redondear();

        // The quota before the increment (236 in the example above) goes to the factory next to
        // the amount.
        decimal importeSinParticiular06 = (bcc * PorcentajesCotizacion.ContingenciasComunesEmpresa / 100).Redondear();

        var bonificacionNomina = NominasFactory.CrearBonificacion(
                  1,
                  importeSinParticiular06,
                  bonificacion.Importe,
                  bonificacion.Bonificacion.Descripcion,
                  bonificacion.Bonificacion.Codigo,
                  bonificacion.FechaInicio(this, null),
                  bonificacion.FechaFin(this, null),
                  decimal.Zero,
                  0, 0, TipoBonificacionEnum.Otra);

        // The bonus reaches the Sueldo only when the factory returns one.
        if (bonificacionNomina != null)
          sueldo.AnyadirBonificacion(bonificacionNomina, this.Nomina.Tramos, null);
      }
    }

    /// <summary>
    /// Unlike the method above, the amount here is the increment value itself, not a percentage of
    /// the quota.
    /// </summary>
    private void AnyadirBonificacionIncrementoCotizacionContingenciasComunesContratosMenorTreintaDias(Sueldo sueldo, decimal bcc)
    {
      // Both the date-based worker check and a positive increment are needed. If either fails,
      // nothing is added.
      if (this.AplicaTrabajadorCotizacionEmpresaContingenciasComunesAdicionalDesde31122021() && this.IncrementoCotizacionContingenciasComunesContratosMenor30Dias > 0)
      {
        ConceptoSalarial concepto057 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.IncrementoCotizacionContratoTemporalMenor30Dias);

        BonificacionTrabajador bonificacion = TrabajadorFactory.CreateBonificacion();
        bonificacion.WithBonificacionNew(new Bonificacion());
        bonificacion.FechaConcesion = Ficha.DatosContrato.FechaAlta.Value;
        bonificacion.Bonificacion.Descripcion = concepto057.Descripcion;
        bonificacion.Bonificacion.Codigo = concepto057.Codigo;

        bonificacion.Importe = this.IncrementoCotizacionContingenciasComunesContratosMenor30Dias;

        decimal importeSinParticiular06 = (bcc * PorcentajesCotizacion.ContingenciasComunesEmpresa / 100).Redondear();

        var bonificacionNomina = NominasFactory.CrearBonificacion(
                  1,
                  importeSinParticiular06,
                  bonificacion.Importe,
                  bonificacion.Bonificacion.Descripcion,
                  bonificacion.Bonificacion.Codigo,
                  bonificacion.FechaInicio(this, null),
                  bonificacion.FechaFin(this, null),
                  decimal.Zero,
                  0, 0, TipoBonificacionEnum.Otra);

        if (bonificacionNomina != null)
          sueldo.AnyadirBonificacion(bonificacionNomina, this.Nomina.Tramos, null);
      }
    }

    /// <summary>
    /// Runs when either concept is present. A missing concept adds zero for its side, so a bonus
    /// can hold only the company part or only the worker part.
    /// </summary>
    protected void AnyadirBonificacionAdicionalSolidaridadPorJubilacion(Sueldo sueldo, decimal bccEmpresa, decimal bccTrabajador, Concepto conceptoEmpresa, Concepto conceptoTrabajador)
    {
      if (conceptoEmpresa != null || conceptoTrabajador != null)
      {
        ConceptoSalarial concepto113 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.CotizacionEspecialSolidaridad);

        BonificacionTrabajador bonificacion = TrabajadorFactory.CreateBonificacion();
        bonificacion.WithBonificacionNew(new Bonificacion());
        bonificacion.FechaConcesion = Ficha.DatosContrato.FechaAlta.Value;
        bonificacion.Bonificacion.Descripcion = concepto113.Descripcion;
        bonificacion.Bonificacion.Codigo = concepto113.Codigo;

        // Each side is rounded on its own before the two are summed. Example: bases of 5000 each,
        // with rates of 0.75 and 0.15, give 37.50 + 7.50 = 45.00.
        decimal porcentajeEmpresa = (conceptoEmpresa != null) ? (bccEmpresa * PorcentajesCotizacion.EspecialSolidaridadEmpresa / 100).Redondear() : 0;
        decimal porcentajeTrabajador = (conceptoTrabajador != null) ? (bccTrabajador * PorcentajesCotizacion.EspecialSolidaridadTrabajador / 100).Redondear() : 0;

        bonificacion.Importe = porcentajeEmpresa + porcentajeTrabajador;

        // Here the company base itself, not a quota, is passed next to the amount.
        var bonificacionNomina = NominasFactory.CrearBonificacion(
          1,
          bccEmpresa,
          bonificacion.Importe,
          bonificacion.Bonificacion.Descripcion,
          bonificacion.Bonificacion.Codigo,
          bonificacion.FechaInicio(this, null),
          bonificacion.FechaFin(this, null),
          0, 0, 0, TipoBonificacionEnum.Otra);

        if (bonificacionNomina != null)
          sueldo.AnyadirBonificacion(bonificacionNomina, this.Nomina.Tramos, null);
      }
    }

    /// <summary>
    /// Needs at least one concept, a CotizacionFormacion, a worker on a practices contract, and
    /// AplicaCuotas(). A bonus is built only when the combined reduction is positive.
    /// </summary>
    protected void AnyadirBonificacionReduccionPracticas(Sueldo sueldo, Concepto conceptoEmpresa, Concepto conceptoTrabajador)
    {
      if (conceptoEmpresa != null || conceptoTrabajador != null)
      {
        if (this.CotizacionFormacion != null && this.AplicaTrabajadorPracticas() && AplicaCuotas())
        {
          BonificacionTrabajador bonificacion = TrabajadorFactory.CreateBonificacion();
          bonificacion.WithBonificacionNew(new Bonificacion());
          bonificacion.FechaConcesion = Ficha.DatosContrato.FechaAlta.Value;
          bonificacion.Bonificacion.Descripcion = "Reducción Prácticas";
          bonificacion.Bonificacion.Codigo = ConceptosNominaEnum.ReduccionPracticas.GetIntValue();

          // A non-null conceptoEmpresa must be a ConceptoAportacionEmpresa, or this cast throws.
          // Its Aportacion times the reduction percentage gives the company part, with no
          // rounding.
          decimal bonificacionCuotaEmpresa = ((conceptoEmpresa != null) ? ((ConceptoAportacionEmpresa)conceptoEmpresa).Aportacion : 0) * this.CotizacionFormacion.PorcentajeReduccionContingenciasComunes / 100;
          // The worker part comes from CotizacionFormacion's worker common-contingency amount, not
          // from conceptoTrabajador. Example: Aportacion 200, worker amount 40 and a 50% reduction
          // give 100 + 20 = 120.
          decimal bonificacionCuotaTrabajador = this.CotizacionFormacion.ContingenciasComunesTrabajador * this.CotizacionFormacion.PorcentajeReduccionContingenciasComunes / 100;

          // The factory gets the sum of both parts and zero as the second amount. Each side then
          // gets its own line only if that side is positive and its concept exists.
          if (bonificacionCuotaEmpresa + bonificacionCuotaTrabajador > 0)
          {
            var bonificacionNomina = NominasFactory.CrearBonificacion(1,
                  bonificacionCuotaEmpresa + bonificacionCuotaTrabajador, 0, bonificacion.Bonificacion.Descripcion,
                  bonificacion.Bonificacion.Codigo,
                  bonificacion.FechaInicio(this, null),
                  bonificacion.FechaFin(this, null),
                  0, 0, 0, TipoBonificacionEnum.Otra);

            if (bonificacionCuotaEmpresa > 0 && conceptoEmpresa != null)
            {
              LineaBonificacionNomina lineaBonificacionEmpresa = NominasFactory.CrearLineaBonificacion();
              lineaBonificacionEmpresa.Importe = bonificacionCuotaEmpresa;
              // The percentage is stored as a fraction, so a 50% reduction is kept as 0.5.
              lineaBonificacionEmpresa.Porcentaje = this.CotizacionFormacion.PorcentajeReduccionContingenciasComunes / 100;
              lineaBonificacionEmpresa.Concepto = conceptoEmpresa;
              bonificacionNomina.AnyadirLineaBonificacion(lineaBonificacionEmpresa);
            }

            if (bonificacionCuotaTrabajador > 0 && conceptoTrabajador != null)
            {
              LineaBonificacionNomina lineaBonificacionTrabajador = NominasFactory.CrearLineaBonificacion();
              lineaBonificacionTrabajador.Importe = bonificacionCuotaTrabajador;
              lineaBonificacionTrabajador.Porcentaje = this.CotizacionFormacion.PorcentajeReduccionContingenciasComunes / 100;
              lineaBonificacionTrabajador.Concepto = conceptoTrabajador;
              bonificacionNomina.AnyadirLineaBonificacion(lineaBonificacionTrabajador);
            }

            if (bonificacionNomina != null)
              sueldo.AnyadirBonificacion(bonificacionNomina, this.Nomina.Tramos, null);
          }
        }
      }
    }

    /// <summary>
    /// Hook for derived calculations. The base class adds nothing.
    /// </summary>
    public virtual void AnyadirBonificacionCotizacionAdicionalJubilacionBomberos(Sueldo sueldo, decimal bccEmpresa, decimal bccTrabajador, Concepto conceptoEmpresa, Concepto conceptoTrabajador)
    {
    }

    public virtual void AnyadirBonificacionCotizacionFuncionarios(Sueldo sueldo, decimal bccEmpresa, decimal bccTrabajador, Concepto conceptoEmpresa, Concepto conceptoTrabajador)
    {
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Steps out when there are no periods, or when the contract starts after FechaInicio. It also
    /// steps out for real-day contribution, monthly distribution by working pattern, and unpaid
    /// practices.
    /// </summary>
    internal void AjustarPeridodosA30Dias()
    {
      if (this.PeriodosCalculo == null || Ficha.DatosContrato.FechaAlta.Value > this.FechaInicio)
        return;
      if (this.EsCalculoCotizacionJornadasReales || this.AplicaCalculoImporteMensualDistribucionJornada() || this.AplicaTrabajadorPracticasNoRemuneradas())
        return;

      if (AjustarPeriodo())
      {
        PeriodoCalculoNomina ultimoPeriodo = BuscarPeriodoAAjustar();
        // A total IT that holds the month's last day keeps its natural days: the days at work
        // before it take the adjustment, as the salary counts them (30 less the sick days; May
        // with IT 18-31: 16 and 14), save for a part-time worker, whose IT keeps its days as is.
        if (ultimoPeriodo != null && ultimoPeriodo.EsPeriodoDeITTotal && !Ficha.EsCalculoTiempoParcial)
          ultimoPeriodo = this.PeriodosCalculo.LastOrDefault(x => x.EsPeriodoDeAlta) ?? ultimoPeriodo;
        // The flag passed to AjustarA30Dias is false only for a part-time calculation whose chosen
        // period is a total IT, partial IT or partial-ERE-IT period. Every other case passes true.
        ultimoPeriodo?.AjustarA30Dias(!(Ficha.EsCalculoTiempoParcial && (ultimoPeriodo.EsPeriodoDeITTotal || ultimoPeriodo.EsPeriodoDeITParcial || ultimoPeriodo.EsPeriodoDeEREParcialIT)));
      }
    }

    /// <summary>
    /// Gated by AplicaNormaAjusteA30Dias and needs a period from BuscarPeriodoAAjustar. Null or
    /// empty FichasDelMes leaves the result false.
    /// </summary>
    public bool AjustarPeriodo()
    {
      bool ajustado = false;

      if (this.AplicaNormaAjusteA30Dias)
      {
        PeriodoCalculoNomina ultimoPeriodo = BuscarPeriodoAAjustar();
        if (ultimoPeriodo != null)
        {
          // With several records in the month, the decision goes to
          // AjustarPeriodoPorVariasFichasMismoMes. The two branches cannot both run, since the
          // counts exclude each other.
          if (this.FichasDelMes != null && this.FichasDelMes.Count > 1 && !this.FichasDelMes.Any(x => x.IsSalariosTramitacion)) //B49959286 - Si se trata de salarios de tramitación, no se ajusta a treintazos
          {
            ajustado = this.AjustarPeriodoPorVariasFichasMismoMes(ultimoPeriodo);
          }
          if (this.FichasDelMes != null && this.FichasDelMes.Count == 1)
          {
            // With one record, the answer is true only when the natural days from FechaInicio to
            // FechaFin equal the month's length and the worker is still in alta at its end.
            // Example: February 1 to 28 of a non-leap year gives 28 == 28.
            ajustado = DateTime.DaysInMonth(this.FechaInicio.Year, this.FechaInicio.Month) == DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(this.FechaInicio, this.FechaFin)
                       && AltaElUltimoDiaDelMes();
          }
        }
      }

      return ajustado;
    }

    /// <summary>
    /// The month is brought to 30 days only when the last day of the month is among the days in
    /// alta: a worker who leaves before it has their natural days.
    /// </summary>
    private bool AltaElUltimoDiaDelMes()
    {
      // Example: a FechaBaja on the 20th with a FechaFin on the 31st gives false. No FechaBaja, or
      // one on the 31st itself, gives true.
      return !(this.Ficha.DatosContrato.FechaBaja.HasValue && this.Ficha.DatosContrato.FechaBaja.Value.Date < this.FechaFin.Date);
    }

    //B40785779 - Se crea función que será llamada por CalculoNomina para ver si se tiene que hacer cálculo de devengo.
    public bool AjustarPeriodoDevengo()
    {
      bool ajustado = false;

      // Same decision as AjustarPeriodo, but it is gated on a monthly calculation instead of
      // AplicaNormaAjusteA30Dias.
      if (this.TipoCalculoNomina == TipoCalculoNominaEnum.Mensual)
      {
        PeriodoCalculoNomina ultimoPeriodo = BuscarPeriodoAAjustar();
        if (ultimoPeriodo != null)
        {
          if (this.FichasDelMes != null && this.FichasDelMes.Count > 1 && !this.FichasDelMes.Any(x => x.IsSalariosTramitacion)) //B49959286 - Si se trata de salarios de tramitación, no se ajusta a treintazos
          {
            ajustado = this.AjustarPeriodoPorVariasFichasMismoMes(ultimoPeriodo);
          }
          if (this.FichasDelMes != null && this.FichasDelMes.Count == 1)
          {
            ajustado = DateTime.DaysInMonth(this.FechaInicio.Year, this.FechaInicio.Month) == DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(this.FechaInicio, this.FechaFin)
                       && AltaElUltimoDiaDelMes();
          }
        }
      }

      return ajustado;
    }

    /// <summary>
    /// PeriodosCalculo must not be null. With a single period, that period is chosen; with no
    /// periods, the result is null.
    /// </summary>
    public PeriodoCalculoNomina BuscarPeriodoAAjustar()
    {
      if (this.PeriodosCalculo.Count == 1)
        return this.PeriodosCalculo.FirstOrDefault();

      List<PeriodoCalculoNomina> listaPeriodosNoAlta = new List<PeriodoCalculoNomina>();
      // These flags are true when total and partial periods of ERE or IT appear together. If so, a
      // partial candidate sends the adjustment to the last total period.
      var existenERETotales = this.PeriodosCalculo.Any(x => x.EsPeriodoDeERETotal) && this.PeriodosCalculo.Any(x => x.EsPeriodoDeEREParcial);
      var existenEREParciales = this.PeriodosCalculo.Any(x => x.EsPeriodoDeEREParcial) && this.PeriodosCalculo.Any(x => x.EsPeriodoDeITTotal);
      var existenITTotales = this.PeriodosCalculo.Any(x => x.EsPeriodoDeITParcial) && this.PeriodosCalculo.Any(x => x.EsPeriodoDeITTotal);
      bool existenTotalesEnTramoParcial = existenERETotales || existenEREParciales || existenITTotales;
      // Marks whether any partial-ERE-IT period exists. The partial-ERE rule below uses it.
      bool existenIT = this.PeriodosCalculo.Any(x => x.EsPeriodoDeEREParcialIT);

      // Only periods outside active registration that come from layoff days, unpaid leave,
      // abstention or IT count as candidates; an IT period only when it holds the month's last
      // day: one that ends before it leaves the adjustment to the days at work after it, so that
      // these count as the salary counts them (a 31-day month with IT of 10 days: 20 and 10).
      foreach (PeriodoCalculoNomina periodo in this.PeriodosCalculo.Where(x => !x.EsPeriodoDeAlta))
      {
        if (periodo.Variacion is VariacionDiaYHora vari && (
          vari.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo || 
          vari.Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido || 
          vari.Tipo == TipoDiaYHoraEnum.DiasAbstencion
           )
           )
        {
          listaPeriodosNoAlta.Add(periodo);
        }
        if (periodo.Variacion is VariacionPeriodoIT && periodo.FechaFin.Date == this.FechaFin.Date)
        {
          listaPeriodosNoAlta.Add(periodo);
        }
      }

      if (listaPeriodosNoAlta.Any())
      {
        // The latest candidate by FechaInicio is chosen. OrderBy is stable, so for equal start
        // dates the one added later wins.
        PeriodoCalculoNomina periodoNoAltaAAjustar = listaPeriodosNoAlta.OrderBy(x => x.FechaInicio).LastOrDefault();

        if ((periodoNoAltaAAjustar.EsPeriodoDeEREParcial || periodoNoAltaAAjustar.EsPeriodoDeITParcial) && existenTotalesEnTramoParcial) //B49333179 - Ajuste de períodos en EREs parciales
          return this.PeriodosCalculo.Where(x => x.EsPeriodoDeERETotal || x.EsPeriodoDeITTotal).LastOrDefault();

        if (periodoNoAltaAAjustar.EsPeriodoDeEREParcial && existenIT) //B49673992 - Ajuste de períodos en EREs parciales e IT disjuntos
          return this.PeriodosCalculo.Where(x => x.EsPeriodoDeEREParcialIT).LastOrDefault(); //Inicios de IT o EREParcialIT con mismo día de baja

        // Any IT candidate sends the adjustment to the last total IT period in the whole list,
        // even when another candidate starts later.
        if (listaPeriodosNoAlta.Any(x => x.EsPeriodoDeITTotal))
          return this.PeriodosCalculo.Where(x => x.EsPeriodoDeITTotal).LastOrDefault(); 

        // Abstention and unpaid leave move the adjustment to the last period in alta. With none,
        // the result is null.
        if (periodoNoAltaAAjustar.Variacion is VariacionDiaYHora vari && (
            vari.Tipo == TipoDiaYHoraEnum.DiasAbstencion || 
            vari.Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido
           ))
        {
          return this.PeriodosCalculo.LastOrDefault(x => x.EsPeriodoDeAlta);
        }

        return periodoNoAltaAAjustar;
      }

      // With no candidate, the last period is adjusted.
      return this.PeriodosCalculo.LastOrDefault();
    }

    /// <summary>
    /// Returns false when the first record starts after day 1 of the month, or when the last record
    /// ends before the month's end. It also returns false when the current record is not the last
    /// one and the month has no ERE or IT variations. Otherwise
    /// EsFactibleAjustarPeriodoVariasFichasMismoMes decides, and a true answer is then narrowed to
    /// the given period.
    /// </summary>
    private bool AjustarPeriodoPorVariasFichasMismoMes(PeriodoCalculoNomina periodo) //Método parecido a BuscarPeriodoAAjustar() pero ordenando todas las fichas del mes por FechaBaja 
    {
      bool ajustado = true;
      // The month bounds come from FechaInicio. fechaFinMes is compared directly with the periods'
      // FechaFin below.
      DateTime fechaInicioMes = new DateTime(FechaInicio.Year, FechaInicio.Month, 1);
      DateTime fechaFinMes = fechaInicioMes.EndOfMonth();

      // FichasDelMes is read as ordered, with its first and last entries taken as the month's
      // earliest and latest records.
      if (FichasDelMes[0].DatosContrato.FechaAlta.Value > fechaInicioMes ||
        FichasDelMes[FichasDelMes.Count - 1].DatosContrato.FechaBaja.HasValue && FichasDelMes[FichasDelMes.Count - 1].DatosContrato.FechaBaja.Value.EndOfDay() < fechaFinMes ||
        this.Ficha != FichasDelMes[FichasDelMes.Count - 1] && (VariacionesEREDelMes == null || (VariacionesEREDelMes != null && VariacionesEREDelMes.Count == 0)) && (VariacionesITDelMes == null || (VariacionesITDelMes != null && VariacionesITDelMes.Count == 0))) // Que la fichaActual no la que sea la baja, y que no se trate del último periodo en IT 
      {
        ajustado = false;
      }
      else
        ajustado = EsFactibleAjustarPeriodoVariasFichasMismoMes();

      if (ajustado)
      {
        // Used when the month's IT list exists but is empty.
        if (VariacionesITDelMes != null && VariacionesITDelMes.Count == 0)
        {
          // With no ERE either, only a period from FechaInicio to the month's end qualifies.
          // Otherwise the period must be total ERE, total IT or partial ERE, and must carry the
          // variation that GetVariacionEREAAjustar picks.
          if (VariacionesEREDelMes != null && VariacionesEREDelMes.Count == 0)
            ajustado = periodo.FechaInicio == FechaInicio && periodo.FechaFin == fechaFinMes;
          else
            ajustado = (periodo.EsPeriodoDeERETotal || periodo.EsPeriodoDeITTotal || periodo.EsPeriodoDeEREParcial) && periodo.Variacion != null && periodo.Variacion == GetVariacionEREAAjustar(VariacionesEREDelMes);
        }
        else
        {
          // With leave in the month, a period at work that ends the month takes the adjustment, as
          // with none; else a period of the month's last leave, on the record that ends the month
          // only (an earlier record's leave ending with it holds no day past the 30th). Where that
          // record has no day at work (all of it lies in the month's last leave, begun after the
          // month's first day and running to its end), the earlier record takes it, on its days at
          // work before the leave (AjustarPeridodosA30Dias), and the last keeps its days.
          VariacionPeriodoIT ultimaIT = VariacionesITDelMes[VariacionesITDelMes.Count - 1];
          // True when the month's last IT begins after day 1, starts no later than the last
          // record's FechaAlta, and is still open or runs to the month's end. In that case the
          // last record has no day at work.
          bool ultimaFichaDeBaja = ultimaIT.FechaBaja > fechaInicioMes && ultimaIT.EvaluarInicioDeLaBaja(this) <= FichasDelMes[FichasDelMes.Count - 1].DatosContrato.FechaAlta.Value && (ultimaIT.FechaAlta == null || ultimaIT.FechaAlta.Value.EndOfDay() >= fechaFinMes);
          // On the last record, the period must belong to the last IT, through Variacion or
          // VariacionTramoParcial, and start where that IT starts. On an earlier record, the
          // answer is ultimaFichaDeBaja itself.
          ajustado = periodo.EsPeriodoDeAlta && periodo.FechaFin == fechaFinMes || (this.Ficha == FichasDelMes[FichasDelMes.Count - 1] ? !ultimaFichaDeBaja && (periodo.Variacion != null && periodo.Variacion == VariacionesITDelMes[VariacionesITDelMes.Count - 1] && periodo.FechaInicio == VariacionesITDelMes[VariacionesITDelMes.Count - 1].EvaluarInicioDeLaBaja(this) || (periodo.VariacionTramoParcial != null && periodo.VariacionTramoParcial == VariacionesITDelMes[VariacionesITDelMes.Count - 1] && periodo.FechaInicio == VariacionesITDelMes[VariacionesITDelMes.Count - 1].EvaluarInicioDeLaBaja(this))) : ultimaFichaDeBaja);
        }
      }
      return ajustado;
    }

    #endregion
  }
}
