/*
 * Backs a WPF popup that lists the VariacionPeriodoITDto incidents for the selected year (Periodo)
 * and month, lets the user add, remove and select them, and shows a child view model for the
 * selected incident's situation type. Selecting an incident sets TipoSeleccionado. That resolves a
 * named ITipoSituacionPeriodoModel from the Unity container, passing the incident, period,
 * contract and worker as constructor overrides, and closes the previous child. The base class's
 * Variaciones collection is shared state: added and deleted incidents are mirrored both there and
 * in the filtered IncidenciasIT list. Edits to the selected incident's FechaBaja, FechaAlta or
 * PorcentajeITParcial are routed through propertyChangedViewModel to a check that warns about
 * overlapping day-and-hour variations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Variaciones
{
    /// <summary>
    /// Changing the month or period in the base class reaches this class through the two overrides
    /// below, which rebuild the list; the DTOs given to the constructor are read when child models
    /// are resolved and when dates are validated.
    /// </summary>
    public class VariacionesPeriodoITViewModel : TipoVariacionBaseModel, IPopupVariacionesPeriodoITViewModel
    {
        /// <summary>
        /// Pairs property paths on the selected incident with handlers; OnPropertyChanged feeds it
        /// the changes that the selected DTO reports.
        /// </summary>
        private readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();
        private MesesDelAnyo mes;
        private IGrupoDiaYHoraModel grupoDiaYHoraModel;
        private IDictionary<MesesDelAnyo, string> meses;
        private IDictionary<TipoSituacionPeriodoEnum, string> tiposVariacion;
        private ObservableCollection<VariacionPeriodoITDto> incidenciasIT;
        private VariacionPeriodoITDto incidenciaSeleccionada;
        private TipoSituacionPeriodoEnum tipoSituacion;
        private TipoSituacionPeriodoEnum tipoSeleccionado;
        private ITipoSituacionPeriodoModel tipoSituacionModel;
        private Visibility mostrarInfoIncidencia;
        private Visibility fechasVisibility;

        /// <summary>
        /// The list is built first, from the base class's Periodo and Mes; DatosContrato,
        /// DatosIdentificacion, Trabajador and Ficha are assigned afterwards and are only read once
        /// an incident is selected and a child model is resolved.
        /// </summary>
        public VariacionesPeriodoITViewModel(ObservableCollection<VariacionBaseDto> variaciones,
            DatosContratoDto datosContrato, DatosIdentificacionDto datosIdentificacion,
            TrabajadorDto trabajador, FichaDto ficha)
            : base(variaciones)
        {
            InicializarIncidenciasDelPeriodo();

            DatosContrato = datosContrato;
            DatosIdentificacion = datosIdentificacion;
            Trabajador = trabajador;
            Ficha = ficha;

            //Engancho los eventos sobre la incidencia seleccionada
            propertyChangedViewModel.AddPropertyToListen(() => IncidenciaSeleccionada.FechaBaja,
                FechaBajaChanged);
            // The listener lambdas read the selected incident at the moment of the change, and
            // each of the three handlers runs the same overlap check.
            propertyChangedViewModel.AddPropertyToListen(() => IncidenciaSeleccionada.FechaAlta,
                FechaAltaChanged);
            propertyChangedViewModel.AddPropertyToListen(() => incidenciaSeleccionada.PorcentajeITParcial,
                PorcentajeITParcialChanged);
        }

        public IDictionary<TipoSituacionPeriodoEnum, string> TiposVariacion
        {
            // Built on first access and cached, so later reads return the same dictionary.
            get { return tiposVariacion ?? (tiposVariacion = EnumExtensions.GetTranslatedValues<TipoSituacionPeriodoEnum>(false)); }
        }

        public ObservableCollection<VariacionPeriodoITDto> IncidenciasIT
        {
            get { return incidenciasIT; }
            set
            {
                if (incidenciasIT == value)
                {
                    return;
                }
                incidenciasIT = value;
                NotifyOfPropertyChange("IncidenciasIT");
            }
        }

        public VariacionPeriodoITDto IncidenciaSeleccionada
        {
            get { return incidenciaSeleccionada; }
            set
            {
                // Reassigning the same incident returns early, so no child model is rebuilt.
                if (value == incidenciaSeleccionada)
                {
                    return;
                }

                // The field is assigned before TipoSeleccionado below because
                // ObtenerModeloTipoSituacion passes incidenciaSeleccionada as the child's
                // variacion override; the panel ends Hidden for null and Visible otherwise.
                incidenciaSeleccionada = value;
                MostrarInfoIncidencia = Visibility.Visible;
                NotifyOfPropertyChange("IncidenciaSeleccionada");
                if (value == null)
                {
                    MostrarInfoIncidencia = Visibility.Hidden;
                }
                if (value != null)
                {
                    // Each non-null selection goes through the TipoSeleccionado setter, which
                    // resolves a fresh child model even when the type is unchanged.
                    TipoSeleccionado = value.Tipo;
                }

                if (incidenciaSeleccionada != null)
                {
                    // Routes this DTO's property changes into OnPropertyChanged and from there to
                    // the listeners registered in the constructor.
                    incidenciaSeleccionada.SetPropertyChanged(OnPropertyChanged);
                }
            }
        }

        public TipoSituacionPeriodoEnum TipoSituacion
        {
            get { return tipoSituacion; }
            set
            {
                if (tipoSituacion == value)
                {
                    return;
                }
                tipoSituacion = value;
                NotifyOfPropertyChange("TipoSituacion");
            }
        }

        public TipoSituacionPeriodoEnum TipoSeleccionado
        {
            get { return tipoSeleccionado; }
            set
            {
                // There is no equality guard: each assignment stores the value first and then
                // resolves a new child model. If ObtenerModeloTipoSituacion throws for an unmapped
                // type, the value stays stored, but the model is not changed and no notification
                // is raised.
                tipoSeleccionado = value;

                ITipoSituacionPeriodoModel modelo = ObtenerModeloTipoSituacion(value);
                if (modelo != null)
                {
                    TipoSituacionModel = modelo;
                    // The new model is installed first, closing the old one, and only then told
                    // the chosen type through CambiarTipoVariacion.
                    TipoSituacionModel.CambiarTipoVariacion(value);
                }
                NotifyOfPropertyChange("TipoSeleccionado");
            }
        }

        public ITipoSituacionPeriodoModel TipoSituacionModel
        {
            get { return tipoSituacionModel; }
            set
            {
                // The outgoing child is closed with TryClose(false) before being replaced,
                // including when the new value is null, as in InicializarIncidenciasDelPeriodo.
                if (tipoSituacionModel != null)
                {
                    tipoSituacionModel.TryClose(false);
                }
                tipoSituacionModel = value;

                NotifyOfPropertyChange("TipoSituacionModel");
            }
        }

        public TrabajadorDto Trabajador { get; set; }
        public FichaDto Ficha { get; set; }
        public DatosContratoDto DatosContrato { get; set; }
        public DatosIdentificacionDto DatosIdentificacion { get; set; }

        /// <summary>
        /// Both overrides rebuild the list for the new month or period, which clears the selection
        /// and closes the child model.
        /// </summary>
        protected override void OnMesSelected(MesesDelAnyo mes)
        {
            InicializarIncidenciasDelPeriodo();
        }

        protected override void OnPeriodoSelected(int periodo)
        {
            InicializarIncidenciasDelPeriodo();
        }

        public bool EsRegimenEmpleadosHogar
        {
            get
            {
                // Returns false as soon as any link in the chain is null, so incomplete
                // identification data reads as not EmpleadosHogar.
                return DatosIdentificacion != null && DatosIdentificacion.CentroTrabajo != null
                && DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null
                && DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null
                && DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.EmpleadosHogar;
            }
        }

        public Visibility MostrarInfoIncidencia
        {
            get { return mostrarInfoIncidencia; }
            set
            {
                if (mostrarInfoIncidencia == value)
                    return;

                mostrarInfoIncidencia = value;
                NotifyOfPropertyChange("MostrarInfoIncidencia");
            }
        }

        public Visibility FechasVisibility
        {
            get { return fechasVisibility; }
            set
            {
                // Unlike the other setters, this one always notifies, even when the value is
                // unchanged.
                fechasVisibility = value; NotifyOfPropertyChange("FechasVisibility");
            }
        }

        public void SetFechasVisibility(Visibility visibilidad)
        {
            FechasVisibility = visibilidad;
        }

        /// <summary>
        /// Clearing the selection first makes the later assignment differ from the current value,
        /// so the setter runs and resolves an EnfermedadComun child model for the new incident.
        /// </summary>
        public void AnyadirIncidenciaIT()
        {
            //Deseleccionamos cualquier otra incidencia si la hubiera
            IncidenciaSeleccionada = null;
            // New incidents default to EnfermedadComun with an empty accident report. The
            // FechaBaja below is the first day of the selected month, and the DateTime constructor
            // throws if Periodo or Mes is out of range.
            VariacionPeriodoITDto nuevaVariacion = new VariacionPeriodoITDto()
            {
                Anyo = Periodo,
                Mes = (int)Mes,
                Tipo = TipoSituacionPeriodoEnum.EnfermedadComun,
                ParteAccidente = new DatosParteAccidenteDto()
            };

            //Fecha de baja por defecto
            nuevaVariacion.FechaBaja = new DateTime(Periodo,(int)Mes,1);
            // The incident is added to both lists: Variaciones holds all of the variations, while
            // IncidenciasIT holds only this month's incidents.
            Variaciones.Add(nuevaVariacion);
            IncidenciasIT.Add(nuevaVariacion);
            IncidenciaSeleccionada = nuevaVariacion;
        }

        /// <summary>
        /// A null selection does nothing. Otherwise the incident is removed from both the shared
        /// Variaciones and IncidenciasIT and then deselected, which hides the info panel.
        /// </summary>
        public void EliminarIncidenciaIT()
        {
            if (incidenciaSeleccionada == null)
            {
                return;
            }

            if (Variaciones.Contains(IncidenciaSeleccionada))
                Variaciones.Remove(IncidenciaSeleccionada);

            if (IncidenciasIT.Contains(IncidenciaSeleccionada))
            {
                IncidenciasIT.Remove(IncidenciaSeleccionada);
            }

            IncidenciaSeleccionada = null;
        }

        /// <summary>
        /// Null is ignored. Periodo and Mes are moved to the incident's year and month before it is
        /// selected, so the selection comes last and is not undone by a reload those changes may
        /// trigger.
        /// </summary>
        public void SeleccionarVariacion(VariacionPeriodoITDto variacion)
        {
            if (variacion != null)
            {
                //Seleccionamos el Periodo y Mes deacuerdo a la variacion seleccionada
                Periodo = variacion.Anyo;
                Mes = ObtenerMesDelAnyo(variacion.Mes);

                IncidenciaSeleccionada = variacion;
            }
        }

        /// <summary>
        /// Walks the selected incident's INSS documents. For each one with both BaseCotizacion and
        /// DiasCotizadosMes set, it stores the rounded daily figure in ImporteBaseReguladora;
        /// documents missing either value keep their previous amount.
        /// </summary>
        public void SetImporteBaseReguladora()
        {
            if (IncidenciaSeleccionada != null && IncidenciaSeleccionada.DocumentosINSS != null
                && IncidenciaSeleccionada.DocumentosINSS.Count > 0)
            {
                foreach (var fdiDto in IncidenciaSeleccionada.DocumentosINSS)
                {
                    if (fdiDto != null && fdiDto.DatosTrabajador != null
                        && fdiDto.DatosTrabajador.DatosEconomicos != null)
                    {
                        if (fdiDto.DatosTrabajador.DatosEconomicos.BaseCotizacion != null
                            && fdiDto.DatosTrabajador.DatosEconomicos.DiasCotizadosMes != null)
                        {
                            // Example: BaseCotizacion 1500 and DiasCotizadosMes 30 give 1500 / 30
                            // = 50 before Redondear. A DiasCotizadosMes of 0 makes the decimal
                            // division throw DivideByZeroException.
                            fdiDto.DatosTrabajador.DatosEconomicos.ImporteBaseReguladora = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Redondear(fdiDto.DatosTrabajador.DatosEconomicos.BaseCotizacion.Value / (decimal) fdiDto.DatosTrabajador.DatosEconomicos.DiasCotizadosMes.Value);
                        }
                    }
                }
            }
        }

        #region METODOS PRIVADOS

        /// <summary>
        /// Maps the situation type to a named Unity registration and resolves it with constructor
        /// overrides; a type with no mapping throws InvalidOperationException with a translated
        /// message.
        /// </summary>
        private ITipoSituacionPeriodoModel ObtenerModeloTipoSituacion(
            TipoSituacionPeriodoEnum tipo)
        {
            //Args for children view model
            var parameters = new ResolverOverride[]{
                new ParameterOverride("variacion",incidenciaSeleccionada),
                new ParameterOverride("tipo",tipo),
                new ParameterOverride("anyo",Periodo),
                new ParameterOverride("mes",Mes),
                new ParameterOverride("contratoTiempoParcial",DatosContrato.ContratoTiempoParcial),
                new ParameterOverride("trabajador",Trabajador),
                new ParameterOverride("ficha",Ficha)};

            // Unity matches ParameterOverride by constructor parameter name, so renaming a
            // parameter in a child view model stops its override from applying.
            if (tipo == TipoSituacionPeriodoEnum.EnfermedadComun)
            {
                return
                    ContainerBootstrapper.Container.Resolve<ITipoSituacionPeriodoModel>("EnfermedadComunPeriodoITViewModel", parameters);
            }

            if (tipo == TipoSituacionPeriodoEnum.EnfermedadOAccidente)
            {
                return
                    ContainerBootstrapper.Container.Resolve<ITipoSituacionPeriodoModel>("EnfermedadOAccidentePeriodoITViewModel", parameters);
            }

            // Both RiesgoDurantePeriodoLactancia types resolve the same registration; only the
            // Post01072023 one first computes a suggested FechaAlta.
            if (tipo == TipoSituacionPeriodoEnum.RiesgoDurantePeriodoLactancia ||
                tipo == TipoSituacionPeriodoEnum.RiesgoDurantePeriodoLactanciaNacidosPost01072023)
            {
                if (tipo == TipoSituacionPeriodoEnum.RiesgoDurantePeriodoLactanciaNacidosPost01072023)
                {
                    // The share of the working day defaults to 1. A positive PorcentajeITParcial
                    // such as 50 becomes 0.5, and dividing the day count by it stretches the
                    // period.
                    decimal porcentajeJornadaTrabajador = 1;
                    if (IncidenciaSeleccionada.PorcentajeITParcial != null)
                    {
                        if (incidenciaSeleccionada.PorcentajeITParcial > 0)
                        {
                            porcentajeJornadaTrabajador = (decimal)IncidenciaSeleccionada.PorcentajeITParcial / 100;
                        }
                    }

                    // No FechaAlta is suggested when Sexo is unset. For Mujer, the day count grows
                    // as FechaBaja passes each date threshold below; any other Sexo uses the final
                    // count.
                    if (DatosIdentificacion.Sexo != null)
                    {
                        DateTime fechaAlta;
                        if (DatosIdentificacion.Sexo == TipoSexo.Mujer)
                        {
                            if (IncidenciaSeleccionada.FechaBaja < new DateTime(2018, 7, 5))
                            {
                                // fechaAlta is FechaBaja plus (days / share, rounded by
                                // RedondearCeiling) minus 1, counting FechaBaja itself as day one.
                                // Example: 28 days at full share gives AddDays(27), so a FechaBaja
                                // on the 1st yields the 28th of the same month.
                                fechaAlta =
                                    IncidenciaSeleccionada.FechaBaja.AddDays(Convert.ToInt32(
                                        Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.RedondearCeiling(28 / porcentajeJornadaTrabajador)) - 1);
                                // FechaAlta is only filled in when the computed date falls in the
                                // incident's month number, with the year not compared; otherwise
                                // it keeps its current value.
                                if (fechaAlta.Month == IncidenciaSeleccionada.Mes)
                                {
                                    IncidenciaSeleccionada.FechaAlta = fechaAlta;
                                }
                            }
                            else if (IncidenciaSeleccionada.FechaBaja < new DateTime(2019, 4, 1))
                            {
                                fechaAlta =
                                    IncidenciaSeleccionada.FechaBaja.AddDays(Convert.ToInt32(
                                        Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.RedondearCeiling(35 / porcentajeJornadaTrabajador)) - 1);
                                if (fechaAlta.Month == IncidenciaSeleccionada.Mes)
                                {
                                    IncidenciaSeleccionada.FechaAlta = fechaAlta;
                                }
                            }
                            else if (incidenciaSeleccionada.FechaBaja < new DateTime(2020, 1, 1))
                            {
                                fechaAlta =
                                    IncidenciaSeleccionada.FechaBaja.AddDays(Convert.ToInt32(
                                        Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.RedondearCeiling(56 / porcentajeJornadaTrabajador)) - 1);
                                if (fechaAlta.Month == IncidenciaSeleccionada.Mes)
                                {
                                    IncidenciaSeleccionada.FechaAlta = fechaAlta;
                                }
                            }
                            else if (incidenciaSeleccionada.FechaBaja < new DateTime(2021, 1, 1))
                            {
                                fechaAlta =
                                    IncidenciaSeleccionada.FechaBaja.AddDays(Convert.ToInt32(
                                        Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.RedondearCeiling(84 / porcentajeJornadaTrabajador)) - 1);
                                if (fechaAlta.Month == IncidenciaSeleccionada.Mes)
                                {
                                    IncidenciaSeleccionada.FechaAlta = fechaAlta;
                                }
                            }
                            else if (IncidenciaSeleccionada.FechaBaja < new DateTime(2025, 8, 1))
                            {
                                // Example: 112 days at PorcentajeITParcial 50 gives 112 / 0.5 =
                                // 224, so AddDays(223). That date leaves the month, so no
                                // FechaAlta is set.
                                fechaAlta =
                                    IncidenciaSeleccionada.FechaBaja.AddDays(Convert.ToInt32(
                                        Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.RedondearCeiling(112 / porcentajeJornadaTrabajador)) - 1);
                                if (fechaAlta.Month == IncidenciaSeleccionada.Mes)
                                {
                                    IncidenciaSeleccionada.FechaAlta = fechaAlta;
                                }
                            }
                            else
                            {
                                fechaAlta =
                                    IncidenciaSeleccionada.FechaBaja.AddDays(Convert.ToInt32(
                                        Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.RedondearCeiling(119 / porcentajeJornadaTrabajador)) - 1);
                                if (fechaAlta.Month == IncidenciaSeleccionada.Mes)
                                {
                                    IncidenciaSeleccionada.FechaAlta = fechaAlta;
                                }
                            }
                        }
                        else
                        {
                            // Same formula with the final count: at full share, AddDays(118) from
                            // any day of a month lands past that month's end, so FechaAlta is not
                            // set.
                            fechaAlta =
                                    IncidenciaSeleccionada.FechaBaja.AddDays(Convert.ToInt32(
                                        Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.RedondearCeiling(119 / porcentajeJornadaTrabajador)) - 1);
                            if (fechaAlta.Month == IncidenciaSeleccionada.Mes)
                            {
                                IncidenciaSeleccionada.FechaAlta = fechaAlta;
                            }
                        }
                    }
                }

                // The FechaAlta adjustment happens before resolution, on the same incident object
                // passed as the variacion override.
                return
                    ContainerBootstrapper.Container.Resolve<ITipoSituacionPeriodoModel>("RiesgoDuranteEmbarazoOPaternidadPeriodoITViewModel", parameters);
            }

            if (tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante)
            {
                return
                    ContainerBootstrapper.Container.Resolve<ITipoSituacionPeriodoModel>("MenstruacionIncapacitantePeriodoITViewModel", parameters);
            }

            if (tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo ||
                tipo == TipoSituacionPeriodoEnum.GestacionPosteriorALaSemana39)
            {
                return
                    ContainerBootstrapper.Container.Resolve<ITipoSituacionPeriodoModel>("InterrupcionEmbarazoGestacionSemana39PeriodoITViewModel", parameters);
            }
            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoModeloParaTipoSituacion"));
        }

        /// <summary>
        /// Resets the popup for the current Periodo and Mes. It closes the child model, empties and
        /// deselects the old list, hides the info panel, and then replaces IncidenciasIT with the
        /// matching incidents from the base class's ObtenerIncidenciasIT.
        /// </summary>
        private void InicializarIncidenciasDelPeriodo()
        {
            if (TipoSituacionModel != null)
            {
                TipoSituacionModel = null;
            }

            if (IncidenciasIT != null)
            {
                // The old collection is cleared before it is replaced, so anything still holding
                // it sees it empty rather than stale.
                IncidenciasIT.Clear();
            }

            // Setting the selection to null does not go through TipoSeleccionado, so no child
            // model is resolved during the reset.
            if (IncidenciaSeleccionada != null)
            {
                IncidenciaSeleccionada = null;
            }
            MostrarInfoIncidencia = Visibility.Hidden;

            // Both year and month must match. On the constructor's first call, the three checks
            // above all find null and are skipped.
            var incidencias = ObtenerIncidenciasIT<VariacionPeriodoITDto>()
                .Where(x => x.Anyo == Periodo
                    && x.Mes == (int)Mes).ToList();

            // A new collection is assigned, so the reference always differs from the old one and
            // IncidenciasIT is always raised.
            IncidenciasIT = new ObservableCollection<VariacionPeriodoITDto>(incidencias);
        }

        /// <summary>
        /// Returns, in list order, the VariacionDiaYHoraDto items of Variaciones whose Mes equals
        /// the selected month, without comparing the year. Throws when there is no Variaciones
        /// collection.
        /// </summary>
        private IList<VariacionDiaYHoraDto> VariacionesDiaYHoraDeLaFicha()
        {

            if (Variaciones == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoMostrarPopupSinFichaSeleccionada"));
            }

            List<VariacionDiaYHoraDto> diasYHoras = new List<VariacionDiaYHoraDto>();

            if (Variaciones == null)
            {
                return diasYHoras;
            }

            foreach (VariacionBaseDto variacionBaseDto in Variaciones)
            {
                // Other variation kinds fail the cast and are skipped.
                VariacionDiaYHoraDto variacionDiaYHoraDto = variacionBaseDto as VariacionDiaYHoraDto;
                if (variacionDiaYHoraDto != null)
                {
                    if (variacionDiaYHoraDto.Mes == (int)Mes)
                    {
                        diasYHoras.Add(variacionDiaYHoraDto);
                    }
                }
            }

            return diasYHoras;
        }

        /// <summary>
        /// Finds this month's day-and-hour variations, other than the three excluded types, that
        /// have at least one day between FechaBaja and FechaAlta, open-ended when FechaAlta is
        /// unset. It only warns and never changes the incident.
        /// </summary>
        private void ValidarDiasYHorasMismoPeriodoIT()
        {
            IList<VariacionDiaYHoraDto> diasYHorasPeriodoIT = VariacionesDiaYHoraDeLaFicha().Where(
                v => v.Tipo != TipoDiaYHoraEnum.SancionEmpresariaPrevistaConvenio
                    && v.Tipo != TipoDiaYHoraEnum.NoConsolidablePreviamenteTrabajado12Meses
                    && v.Tipo != TipoDiaYHoraEnum.NoConsolidablePreviamenteTrabajado12MesesCaso3
                    && v.Dias.Count(d => d.Fecha >= IncidenciaSeleccionada.FechaBaja && (!IncidenciaSeleccionada.FechaAlta.HasValue || (IncidenciaSeleccionada.FechaAlta.HasValue && d.Fecha <= IncidenciaSeleccionada.FechaAlta.Value))) > 0).ToList();
            // The first group always warns and is checked first, so it wins when both groups are
            // present; the second group warns only while no partial percentage is set. Example: an
            // open incident from the 10th and a Huelga day on the 12th warn only if
            // PorcentajeITParcial is null or 0.
            if (diasYHorasPeriodoIT != null && diasYHorasPeriodoIT.Count > 0)
            {
                if (diasYHorasPeriodoIT.Any(v => v.Tipo == TipoDiaYHoraEnum.Subsidiado60Incapacidad
                    || v.Tipo == TipoDiaYHoraEnum.Fuera9DiasSinVacaciones2021
                    || v.Tipo == TipoDiaYHoraEnum.Subsidiado95DelTrabajadorAntesDel60PeirodoGeneric
                    || v.Tipo == TipoDiaYHoraEnum.Subsidiado100DelTrabajadorDentroDel15SinCargoExtinge
                    || v.Tipo == TipoDiaYHoraEnum.PrestacionDeDesempleoATrabajado
                    || v.Tipo == TipoDiaYHoraEnum.DescansoIncluidoHFMenorPartePensionado705Compensado
                    || v.Tipo == TipoDiaYHoraEnum.PrestacionJubiladoParcial
                    || v.Tipo == TipoDiaYHoraEnum.EliminarRedondeoDivisoresDe8HorasCaso3nacidosPost01072023))//Estos tipos no dejan pasar
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.DiasYHorasMismoPeriodoIT, MessageBoxImage.Warning);
                }
                else if (diasYHorasPeriodoIT.Any(v => v.Tipo == TipoDiaYHoraEnum.Subsidiado75DelTrabajdorAPartirDia76
                    || v.Tipo == TipoDiaYHoraEnum.Subsidiado75DelTrabajdorHastaAgotarLasBolsasDelConvenio
                    || v.Tipo == TipoDiaYHoraEnum.Subsidiado75DelTrabajdorHasta12MesesUlimos18Meses
                    || v.Tipo == TipoDiaYHoraEnum.Subsidiado50DelTrabajdorAPartirDia76
                    || v.Tipo == TipoDiaYHoraEnum.Absentismo
                    || v.Tipo == TipoDiaYHoraEnum.PrestacionDeDesempleo
                    || v.Tipo == TipoDiaYHoraEnum.AproximacionDe10ADivisoresDe8Horas
                    || v.Tipo == TipoDiaYHoraEnum.Huelga
                    || v.Tipo == TipoDiaYHoraEnum.FaltaRetrasoInjustificado
                    || v.Tipo == TipoDiaYHoraEnum.FaltaRetrasoJustificado
                    || v.Tipo == TipoDiaYHoraEnum.FaltaRetrasoJustificadoRetribuido
                    || v.Tipo == TipoDiaYHoraEnum.FaltaRetrasoInjustificadoSancionadoConSalario
                    || v.Tipo == TipoDiaYHoraEnum.FaltaRetrasoInjustificadoSancionadoSinSalario
                    || v.Tipo == TipoDiaYHoraEnum.Subsidiado75DelTrabajadorHastaGrupoTrabajadoresDispensa
                    || v.Tipo == TipoDiaYHoraEnum.Subsidiado75HastaAgotarBolsasConvenioTrabajadoresDispensa
                    || v.Tipo == TipoDiaYHoraEnum.AproximacionDe10ADivisoresDe8HorasCaso3nacidosPost01072023
                    || v.Tipo == TipoDiaYHoraEnum.FaltaRetrasoInjustificadoSancionable
                    || v.Tipo == TipoDiaYHoraEnum.FaltaRetrasoInjustificadoSancionableSinSalario
                    ))//Estos tipos dejan pasar, pero si no se ha indicado el porcentaje de IT parcial se avisa
                {
                    if (IncidenciaSeleccionada.PorcentajeITParcial == null
                        || IncidenciaSeleccionada.PorcentajeITParcial.Value == 0)
                    {
                        DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.DiasYHorasMismoPeriodoIT, MessageBoxImage.Warning);
                    }
                }
            }
        }

        #endregion METODOS PRIVADOS

        #region EVENTOS

        /// <summary>
        /// Este metodo solo se llama en la incidencia seleccionada
        /// IncidenciaSeleccionada.SetPropertyChanged(OnPropertyChanged);
        /// </summary>
        public void OnPropertyChanged(object changed, PropertyChangedEventArgs eventArgs)
        {
            // Forwards the selected DTO's changes so the listeners registered in the constructor
            // can dispatch them to the handlers below.
            propertyChangedViewModel.OnPropertyChanged(changed, eventArgs);
        }

        /// <summary>
        /// All three handlers ignore their argument and rerun the overlap check, which reads
        /// IncidenciaSeleccionada and so needs a selection to exist.
        /// </summary>
        private void FechaBajaChanged(object o)
        {
            ValidarDiasYHorasMismoPeriodoIT();
        }

        private void FechaAltaChanged(object o)
        {
            ValidarDiasYHorasMismoPeriodoIT();
        }

        private void PorcentajeITParcialChanged(object o)
        {
            ValidarDiasYHorasMismoPeriodoIT();
        }

        #endregion EVENTOS
    }
}
