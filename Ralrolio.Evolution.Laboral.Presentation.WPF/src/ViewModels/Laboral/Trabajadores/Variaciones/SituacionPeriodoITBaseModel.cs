/*
 * Backs a WPF docking screen for one VariacionPeriodoITDto and the INSS documents (FDIDto)
 * attached to it. The current document is chosen through DocumentoINSS. Its Accion flows into
 * TipoParteSeleccionado, whose setter picks the visible form panels, creates or drops the
 * document's sub-sections, and has IDocumentosINSSService fill the document. Change events from
 * the variation and the document sections go through OnPropertyChanged to a
 * PropertyChangedViewModel, which runs the listeners registered in the constructor: validation
 * messages, rest-date calculations and document regeneration. Trabajador and Ficha must be
 * assigned before Variacion, because selecting a document already uses their ids and the ficha's
 * regime.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using DevExpress.Xpf.Core;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Variaciones
{
    /// <summary>
    /// Abstract base for the concrete screens. CambiarTipoVariacion and CambiarPeriodo are virtual
    /// and can be overridden. Everything else works off the shared Variacion, DocumentoINSS and
    /// TipoParteSeleccionado state.
    /// </summary>
    public abstract class SituacionPeriodoITBaseModel :
        DXDockingScreen, ITipoSituacionPeriodoModel
    {
        #region Propiedades comunes

        /// <summary>
        /// Visible only for a MaternidadPaternidad variation whose Ficha has DatosIdentificacion;
        /// any null along the way collapses it. The value is computed on each read, so the view
        /// updates only when this property is notified, which happens when Variacion.Tipo changes.
        /// </summary>
        public Visibility FechaBajaInicialVisibility
        {
            get
            {
                if (Variacion != null && variacion.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad && Ficha != null && Ficha.DatosIdentificacion != null)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Collapsed only when a Trabajador is set and its Id is zero or negative. A null
        /// Trabajador leaves the INSS documents visible. It is notified once, in the constructor,
        /// right after Trabajador is assigned.
        /// </summary>
        public Visibility DocumentosINSSVisibility
        {
            get
            {
                if (Trabajador != null && Trabajador.Id <= 0)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }
        #endregion

        #region Propiedades del Formulario

        /// <summary>
        /// Anyo, Mes and Tipo are set once by the constructor. Tipo keeps the constructor argument
        /// and is separate from Variacion.Tipo, which CambiarTipoVariacion changes.
        /// </summary>
        public int Anyo { get; protected set; }
        public TipoSituacionPeriodoEnum Tipo { get; protected set; }
        public MesesDelAnyo Mes { get; protected set; }
        /// <summary>
        /// Assigning a different variation makes its last INSS document current through
        /// DocumentoINSS, which then drives TipoParteSeleccionado and the panels. Assigning null
        /// leaves DocumentoINSS as it was and only raises the notifications.
        /// </summary>
        public VariacionPeriodoITDto Variacion { get { return variacion; }

            set
            {
                // Reference comparison: reassigning the same object does not reselect a document
                // or raise notifications.
                if (variacion == value)
                    return;

                variacion = value;

                if (value != null)
                {
                    // Example: with three documents, the third becomes current. With a null or
                    // empty list, DocumentoINSS becomes null, which runs the clearing path of
                    // TipoParteSeleccionado.
                    this.DocumentoINSS = value.DocumentosINSS != null && value.DocumentosINSS.Count > 0 ?
                        value.DocumentosINSS.LastOrDefault() : (FDIDto)null;
                }

                this.NotifyOfPropertyChange("Variacion");

                // VisibilidadTipoPeriodo depends on the new variation's document list, so it is
                // refreshed together with Variacion.
                NotifyOfPropertyChange(() => this.VisibilidadTipoPeriodo);
            }
        }
        /// <summary>
        /// Backing field of Variacion; the constructor, the listeners and the date calculations
        /// read it directly.
        /// </summary>
        private VariacionPeriodoITDto variacion;

        /// <summary>
        /// Receives every forwarded change event through OnPropertyChanged and holds the property
        /// callbacks registered with AddPropertyToListen in the constructor.
        /// </summary>
        readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();

        protected SituacionPeriodoITBaseModel(int anyo, MesesDelAnyo mes, TipoSituacionPeriodoEnum tipo, VariacionPeriodoITDto variacionConstructor, TrabajadorDto trabajador, FichaDto ficha)
        {
            // Motivos is loaded eagerly here, unlike the other lookup lists, which load on first
            // read.
            this.motivos = EnumExtensions.GetTranslatedValues<MotivoMaternidadPaternidadEnum>();
            this.NotifyOfPropertyChange(() => this.Motivos);

            this.Anyo = anyo;
            this.Mes = mes;
            // Trabajador and Ficha are assigned before Variacion. The Variacion setter can select
            // a document, and TipoParteSeleccionado then passes Trabajador.Id and Ficha.Id to the
            // service and, for the maternity actions, reads the ficha's regime.
            this.Trabajador = trabajador;

            this.NotifyOfPropertyChange(() => this.DocumentosINSSVisibility);

            this.Ficha = ficha;
            // From this point on, the current document, its selected action and the panel
            // visibilities reflect the last document of the variation.
            this.Variacion = variacionConstructor;
            this.Tipo = tipo;

            // Subscribes this model to the variation's change events, which the FechaBaja,
            // FechaAlta, Recaida and Tipo listeners below depend on. It dereferences variacion, so
            // the constructor needs a non-null variation.
            this.variacion.SetPropertyChanged(this.OnPropertyChanged);

            // Each existing document is subscribed as well, so its change events reach the same
            // router.
            if (variacion != null && variacion.DocumentosINSS != null)
                foreach (var item in variacion.DocumentosINSS)
                    item.SetPropertyChanged(this.OnPropertyChanged);

            // FechaBaja gets three listeners: a validation message, copying FechaBajaInicial into
            // the maternity rest start, and, further down, regenerating the current document.
            this.propertyChangedViewModel.AddPropertyToListen(() => this.variacion.FechaBaja, this.FechaBajaChanged);
            this.propertyChangedViewModel.AddPropertyToListen(() => this.variacion.FechaBaja, this.FechaBajaInicialChanged);

            // These paths start at DocumentoINSS. Their sections send events here once hooked with
            // SetPropertyChanged, as SetDocumentoINSSPropertyChanges does. A Contingencia change
            // regenerates the document; indicator and motive changes go to their own handlers.
            this.propertyChangedViewModel.AddPropertyToListen(() => this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal.Contingencia, this.DocumentoINSSChanged);
            this.propertyChangedViewModel.AddPropertyToListen(() => this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad.IndicadorEmpleadoPublico, this.IndicadorEmpleadoPublicoChanged);
            this.propertyChangedViewModel.AddPropertyToListen(() => this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad.Motivo, this.MotivoDatosMaternidaChanged);
            // Date and Recaida changes on the variation rebuild the current document through the
            // service.
            this.propertyChangedViewModel.AddPropertyToListen(() => this.variacion.FechaBaja, this.DocumentoINSSChanged);
            this.propertyChangedViewModel.AddPropertyToListen(() => this.Variacion.FechaAlta, this.DocumentoINSSChanged);
            this.propertyChangedViewModel.AddPropertyToListen(() => this.Variacion.Recaida, this.DocumentoINSSChanged);

            // A type change only refreshes FechaBajaInicialVisibility; TiposParte is recomputed on
            // its next read anyway.
            this.propertyChangedViewModel.AddPropertyToListen(() => this.Variacion.Tipo, this.NotificarFechaBajaVisibility);

        }

        /// <summary>
        /// Callback for Variacion.Tipo; the changed object is not used.
        /// </summary>
        private void NotificarFechaBajaVisibility(object changed)
        {
            this.NotifyOfPropertyChange(() => this.FechaBajaInicialVisibility);
        }

        /// <summary>
        /// Handed to each DTO's SetPropertyChanged. Forwards the sender and event arguments
        /// unchanged to propertyChangedViewModel.
        /// </summary>
        public void OnPropertyChanged(object changed, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            this.propertyChangedViewModel.OnPropertyChanged(changed, eventArgs);
        }

        #endregion

        #region ITipoSituacionPeriodoModel

        /// <summary>
        /// Part of ITipoSituacionPeriodoModel: visible when the current variation has at least one
        /// INSS document. The Variacion setter, AnyadirDocumentoINSS and EliminarDocumentoINSS
        /// re-notify it.
        /// </summary>
        public Visibility VisibilidadTipoPeriodo
        {
            get
            {
                if (variacion.DocumentosINSS != null && variacion.DocumentosINSS.Count > 0)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        #endregion

        #region Trabajador

        /// <summary>
        /// Private and set only by the constructor. TipoParteSeleccionado and DocumentoINSSChanged
        /// read Trabajador.Id and Ficha.Id. The maternity branch and
        /// DiasCotizadosBasesCotizacionVisibility read Ficha's identification and contract data.
        /// </summary>
        private TrabajadorDto Trabajador { get; set; }
        private FichaDto Ficha { get; set; }

        #endregion

        /// <summary>
        /// Writes the new type into the current variation and reports whether there was a variation
        /// to change. The variation's own Tipo event then refreshes FechaBajaInicialVisibility
        /// through the registered listener.
        /// </summary>
        public virtual bool CambiarTipoVariacion(TipoSituacionPeriodoEnum tipo)
        {
            if (this.Variacion != null)
            {
                this.Variacion.Tipo = tipo;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Goes through the Variacion setter, so the new variation's last document becomes current
        /// and the panels follow its action. Passing the current variation again changes nothing.
        /// </summary>
        public void CambiarVariacion(VariacionPeriodoITDto incidenciaSeleccionada)
        {
            this.Variacion = incidenciaSeleccionada;
        }

        /// <summary>
        /// An IT period is not bound to the month shown, so a change of period is always accepted.
        /// </summary>
        public virtual bool CambiarPeriodo(int anyo, MesesDelAnyo mes)
        {
            return true;
        }

        /// <summary>
        /// Listener for FechaBaja. When the changed variation reports an error on FechaBaja, the
        /// error text from its indexer is shown in a blocking DevExpress message box. Senders of
        /// any other type are ignored.
        /// </summary>
        private void FechaBajaChanged(object variacionChanged)
        {

            if (variacionChanged is VariacionPeriodoITDto &&
                ((VariacionPeriodoITDto)variacionChanged).HasError("FechaBaja"))
            {
                DXMessageBox.Show(((VariacionPeriodoITDto)variacionChanged)["FechaBaja"]);
            }
        }

        /// <summary>
        /// Listener for FechaBaja, for a MaternidadPaternidad variation with at least one document
        /// only. It copies the variation's FechaBajaInicial into FechaInicioDescanso of every
        /// document's DatosMaternidadPaternidad. Each document needs DatosTrabajador and
        /// DatosMaternidadPaternidad, since the lambda dereferences both.
        /// </summary>
        private void FechaBajaInicialChanged(object variacionChanged)
        {
            if (variacionChanged is VariacionPeriodoITDto && (variacionChanged as VariacionPeriodoITDto).Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad && ((VariacionPeriodoITDto)variacionChanged).DocumentosINSS != null && ((VariacionPeriodoITDto)variacionChanged).DocumentosINSS.Count > 0)
            {
                ((VariacionPeriodoITDto)variacionChanged).DocumentosINSS.ToList().ForEach(x => x.DatosTrabajador.DatosMaternidadPaternidad.FechaInicioDescanso = (variacionChanged as VariacionPeriodoITDto).FechaBajaInicial);
            }
        }

        /// <summary>
        /// Resolved from the Unity container on every access instead of being kept in a field.
        /// </summary>
        private IDocumentosINSSService DocumentosINSSService
        {
            get { return ContainerBootstrapper.Resolve<IDocumentosINSSService>();}
        }

        /// <summary>
        /// Current INSS document. A different non-null instance makes its Accion the selected
        /// action, which rebuilds the panels and calls the service. Assigning the same instance
        /// does nothing.
        /// </summary>
        public FDIDto DocumentoINSS
        {
            get { return documentoINSS; }
            set
            {
                if (value != this.documentoINSS)
                {
                    this.documentoINSS = value;  
                    
                    this.NotifyOfPropertyChange("DocumentoINSS");

                    if (value != null)
                        this.TipoParteSeleccionado = documentoINSS.Accion;
                }

                // Null is handled outside the change check, so every null assignment runs
                // TipoParteSeleccionado = null. That path empties Variacion.DocumentosINSS and
                // collapses the section panels.
                if (value == null)
                {
                    this.TipoParteSeleccionado = null;
                }

            }
        }

        /// <summary>
        /// Hooks the current document's DatosIncapacidadTemporal and DatosMaternidadPaternidad to
        /// OnPropertyChanged, so that Contingencia, IndicadorEmpleadoPublico and Motivo changes
        /// reach the listeners registered in the constructor. Missing sections are skipped.
        /// </summary>
        private void SetDocumentoINSSPropertyChanges()
        {
            if (this.DocumentoINSS != null && this.DocumentoINSS.DatosTrabajador != null && this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal != null)
                this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal.SetPropertyChanged(this.OnPropertyChanged);

            if (this.DocumentoINSS != null && this.DocumentoINSS.DatosTrabajador != null && this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad != null)
                this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad.SetPropertyChanged(this.OnPropertyChanged);
        }

        /// <summary>
        /// Rebuilt from the translated AccionINSSEnum values on every read, so removals never pile
        /// up. The IT-like types IncapacidadTemporal, Baja, Accidente, PropiosTrabajo and
        /// Enfermedad lose the ten actions removed below. MaternidadPaternidad and
        /// MesesAcumuladosLactanciaPaternidad lose the four IT actions. Any other type, or no
        /// variation, gets the full list.
        /// </summary>
        public IDictionary<AccionINSSEnum, string> TiposParte
        {
            get
            {
                tiposParte = EnumExtensions.GetTranslatedValues<AccionINSSEnum>();

                if (Variacion != null)
                {
                    if (Variacion.Tipo == TipoSituacionPeriodoEnum.IncapacidadTemporal || Variacion.Tipo == TipoSituacionPeriodoEnum.Baja ||
                        Variacion.Tipo == TipoSituacionPeriodoEnum.Accidente || Variacion.Tipo == TipoSituacionPeriodoEnum.PropiosTrabajo ||
                        Variacion.Tipo == TipoSituacionPeriodoEnum.Enfermedad)
                    {
                        tiposParte.Remove(AccionINSSEnum.Baja);
                        tiposParte.Remove(AccionINSSEnum.BajaMaternidadPaternidad);
                        tiposParte.Remove(AccionINSSEnum.ConfirmarBajaMaternidad);
                        tiposParte.Remove(AccionINSSEnum.RecaidaIncapacidad);

                        tiposParte.Remove(AccionINSSEnum.BajaCuidadoMenor);
                        tiposParte.Remove(AccionINSSEnum.BajaEnfermedadGrave);
                        tiposParte.Remove(AccionINSSEnum.BajaRiesgoEmbarazo);
                        tiposParte.Remove(AccionINSSEnum.BajaRiesgoLactancia);
                        tiposParte.Remove(AccionINSSEnum.BajaMenoresNacidosHospitalizados);
                        tiposParte.Remove(AccionINSSEnum.BajaEmpleadaHogar);
                    }
                    else if (Variacion.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad || Variacion.Tipo == TipoSituacionPeriodoEnum.MesesAcumuladosLactanciaPaternidad)
                    {
                        // Example: for MaternidadPaternidad the list keeps Baja and the maternity,
                        // risk and care actions, but not IncapacidadTemporal, Continuacion,
                        // ConfirmarBaja or AltaMedicaEBEP.
                        tiposParte.Remove(AccionINSSEnum.IncapacidadTemporal);
                        tiposParte.Remove(AccionINSSEnum.Continuacion);
                        tiposParte.Remove(AccionINSSEnum.ConfirmarBaja);
                        tiposParte.Remove(AccionINSSEnum.AltaMedicaEBEP);
                    }
                }
                return tiposParte;
            }
        }
        
        /// <summary>
        /// Selected action of the current document. A new non-null value is written into
        /// DocumentoINSS.Accion and guarantees DatosTrabajador. It then sets the panels for that
        /// action, creates the sections the action needs, nulls the ones it doesn't, and has the
        /// service fill the document. Needs a current DocumentoINSS plus Trabajador and Ficha.
        /// </summary>
        public AccionINSSEnum? TipoParteSeleccionado
        {
            get { return tipoParteSeleccionado.HasValue ? tipoParteSeleccionado.Value : (AccionINSSEnum?)null; }

            set
            {
                // Only a real change runs the rebuild. Selecting another document with the same
                // Accion keeps the panels and sections as they are and skips the service call.
                if (value != tipoParteSeleccionado)
                {
                    tipoParteSeleccionado = value;

                    if (value != null)
                    {
                        this.DocumentoINSS.Accion = value.Value;

                        // All sections hang from DatosTrabajador, so it is created first when
                        // missing.
                        if (this.DocumentoINSS.DatosTrabajador == null)
                            this.DocumentoINSS.DatosTrabajador = new DatosTrabajadorFDIDto();

                        FDIDto fdi;

                        switch (value.Value)
                        {
                            // IncapacidadTemporal shows only the alta panel. IT sections are
                            // created when missing and kept otherwise, so entered data survives
                            // switching back to this action.
                            case AccionINSSEnum.IncapacidadTemporal:
                                this.ParteAltaVisibility = Visibility.Visible;
                                this.ParteBajaVisibility = Visibility.Collapsed;
                                this.ParteConfirmacionVisibility = Visibility.Collapsed;
                                this.ParteMaternidadPaternidadRiesgoVisibility = Visibility.Collapsed;
                                this.ParteMaternidadPaternidadVisibility = Visibility.Collapsed;
                                this.DatosEconomicosVisibility = Visibility.Collapsed;
                                this.EbepVisibility = Visibility.Collapsed;

                                this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal = 
                                    (this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal == null) ? new DITDto() :
                                     this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal;
                                // DatosIncapacidadTemporal carries its own copy of the selected
                                // action.
                                this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal.Accion = value.Value;

                                this.DocumentoINSS.DatosTrabajador.OtrosDatosIT =
                                    (this.DocumentoINSS.DatosTrabajador.OtrosDatosIT == null) ? new ODIDto() : this.DocumentoINSS.DatosTrabajador.OtrosDatosIT;

                                // CausaAlta defaults to BajaMedica only when unset; an existing
                                // choice is kept.
                                this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal.CausaAlta = (!this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal.CausaAlta.HasValue) ?
                                    CausaAltaINSSEnum.BajaMedica : this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal.CausaAlta;

                                // Economic, parte, maternity and care sections are dropped, so the
                                // document carries only the IT sections.
                                this.DocumentoINSS.DatosTrabajador.DatosEconomicos = null;
                                this.DocumentoINSS.DatosTrabajador.OtrosDatosParte = null;
                                this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad = null;
                                this.DocumentoINSS.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor = null;
                                this.DocumentoINSS.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave = null;

                                break;
                            case AccionINSSEnum.Continuacion:
                                // Continuacion uses Hidden rather than Collapsed for the alta
                                // panel, so it keeps its layout space while the baja panel shows.
                                this.ParteAltaVisibility = Visibility.Hidden;
                                this.ParteBajaVisibility = Visibility.Visible;
                                this.ParteConfirmacionVisibility = Visibility.Collapsed;
                                this.ParteMaternidadPaternidadRiesgoVisibility = Visibility.Collapsed;
                                this.ParteMaternidadPaternidadVisibility = Visibility.Collapsed;
                                this.DatosEconomicosVisibility = Visibility.Collapsed;
                                this.EbepVisibility = Visibility.Collapsed;
                                this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal =
                                    (this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal == null) ? new DITDto() :
                                     this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal;
                                this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal.Accion = value.Value;

                                this.DocumentoINSS.DatosTrabajador.OtrosDatosIT =
                                    (this.DocumentoINSS.DatosTrabajador.OtrosDatosIT == null) ? new ODIDto() : this.DocumentoINSS.DatosTrabajador.OtrosDatosIT;

                                // DatosEconomicos is created here although its panel stays
                                // collapsed for Continuacion.
                                this.DocumentoINSS.DatosTrabajador.DatosEconomicos = (this.DocumentoINSS.DatosTrabajador.DatosEconomicos == null) ? new DECDto() : this.DocumentoINSS.DatosTrabajador.DatosEconomicos;

                                this.DocumentoINSS.DatosTrabajador.OtrosDatosParte = null;
                                this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad = null;
                                this.DocumentoINSS.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor = null;
                                this.DocumentoINSS.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave = null;
                                
                                break;
                            // ConfirmarBaja makes sure the IT sections and OtrosDatosParte exist
                            // and drops the economic and care sections. DatosMaternidadPaternidad
                            // and OtrosDatosMaternidadPaternidadCuidadoMenor are left as they
                            // were.
                            case AccionINSSEnum.ConfirmarBaja:
                                this.ParteAltaVisibility = Visibility.Collapsed;
                                this.ParteBajaVisibility = Visibility.Collapsed;
                                this.ParteConfirmacionVisibility = Visibility.Visible;
                                this.ParteMaternidadPaternidadRiesgoVisibility = Visibility.Collapsed;
                                this.ParteMaternidadPaternidadVisibility = Visibility.Collapsed;
                                this.DatosEconomicosVisibility = Visibility.Collapsed;
                                this.EbepVisibility = Visibility.Collapsed;
                                this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal =
                                    (this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal == null) ? new DITDto() :
                                     this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal;
                                this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal.Accion = value.Value;

                                this.DocumentoINSS.DatosTrabajador.OtrosDatosIT =
                                    (this.DocumentoINSS.DatosTrabajador.OtrosDatosIT == null) ? new ODIDto() : this.DocumentoINSS.DatosTrabajador.OtrosDatosIT;

                                this.DocumentoINSS.DatosTrabajador.OtrosDatosParte = (this.DocumentoINSS.DatosTrabajador.OtrosDatosParte == null) ? new ODPDto() : this.DocumentoINSS.DatosTrabajador.OtrosDatosParte;

                                this.DocumentoINSS.DatosTrabajador.DatosEconomicos = null;

                                this.DocumentoINSS.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave = null;

                                break;
                            // AltaMedicaEBEP shows only the economic data panel. It keeps the IT
                            // and economic sections and drops the parte, care and maternity ones.
                            case AccionINSSEnum.AltaMedicaEBEP:
                                this.ParteAltaVisibility = Visibility.Collapsed;
                                this.ParteBajaVisibility = Visibility.Collapsed;
                                this.ParteConfirmacionVisibility = Visibility.Collapsed;
                                this.ParteMaternidadPaternidadRiesgoVisibility = Visibility.Collapsed;
                                this.ParteMaternidadPaternidadVisibility = Visibility.Collapsed;
                                this.DatosEconomicosVisibility = Visibility.Visible;
                                this.EbepVisibility = Visibility.Collapsed;
                                this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal =
                                    (this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal == null) ? new DITDto() :
                                     this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal;
                                this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal.Accion = value.Value;

                                this.DocumentoINSS.DatosTrabajador.OtrosDatosIT =
                                    (this.DocumentoINSS.DatosTrabajador.OtrosDatosIT == null) ? new ODIDto() : this.DocumentoINSS.DatosTrabajador.OtrosDatosIT;

                                this.DocumentoINSS.DatosTrabajador.OtrosDatosParte = null;

                                this.DocumentoINSS.DatosTrabajador.DatosEconomicos = (this.DocumentoINSS.DatosTrabajador.DatosEconomicos == null) ? new DECDto() : this.DocumentoINSS.DatosTrabajador.DatosEconomicos;
                                this.DocumentoINSS.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave = null;
                                this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad = null;
                                this.DocumentoINSS.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor = null;
                                break;
                            // The maternity and risk actions share the risk and maternity panels.
                            // EbepVisibility is not touched here; IndicadorEmpleadoPublicoChanged
                            // controls it.
                            case AccionINSSEnum.BajaMaternidadPaternidad:
                            case AccionINSSEnum.ConfirmarBajaMaternidad:
                            case AccionINSSEnum.BajaRiesgoLactancia:
                            case AccionINSSEnum.BajaRiesgoEmbarazo:

                                this.ParteAltaVisibility = Visibility.Collapsed;
                                this.ParteBajaVisibility = Visibility.Collapsed;
                                this.ParteConfirmacionVisibility = Visibility.Collapsed;
                                this.ParteMaternidadPaternidadRiesgoVisibility = Visibility.Visible;
                                this.ParteMaternidadPaternidadVisibility = Visibility.Visible;
                                this.DatosEconomicosVisibility = Visibility.Collapsed;

                                // BajaMaternidadPaternidad and ConfirmarBajaMaternidad carry the
                                // maternity section and possibly contribution bases. The IT and
                                // economic sections are dropped.
                                if (value.Value == AccionINSSEnum.ConfirmarBajaMaternidad ||
                                    value.Value == AccionINSSEnum.BajaMaternidadPaternidad)
                                {
                                    this.BasesVisibility = Visibility.Visible;

                                    this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad =
                                        (this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad == null) ? new DMPDto() : this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad;

                                    this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal = null;
                                    this.DocumentoINSS.DatosTrabajador.OtrosDatosIT = null;
                                    this.DocumentoINSS.DatosTrabajador.OtrosDatosParte = null;
                                    this.DocumentoINSS.DatosTrabajador.DatosEconomicos = null;

									// Bases are kept only when the variation's FechaBaja equals
									// FechaBajaInicial. Otherwise the bases panel is hidden and
									// any existing collection is left untouched. Example: with
									// equal dates and no collection, an empty
									// ObservableCollection<BMPDto> is created.
									if(this.variacion.FechaBaja == this.variacion.FechaBajaInicial)
									{
										this.DocumentoINSS.DatosTrabajador.BasesCotizacionMaternidadPaternidad =
											(this.DocumentoINSS.DatosTrabajador.BasesCotizacionMaternidadPaternidad == null) ? new ObservableCollection<BMPDto>() :
											 this.DocumentoINSS.DatosTrabajador.BasesCotizacionMaternidadPaternidad;

									}
									else
									{
										this.BasesVisibility = Visibility.Collapsed;
									}

                                    this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad.Accion = value.Value;

                                    // OtrosDatosMaternidadPaternidadCuidadoMenor exists only in
                                    // the General regime. The regime is read through Ficha,
                                    // DatosIdentificacion, CentroTrabajo and
                                    // ConfiguracionSeguridadSocial, which must all be set, and
                                    // RegimenLaboral must have a value.
                                    if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.General)
                                    {
                                        this.DocumentoINSS.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor = 
                                        (this.DocumentoINSS.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor == null) ? new OMPDto() : this.DocumentoINSS.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor;
                                    }
                                    else
                                        this.DocumentoINSS.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor = null;
                                }
                                else
                                {
                                 // BajaRiesgoEmbarazo and BajaRiesgoLactancia get no bases and
                                 // keep the maternity section. The IT, economic and
                                 // OtrosDatosMaternidadPaternidadCuidadoMenor sections are
                                 // dropped.
                                 this.BasesVisibility = Visibility.Collapsed;

                                    this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad =
                                        (this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad == null) ? new DMPDto() : this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad;
                                    this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad.Accion = value.Value;

                                    this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal = null;
                                    this.DocumentoINSS.DatosTrabajador.OtrosDatosIT = null;
                                    this.DocumentoINSS.DatosTrabajador.OtrosDatosParte = null;
                                    this.DocumentoINSS.DatosTrabajador.DatosEconomicos = null;
                                    this.DocumentoINSS.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor = null;

                                }

                                // The test names every label of this case group, so each of the
                                // four actions shows the CuartaQintaSemana panel and has its rest
                                // dates computed.
                                if (value.Value == AccionINSSEnum.ConfirmarBajaMaternidad ||
                                    value.Value == AccionINSSEnum.BajaMaternidadPaternidad ||
                                    value.Value == AccionINSSEnum.BajaRiesgoEmbarazo ||
                                    value.Value == AccionINSSEnum.BajaRiesgoLactancia)
                                {
                                    this.CuartaQintaSemanaVisibility = Visibility.Visible;
                                    this.CalcularFechaFinPeriodoContinuo();
                                }

                                break;
                            // These actions collapse every section panel and the bases panel;
                            // EbepVisibility keeps its last value.
                            case AccionINSSEnum.BajaCuidadoMenor:
                            case AccionINSSEnum.BajaEmpleadaHogar:
                            case AccionINSSEnum.BajaEnfermedadGrave:
                            case AccionINSSEnum.BajaMenoresNacidosHospitalizados:
                            case AccionINSSEnum.RecaidaIncapacidad:
                            case AccionINSSEnum.Baja:
                                this.ParteAltaVisibility = Visibility.Collapsed;
                                this.ParteBajaVisibility = Visibility.Collapsed;
                                this.ParteConfirmacionVisibility = Visibility.Collapsed;
                                this.ParteMaternidadPaternidadRiesgoVisibility = Visibility.Collapsed;
                                this.ParteMaternidadPaternidadVisibility = Visibility.Collapsed;
                                this.BasesVisibility = Visibility.Collapsed;
                                this.DatosEconomicosVisibility = Visibility.Collapsed;

                                // BajaCuidadoMenor, BajaEnfermedadGrave and
                                // BajaMenoresNacidosHospitalizados also get the maternity section,
                                // DatosRiegosCuidadoMenorEnfermedadGrave with its Accion and a
                                // bases collection, and show the bases and risk panels.
                                // BajaEmpleadaHogar, RecaidaIncapacidad and Baja stop after
                                // collapsing the panels and leave the document's sections
                                // unchanged.
                                if (value.Value == AccionINSSEnum.BajaCuidadoMenor ||
                                    value.Value == AccionINSSEnum.BajaEnfermedadGrave ||
                                    value.Value == AccionINSSEnum.BajaMenoresNacidosHospitalizados)
                                {
                                    this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad =
                                        (this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad == null) ? new DMPDto() : this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad;
                                    this.DocumentoINSS.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor = null;

                                    this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal = null;
                                    this.DocumentoINSS.DatosTrabajador.OtrosDatosIT = null;
                                    this.DocumentoINSS.DatosTrabajador.OtrosDatosParte = null;
                                    this.DocumentoINSS.DatosTrabajador.DatosEconomicos = null;

                                    this.DocumentoINSS.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave =
                                        (this.DocumentoINSS.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave == null) ?
                                        new DRCDto() : this.DocumentoINSS.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave;

                                    this.DocumentoINSS.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave.Accion = value.Value;

                                    this.DocumentoINSS.DatosTrabajador.BasesCotizacionMaternidadPaternidad =
                                        (this.DocumentoINSS.DatosTrabajador.BasesCotizacionMaternidadPaternidad == null) ? new ObservableCollection<BMPDto>() :
                                         this.DocumentoINSS.DatosTrabajador.BasesCotizacionMaternidadPaternidad;

                                    this.BasesVisibility = Visibility.Visible;
                                    this.ParteMaternidadPaternidadRiesgoVisibility = Visibility.Visible;
                                    this.ParteMaternidadPaternidadVisibility = Visibility.Collapsed;
                                    this.CuartaQintaSemanaVisibility = Visibility.Collapsed;
                                }
                                break;
                        }

                        // The service fills the current notice in place, so the DocumentoINSS
                        // setter is not re-entered.
                        this.DocumentosINSSService.CrearDocumentoINSS(this.Variacion, this.DocumentoINSS, this.Trabajador.Id, this.Ficha.Id);
                    }

                    // Raised after the service call for every real change, including a change to
                    // null.
                    this.NotifyOfPropertyChange("TipoParteSeleccionado");
                }

                // Runs for every null assignment, even when the selection was already null. It
                // empties the variation's document list and collapses seven panels; EbepVisibility
                // and CuartaQintaSemanaVisibility keep their last value.
                if (value == null)
                {
                    if (this.Variacion.DocumentosINSS != null)
                        this.Variacion.DocumentosINSS.Clear();
                    this.ParteAltaVisibility = Visibility.Collapsed;
                    this.ParteBajaVisibility = Visibility.Collapsed;
                    this.ParteConfirmacionVisibility = Visibility.Collapsed;
                    this.ParteMaternidadPaternidadRiesgoVisibility = Visibility.Collapsed;
                    this.ParteMaternidadPaternidadVisibility = Visibility.Collapsed;
                    this.BasesVisibility = Visibility.Collapsed;
                    this.DatosEconomicosVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Copies a service-built fdi into the current DocumentoINSS in place instead of replacing
        /// the reference, so neither the DocumentoINSS setter nor TipoParteSeleccionado runs again.
        /// Both documents need a DatosTrabajador with non-null collections.
        /// </summary>
        private FDIDto ActualizarDocumentoINSS(FDIDto fdi)
        {
            this.DocumentoINSS.IdentificadorEmpresa = fdi.IdentificadorEmpresa;

            this.DocumentoINSS.DatosTrabajador.Trabajador = fdi.DatosTrabajador.Trabajador;
            this.DocumentoINSS.DatosTrabajador.OtrosDatosTrabajador = fdi.DatosTrabajador.OtrosDatosTrabajador;
            // DescripcionFunciones and the bases are cleared and refilled rather than reassigned,
            // so the same collection objects stay in place for anything bound to them.
            this.DocumentoINSS.DatosTrabajador.DescripcionFunciones.Clear();
            this.DocumentoINSS.DatosTrabajador.DescripcionFunciones.AddRange(fdi.DatosTrabajador.DescripcionFunciones);
            this.DocumentoINSS.DatosTrabajador.Domicilio = fdi.DatosTrabajador.Domicilio;
            this.DocumentoINSS.DatosTrabajador.LocalidadDomicilio = fdi.DatosTrabajador.LocalidadDomicilio;

            // These sections are replaced by reference, so the new DatosIncapacidadTemporal and
            // DatosMaternidadPaternidad start without a subscription.
            this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal = fdi.DatosTrabajador.DatosIncapacidadTemporal;
            this.DocumentoINSS.DatosTrabajador.DatosEconomicos = fdi.DatosTrabajador.DatosEconomicos;
            this.DocumentoINSS.DatosTrabajador.OtrosDatosIT = fdi.DatosTrabajador.OtrosDatosIT;
            this.DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad = fdi.DatosTrabajador.DatosMaternidadPaternidad;
            this.DocumentoINSS.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave = fdi.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave;

            this.DocumentoINSS.DatosTrabajador.BasesCotizacionMaternidadPaternidad.Clear();
            this.DocumentoINSS.DatosTrabajador.BasesCotizacionMaternidadPaternidad.AddRange(fdi.DatosTrabajador.BasesCotizacionMaternidadPaternidad);

            // Re-hooks the replaced sections, so their Contingencia, IndicadorEmpleadoPublico and
            // Motivo changes keep reaching the listeners.
            this.SetDocumentoINSSPropertyChanges();
            
            return this.DocumentoINSS;
        }

        /// <summary>
        /// Translated lookup lists for the view. Each is built on its first read and then cached in
        /// its field for the life of the model.
        /// </summary>
        public IDictionary<ContingenciaEnum, string> Contingencias
        {
            get
            {
                if (this.contingencias == null)
                    this.contingencias = EnumExtensions.GetTranslatedValues<ContingenciaEnum>();

                return this.contingencias;
            }
        }

        public IDictionary<EntidadEmisoraEnum, string> EntidadesEmisora
        {
            get
            {
                if (this.entidadesEmisora == null)
                    this.entidadesEmisora = EnumExtensions.GetTranslatedValues<EntidadEmisoraEnum>();

                return this.entidadesEmisora;
            }
        }
       
        public IDictionary<CausaAltaINSSEnum, string> CausasAlta
        {
            get
            {
                if (this.causasAltas == null)
                    this.causasAltas = EnumExtensions.GetTranslatedValues<CausaAltaINSSEnum>();

                return this.causasAltas;
            }
        }


        public IDictionary<TipoAccidenteEnum, string> TiposAccidente
        {
            get
            {
                if (this.tiposAccidente == null)
                    this.tiposAccidente = EnumExtensions.GetTranslatedValues<TipoAccidenteEnum>();

                return this.tiposAccidente;
            }
        }

        public IDictionary<SituacionTrabajadorEnum, string> SituacionesTrabajador
        {
            get
            {
                if (this.situacionesTrabajador == null)
                    this.situacionesTrabajador = EnumExtensions.GetTranslatedValues<SituacionTrabajadorEnum>();

                return this.situacionesTrabajador;
            }
        }

        public IDictionary<TipoProcesoEnum, string> TiposProceso
        {
            get
            {
                if (this.tiposProceso == null)
                    this.tiposProceso = EnumExtensions.GetTranslatedValues<TipoProcesoEnum>();

                return this.tiposProceso;
            }
        }

        public IDictionary<TipoAsistenciaEnum, string> TiposAsistencia
        {
            get
            {
              
                if (this.tiposAsistencia == null)
                    this.tiposAsistencia = EnumExtensions.GetTranslatedValues<TipoAsistenciaEnum>();

                return this.tiposAsistencia;
            }
        }
       
        /// <summary>
        /// The constructor already fills motivos, so this getter normally just returns the cached
        /// dictionary.
        /// </summary>
        public IDictionary<MotivoMaternidadPaternidadEnum, string> Motivos
        {
            get
            {
                if (this.motivos == null)
                    this.motivos = EnumExtensions.GetTranslatedValues<MotivoMaternidadPaternidadEnum>();

                return this.motivos;
            }

        }

        public IDictionary<IndicadorEmpleadoPublicoEnum, string> IndicadoresEmpleadoPublico
        {
            get
            {
                if (this.indicadoresEmpleadoPublico == null)
                    this.indicadoresEmpleadoPublico = EnumExtensions.GetTranslatedValues<IndicadorEmpleadoPublicoEnum>();

                return this.indicadoresEmpleadoPublico;
            }
        }

        #region Visibilities

        /// <summary>
        /// The section panel flags below share one pattern: the setter notifies only on a real
        /// change. Their fields start at Visibility.Visible, the enum's default value, until an
        /// action selection or a null selection sets them.
        /// </summary>
        public Visibility BasesVisibility
        {
            get
            {
                return this.basesVisibility;
            }
            set
            {
                if (value != this.basesVisibility)
                {
                    this.basesVisibility = value;
                    this.NotifyOfPropertyChange("BasesVisibility");
                }
            }
        }

        /// <summary>
        /// Computed on read. In the General regime it is always Visible. Outside it, or when any
        /// link of the regime path is missing, it collapses when ContratoTiempoParcial is set,
        /// Contrato or Jornada is null, or Jornada is Parcial; DatosContrato must be set in that
        /// branch. Example: a non-General ficha with ContratoTiempoParcial false and a non-Parcial
        /// Jornada stays Visible.
        /// </summary>
        public Visibility DiasCotizadosBasesCotizacionVisibility
        {
            get
            {
                if (!(this.Ficha.DatosIdentificacion != null && this.Ficha.DatosIdentificacion.CentroTrabajo != null && this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null
                    && this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null && this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.General))
                {
                    if(this.Ficha.DatosContrato.ContratoTiempoParcial || this.Ficha.DatosContrato.Contrato == null || this.Ficha.DatosContrato.Contrato.Jornada == null || this.Ficha.DatosContrato.Contrato.Jornada.Value == JornadaContratoEnum.Parcial)
                        return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Shown by the four maternity and risk actions; the three care actions collapse it.
        /// </summary>
        public Visibility CuartaQintaSemanaVisibility
        {
            get
            {
                return this.cuartaQuintaSemanaVisibility;
            }
            set
            {
                if (value != this.cuartaQuintaSemanaVisibility)
                {
                    this.cuartaQuintaSemanaVisibility = value;
                    this.NotifyOfPropertyChange("CuartaQintaSemanaVisibility");
                }
            }
        }

        /// <summary>
        /// Visible only for Continuacion.
        /// </summary>
        public Visibility ParteBajaVisibility
        {
            get
            {
                return this.parteBajaVisibility;
            }
            set
            {
                if (value != this.parteBajaVisibility)
                {
                    this.parteBajaVisibility = value;
                    this.NotifyOfPropertyChange("ParteBajaVisibility");
                }
            }
        }

        /// <summary>
        /// Visible for IncapacidadTemporal, Hidden for Continuacion, Collapsed for the other
        /// actions that set it.
        /// </summary>
        public Visibility ParteAltaVisibility
        {
            get
            {
                return this.parteAltaVisibility;
            }
            set
            {
                if (value != this.parteAltaVisibility)
                {
                    this.parteAltaVisibility = value;
                    this.NotifyOfPropertyChange("ParteAltaVisibility");
                }
            }
        }

        /// <summary>
        /// Visible only for ConfirmarBaja.
        /// </summary>
        public Visibility ParteConfirmacionVisibility
        {
            get
            {
                return this.parteConfirmacionVisibility;
            }
            set
            {
                if (value != this.parteConfirmacionVisibility)
                {
                    this.parteConfirmacionVisibility = value;
                    this.NotifyOfPropertyChange("ParteConfirmacionVisibility");
                }
            }
        }

        /// <summary>
        /// Visible for the maternity and risk actions and for BajaCuidadoMenor, BajaEnfermedadGrave
        /// and BajaMenoresNacidosHospitalizados.
        /// </summary>
        public Visibility ParteMaternidadPaternidadRiesgoVisibility
        {
            get
            {
                return this.parteMaternidadPaternidadRiesgoVisibility;
            }
            set
            {
                if (value != this.parteMaternidadPaternidadRiesgoVisibility)
                {
                    this.parteMaternidadPaternidadRiesgoVisibility = value;
                    this.NotifyOfPropertyChange("ParteMaternidadPaternidadRiesgoVisibility");
                }
            }
        }

        /// <summary>
        /// Visible only for the four maternity and risk actions.
        /// </summary>
        public Visibility ParteMaternidadPaternidadVisibility
        {
            get
            {
                return this.parteMaternidadPaternidadVisibility;
            }
            set
            {
                if (value != this.parteMaternidadPaternidadVisibility)
                {
                    this.parteMaternidadPaternidadVisibility = value;
                    this.NotifyOfPropertyChange("ParteMaternidadPaternidadVisibility");
                }
            }
        }

        /// <summary>
        /// The four IT actions collapse it; otherwise IndicadorEmpleadoPublicoChanged drives it.
        /// </summary>
        public Visibility EbepVisibility
        {
            get
            {
                return this.ebepVisibility;
            }
            set
            {
                if (value != this.ebepVisibility)
                {
                    this.ebepVisibility = value;
                    this.NotifyOfPropertyChange("EbepVisibility");
                }
            }
        }

        /// <summary>
        /// Visible only for AltaMedicaEBEP.
        /// </summary>
        public Visibility DatosEconomicosVisibility
        {
            get
            {
                return this.datosEconomicosVisibility;
            }
            set
            {
                if (value != this.datosEconomicosVisibility)
                {
                    this.datosEconomicosVisibility = value;
                    this.NotifyOfPropertyChange("DatosEconomicosVisibility");
                }
            }
        }

        #endregion

        /// <summary>
        /// Backing field of DocumentoINSS. MotivoDatosMaternidaChanged and
        /// CalcularFechaFinPeriodoContinuo read it directly, without going through the setter.
        /// </summary>
        public FDIDto documentoINSS;
        /// <summary>
        /// Overwritten on every TiposParte read, so it holds no cached value between reads.
        /// </summary>
        private IDictionary<AccionINSSEnum, string> tiposParte;
        /// <summary>
        /// Backing field of TipoParteSeleccionado; null means no action is selected.
        /// </summary>
        private AccionINSSEnum? tipoParteSeleccionado;
        private IDictionary<ContingenciaEnum, string> contingencias;
        private IDictionary<EntidadEmisoraEnum, string> entidadesEmisora;
        private IDictionary<CausaAltaINSSEnum, string> causasAltas;
        private IDictionary<TipoAccidenteEnum, string> tiposAccidente;
        private IDictionary<SituacionTrabajadorEnum, string> situacionesTrabajador;
        private IDictionary<TipoProcesoEnum, string> tiposProceso;
        private IDictionary<TipoAsistenciaEnum, string> tiposAsistencia;
        private IDictionary<MotivoMaternidadPaternidadEnum, string> motivos;
        private IDictionary<IndicadorEmpleadoPublicoEnum, string> indicadoresEmpleadoPublico;
        private Visibility basesVisibility;
        private Visibility cuartaQuintaSemanaVisibility;
        private Visibility parteBajaVisibility;
        private Visibility parteAltaVisibility;
        private Visibility parteConfirmacionVisibility;
        private Visibility parteMaternidadPaternidadRiesgoVisibility;
        private Visibility parteMaternidadPaternidadVisibility;
        private Visibility ebepVisibility;
        private Visibility datosEconomicosVisibility;
        
        private BMPDto selectedLineaBaseCotizacion;

        /// <summary>
        /// Base line chosen in the view; RemoveLineaBase deletes it.
        /// </summary>
        public BMPDto SelectedLineaBaseCotizacion
        {
            get { return selectedLineaBaseCotizacion; }
            set
            {
                if (value != this.selectedLineaBaseCotizacion)
                {
                    this.selectedLineaBaseCotizacion = value;
                    this.NotifyOfPropertyChange("SelectedLineaBaseCotizacion");
                }
            }
        }


        /// <summary>
        /// Key handler. Only the Delete key with a selected base line asks for confirmation and
        /// then removes that line from the current document's bases. Needs a current document with
        /// DatosTrabajador and a bases collection.
        /// </summary>
        public void RemoveLineaBase(KeyEventArgs e)
        {
            if (e.Key != Key.Delete || SelectedLineaBaseCotizacion == null)
                return;

            if (DisplayMessagesHelper.ShowConfirmationBox(string.Empty, "¿Desea borrar la fila seleccionada?"))
            {
                this.DocumentoINSS.DatosTrabajador.BasesCotizacionMaternidadPaternidad.Remove(this.SelectedLineaBaseCotizacion);
                // Raised for the bases path so the view refreshes the list after the removal.
                NotifyOfPropertyChange(() => this.DocumentoINSS.DatosTrabajador.BasesCotizacionMaternidadPaternidad);
            }
        }

        /// <summary>
        /// Gets a new document from the service and lets it choose its action from the variation
        /// and ficha. Then appends it and makes it current, which runs TipoParteSeleccionado for
        /// that action.
        /// </summary>
        public void AnyadirDocumentoINSS()
        {
			FDIDto fdi = this.DocumentosINSSService.NewDto();

			fdi.SetAccion(Variacion, Ficha);

			// A null list is created, and in that case nothing is copied from the current
			// document.
			if (this.Variacion.DocumentosINSS == null)
			{
				this.Variacion.DocumentosINSS = new ObservableCollection<FDIDto>();
			}
			else if (this.DocumentoINSS != null)
			{
				// After an IncapacidadTemporal or Continuacion document, the new one starts from
				// clones of its IT sections and a preset next action, overriding SetAccion.
				// Continuacion is followed by IncapacidadTemporal, and IncapacidadTemporal by
				// ConfirmarBaja. Any other current action keeps what SetAccion chose.
				if (this.DocumentoINSS.Accion == AccionINSSEnum.IncapacidadTemporal ||
					this.DocumentoINSS.Accion == AccionINSSEnum.Continuacion)
				{
					fdi.DatosTrabajador.DatosIncapacidadTemporal = this.DocumentoINSS.DatosTrabajador.DatosIncapacidadTemporal.Clone();
					fdi.DatosTrabajador.OtrosDatosIT = this.DocumentoINSS.DatosTrabajador.OtrosDatosIT.Clone();

					if (this.DocumentoINSS.Accion == AccionINSSEnum.Continuacion)
						fdi.Accion = AccionINSSEnum.IncapacidadTemporal;
					else if (this.DocumentoINSS.Accion == AccionINSSEnum.IncapacidadTemporal)
						fdi.Accion = AccionINSSEnum.ConfirmarBaja;
				}
			}

			this.Variacion.DocumentosINSS.Add(fdi);

			// Setting DocumentoINSS rebuilds the panels and calls the service, but only when the
			// new Accion differs from the selected one.
			this.DocumentoINSS = fdi;

			// The document list just grew, so VisibilidadTipoPeriodo can turn Visible.
			NotifyOfPropertyChange(() => this.VisibilidadTipoPeriodo);
        }

        /// <summary>
        /// Removes the current document from the variation and clears the selection. Clearing goes
        /// through TipoParteSeleccionado's null path, which also empties Variacion.DocumentosINSS,
        /// so after this call the variation has no documents.
        /// </summary>
        public void EliminarDocumentoINSS()
        {
            if (this.DocumentoINSS == null)
                return;

            // Contains guards against a current document that is not in the list. DocumentosINSS
            // must be non-null here.
            if (this.Variacion.DocumentosINSS.Contains(this.DocumentoINSS))
                this.Variacion.DocumentosINSS.Remove(this.DocumentoINSS);
            
            this.DocumentoINSS = null;

            NotifyOfPropertyChange(() => this.VisibilidadTipoPeriodo);
        }

        /// <summary>
        /// Listener for Contingencia, FechaBaja, FechaAlta and Recaida. When a document is current,
        /// the service rebuilds it from the variation and the Trabajador and Ficha ids.
        /// </summary>
        private void DocumentoINSSChanged(object obj)
        {
            if (this.DocumentoINSS != null)
            {
                this.DocumentosINSSService.CrearDocumentoINSS(this.Variacion, this.DocumentoINSS, this.Trabajador.Id, this.Ficha.Id);
            }       
        }

        /// <summary>
        /// Listener for IndicadorEmpleadoPublico on a DatosMaternidadPaternidad.
        /// EstatutoBasicoEmpleadoPublico makes sure the Texto section exists and shows the EBEP
        /// panel. Any other value, or none, hides the panel, clears both public-post permission
        /// dates and blanks OtraNormaEBEP when Texto exists; the Texto section itself is kept.
        /// </summary>
        private void IndicadorEmpleadoPublicoChanged(object changed)
        {
            if ((changed as DMPDto).IndicadorEmpleadoPublico.HasValue)
            {
                if ((changed as DMPDto).IndicadorEmpleadoPublico.Value == IndicadorEmpleadoPublicoEnum.EstatutoBasicoEmpleadoPublico)
                {
                    // Needs a current document with DatosTrabajador.
                    this.DocumentoINSS.DatosTrabajador.Texto = (this.DocumentoINSS.DatosTrabajador.Texto == null) ? new TXTDto() : this.DocumentoINSS.DatosTrabajador.Texto;
                }
            }

            if ((changed as DMPDto).IndicadorEmpleadoPublico.HasValue)
            {
                if ((changed as DMPDto).IndicadorEmpleadoPublico.Value == IndicadorEmpleadoPublicoEnum.EstatutoBasicoEmpleadoPublico)
                {
                    this.EbepVisibility = Visibility.Visible;
                    // The return skips the clearing below, so the EBEP data is kept.
                    return;
                }
            }

            this.EbepVisibility = Visibility.Collapsed;
            (changed as DMPDto).FechaInicioPermisoCargoEmpresaPublica = null;
            (changed as DMPDto).FechaFinPermisoCargoEmpresaPublica = null;

            if (this.DocumentoINSS != null && this.DocumentoINSS.DatosTrabajador != null && this.DocumentoINSS.DatosTrabajador.Texto != null)
            {
                this.DocumentoINSS.DatosTrabajador.Texto.OtraNormaEBEP = string.Empty;
            }
        }

        /// <summary>
        /// Listener for Motivo. Only for Estandar, only when FechaBaja equals FechaBajaInicial and
        /// only while FechaInicioQuintaSemana is unset, it sets FechaFinDescanso from FechaBaja.
        /// Unlike CalcularFechaFinPeriodoContinuo, it overwrites an existing FechaFinDescanso.
        /// Other motives leave the dates alone.
        /// </summary>
        private void MotivoDatosMaternidaChanged(object changed)
        {
            if((changed as DMPDto).Motivo == MotivoMaternidadPaternidadEnum.Estandar)
            {
                if (Variacion.FechaBaja == Variacion.FechaBajaInicial)
                {
                    if(documentoINSS.DatosTrabajador.DatosMaternidadPaternidad.FechaInicioQuintaSemana == null)
                    {
                        // The motive is read again from the current document. When it is Estandar,
                        // 14 days are added, making 133 in total.
                        int diasVacaciones = documentoINSS.DatosTrabajador.DatosMaternidadPaternidad.Motivo == MotivoMaternidadPaternidadEnum.Estandar ? 14 : 0;

                        // The coefficient stretches the length by the partial IT percentage; a
                        // null, zero or negative percentage keeps it at 1.
                        var coeficiente = 1M;

                        if (Variacion.PorcentajeITParcial.HasValue)
                            if (Variacion.PorcentajeITParcial.Value > 0M)
                                coeficiente = Variacion.PorcentajeITParcial.Value / 100;

                        // Example: FechaBaja on day D with no percentage: 133 / 1 = 133, so the
                        // end is D + 132. With PorcentajeITParcial 50: 133 / 0.5 = 266, so the end
                        // is D + 265. The quotient goes through DecimalExtensions.RedondearCeiling
                        // before Convert.ToInt32.
                        documentoINSS.DatosTrabajador.DatosMaternidadPaternidad.FechaFinDescanso = Variacion.FechaBaja.AddDays(Convert.ToInt32(DecimalExtensions.RedondearCeiling((119 + diasVacaciones) / coeficiente)) - 1);
                    }
                }  
            }
        }


        /// <summary>
        /// Called for the four maternity and risk actions; needs a current DocumentoINSS. It always
        /// copies FechaBajaInicial into FechaInicioDescanso. With equal FechaBaja and
        /// FechaBajaInicial, it fills FechaFinDescanso only when both it and
        /// FechaInicioQuintaSemana are unset. Otherwise it stores FechaBaja as
        /// FechaInicioQuintaSemana.
        /// </summary>
        private void CalcularFechaFinPeriodoContinuo()
        {
            if (DocumentoINSS.DatosTrabajador != null && DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad != null)
            {
                DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad.FechaInicioDescanso = Variacion.FechaBajaInicial;

                if (Variacion.FechaBaja == Variacion.FechaBajaInicial)
                {
                    if (DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad.FechaFinDescanso == null)
                    {
                        if (DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad.FechaInicioQuintaSemana == null)
                        {
                            if (DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad.FechaFinDescanso == null)
                            {
                                // A non-Estandar or missing motive adds no days. Example: 119 days
                                // at no percentage gives FechaBaja + 118.
                                int diasVacaciones = documentoINSS.DatosTrabajador.DatosMaternidadPaternidad.Motivo == MotivoMaternidadPaternidadEnum.Estandar ? 14 : 0;

                                var coeficiente = 1M;

                                if (Variacion.PorcentajeITParcial.HasValue)
                                    if (Variacion.PorcentajeITParcial.Value > 0M)
                                        coeficiente = Variacion.PorcentajeITParcial.Value / 100;

                                DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad.FechaFinDescanso = Variacion.FechaBaja.AddDays(Convert.ToInt32(DecimalExtensions.RedondearCeiling((119 + diasVacaciones) / coeficiente)) - 1);
                            }
                        }
                    }
                }
                else
                {
                    // When FechaBaja differs from FechaBajaInicial, FechaBaja becomes
                    // FechaInicioQuintaSemana and FechaFinDescanso is not computed here.
                    DocumentoINSS.DatosTrabajador.DatosMaternidadPaternidad.FechaInicioQuintaSemana = Variacion.FechaBaja;
                }
            }
        }
    }
}
