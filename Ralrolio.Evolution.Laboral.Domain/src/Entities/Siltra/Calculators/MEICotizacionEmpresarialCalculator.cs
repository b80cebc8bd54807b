/*
 * Computes the employer's MEI contribution for a payroll period, in two forms: an aggregate
 * contribution base and a contribution amount. Data comes from up to three source collections held
 * by the base class: ordinary payrolls, settlement receipts with their payrolls, and arrears. For
 * each source it reads the MEI employer contribution concept, subtracts the matching worker
 * deduction, and adjusts the amount by prorated bonuses and, depending on TipoDCL, exemptions.
 * CalcularImporte stops at the first non-empty source. In CalcularBase each later non-empty source
 * overwrites the result of the earlier ones.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
  /// <summary>
  /// Specialises ImporteDesglosadoCalculator for the MEI concept codes; only the base and amount
  /// calculations are overridden here.
  /// </summary>
  public class MEICotizacionEmpresarialCalculator : ImporteDesglosadoCalculator
  {
    /// <summary>
    /// Forwards every collection unchanged to the base class, passes null as the sixth base
    /// argument, and keeps the optional TipoDCL that later decides how exemptions affect
    /// CalcularImporte.
    /// </summary>
    public MEICotizacionEmpresarialCalculator(IRepositoryFactory repositoryFactory,
                                            IQueryable<Nomina> nominas,
                                            IQueryable<Atraso> atrasos,
                                            IQueryable<ReciboFiniquito> finiquitos,
                                            IQueryable<Nomina> nominasDeFiniquitos,
                                            TipoDCLRLCEnum? tipoDCL = null) : base(repositoryFactory, nominas, atrasos, finiquitos, nominasDeFiniquitos, null, tipoDCL) { }
    /// <summary>
    /// Returns zero when no source collection has elements; otherwise the value comes from
    /// whichever of payrolls, settlements or arrears is non-empty last in that order.
    /// </summary>
    public override decimal CalcularBase()
    {
      decimal baseTotal = 0;

      // Concept codes are stored as strings, so each enum value is cast to int and turned into
      // text before comparing with Codigo.
      if (Nominas != null && Nominas.Count() > 0)
      {
        var ccIT = Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString())));
        var gto = Nominas.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorMEI).ToString())));

        // Payroll base is the summed Base of MEI employer contributions, minus the summed worker
        // MEI deductions, plus each payroll's absence minimum-base amount and
        // GetBCCPagoDirectoMEI; for example 2000 − 50 + 100 + 0 gives 2050.
        baseTotal = ccIT.ToList().Select(c => c.Base).Sum() - (gto.Select(c => c.Importe)).ToList().Sum()
                    + Nominas.Select(x => x.ImporteCotizadoBaseMinimaAbsentismoCC).Sum()
                    + GetBCCPagoDirectoMEI(Nominas, false);
      }
      if (Finiquitos != null && Finiquitos.Count() > 0)
      {
        var ccIT = Finiquitos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI).ToString())));
        var gto = Finiquitos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasMEI).ToString())));

        // Settlements use the unused-holidays MEI codes and add neither the absence amount nor the
        // direct-payment term, and the result replaces any value set by the payroll branch.
        baseTotal = ccIT.ToList().Select(c => c.Base).Sum() - (gto.Select(c => c.Importe)).ToList().Sum();
      }
      if (Atrasos != null && Atrasos.Count() > 0)
      {
        var ccIT = Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString())));
        var gto = Atrasos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorMEI).ToString())));
        // Arrears reuse the ordinary MEI codes and the direct-payment term but not the absence
        // amount, again overwriting any earlier value.
        baseTotal = ccIT.ToList().Select(c => c.Base).Sum() - (gto.Select(c => c.Importe)).ToList().Sum()
                    + GetBCCPagoDirectoMEI(Atrasos, false);
      }
      return baseTotal;
    }

    /// <summary>
    /// Works through the same three sources, but returns as soon as one is non-empty, so
    /// settlements are only used with no payrolls and arrears only with neither.
    /// </summary>
    public override decimal CalcularImporte()
    {
      //recuperamos los códigos de bonificaciones para las que se calcular bonificación
      var queryCodigoBonificaciones = RepositoryFactory.GetAll<Bonificacion>()
      .Where(x => x.ClaveDeduccion == "17")
      .Select(x => x.Codigo);
      // Running total across all items of the chosen source.
      decimal importe = 0;
      // Per payroll: amount = (contribution base − worker deduction + absence amount) ×
      // percentage, minus or plus the prorated bonuses, then adjusted by TipoDCL.
      if (this.Nominas != null && this.Nominas.Count() > 0)
      {
        foreach (var n in Nominas)
        {
          // FirstOrDefault takes only the first matching concept per payroll; a missing concept
          // later counts as zero base, zero deduction and zero percentage.
          var concGTO = n.ConceptosSalariales.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorMEI).ToString())).FirstOrDefault();
          var concPago = n.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString())).FirstOrDefault();
          decimal bonifPagoIT = 0;
          decimal bonifPagoITEconomico = 0;
          decimal bonifPagoDirectoBonificado100 = 0;
          decimal bonifPagoDirectoBonificado100Economico = 0;
          decimal exoneracion = 0;
          // Bonuses and exemptions are only gathered when the payroll has tramos, because the
          // proration below needs their day counts; without tramos all five adjustments stay zero.
          if (n.Tramos != null)
          {
            // For bonus codes 658, 659 and 660 only the line for the MEI employer concept is read,
            // and only from the first bonus carrying each code.
            var bonif575 = n.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
            if (bonif575 != null && bonif575.Lineas != null && bonif575.Lineas.Count > 0)
            {
              var conceptPago10 = bonif575.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString()).FirstOrDefault();
              if (conceptPago10 != null) { bonifPagoIT = conceptPago10.Importe; }
            }

            var bonif575Econmica = n.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
            if (bonif575Econmica != null && bonif575Econmica.Lineas != null && bonif575Econmica.Lineas.Count > 0)
            {
              var conceptPago10Economico = bonif575Econmica.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString()).FirstOrDefault();
              if (conceptPago10Economico != null) { bonifPagoITEconomico = conceptPago10Economico.Importe; }
            }

            var bonif575Directo = n.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();
            if (bonif575Directo != null && bonif575Directo.Lineas != null && bonif575Directo.Lineas.Count > 0)
            {
              var conceptPago10Directo = bonif575Directo.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString()).FirstOrDefault();
              if (conceptPago10Directo != null) { bonifPagoDirectoBonificado100 = conceptPago10Directo.Importe; }
            }

            // Bonuses whose code is in queryCodigoBonificaciones are summed across all their MEI
            // lines rather than taking a single one.
            var BonificacionesConcpet = n.Bonificaciones.Where(c => queryCodigoBonificaciones.Contains(c.Codigo));
            if (BonificacionesConcpet != null && BonificacionesConcpet.Count() > 0)
            {
              // The line collections are materialised before being flattened, so the filter on
              // concept code runs over in-memory lines.
              var conceptos = BonificacionesConcpet.Select(c => c.Lineas).ToList()
                               .SelectMany(c => c).Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString());
              
                if (conceptos != null && conceptos.Count() > 0)
                {
                  bonifPagoDirectoBonificado100Economico = conceptos.Sum(x => x.Importe);
                }
            }
            // Exemption lines are collected from every bonus flagged ExoneracionCuotas, not just
            // the first one.
            var bonificacionesPagoDirecto = n.Bonificaciones.Where(c => c.ExoneracionCuotas );
            if(bonificacionesPagoDirecto != null && bonificacionesPagoDirecto.Count() > 0)
            {              
              foreach(var itm in bonificacionesPagoDirecto)
              {
                var conceptosGeneral = itm.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString());
                if(conceptosGeneral != null && conceptosGeneral.Count() > 0)
                {
                  foreach(var z in conceptosGeneral)
                  {
                    // An MEI line counts toward the exemption when its day type is BajaERE, or
                    // when it is BajaIT and EsPagoDirecto holds for the payroll tramos over that
                    // bonus's Inicio–Fin period.
                    if(z.TipoDiaBonificado==TipoDiaBonificadoEnum.BajaERE || (z.TipoDiaBonificado==TipoDiaBonificadoEnum.BajaIT && EsPagoDirecto(n.Tramos,itm.Inicio,itm.Fin) )) //condición: tramo pagodirecto y bonificado al 100
                    {
                      exoneracion+= z.Importe;
                    }
                  }
                }
              }              
            }
            
            // Days from tramos settled as L00 form the divisor of the proration; a null
            // DiasCotizados counts as zero days.
            var diasBonificados = n.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00).Sum(x => x.DiasCotizados == null ? 0 : x.DiasCotizados.Value);
            // Days in direct-payment illness or accident, maternity or pregnancy-risk tramos form
            // the multiplier; ERE tramos are not in this list for ordinary payrolls.
            var diasBonificados_Economico = n.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado
                                                                  || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Sum(x => x.DiasCotizados == null ? 0 : x.DiasCotizados.Value);
            // Each bonus is prorated as bonus / divisor × multiplier, e.g. 30 / 30 × 10 = 10; when
            // either day count is zero the bonus becomes zero, which also avoids dividing by zero.
            // This first one is also zeroed unless the payroll starts before 2022.
            bonifPagoIT = (diasBonificados_Economico > 0 && diasBonificados > 0 && n.FechaInicio.Year < 2022) ? (bonifPagoIT / diasBonificados) * diasBonificados_Economico : 0;

            bonifPagoITEconomico = (diasBonificados_Economico > 0 && diasBonificados > 0) ? (bonifPagoITEconomico / diasBonificados) * diasBonificados_Economico : 0;

            bonifPagoDirectoBonificado100 = (diasBonificados_Economico > 0 && diasBonificados > 0) ? (bonifPagoDirectoBonificado100 / diasBonificados) * diasBonificados_Economico : 0;

            bonifPagoDirectoBonificado100Economico = (diasBonificados_Economico > 0 && diasBonificados > 0) ? (bonifPagoDirectoBonificado100Economico / diasBonificados) * diasBonificados_Economico : 0;
          }

          // Example: base 1000, deduction 100, absence amount 50 and percentage 5 give (1000 − 100
          // + 50) × 0.05 = 47.5.
          var importeSinBonificacionEmpresa = ((concPago != null ? concPago.Base : 0) - (concGTO != null ? concGTO.Importe : 0) 
          + n.ImporteCotizadoBaseMinimaAbsentismoCC )* (concPago != null ? concPago.Porcentaje / 100 : 0);

          // The first three prorated bonuses reduce the amount and the summed one from
          // queryCodigoBonificaciones is added back.
          importeSinBonificacionEmpresa = importeSinBonificacionEmpresa - bonifPagoIT - bonifPagoITEconomico - bonifPagoDirectoBonificado100+ bonifPagoDirectoBonificado100Economico; //se restan las bonificaciones del importe sin bonificaciones
          // Without a TipoDCL, or with a value other than E1 or E4, the exemption total is
          // ignored.
          if (TipoDCL != null)
          {
            if (TipoDCL.Value == TipoDCLRLCEnum.E1)
            {
              // For E1 the amount is rounded with Redondear before the exemption is taken off, so
              // the exemption itself is subtracted unrounded.
              importeSinBonificacionEmpresa = importeSinBonificacionEmpresa.Redondear() - exoneracion;
            }
            if (TipoDCL.Value == TipoDCLRLCEnum.E4)
            {
              // For E4 the computed amount is discarded and the payroll contributes only its
              // exemption total.
              importeSinBonificacionEmpresa = exoneracion;
            }
          }
          importe += importeSinBonificacionEmpresa;
        }
        return importe;
      }
      // The check is on Finiquitos, but the loop reads NominasDeFiniquitos, and only those
      // payrolls that carry a settlement receipt.
      if (Finiquitos != null && Finiquitos.Count() > 0)
      {
        foreach (var n in NominasDeFiniquitos)
        {
          if (n.HasReciboFiniquito)
          {

            // Concepts come from the attached settlement receipt and use the unused-holidays MEI
            // codes.
            var concGTO = n.ReciboFiniquito.ConceptosSalariales.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasMEI).ToString())).FirstOrDefault();
            var concPago = n.ReciboFiniquito.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI).ToString())).FirstOrDefault();

            // In this branch the first three bonus variables are never given a value other than
            // zero, so only the summed bonus can change the result.
            decimal bonifPagoIT = 0;
            decimal bonifPagoITEconomico = 0;
            decimal bonifPagoDirectoBonificado100 = 0;
            decimal bonifPagoDirectoBonificado100Economico = 0;

            if (n.Tramos != null)
            {
              var bonif575 = n.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
              var bonif575Economica = n.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
              var bonif575Directo = n.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();

              {
                var BonificacionesConcpet = n.ReciboFiniquito.Bonificaciones.Where(c => queryCodigoBonificaciones.Contains(c.Codigo));
                if (BonificacionesConcpet != null && BonificacionesConcpet.Count() > 0)
                {
                  // Here the matching bonuses are summed by their own Importe, not by their MEI
                  // lines.
                  bonifPagoDirectoBonificado100Economico = BonificacionesConcpet.Sum(c => c.Importe);
                }
              }
              // The proration divisor here uses tramos settled as L13, and the multiplier list
              // also includes ERE tramos.
              var diasBonificados = n.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13).Sum(x => x.DiasCotizados == null ? 0 : x.DiasCotizados.Value);
              var diasBonificados_Economico = n.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado
                                                || x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado)
                                                 .Sum(x => x.DiasCotizados == null ? 0 : x.DiasCotizados.Value);
              bonifPagoIT = (diasBonificados_Economico > 0 && diasBonificados > 0 && n.FechaInicio.Year < 2022) ? (bonifPagoIT / diasBonificados) * diasBonificados_Economico : 0;

              bonifPagoITEconomico = (diasBonificados_Economico > 0 && diasBonificados > 0) ? (bonifPagoITEconomico / diasBonificados) * diasBonificados_Economico : 0;

              bonifPagoDirectoBonificado100 = (diasBonificados_Economico > 0 && diasBonificados > 0) ? (bonifPagoDirectoBonificado100 / diasBonificados) * diasBonificados_Economico : 0;

              bonifPagoDirectoBonificado100Economico = (diasBonificados_Economico > 0 && diasBonificados > 0) ? (bonifPagoDirectoBonificado100Economico / diasBonificados) * diasBonificados_Economico : 0;
            }
            // No absence amount and no TipoDCL handling apply to settlements.
            importe += ((concPago != null ? concPago.Base : 0) - (concGTO != null ? concGTO.Importe : 0)) * (concPago != null ? concPago.Porcentaje / 100 : 0);

            // The bonus adjustment is applied to the running total, after this receipt's amount
            // has been added.
            importe = importe - bonifPagoIT - bonifPagoITEconomico - bonifPagoDirectoBonificado100 + bonifPagoDirectoBonificado100Economico; //se restan las bonificaciones del importe sin bonificaciones
          }
        }
        return importe;
      }
      // Arrears are processed like payrolls but without exemptions, absence amounts or TipoDCL
      // handling.
      if (Atrasos != null && Atrasos.Count() > 0)
      {
        foreach (var n in Atrasos)
        {
          var concGTO = n.ConceptosSalariales.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorMEI).ToString())).FirstOrDefault();
          var concPago = n.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString())).FirstOrDefault();
          decimal bonifPagoIT = 0;
          decimal bonifPagoITEconomico = 0;
          decimal bonifPagoDirectoBonificado100 = 0;
          decimal bonifPagoDirectoBonificado100Economico = 0;
          if (n.Tramos != null)
          {
            var bonif575 = n.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
            var bonif575Economica = n.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
            var bonif575Directo = n.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();

            {
              // As in settlements, matching bonuses contribute their whole Importe.
              var BonificacionesConcpet = n.Bonificaciones.Where(c => queryCodigoBonificaciones.Contains(c.Codigo));
                if (BonificacionesConcpet != null && BonificacionesConcpet.Count() > 0)
                {
                  bonifPagoDirectoBonificado100Economico = BonificacionesConcpet.Sum(c => c.Importe);
                }
            }
            // The proration divisor counts tramos settled as L03.
            var diasBonificados = n.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L03).Sum(x => x.DiasCotizados == null ? 0 : x.DiasCotizados.Value);
            var diasBonificados_Economico = n.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado
                                                              || x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado)
                                                              .Sum(x => x.DiasCotizados == null ? 0 : x.DiasCotizados.Value);
            bonifPagoIT = (diasBonificados_Economico > 0 && diasBonificados > 0 &&n.FechaInicio.Year < 2022 ) ? (bonifPagoIT / diasBonificados) * diasBonificados_Economico : 0;

            bonifPagoITEconomico = (diasBonificados_Economico > 0 && diasBonificados > 0) ? (bonifPagoITEconomico / diasBonificados) * diasBonificados_Economico : 0;

            bonifPagoDirectoBonificado100 = (diasBonificados_Economico > 0 && diasBonificados > 0) ? (bonifPagoDirectoBonificado100 / diasBonificados) * diasBonificados_Economico : 0;

            bonifPagoDirectoBonificado100Economico = (diasBonificados_Economico > 0 && diasBonificados > 0) ? (bonifPagoDirectoBonificado100Economico / diasBonificados) * diasBonificados_Economico : 0;
          }
          // Each arrears entry adds (base − deduction) × percentage, using the ordinary MEI codes.
          importe += ((concPago != null ? concPago.Base : 0) - (concGTO != null ? concGTO.Importe : 0)) * (concPago != null ? concPago.Porcentaje / 100 : 0);

          importe = importe - bonifPagoIT - bonifPagoITEconomico - bonifPagoDirectoBonificado100 +  bonifPagoDirectoBonificado100Economico; //se restan las bonificaciones del importe sin bonificaciones
        }
        return importe;
      }
      // Reached only when all three sources are null or empty.
      return 0;
    }
  }
}
