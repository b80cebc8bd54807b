/*
 * Rebuilds the arrears periods of an Atraso calculation from the periods of a payroll. Each
 * payroll period is copied into a new Tramo marked as an arrears settlement and pending, and gets
 * a share of one of the calculation's bases. The share is the base divided by the total days of
 * that kind of period, times the period's own days. Those day totals are worked out from
 * nomina.Tramos after RomperTramoEnfermedadINSS has run and before the copy loop starts, so every
 * share in the loop uses the same denominators. A copy is kept only when TieneSoloBases accepts
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Tramos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
        #region Metodos

        /// <summary>
        /// Leaves calculo.Tramos in one of three states: null when TieneBases rejects calculo, an
        /// empty list when nomina or its Tramos is null, or the accepted copies. calculoSimulado is
        /// used only in the call to RomperTramoEnfermedadINSS.
        /// </summary>
        public void GenerarTramos(Atraso calculo, DatosAtrasoDto datosAtraso, Nomina nomina, CalculoNominaBase calculoSimulado)
        {
            // Borramos los tramos.
            calculo.Tramos = null;

            // The list is only created when TieneBases accepts calculo. Because Tramos was set to
            // null just above, a rejected calculation never keeps periods from an earlier run.
            if (TieneBases(calculo))
            {
                calculo.Tramos = new List<Tramo>();

                if (nomina != null && nomina.Tramos != null)
                {
                    // Runs before the day totals below, so those totals and the copy loop both
                    // read nomina.Tramos as it stands after this call.
                    RomperTramoEnfermedadINSS(nomina, calculoSimulado);

                    // Denominator for the bases in alta: full DiasCotizados of Alta periods, plus
                    // DiasCotizadosParcialTrabajado of periods whose partial type is Alta or whose
                    // type is ERTE_COVID_19 or Parcial_Finalizada_Mes. Because && binds before ||,
                    // the HasValue check only guards the Alta comparison.
                    var diasAlta = nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.Alta).Sum(
                        x => x.DiasCotizados).Safe() + nomina.Tramos.Where(
                        x => (x.TipoTramoParcial.HasValue &&
                            x.TipoTramoParcial.Value == TipoTramoEnum.Alta || x.TipoTramo == TipoTramoEnum.ERTE_COVID_19 ||
                                      x.TipoTramo == TipoTramoEnum.Parcial_Finalizada_Mes)).Sum(x => x.DiasCotizadosParcialTrabajado).Safe();

                    // Denominator for the IT bases across the eight FormProtEmp and
                    // AccidenteLaboral kinds. Periods of these types with no partial type add
                    // DiasCotizados, and periods whose partial type is one of them add
                    // DiasCotizadosParcialTrabajado. This matches the days the matching switch
                    // branches multiply by.
                    var diasEnfermedad = nomina.Tramos.Where(x => (x.TipoTramo == TipoTramoEnum.FormProtEmpParcial
                        || x.TipoTramo == TipoTramoEnum.FormProtEmpParicalIT
                        || x.TipoTramo == TipoTramoEnum.FormProtEmpTotalIT
                        || x.TipoTramo == TipoTramoEnum.FormProtEmpParcialSuspension
                        || x.TipoTramo == TipoTramoEnum.FormProtEmpParcialReduccion
                        || x.TipoTramo == TipoTramoEnum.FormProtEmpTotalSuspension
                        || x.TipoTramo == TipoTramoEnum.FormProtEmpTotalReduccion
                        || x.TipoTramo == TipoTramoEnum.AccidenteLaboral)
                        && x.TipoTramoParcial == null)
                        .Sum(x => x.DiasCotizados).Safe() + nomina.Tramos.Where(
                        x => x.TipoTramoParcial != null
                        && (x.TipoTramoParcial == TipoTramoEnum.FormProtEmpParcial
                            || x.TipoTramoParcial == TipoTramoEnum.FormProtEmpParicalIT
                            || x.TipoTramoParcial == TipoTramoEnum.FormProtEmpTotalIT
                            || x.TipoTramoParcial == TipoTramoEnum.FormProtEmpParcialSuspension
                            || x.TipoTramoParcial == TipoTramoEnum.FormProtEmpParcialReduccion
                            || x.TipoTramoParcial == TipoTramoEnum.FormProtEmpTotalSuspension
                            || x.TipoTramoParcial == TipoTramoEnum.FormProtEmpTotalReduccion
                            || x.TipoTramoParcial == TipoTramoEnum.AccidenteLaboral))
                        .Sum(x => x.DiasCotizadosParcialTrabajado).Safe();

                    // Denominator for BCCERE and BCPERE on EREParcial_Trabajado periods, summed
                    // from DiasCotizadosParcial.
                    var diasCotizadosInc = nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado)
                        .Sum(x => x.DiasCotizadosParcial).Safe();

                    // Denominator for ERE_Covid periods, which split the bases in alta by their
                    // full DiasCotizados.
                    var diasCotizadosINC = nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.ERE_Covid).Sum(
                        x => x.DiasCotizados).Safe();

                    // In the IT denominator, periods with a partial type add
                    // DiasCotizadosParcialTrabajado, the days the IT branch below multiplies by,
                    // so the shares add up to the total.
                    var diasCotizadosIT = nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.IT &&
                        x.TipoTramoParcial == null).Sum(x => x.DiasCotizados).Safe() + nomina.Tramos.Where(
                        x => x.TipoTramo == TipoTramoEnum.IT && x.TipoTramoParcial != null).Sum(x => x.DiasCotizadosParcialTrabajado).Safe();

                    // Each payroll period yields at most one new period, in the same order. Types
                    // the switch does not list get no bases set and depend on TieneSoloBases to
                    // decide whether they are kept.
                    foreach (var tramoNP in nomina.Tramos)
                    {
                        var tramo = TramosFactory.CrearTramo();
                        tramo.TipoTramo = tramoNP.TipoTramo;
                        tramo.TipoLiquidacion = TipoLiquidacionEnum.Atrasos;
                        tramo.Dias = tramoNP.Dias;
                        tramo.DiasCotizados = tramoNP.DiasCotizados;
                        tramo.TipoTramoParcial = tramoNP.TipoTramoParcial;
                        tramo.DiasCotizadosParcial = tramoNP.DiasCotizadosParcial;
                        tramo.DiasCotizadosParcialTrabajado = tramoNP.DiasCotizadosParcialTrabajado;
                        tramo.Estado = EstadoTramo.Pendiente;
                        tramo.FechaFin = tramoNP.FechaFin;
                        tramo.FechaInicio = tramoNP.FechaInicio;
                        // The accrual range runs from PeriodoDevengo at start of day to the end of
                        // its month.
                        tramo.FinPeriodoDevengo = datosAtraso.PeriodoDevengo.EndOfMonth();
                        tramo.InicioPeriodoDevengo = datosAtraso.PeriodoDevengo.StartOfDay();
                        tramo.Trabajador = tramoNP.Trabajador;
                        // Runs before the switch, whose INSS benefit branches read
                        // tramo.Sueldo.Conceptos.
                        tramo.WithSueldo(calculo);
                        tramo.Horas = tramoNP.Horas;
                        tramo.PorcentajeTrabajado = tramoNP.PorcentajeTrabajado;
                        tramo.FechaControl = datosAtraso.FechaControl;
                        tramo.Motivo = datosAtraso.Motivo;

                        // Every base is worked out as base / total days * own days and falls back
                        // to 0 when the total is 0, so no division by zero can happen.
                        switch (tramoNP.TipoTramo)
                        {
                            // Activo
                            case TipoTramoEnum.Alta:
                                {
                                    // Example: BCCEnAlta 1500 and diasAlta 30. An Alta period with
                                    // 10 DiasCotizados gets 1500 / 30 * 10 = 500.
                                    tramo.BCC = (diasAlta > 0 ? (calculo.BCCEnAlta / diasAlta * tramoNP.DiasCotizados).Safe().Redondear() : 0);
                                    tramo.BCP = (diasAlta > 0 ? (calculo.BCPEnAlta / diasAlta * tramoNP.DiasCotizados).Safe().Redondear() : 0);
                                    // Overtime bases are prorated over the same diasAlta as BCC,
                                    // so their shares add up to HorasExtraAtraso and
                                    // HorasExtraEstructuralesAtraso across the alta days.
                                    tramo.BaseHorasExtra = (diasAlta > 0 ? calculo.HorasExtraAtraso / diasAlta * tramoNP.DiasCotizados : 0).Safe().Redondear();
                                    tramo.BaseHorasExtraEstructurales = (diasAlta > 0 ? calculo.HorasExtraEstructuralesAtraso / diasAlta * tramoNP.DiasCotizados : 0).Safe().Redondear();
                                    tramo.HorasTiempoParcial = tramoNP.HorasTiempoParcial;
                                    break;
                                }

                            case TipoTramoEnum.ERE_Covid:
                                {
                                    // ERE_Covid periods share the bases in alta, but over their
                                    // own total diasCotizadosINC rather than diasAlta, and they
                                    // get no overtime bases.
                                    tramo.BCC = (diasCotizadosINC > 0 ? ((calculo.BCCEnAlta / diasCotizadosINC) * tramoNP.DiasCotizados)
                                        : 0).Safe().Redondear();
                                    tramo.BCP = (diasCotizadosINC > 0 ? ((calculo.BCPEnAlta / diasCotizadosINC) * tramoNP.DiasCotizados)
                                        : 0).Safe().Redondear();
                                    break;
                                }

                            case TipoTramoEnum.FormProtEmpParcial:
                            case TipoTramoEnum.FormProtEmpParicalIT:
                            case TipoTramoEnum.FormProtEmpTotalIT:
                            case TipoTramoEnum.FormProtEmpParcialSuspension:
                            case TipoTramoEnum.FormProtEmpParcialReduccion:
                            case TipoTramoEnum.FormProtEmpTotalSuspension:
                            case TipoTramoEnum.FormProtEmpTotalReduccion:
                            case TipoTramoEnum.AccidenteLaboral:
                                {
                                    // Full periods of these kinds take a share of the IT bases
                                    // from DatosCalculoNomina by their DiasCotizados, over
                                    // diasEnfermedad.
                                    tramo.BCC = (diasEnfermedad > 0 ? ((calculo.DatosCalculoNomina.BCCIncapacidadTemporal / diasEnfermedad) * tramoNP.DiasCotizados)
                                        : 0).Safe().Redondear();
                                    tramo.BCP = (diasEnfermedad > 0 ? ((calculo.DatosCalculoNomina.BCPIncapacidadTemporal / diasEnfermedad) * tramoNP.DiasCotizados)
                                        : 0).Safe().Redondear();

                                    // The payroll period's benefit amount only acts as a flag. The
                                    // value stored is the sum of Devengo of salary concepts with
                                    // code "47" in the new period's Sueldo, taken whole and not
                                    // split by days.
                                    if (tramoNP.PrestacionINSSAccidente > 0)
                                        tramo.PrestacionINSSAccidente = tramo.Sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList()
                                            .Where(x => x.Codigo == "47")
                                            .Sum(x => x.Devengo);

                                    // Same rule as above for the sickness benefit, using concepts
                                    // with code "48".
                                    if (tramoNP.PrestacionINSSEnfermedad > 0)
                                        tramo.PrestacionINSSEnfermedad = tramo.Sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList()
                                            .Where(x => x.Codigo == "48")
                                            .Sum(x => x.Devengo);
                                    break;
                                }

                            case TipoTramoEnum.Parcial_Finalizada_Mes:
                            case TipoTramoEnum.ERTE_COVID_19:
                                {
                                    // la base es la base del mes entero dividido entre los dias cotizados anteriores mas los días trabajados.
                                    tramo.BCC = (diasAlta > 0 ? (calculo.BCCEnAlta / diasAlta * tramoNP.DiasCotizadosParcialTrabajado).Safe().Redondear() : 0);
                                    // These days in work are counted in diasAlta, so this share
                                    // and the Alta shares together add up to the bases in alta.
                                    tramo.BCP = (diasAlta > 0 ? (calculo.BCPEnAlta / diasAlta * tramoNP.DiasCotizadosParcialTrabajado).Safe().Redondear() : 0);

                                    // The partial bases come from the IT bases over
                                    // diasEnfermedad, multiplied by DiasCotizadosParcial instead
                                    // of the days in work.
                                    tramo.BCCParcial = (diasEnfermedad > 0 ? (calculo.DatosCalculoNomina.BCCIncapacidadTemporal / diasEnfermedad * tramoNP.DiasCotizadosParcial).Safe().Redondear() : 0);
                                    tramo.BCPParcial = (diasEnfermedad > 0 ? (calculo.DatosCalculoNomina.BCPIncapacidadTemporal / diasEnfermedad * tramoNP.DiasCotizadosParcial).Safe().Redondear() : 0);

                                    break;
                                }

                            // ERO
                            case TipoTramoEnum.EREParcial_Trabajado:
                                {
                                    // The ERE partial bases are split over diasCotizadosInc using
                                    // DiasCotizadosParcial. BCC and BCP stay unset unless the
                                    // partial type is handled below.
                                    tramo.BCCParcial = (diasCotizadosInc > 0 ? (calculo.BCCERE / diasCotizadosInc * tramoNP.DiasCotizadosParcial).Safe().Redondear() : 0);
                                    tramo.BCPParcial = (diasCotizadosInc > 0 ? (calculo.BCPERE / diasCotizadosInc * tramoNP.DiasCotizadosParcial).Safe().Redondear() : 0);

                                    tramo.CoeficienteEREParcial = tramoNP.CoeficienteEREParcial;
                                    tramo.Horas = tramoNP.Horas;

                                    // The partial type decides which base the days in work draw
                                    // from. Partial types other than Alta and the eight
                                    // FormProtEmp/AccidenteLaboral kinds leave BCC and BCP unset.
                                    if (tramoNP.TipoTramoParcial.HasValue)
                                    {
                                        switch (tramoNP.TipoTramoParcial.Value)
                                        {
                                            case TipoTramoEnum.Alta:
                                                {
                                                    // Uses DiasCotizadosParcialTrabajado, the same days
                                                    // this period added to diasAlta through its Alta
                                                    // partial type.
                                                    tramo.BCC = (diasAlta > 0 ? (calculo.BCCEnAlta / diasAlta * tramoNP.DiasCotizadosParcialTrabajado).Safe().Redondear() : 0);
                                                    tramo.BCP = (diasAlta > 0 ? (calculo.BCPEnAlta / diasAlta * tramoNP.DiasCotizadosParcialTrabajado).Safe().Redondear() : 0);

                                                    // Overtime shares for the days in work, prorated
                                                    // exactly as for full Alta periods.
                                                    tramo.BaseHorasExtra = (diasAlta > 0 ? calculo.HorasExtraAtraso / diasAlta * tramoNP.DiasCotizadosParcialTrabajado : 0).Safe().Redondear();
                                                    tramo.BaseHorasExtraEstructurales = (diasAlta > 0 ? calculo.HorasExtraEstructuralesAtraso / diasAlta * tramoNP.DiasCotizadosParcialTrabajado : 0).Safe().Redondear();
                                                    tramo.HorasTiempoParcial = tramoNP.HorasTiempoParcial;
                                                    break;
                                                }

                                            case TipoTramoEnum.FormProtEmpParcial:
                                            case TipoTramoEnum.FormProtEmpParicalIT:
                                            case TipoTramoEnum.FormProtEmpTotalIT:
                                            case TipoTramoEnum.AccidenteLaboral:
                                            case TipoTramoEnum.FormProtEmpParcialReduccion:
                                            case TipoTramoEnum.FormProtEmpParcialSuspension:
                                            case TipoTramoEnum.FormProtEmpTotalReduccion:
                                            case TipoTramoEnum.FormProtEmpTotalSuspension:
                                                {
                                                    // Uses DiasCotizadosParcialTrabajado, the days this
                                                    // period added to diasEnfermedad through its partial
                                                    // type.
                                                    tramo.BCC = (diasEnfermedad > 0 ? (calculo.DatosCalculoNomina.BCCIncapacidadTemporal / diasEnfermedad * tramoNP.DiasCotizadosParcialTrabajado)
                                                        : 0).Safe().Redondear();
                                                    tramo.BCP = (diasEnfermedad > 0 ? (calculo.DatosCalculoNomina.BCPIncapacidadTemporal / diasEnfermedad * tramoNP.DiasCotizadosParcialTrabajado)
                                                        : 0).Safe().Redondear();

                                                    // As in the full sickness branch, the benefit takes
                                                    // the whole code "47" and "48" sums from Sueldo when
                                                    // the payroll period carried an amount.
                                                    if (tramoNP.PrestacionINSSAccidente > 0)
                                                        tramo.PrestacionINSSAccidente = tramo.Sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList()
                                                            .Where(x => x.Codigo == "47")
                                                            .Sum(x => x.Devengo);

                                                    if (tramoNP.PrestacionINSSEnfermedad > 0)
                                                        tramo.PrestacionINSSEnfermedad = tramo.Sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList()
                                                            .Where(x => x.Codigo == "48")
                                                            .Sum(x => x.Devengo);
                                                    break;
                                                }
                                        }
                                    }

                                    break;
                                }

                            // IT
                            case TipoTramoEnum.IT:
                                {
                                    // IT periods split BCCERE and BCPERE over diasCotizadosIT.
                                    // Example: BCCERE 900, one full IT period of 20 days and one
                                    // partial IT period of 10 days in work, so the total is 30.
                                    // The full period gets 900 / 30 * 20 = 600 and the partial one
                                    // gets 900 / 30 * 10 = 300.
                                    if (!tramoNP.TipoTramoParcial.HasValue)
                                    {
                                        tramo.BCC = (diasCotizadosIT > 0 ? (calculo.BCCERE / diasCotizadosIT * tramoNP.DiasCotizados)
                                        : 0).Safe().Redondear();
                                        tramo.BCP = (diasCotizadosIT > 0 ? (calculo.BCPERE / diasCotizadosIT * tramoNP.DiasCotizados)
                                            : 0).Safe().Redondear();
                                    }
                                    else
                                    {
                                        tramo.BCC = (diasCotizadosIT > 0 ? (calculo.BCCERE / diasCotizadosIT * tramoNP.DiasCotizadosParcialTrabajado)
                                        : 0).Safe().Redondear();
                                        tramo.BCP = (diasCotizadosIT > 0 ? (calculo.BCPERE / diasCotizadosIT * tramoNP.DiasCotizadosParcialTrabajado)
                                            : 0).Safe().Redondear();

                                        // Partial IT periods also get partial bases from the IT
                                        // bases over diasEnfermedad, multiplied by
                                        // DiasCotizadosParcial.
                                        tramo.BCCParcial = (diasEnfermedad > 0 ? (calculo.DatosCalculoNomina.BCCIncapacidadTemporal / diasEnfermedad * tramoNP.DiasCotizadosParcial)
                                        : 0).Safe().Redondear();
                                        tramo.BCPParcial = (diasEnfermedad > 0 ? (calculo.DatosCalculoNomina.BCPIncapacidadTemporal / diasEnfermedad * tramoNP.DiasCotizadosParcial)
                                            : 0).Safe().Redondear();
                                    }
                                    tramo.Horas = tramoNP.Horas;
                                    break;
                                }
                        }

                        // Each copy is built in full first and added only if TieneSoloBases
                        // accepts it, so rejected periods leave no trace in calculo.Tramos.
                        if (tramo.TieneSoloBases())
                            calculo.Tramos.Add(tramo);
                    }
                }
            }
        }

        #endregion
    }
}
