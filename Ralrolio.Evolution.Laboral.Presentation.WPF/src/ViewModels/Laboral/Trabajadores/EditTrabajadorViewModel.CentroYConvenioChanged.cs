/*
 * Reacts to edits of the work centre, collective agreement and agreement category on the worker
 * record being edited (SelectedFicha). CentroChanged picks the centre's calendar and starts
 * background loads of tariffs and bank accounts. It then gets a recomputed record from
 * TrabajadorService.OnChangeCentro and copies selected parts back, and offers to keep the current
 * agreement and category if the new centre still has them. ConvenioChanged rebuilds or trims the
 * extra pays from the chosen agreement. CategoriaConvenioChanged loads the category and, if the
 * user agrees, copies its salary concepts, extra pays, contract data and seniority into the
 * record.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Presentation.Helpers;
using Caliburn.Micro;
using DevExpress.Utils;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using GemBox.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Ralrolio.Core.Presentation.Restricters;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel :
        BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel,

        IHandle<DuplicateDtoMessage>, IHandle<ContextualMenuSelectedItemMessage>,
        IHandle<CrearSalariosTramitacionMessage>, IHandle<SelectedEmpresaChanged>, IHandle<DeudaFinalizadaMessage>,
        IHandle<Liquidacion>, IHandle<UpdateDtoMessage>
    {
        #region Propiedades

        /// <summary>
        /// Handles a change of work centre. Only parts of the record are overwritten; SelectedFicha
        /// itself is kept and receives values from the record returned by the service.
        /// </summary>
        private void CentroChanged(object o)
        {
            // Takes the centre calendar with the highest Ejercicio, so with calendars for 2023 and
            // 2024 the 2024 one is chosen; with no calendars or no centre the contract calendar
            // becomes null.
            if (SelectedFicha.DatosIdentificacion.CentroTrabajo != null)
            {
                var calendariosCentro = EmpresaLaboralService.GetCalendariosDeCentro(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id);
                SelectedFicha.DatosContrato.DatosCalendario = calendariosCentro.OrderByDescending(x => x.Ejercicio).FirstOrDefault();
            }
            else
            {
                SelectedFicha.DatosContrato.DatosCalendario = null;
            }
            // The current agreement and category are captured before OnChangeCentro runs so they
            // can be looked up in the new centre afterwards; an empty string or -1 marks "none".
            string codigoConvenioActual = SelectedFicha.DatosIdentificacion.ConvenioColectivo == null ? string.Empty : SelectedFicha.DatosIdentificacion.ConvenioColectivo.Codigo;
            string anyoConvenioActual = SelectedFicha.DatosIdentificacion.ConvenioColectivo == null ? string.Empty : SelectedFicha.DatosIdentificacion.ConvenioColectivo.Anyo;

            int codigoCategoriaActual = SelectedFicha.DatosIdentificacion.CategoriaConvenio == null ? -1 : SelectedFicha.DatosIdentificacion.CategoriaConvenio.Codigo;
            int anyoCategoriaActual = SelectedFicha.DatosIdentificacion.CategoriaConvenio == null ? -1 : SelectedFicha.DatosIdentificacion.CategoriaConvenio.Anyo;

            // Stays true until the centre data below has been copied and the calculation
            // conditions synced, then is set back to false.
            actualizandoInfoDelCentro = true;
            SelectedFicha.DatosIdentificacion.SetHasChanges(true);
            // Both loads run on the thread pool and are not awaited, so they may still be running
            // when this method returns.
            System.Threading.Tasks.Task.Run(() => LoadTarifas());
            System.Threading.Tasks.Task.Run(() => LoadCuentasBanco());
            var fichaOut = TrabajadorService.OnChangeCentro(SelectedFicha);

            // Copies the presence days and hours computed for the new centre into the edited
            // contract.
            CopyDiasHorasPresencia(fichaOut);

            SelectedFicha.DatosConceptosSalariales = fichaOut.DatosConceptosSalariales;

            // The habitual working day is recalculated only when the contract reports that centre
            // changes affect it.
            if (SelectedFicha.DatosContrato.AplicaActualizarJornadaHabitualPorCentroTrabajo())
                SelectedFicha.DatosContrato.ActualizarJornadaHabitual();

            // When the centre was assigned by default, the agreement reconciliation below is
            // skipped entirely.
            if (!EsCentroAsignadoPorDefecto)
            {
                if (!string.IsNullOrEmpty(codigoConvenioActual))
                {
                    if (selectedFicha.DatosIdentificacion.CentroTrabajo != null)
                    {
                        // Looks for the worker's previous agreement, matching both code and year,
                        // among the agreements of the new centre.
                        ConvenioEmpresaListDto convenioActual = SelectedFicha.DatosIdentificacion.CentroTrabajo.Convenios
                            .Where(c => c.Codigo.Equals(codigoConvenioActual) && c.Anyo == anyoConvenioActual)
                            .FirstOrDefault()?.ProjectedAs<ConvenioEmpresaListDto>();

                        // The previous agreement does not exist in the new centre, so the user is
                        // told, and the agreement and its category are both cleared.
                        if (convenioActual == null)
                        {
                            DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.ConvenioAsignadoTrabajadorNoExiste);
                            SelectedFicha.DatosIdentificacion.ConvenioColectivo = null;
                            SelectedFicha.DatosIdentificacion.CategoriaConvenio = null;
                        }
                        else if (DisplayMessagesHelper.ShowConfirmationBox(string.Empty, Resources.Labels.PreguntaMantenerConvenio))
                        {
                            // The user chose to keep the agreement, so the centre's copy of it is
                            // assigned and the previous category is searched within it.
                            SelectedFicha.DatosIdentificacion.ConvenioColectivo = convenioActual;

                            // A category code of -1 means no category was set, so nothing is
                            // looked up.
                            if (codigoCategoriaActual >= 0)
                            {
                                var categoriaActual = convenioActual.Categorias
                                .Where(c => c.Codigo == codigoCategoriaActual && c.Anyo == anyoCategoriaActual).FirstOrDefault();

                                if (categoriaActual == null)
                                {
                                    // When there is no exact code and year match, the newest year
                                    // with the same code is used: code 5 from 2022 missing, with
                                    // 2023 and 2024 present, gives the 2024 category.
                                    categoriaActual = convenioActual.Categorias
                                        .Where(c => c.Codigo == codigoCategoriaActual).OrderByDescending(x => x.Anyo).FirstOrDefault();

                                    if (categoriaActual == null)
                                    {
                                        // No category with that code exists in the agreement, so
                                        // the user is told and the category is cleared.
                                        DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.CategoriaAsignadaNoExiste);
                                        SelectedFicha.DatosIdentificacion.CategoriaConvenio = null;
                                    }
                                    else
                                    {
                                        SelectedFicha.DatosIdentificacion.CategoriaConvenio = categoriaActual;
                                    }
                                }
                                else
                                {
                                    SelectedFicha.DatosIdentificacion.CategoriaConvenio = categoriaActual;
                                }
                            }
                        }
                    }

                    // The default-assignment flag is reset only on this path; with no previous
                    // agreement the default agreement is selected instead.
                    EsCentroAsignadoPorDefecto = false;
                }
                else
                    SelectDefaultConvenio();
            }

            // Refreshes the bindings that depend on the new centre's salary concepts and regime.
            NotifyOfPropertyChange(() => ConceptosSalarialesCentro);

            SelectableConceptosSalarialesChanged();

            NotifyOfPropertyChange(() => SelectedRegimenIsFrutasHortalizas);
            NotifyOfPropertyChange(() => HasRegimenAgrario);
            NotifyOfPropertyChange(() => HasRegimenArtistas);
            NotifyOfPropertyChange(() => HasRegimenEmpleadosHogar);

            //Copiar datos
            SelectedFicha.DatosContrato.Tarifa = fichaOut.DatosContrato.Tarifa;

            // For domestic employees the copied tariff is overridden with 0 and the income tax
            // percentage is forced to 0; this must run after the tariff copy above.
            if (HasRegimenEmpleadosHogar)
            {
                SelectedFicha.DatosContrato.Tarifa = 0;
                SelectedFicha.DatosIrpf.PorcentajeIrpfForzado = true;
                SelectedFicha.DatosIrpf.PorcentajeAplicado = 0;
            }

            SelectedFicha.DatosContrato.CodigoOcupacion = fichaOut.DatosContrato.CodigoOcupacion;

            // An existing affiliation object is kept and only its special-hiring unemployment
            // situation is taken from the service result; a missing one is replaced whole.
            if (SelectedFicha.DatosContrato.DatosContratoAfiliacion == null)
                SelectedFicha.DatosContrato.DatosContratoAfiliacion = fichaOut.DatosContrato.DatosContratoAfiliacion;
            else
                SelectedFicha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial = fichaOut.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial;

            // Agrarian regime: the contribution type defaults to monthly, unless the centre has
            // the 180-day self-regime particularity, which switches it to the agreement-based
            // type.
            if (HasRegimenAgrario)
            {
                // The contribution types list is loaded first if needed, because the lookups below
                // read from it.
                if (TrabajadorData.TiposCotizacionTrabajador == null)
                    LoadTiposCotizacionTrabajador();

                SelectedFicha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador = TrabajadorData.TiposCotizacionTrabajador.Where(t => t.Value == Domain.Entities.Maestros.TipoCotizacionTrabajadorEnum.CotizacionMensual).FirstOrDefault();

                if (EmpresaLaboralService.AplicaParticularidadEnCentro(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id, (int)CondicionCalculoEnum.EmpresaEnAutorregimen180DiasObligadaCotizarRegistradaExtranjero))
                {
                    SelectedFicha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador = TrabajadorData.TiposCotizacionTrabajador.Where(t => t.Value == Domain.Entities.Maestros.TipoCotizacionTrabajadorEnum.RegimeTrabajConvenio).FirstOrDefault();
                }

                // The worker's regime is set to general agrarian only when the centre's social
                // security configuration says so, and the sick-leave cause list binding is
                // refreshed.
                if (SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null && SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null && SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.GeneralAgrario)
                {
                    TrabajadorData.Regimen = Domain.Entities.Maestros.RegimenEnum.GeneralAgrario;
                    NotifyOfPropertyChange(() => TrabajadorData.TiposCausaBajaCendar);
                }
            }


            // Copies the centre flag of each calculation condition by code; conditions returned by
            // the service but missing from the edited record are ignored.
            foreach (var condicionCalculo in fichaOut.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador)
            {
                var condicionCalculoActual = SelectedFicha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(x => x.CondicionCalculo.Codigo == condicionCalculo.CondicionCalculo.Codigo);
                if (condicionCalculoActual != null)
                    condicionCalculoActual.IsAppliedInCentro = condicionCalculo.IsAppliedInCentro;
            }

            actualizandoInfoDelCentro = false;

            // Loads the certificate leave causes synchronously when they have not been loaded yet,
            // so the filter below has a list to work on.
            if (TrabajadorData != null && TrabajadorData.CausasBajaCertEmpresa == null)
                TrabajadorData.LoadCausaBajaCertEmpresNoAsync();

            // Under the agrarian regime seven leave causes are removed from the list; the filtered
            // list replaces the original, so a later call filters what is left.
            if (HasRegimenAgrario)
                TrabajadorData.CausasBajaCertEmpresa = trabajadorData.CausasBajaCertEmpresa
                    .Where(x => x.Value != TipoCausaBajaCertEmpresaEnum.ClausulasConvenioCausaObjetivaDistintasDespidoColectivo
                                && x.Value != TipoCausaBajaCertEmpresaEnum.EfectuacionPreavisoEscrito
                                && x.Value != TipoCausaBajaCertEmpresaEnum.FaltaPreaviso
                                && x.Value != TipoCausaBajaCertEmpresaEnum.IniciativadelTrabajador
                                && x.Value != TipoCausaBajaCertEmpresaEnum.Jubilacion
                                && x.Value != TipoCausaBajaCertEmpresaEnum.MuerteFalleFalleci
                                && x.Value != TipoCausaBajaCertEmpresaEnum.Otras).ToList();
        }

        /// <summary>
        /// Copies presence hours and days for Monday to Saturday from the given record; Sunday is
        /// not copied.
        /// </summary>
        private void CopyDiasHorasPresencia(FichaDto ficha)
        {
            // Nothing is copied when the edited record has no contract data.
            if (SelectedFicha.DatosContrato == null)
            {
                return;
            }

            SelectedFicha.DatosContrato.HorasDePresenciaLunes = ficha.DatosContrato.HorasDePresenciaLunes;
            SelectedFicha.DatosContrato.HorasDePresenciaMartes = ficha.DatosContrato.HorasDePresenciaMartes;
            SelectedFicha.DatosContrato.HorasDePresenciaMiercoles = ficha.DatosContrato.HorasDePresenciaMiercoles;
            SelectedFicha.DatosContrato.HorasDePresenciaJueves = ficha.DatosContrato.HorasDePresenciaJueves;
            SelectedFicha.DatosContrato.HorasDePresenciaViernes = ficha.DatosContrato.HorasDePresenciaViernes;
            SelectedFicha.DatosContrato.HorasDePresenciaSabado = ficha.DatosContrato.HorasDePresenciaSabado;
            SelectedFicha.DatosContrato.DiasDePresenciaLunes = ficha.DatosContrato.DiasDePresenciaLunes;
            SelectedFicha.DatosContrato.DiasDePresenciaMartes = ficha.DatosContrato.DiasDePresenciaMartes;
            SelectedFicha.DatosContrato.DiasDePresenciaMiercoles = ficha.DatosContrato.DiasDePresenciaMiercoles;
            SelectedFicha.DatosContrato.DiasDePresenciaJueves = ficha.DatosContrato.DiasDePresenciaJueves;
            SelectedFicha.DatosContrato.DiasDePresenciaViernes = ficha.DatosContrato.DiasDePresenciaViernes;
            SelectedFicha.DatosContrato.DiasDePresenciaSabado = ficha.DatosContrato.DiasDePresenciaSabado;
        }

        //Válido para cuando se carga el maestro (Start()), pero no sabemos el centro de trabajo
        private bool EsConvenioAsignadoPorDefecto { get; set; }
        /// <summary>
        /// Handles a change of collective agreement; the extra pays are rebuilt only when an
        /// agreement is set and notificarConvenio allows it.
        /// </summary>
        private void ConvenioChanged(object o)
        {
            if (SelectedFicha.DatosIdentificacion.ConvenioColectivo != null && notificarConvenio)
            {
                // With no extra pays returned for the agreement, the worker's pays are left
                // untouched.
                var pagasConvenio = TrabajadorService.GetPagasExtraConvenioCentro(SelectedFicha.DatosIdentificacion.ConvenioColectivo.Id);
                if (pagasConvenio != null)
                {
                    // The pays are replaced from the agreement without asking when the agreement
                    // was assigned by default; otherwise the user is asked first.
                    if (EsConvenioAsignadoPorDefecto ||
                        SelectedFicha.DatosIdentificacion.ConvenioColectivo == null ||
                        DisplayMessagesHelper.ShowConfirmationBox(ResourceProviderFactory.TranslateDialogLabel("ActualizarInfoConvenioTitle"), ResourceProviderFactory.TranslateDialogLabel("ActualizarInfoConvenio")))
                    {
                        SelectedFicha.PagasExtra.Clear();
                        CopiarPagasExtraDelConvenio(SelectedFicha.DatosIdentificacion, null);
                    }
                    else
                    {
                        // The user declined, so only pays whose centre pay code is not in the new
                        // agreement are removed, and the rest are kept.
                        SelectedFicha.PagasExtra.Where(x => !pagasConvenio.Any(y => y.Codigo == x.PagaExtraCentro.Codigo)).ToList().ForEach(x => { SelectedFicha.PagasExtra.Remove(x); });
                    }

                    // Each remaining pay is relinked to the agreement's pay with the same code;
                    // First throws if a pay has no matching code.
                    SelectedFicha.PagasExtra.ToList().ForEach(x => { x.PagaExtraCentro = pagasConvenio.First(y => x.PagaExtraCentro.Codigo == y.Codigo); });

                    // Syncs the salary concepts with the master concepts after the pays change.
                    SetConceptoSalarialMaestroToConceptosSalariales();

                }
            }
            else if (SelectedFicha.DatosIdentificacion.ConvenioColectivo == null)
                SelectedFicha.DatosIdentificacion.CategoriaConvenio = null;

            // The selectable salary concepts are refreshed on every path, including when nothing
            // else changed.
            SelectableConceptosSalarialesChanged();
        }

        /// <summary>
        /// Handles a change of agreement category; o is expected to be the identification data, and
        /// any other object skips the contract category update and the copy step.
        /// </summary>
        private async void CategoriaConvenioChanged(object o)
        {
            var datosIdentificacion = o as DatosIdentificacionDto;

            if (datosIdentificacion != null)
            {
                if (datosIdentificacion.CategoriaConvenio != null)
                {
                    // The category is fetched on the thread pool and awaited; the rest of the
                    // method runs only after it arrives.
                    SelectedFicha.DatosContrato.Categoria =
                        await Task.Run(() => CategoriaService.GetById(datosIdentificacion.CategoriaConvenio.Id));
                }
                else
                {
                    // With no category, the contract category is cleared.
                    selectedFicha.DatosContrato.Categoria = null;
                }
                
            }

            if (datosIdentificacion != null && datosIdentificacion.CategoriaConvenio != null)
            {
                // The same category is fetched again synchronously; this result feeds every copy
                // below.
                var categoriaConvenio = CategoriaService.GetById(datosIdentificacion.CategoriaConvenio.Id);

                // Only with the user's confirmation is the category's data copied into the record;
                // otherwise only the salary concepts are resynced.
                if (DisplayMessagesHelper.ShowMessageConfirmation(ResourceProviderFactory.TranslateDialogLabel("CopiarInfoCategorias")))
                {
                    if (categoriaConvenio != null && categoriaConvenio.ConceptosSalariales != null && SelectedFicha.DatosConceptosSalariales != null)
                    {
                        CopiarDatosConceptosSalarialesDeLaCategoriaDelConvenio(categoriaConvenio);
                    }
                    // The category's own extra pays take priority; if it has none, the pays come
                    // from the agreement, when one is set.
                    if (categoriaConvenio != null && categoriaConvenio.PagasExtra != null && categoriaConvenio.PagasExtra.Count > 0)
                    {
                        SelectedFicha.PagasExtra.Clear();
                        CopiarPagasExtraDeLaCategoriaDelConvenio(datosIdentificacion, categoriaConvenio);
                    }
                    else if (datosIdentificacion.ConvenioColectivo != null)
                    {
                        SelectedFicha.PagasExtra.Clear();
                        CopiarPagasExtraDelConvenio(datosIdentificacion, null);
                    }

                    if (SelectedFicha.DatosContrato != null && categoriaConvenio != null)
                        CopiarDatosContratoDeLaCategoriaDelConvenio(categoriaConvenio);

                    // Seniority is cloned from the category's seniority data, or from id 0 when
                    // the category has none.
                    SelectedFicha.DatosAntiguedad =
                        categoriaConvenio != null && categoriaConvenio.DatosAntiguedad != null
                            ? TrabajadorService.CloneAntiguedadFromId(categoriaConvenio.DatosAntiguedad.Id)
                            : TrabajadorService.CloneAntiguedadFromId(0);

                    // The habitual working day is recalculated only when the contract reports that
                    // category changes affect it.
                    if (SelectedFicha.DatosContrato.AplicaActualizarJornadaHabitualPorCategoria())
                        SelectedFicha.DatosContrato.ActualizarJornadaHabitual();
                }
                else
                {
                    SetConceptoSalarialMaestroToConceptosSalariales();
                }
            }


        }
        #endregion
    }
}
