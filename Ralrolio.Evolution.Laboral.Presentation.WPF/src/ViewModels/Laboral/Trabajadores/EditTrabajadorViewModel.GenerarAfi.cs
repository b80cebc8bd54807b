/*
 * Takes the affiliation movement option the user picked for the selected worker and turns it into
 * one or more calls to the GenerarAfi overload that takes the full parameter set. The option label
 * is compared with a series of Labels values, which set the movement type and flags that ask for
 * extra input. A Baja option also works out a base, either from the termination payslip or from
 * the month's pending-days variation. Unsaved changes are saved first, and the method waits on the
 * guardando flag before reading worker data. Month, ERE-period or collective-agreement pickers
 * follow, and the pension-plan options end in one call per managing entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Modales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas.Modales;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>,
        IEditTrabajadorViewModel,
        IHandle<DuplicateDtoMessage>,
        IHandle<ContextualMenuSelectedItemMessage>,
        IHandle<CrearSalariosTramitacionMessage>,
        IHandle<SelectedEmpresaChanged>,
        IHandle<DeudaFinalizadaMessage>,
        IHandle<Liquidacion>,
        IHandle<UpdateDtoMessage>
    {
        /// <summary>
        /// Called with the label of the chosen option. Every early return leaves without generating
        /// anything. Exceptions thrown inside the try block at the end are shown in an error box
        /// instead of being propagated.
        /// </summary>
        public override void GenerarAfi(string opcion)
        {
            // If either the list item or the loaded ficha has pending changes, the user must agree
            // to save. Declining cancels the whole operation, so nothing is generated from unsaved
            // data.
            if (SelectedItem.HasChanges || SelectedFicha.HayCambios())
            {
                // The option text is formatted into the question, so the user sees which movement
                // is about to be generated.
                if (DisplayMessagesHelper.ShowConfirmationBox(string.Empty,
                    string.Format(Labels.DeseaGuardarAntesDeGenerarMovimientosAfiliacion, opcion)))
                {
                    // The loop below waits while guardando is set, so any save still flagged as
                    // running ends before the ficha data is read.
                    SaveFicha();
                }
                else
                {
                    return;
                }
            }

            // Spins while guardando is true. Thread.Sleep(0) only gives up the rest of the time
            // slice, so the calling thread stays blocked until the flag is cleared elsewhere.
            while (guardando)
            {
                System.Threading.Thread.Sleep(0);
            }

            // These locals gather the movement's parameters. Each option sets only the ones it
            // needs, and the rest reach the generation call as null or false.
            var seleccionMesEspecifico = false;
            var seleccionTramoHorario = false;
            bool seleccionConvenioColectivo = false;
            ISelectDateRangeViewModel vmFechaSeleccionada = null;
            ISelectDateRangeTipoEREViewModel vmPeriodoTipoERESeleccionado = null;
            ListConveniosNewConvenioModalViewModel vmConvenioSeleccionado = null;
            DateTime? fechaDesde = null;
            // Alta is the starting value, so an opcion that matches none of the labels below still
            // generates an Alta movement.
            var tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.Alta;
            T41Enum? tipoInactividad = null;
            TipoEREEnum? tipoERE = null;
            DateTime? fechaProrrogaERE = null;
            TipoSituacionAdicionalEnum? tipoSituacionAdicional = null;
            decimal? baseReguladora = null;
            TipoAltaBajaEnum? tipoAltaBaja = null;

            // The label checks are separate if statements rather than else-if, so each one is
            // evaluated whichever option matched before it.
            if (opcion == Labels.Alta)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.Alta;
            }

            // A Baja needs a termination date. Unless the ficha opts out, it also needs a
            // baseReguladora taken from the period's payslips or from the ficha's variations.
            if (opcion == Labels.Baja)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.Baja;
                // Without FechaBaja the end of the payslip period cannot be built, so the user is
                // asked to fill it in and nothing is generated.
                if (SelectedFicha.DatosContrato.FechaBaja == null)
                {
                    DisplayMessagesHelper.ShowNotificationCustom(Labels.Error, string.Format(Labels.InformarFechaBaja, opcion));
                    return;
                }

                // When unenjoyed holidays are not to be calculated, the base is sent as zero
                // instead of being left null.
                if (SelectedFicha.DatosContrato.DatosBaja.NoCalcularVacacionesNoDisfrutadas)
                {
                    baseReguladora = 0;
                }
                else
                {
                    // Loads the payslips from the start of FechaAlta's day to the end of
                    // FechaBaja's day. FechaAlta.Value is read without a check, and this call sits
                    // outside the try block below.
                    var nominasDelPeriodo = NominasService.ObtenerNominasDelPeriodo(
                                                               SelectedFicha,
                                                               SelectedFicha.DatosContrato.FechaAlta.Value.StartOfDay(),
                                                               SelectedFicha.DatosContrato.FechaBaja.Value.EndOfDay()
                                                           )
                                                          .ToList();
                    if (nominasDelPeriodo != null)
                    {
                        // Only the first payslip in the period that carries a termination receipt
                        // is used.
                        var nominaFiniquito = nominasDelPeriodo.Where(x => x.ReciboFiniquito != null)
                                                               .FirstOrDefault();
                        if (nominaFiniquito != null && nominaFiniquito.ReciboFiniquito != null)
                        {
                            // If that receipt has a salary concept with code 36, its Cantidad
                            // becomes the base. Otherwise the base comes from the ficha's
                            // variations.
                            if (nominaFiniquito.ReciboFiniquito.ConceptosSalariales.Any(x => x.Codigo == 36.ToString()))
                            {
                                var variacionVacaciones =
                                    nominaFiniquito.ReciboFiniquito.ConceptosSalariales
                                                   .Where(x => x.Codigo == 36.ToString())
                                                   .FirstOrDefault();
                                if (variacionVacaciones != null)
                                {
                                    // For example, a code-36 concept with Cantidad 12.5 gives a
                                    // baseReguladora of 12.5.
                                    baseReguladora = variacionVacaciones.Cantidad;
                                }
                            }
                            else
                            {
                                // Looks for the first day-and-hour variation of type
                                // DiasPendientes whose year and month equal those of FechaBaja.
                                var variacionVacaciones = SelectedFicha.Variaciones
                                                                  .OfType<VariacionDiaYHoraDto>()
                                                                  .ToList()
                                                                  .Where(x => x.Anyo == SelectedFicha.DatosContrato.FechaBaja.Value.Year 
                                                                            && x.Mes == SelectedFicha.DatosContrato.FechaBaja.Value.Month
                                                                            && x.Tipo == TipoDiaYHoraEnum.DiasPendientes)
                                                                  .FirstOrDefault();
                                // With no pending-days variation, the user may still go on with a
                                // null base. Refusing the confirmation cancels the movement.
                                if (variacionVacaciones == null)
                                {
                                    // NoCalcularVacacionesNoDisfrutadas is already false on this
                                    // path, so only the confirmation answer decides whether to go
                                    // on.
                                    if (!SelectedFicha.DatosContrato.DatosBaja.NoCalcularVacacionesNoDisfrutadas
                                        && !DisplayMessagesHelper.ShowMessageConfirmation(Labels.NoHayDiasVacacionesNoDisfrutadas, 
                                               Labels.MovimientosDeAfiliacion))
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    // The variation's TotalDias is the base. For example, a
                                    // DiasPendientes variation for the termination month with
                                    // TotalDias 3 gives 3.
                                    baseReguladora = variacionVacaciones.TotalDias;
                                }
                            }
                        }
                        else
                        {
                            // No termination receipt was found, so the same DiasPendientes lookup
                            // for FechaBaja's year and month supplies the base.
                            var variacionVacaciones = SelectedFicha.Variaciones
                                                                   .OfType<VariacionDiaYHoraDto>()
                                                                   .ToList()
                                                                   .Where(x => x.Anyo == SelectedFicha.DatosContrato.FechaBaja.Value.Year 
                                                                          && x.Mes == SelectedFicha.DatosContrato.FechaBaja.Value.Month 
                                                                          && x.Tipo == TipoDiaYHoraEnum.DiasPendientes)
                                                                  .FirstOrDefault();
                            if (variacionVacaciones == null)
                            {
                                if (!SelectedFicha.DatosContrato.DatosBaja.NoCalcularVacacionesNoDisfrutadas 
                                    && !DisplayMessagesHelper.ShowMessageConfirmation(Labels.NoHayDiasVacacionesNoDisfrutadas,
                                           Labels.MovimientosDeAfiliacion))
                                {
                                    return;
                                }
                            }
                            else
                            {
                                baseReguladora = variacionVacaciones.TotalDias;
                            }
                        }
                    }
                    else
                    {
                        // This is the same DiasPendientes lookup for FechaBaja's year and month as
                        // in the other branches.
                        var variacionVacaciones = SelectedFicha.Variaciones
                                                               .OfType<VariacionDiaYHoraDto>()
                                                               .ToList()
                                                               .Where(x => x.Anyo == SelectedFicha.DatosContrato.FechaBaja.Value.Year 
                                                                      && x.Mes == SelectedFicha.DatosContrato.FechaBaja.Value.Month 
                                                                      && x.Tipo == TipoDiaYHoraEnum.DiasPendientes)
                                                               .FirstOrDefault();
                        // NoCalcularVacacionesNoDisfrutadas is false on this path, so the
                        // confirmation is asked whenever no variation exists. The else branch only
                        // runs when a variation was found.
                        if (variacionVacaciones == null && !SelectedFicha.DatosContrato.DatosBaja.NoCalcularVacacionesNoDisfrutadas)
                        {
                            if (!DisplayMessagesHelper.ShowMessageConfirmation(Labels.NoHayDiasVacacionesNoDisfrutadas,
                                       Labels.MovimientosDeAfiliacion))
                            {
                                return;
                            }
                        }
                        else
                        {
                            baseReguladora = variacionVacaciones.TotalDias;
                        }
                    }
                }
            }

            if (opcion == Labels.CambioContrato)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.CambioCondicionesContractuales;
            }

            // Inactivity without contribution uses the contract-conditions movement type but adds
            // the T41 code for periods without salary.
            if (opcion == Labels.MovimientoAfiliacionIncidenciaInactividadNoCotizacionPermanencias)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.CambioCondicionesContractuales;
                tipoInactividad = T41Enum.PeriodosCualesquieraSinSalario;
            }

            // A change of contribution group is sent as a salary-change movement.
            if (opcion == Labels.CambioGrupoCotizacion)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.CambioSalario;
            }

            if (opcion == Labels.CambioOcupacionAT)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.CambioOcupacion;
            }

            if (opcion == Labels.TrabajadoresSubcontratadosCedidos)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum
                   .InformacionSobreTrabajadoresSubcontratadosOCedidos;
            }

            // Options that set seleccionMesEspecifico later open a period picker, and its Periodo
            // becomes fechaDesde.
            if (opcion == Labels.MovimientoAfiliacionIncidenciaJornadasReales)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum
                   .AnotacionActualizacionJornadasReales;
                seleccionMesEspecifico = true;
            }

            if (opcion == Labels.MecanizacionDiasPracticas)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.AnotacionDiasPracticas;
                seleccionMesEspecifico = true;
            }

            // Notifying company pension-plan contributions also carries the T439 additional
            // situation. It is later split per managing entity, each with its own computed base.
            if (opcion == Labels.NotificacionCuotasEmpresaPPE)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.CuotasEmpresaPlanDePensiones;
                seleccionMesEspecifico = true;
                tipoSituacionAdicional = TipoSituacionAdicionalEnum.T439_ReduccionPPE_ExtincionRelacionLaboral;
            }

            // Fruit-and-vegetable inactivity reuses the real-days movement type and differs from
            // it only by its T41 code.
            if (opcion == Labels.MovimientoAfiliacionIncidenciaInactividadFrutasYHortalizas)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum
                   .AnotacionActualizacionJornadasReales;
                tipoInactividad = T41Enum.InactividadFrutasYHortalizas;
                seleccionMesEspecifico = true;
            }

            // Full and partial strikes share one movement type, and the T41 inactivity code tells
            // them apart.
            if (opcion == Labels.MovimientoAfiliacionIncidenciaHuelga)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.MovimientoIncidenciaHuelga;
                tipoInactividad = T41Enum.InactividadCompletaPorHuelga;
                seleccionMesEspecifico = true;
            }

            if (opcion == Labels.MovimientoAfiliacionIncidenciaHuelgaParcial)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.MovimientoIncidenciaHuelga;
                tipoInactividad = T41Enum.InactividadParcialPorHuelga;
                seleccionMesEspecifico = true;
            }

            // ERE incidents also use the strike movement type. Instead of a month, they ask for an
            // ERE period with a type and an extension date.
            if (opcion == Labels.MovimientoAfiliacionIncidenciaERE)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.MovimientoIncidenciaHuelga;
                seleccionTramoHorario = true;
            }

            if (opcion == Labels.AnotacionDiasTrabajados)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum
                   .AnotacionDiasTrabajadosEnLaActividad;
                seleccionMesEspecifico = true;
            }

            if (opcion == Labels.EliminacionDiasTrabajados)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum
                   .EliminacionDiasTrabajadosEnLaActividad;
                seleccionMesEspecifico = true;
            }

            // Deleting a previous Alta and deleting a previous Baja both map to AltaBajaContrato,
            // and tipoAltaBaja says which movement is being removed.
            if (opcion == Labels.EliminacionMovimientoPrevioAlta)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.AltaBajaContrato;
                tipoAltaBaja = TipoAltaBajaEnum.Alta;
            }

            if (opcion == Labels.EliminacionMovimientoPrevioBaja)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.AltaBajaContrato;
                tipoAltaBaja = TipoAltaBajaEnum.Baja;
            }

            if (opcion == Labels.EliminacionDiasPracticas)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.EliminacionDiasPracticas;
                seleccionMesEspecifico = true;
            }

            // Deleting pension-plan contributions mirrors the notification option, but it is later
            // sent per entity without a base.
            if (opcion == Labels.EliminacionCuotasEmpresaPPE)
            {
                tipoMovimientoSeleccionado =
                    TipoMovimientoAfiliacionEnum.AnulacionComunicacionAportacionesPlanDePensionesEmpresa;
                seleccionMesEspecifico = true;
                tipoSituacionAdicional = TipoSituacionAdicionalEnum.T439_ReduccionPPE_ExtincionRelacionLaboral;
            }

            // Both agreement options require picking a collective agreement in a modal, and the
            // selected view model is passed on as a whole.
            if (opcion == Labels.MovimientoAfiliacionAnotacionCodigoConvenioColectivo)
            {
                tipoMovimientoSeleccionado =
                    TipoMovimientoAfiliacionEnum.AnotacionDeAplicacionDeUnCodigoDeConvenioColectivo;
                seleccionConvenioColectivo = true;
            }

            if (opcion == Labels.MovimientoAfiliacionModificacionCodigoConvenioColectivo)
            {
                tipoMovimientoSeleccionado =
                    TipoMovimientoAfiliacionEnum.ModificacionDeAplicacionDeUnCodigoDeConvenioColectivo;
                seleccionConvenioColectivo = true;
            }

            if (opcion == Labels.MovimientoAfiliacionModificacionCNO)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.ModificacionCodigoOcupacion;
            }

            //Movmientos de Consulta
            if (opcion == Labels.ConsultaSituacionAfiliadoEmpresa)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.SituacionDeAfiliadoEnElRegimen;
            }

            // Query options that need a month also go through the period picker.
            if (opcion == Labels.DuplicadosTA2)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.InformacionCuentaCotizacionEmpresa;
                seleccionMesEspecifico = true;
            }

            if (opcion == Labels.InformeDatosCotizacion)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.ObtencionDatosDeCotizacion;
                seleccionMesEspecifico = true;
            }

            if (opcion == Labels.InformeDatosCotizacionRelacionLaboral)
            {
                tipoMovimientoSeleccionado = TipoMovimientoAfiliacionEnum.ConsultaCotizacionTrabajador;
                seleccionMesEspecifico = true;
            }

            // A null result from the picker ends the method without generating anything.
            if (seleccionMesEspecifico)
            {
                vmFechaSeleccionada = SelectDateRange(opcion);
                if (vmFechaSeleccionada == null)
                {
                    return;
                }

                // Only Periodo is taken from the picker. fechaDesde stays null for options that
                // never open it.
                fechaDesde = vmFechaSeleccionada.Periodo;
            }

            if (seleccionTramoHorario)
            {
                // The ERE picker supplies the ERE type, the period start and the extension date in
                // one step.
                vmPeriodoTipoERESeleccionado = SelectDateRangeTipoERE(opcion);
                if (vmPeriodoTipoERESeleccionado == null)
                {
                    return;
                }

                tipoERE = vmPeriodoTipoERESeleccionado.TipoERE;
                fechaDesde = vmPeriodoTipoERESeleccionado.Periodo;
                fechaProrrogaERE = vmPeriodoTipoERESeleccionado.FechaProrrogaERE;
            }

            if (seleccionConvenioColectivo)
            {
                // The agreement view model itself is forwarded to the generation call, and no
                // field is read from it here.
                vmConvenioSeleccionado = SelectConvenioColectivo(opcion);
                if (vmConvenioSeleccionado == null)
                {
                    return;
                }
            }

            // Errors from here on, including those from the generation overload, are reported to
            // the user instead of escaping the command.
            try
            {
                if (opcion == Labels.NotificacionCuotasEmpresaPPE)
                {
                    // With no pension plans configured, this option generates nothing and shows no
                    // message.
                    if (SelectedFicha.DatosParametros.PlanesPension != null && SelectedFicha.DatosParametros.PlanesPension.Count > 0)
                    {
                        // Keeps only company plans flagged CalcularReduccionPPESS and works with
                        // their underlying PlanPension.
                        IList<PlanPensionDto> planesPension = SelectedFicha.DatosParametros.PlanesPension
                                                                           .Where(p => p.PlanPensionEmpresa != null && p.PlanPensionEmpresa.PlanPension != null && p.PlanPensionEmpresa.CalcularReduccionPPESS).Select(x => x.PlanPensionEmpresa.PlanPension)
                                                                           .ToList();
                        
                        // Plans exist but none qualifies, so the user is told to set up an
                        // employment plan with the Social Security reduction.
                        if (planesPension.Count == 0)
                        {
                            DisplayMessagesHelper.ShowNotificationCustom(Labels.Error, Labels.InformarPlanPensionEmpleoConReduccionSS);
                            return;
                        }

                        // fechaDesde comes from the month picker, which this option always opens
                        // and which returns early when cancelled. The payslips are loaded for the
                        // month that StartOfMonth and EndOfMonth build around it.
                        var fechaIniCalculo = fechaDesde.Value.StartOfMonth();
                        var fechaFinCalculo = fechaDesde.Value.EndOfMonth();
                        var nominasDelPeriodo =
                            NominasService.ObtenerNominasDelPeriodo(fechaIniCalculo, fechaFinCalculo, SelectedItem.Id);
                        // Without a calculated payslip in that month there is no base to report,
                        // so nothing is generated.
                        if (nominasDelPeriodo.Count == 0)
                        {
                            DisplayMessagesHelper.ShowNotificationCustom(Labels.Error, Labels.NoHayNominaCalculadaParaEstePeriodo);
                            return;
                        }

                        // Plans are grouped by EntidadGestora, so one movement is generated per
                        // managing entity and covers all of its qualifying plans.
                        var planesPensionPorEntidadGestora = planesPension.GroupBy(x => x.EntidadGestora).ToDictionary(x => x.Key, x => x.ToList());
                        
                        foreach (var plan in planesPensionPorEntidadGestora)
                        {
                            // The base starts again at zero for each entity.
                            var baseComunicar = 0m;

                            foreach (var planPension in plan.Value)
                            {
                                // The base is the sum of Devengo over salary concepts whose code
                                // matches a Normalizada contribution concept of the plan. Only
                                // payslips with a tramo whose BCCSinPPE is above zero are counted.
                                // For example, matching concepts of 100 and 50 give 150. Each
                                // plan of the entity adds its sum to the entity's base.
                                baseComunicar += nominasDelPeriodo
                                               .Where(x => x.Tramos != null && x.Tramos.Any(y => y.BCCSinPPE > 0))
                                               .SelectMany(x => x.Conceptos.OfType<ConceptoSalarialNominaDto>())
                                               .Where(x => planPension.Conceptos.Any(z =>
                                                    z.TipoAportacion == TipoAportacionPlanPensionEnum.Normalizada
                                                    && x.Codigo == z.CodigoConceptoSalarial)
                                                )
                                               .Sum(x => x.Devengo);
                            }

                            // An entity whose base sums to zero or less gets no movement, so the
                            // loop may generate nothing at all without telling the user.
                            if (baseComunicar > 0)
                            {
                                // This call also passes the entity's base and the entity key,
                                // which the other options leave out.
                                GenerarAfi(opcion, fechaDesde, vmConvenioSeleccionado, tipoMovimientoSeleccionado,
                                                   tipoInactividad, tipoSituacionAdicional, baseReguladora,
                                                   tipoERE, fechaProrrogaERE, tipoAltaBaja, baseComunicar, 
                                                   plan.Key);
                            }
                        }
                    }
                }
                else if (opcion == Labels.EliminacionCuotasEmpresaPPE)
                {
                    // Uses the same plan filter and entity grouping as the notification branch,
                    // but does not look for payslips and does not compute a base.
                    foreach (var plan in SelectedFicha.DatosParametros.PlanesPension
                                                 .Where(p => p.PlanPensionEmpresa != null && p.PlanPensionEmpresa.PlanPension != null && p.PlanPensionEmpresa.CalcularReduccionPPESS).Select(x => x.PlanPensionEmpresa.PlanPension)
                                                 .ToList()
                                                 .GroupBy(x => x.EntidadGestora)
                                                 .ToDictionary(x => x.Key, x => x.ToList()))
                    {
                        // Null is passed as the base, because deleting contributions sends no
                        // amount.
                        GenerarAfi(opcion, fechaDesde, vmConvenioSeleccionado, tipoMovimientoSeleccionado,
                            tipoInactividad, tipoSituacionAdicional, baseReguladora,
                            tipoERE, fechaProrrogaERE, tipoAltaBaja, null,
                            plan.Key);
                    }
                }
                else
                {
                    // Every other option makes a single call with no base and no entity.
                    GenerarAfi(opcion, fechaDesde, vmConvenioSeleccionado, tipoMovimientoSeleccionado,
                        tipoInactividad, tipoSituacionAdicional, baseReguladora,
                        tipoERE, fechaProrrogaERE, tipoAltaBaja);
                }
                
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, after which the method returns normally.
                DisplayMessagesHelper.ShowMessageBox(Labels.Error, ex.Message, System.Windows.MessageBoxImage.Error);
            }
        }
    }
}
