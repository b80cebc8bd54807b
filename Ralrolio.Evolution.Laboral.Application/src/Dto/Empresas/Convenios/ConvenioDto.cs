/*
 * Defines a bindable data object for a convenio, plus a ConvenioMaestroDto variant that adds an
 * external web code and a reviewed flag. Most scalar setters ignore a value equal to the current
 * one and otherwise store it and raise a property-change notification through the base class.
 * Attributes declare required values, numeric ranges and date ordering for the validation layer.
 * The constructor creates four child collections that share one collection-changed handler; when
 * salary concepts are added, that handler subscribes OnConceptoSalarialConvenioChanged to them,
 * which shows a translated warning when a concept's Especial flag turns true. AggregatesHasChanges
 * and ToValidate pass the same four collections to the base class's change tracking and
 * validation.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    using Core.Application.Dto;
    using Core.Application.Dto.Base;
    using Core.Domain.Entities;
    using Core.Infraestructure.Utils.ResourceProviders;
    using Core.Infraestructure.Validation.DataAnnotations;
    using Core.Presentation.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Globalization;
    using System.Linq;
    using Validation;

    [MapFrom(typeof(Domain.Entities.Empresas.Convenios.Convenio))]
    public abstract class ConvenioDto : BaseDto
    {
        string codigo;
        string anyo;

        ConvenioSeguridadSocialDto convenioSeguridadSocial;
        DateTime? fechaRevision;
        DateTime? fechaCaducidad;
        DateTime? fechaAplicacion;

        //Detracciones y aportaciones a Derechos Pasivos o Mutualidades
        ConceptoSalarialConvenioDto conceptoDetraccionesDerechosPasivosMutualidades;

        /// <summary>
        /// Second salary concept, for contributions to mutual and social-provision schemes; like
        /// the first, it is exposed only through an ExplicitExpansion property.
        /// </summary>
        ConceptoSalarialConvenioDto conceptoAportacionesMutualidadesPrevisionSocial;

        //Propiedades adicionales
        string descripcion;
        DateTime? fechaPublicacion;
        DateTime? fechaEntradaVigor;
        bool isVigente;
        string boletin;
        string ambitoAplicacion;
        Domain.Entities.Empresas.PeriodoCambioAntiguedad? periodoCambioAntiguedad;

        int? diasPorMatrimonio;
        int? diasPorHijo;
        int? diasEnfermedadFamiliarPrimerGrado;
        int? diasDefuncionFamiliarPrimerGrado;
        int? diasEnfermedadFamiliarSegundoGrado;
        int? diasDefuncionFamiliarSegundoGrado;
        int? diasCambioDomicilio;
        int? mesesExcedencia;
        int? diasVacaciones;
        int? horasExtraNormalesTipo1;
        int? horasExtraNormalesTipo2;
        int? horasExtraEstructuralesTipo1;
        int? horasExtraEstructuralesTipo2;
        int? horasTrabajoAnyo;
        FileDto documento;
        string observaciones;
        int? diasTrabajoAnyo;
        Domain.Entities.Empresas.Convenios.TipoDiaVacaciones? tipoDiaVacaciones;
        /// <summary>
        /// Backing store for ConceptosSalariales; the constructor fills it through the property
        /// setter, which raises no notification.
        /// </summary>
        ObservableCollection<ConceptoSalarialConvenioDto> conceptosSalariales;
        
        /// <summary>
        /// Compared as an int against ConceptoSalarialConvenioDto.Codigo in
        /// OnConceptoSalarialConvenioChanged.
        /// </summary>
        int ultimoCodigoEspecialModificado;

        [IsRequired]
        public virtual string Codigo
        {
            get { return codigo; }
            // Unlike most setters here, Codigo stores the value and notifies even when it is
            // unchanged.
            set
            {
                codigo = value;
                NotifyOfPropertyChange(() => Codigo);
            }
        }

        /// <summary>
        /// RegularExpressionAttribute must match the whole string, so this permits only digits, and
        /// StringLength then requires one to four of them: "2019" passes, while "" and "20a9" fail.
        /// </summary>
        [IsRequired]
        [RegularExpression("[0-9]{0,4}")]
        [StringLength(4, MinimumLength = 1)]
        public string Anyo
        {
            get { return anyo; }
            // Also notifies without checking for an equal value first.
            set
            {
                anyo = value;
                NotifyOfPropertyChange(() => Anyo);
            }
        }

        /// <summary>
        /// Codigo and Anyo may be edited only while the base reports IsNew; virtual so derived
        /// types can supply their own rule.
        /// </summary>
        public virtual bool CodigoIsReadOnly
        {
            get { return !IsNew; }
        }
        public virtual bool AnyoIsReadOnly
        {
            get { return !IsNew; }
        }

        public string Descripcion
        {
            get
            {
                return descripcion;
            }
            set
            {
                // String == compares by value and treats two nulls as equal, so setting null over
                // null raises nothing.
                if (value == descripcion)
                {
                    return;
                }

                descripcion = value;
                NotifyOfPropertyChange(() => Descripcion);
            }
        }

        [IsRequired]
        public DateTime? FechaPublicacion
        {
            get { return fechaPublicacion; }
            set
            {
                // Nullable Equals treats two nulls as equal and compares DateTime values by ticks,
                // ignoring Kind, so the same ticks with a different Kind raise no notification.
                if (value.Equals(fechaPublicacion))
                {
                    return;
                }

                fechaPublicacion = value;
                NotifyOfPropertyChange(() => FechaPublicacion);
            }
        }

        public DateTime? FechaEntradaVigor
        {
            get { return fechaEntradaVigor; }
            set
            {
                if (value.Equals(fechaEntradaVigor))
                {
                    return;
                }

                fechaEntradaVigor = value;
                NotifyOfPropertyChange(() => FechaEntradaVigor);
            }
        }

        [IsRequired]
        public DateTime? FechaAplicacion
        {
            get { return fechaAplicacion; }
            set
            {
                if (value.Equals(fechaAplicacion))
                {
                    return;
                }

                fechaAplicacion = value;
                NotifyOfPropertyChange(() => FechaAplicacion);
            }
        }

        /// <summary>
        /// Only the order relative to FechaAplicacion is declared here; FechaRevision itself stays
        /// optional.
        /// </summary>
        [GreaterThanOrEqual("FechaAplicacion")]
        public DateTime? FechaRevision
        {
            get { return fechaRevision; }
            set
            {
                if (value.Equals(fechaRevision))
                {
                    return;
                }

                fechaRevision = value;
                NotifyOfPropertyChange(() => FechaRevision);
            }
        }

        /// <summary>
        /// Checked against FechaEntradaVigor, not FechaAplicacion, unlike FechaRevision.
        /// </summary>
        [GreaterThanOrEqual("FechaEntradaVigor", ErrorMessage = "La Fecha Caducidad ha de ser mayor a la Fecha de Entrada en Vigor")]
        public DateTime? FechaCaducidad
        {
            get { return fechaCaducidad; }
            set
            {
                if (value.Equals(fechaCaducidad))
                {
                    return;
                }

                fechaCaducidad = value;
                NotifyOfPropertyChange(() => FechaCaducidad);
            }
        }

        /// <summary>
        /// Read-only from outside; only this class and derived types can change whether the
        /// convenio is in force.
        /// </summary>
        public bool IsVigente
        {
            get { return isVigente; }
            protected set
            {
                if (value == isVigente)
                    return;
                
                isVigente = value;
                NotifyOfPropertyChange(() => IsVigente);
            }
        }

        [ExplicitExpansion]
        public ConvenioSeguridadSocialDto ConvenioSeguridadSocial
        {
            get { return convenioSeguridadSocial; }
            // Assigns and notifies on every set, including the same instance.
            set
            {
                convenioSeguridadSocial = value;
                NotifyOfPropertyChange(() => ConvenioSeguridadSocial);
            }
        }

        public string Boletin
        {
            get { return boletin; }
            set
            {
                if (value == boletin)
                {
                    return;
                }

                boletin = value;
		        NotifyOfPropertyChange(() => Boletin);
            }
        }

        public string AmbitoAplicacion
        {
            get { return ambitoAplicacion; }
            set
            {
                if (value == ambitoAplicacion)
                {
                    return;
                }

                ambitoAplicacion = value;
                NotifyOfPropertyChange(() => AmbitoAplicacion);
            }
        }
        /// <summary>
        /// The allowed values are decided by PeriodoCambioAntiguedadValidator, not by the enum
        /// alone.
        /// </summary>
        [PeriodoCambioAntiguedadValidator]
        public Domain.Entities.Empresas.PeriodoCambioAntiguedad? PeriodoCambioAntiguedad
        {
            get { return periodoCambioAntiguedad; }
            set
            {
                if (value == periodoCambioAntiguedad)
                {
                    return;
                }

                periodoCambioAntiguedad = value;
                NotifyOfPropertyChange(() => PeriodoCambioAntiguedad);
            }
        }

        /// <summary>
        /// RangeAttribute treats null as valid, so every optional day, month and hour count in this
        /// group may be left empty; only non-null values must fall between 0 and 99.
        /// </summary>
        [Range(0, 99)]
        public int? DiasPorMatrimonio
        {
            get { return diasPorMatrimonio; }
            set
            {
                if (value == diasPorMatrimonio)
                {
                    return;
                }

                diasPorMatrimonio = value;
                NotifyOfPropertyChange(() => DiasPorMatrimonio);
            }
        }

        [Range(0, 99)]
        public int? DiasPorHijo
        {
            get { return diasPorHijo; }
            set
            {
                if (value == diasPorHijo)
                {
                    return;
                }

                diasPorHijo = value;
                NotifyOfPropertyChange(() => DiasPorHijo);
            }
        }

        [Range(0, 99)]
        public int? DiasEnfermedadFamiliarPrimerGrado
        {
            get { return diasEnfermedadFamiliarPrimerGrado; }
            set
            {
                if (value == diasEnfermedadFamiliarPrimerGrado)
                {
                    return;
                }

                diasEnfermedadFamiliarPrimerGrado = value;
                NotifyOfPropertyChange(() => DiasEnfermedadFamiliarPrimerGrado);
            }
        }

        [Range(0, 99)]
        public int? DiasDefuncionFamiliarPrimerGrado
        {
            get { return diasDefuncionFamiliarPrimerGrado; }
            set
            {
                if (value == diasDefuncionFamiliarPrimerGrado)
                {
                    return;
                }

                diasDefuncionFamiliarPrimerGrado = value;
                NotifyOfPropertyChange(() => DiasDefuncionFamiliarPrimerGrado);
            }
        }

        [Range(0, 99)]
        public int? DiasEnfermedadFamiliarSegundoGrado
        {
            get { return diasEnfermedadFamiliarSegundoGrado; }
            set
            {
                if (value == diasEnfermedadFamiliarSegundoGrado)
                {
                    return;
                }

                diasEnfermedadFamiliarSegundoGrado = value;
                NotifyOfPropertyChange(() => DiasEnfermedadFamiliarSegundoGrado);
            }
        }

        [Range(0, 99)]
        public int? DiasDefuncionFamiliarSegundoGrado
        {
            get { return diasDefuncionFamiliarSegundoGrado; }
            set
            {
                if (value == diasDefuncionFamiliarSegundoGrado)
                {
                    return;
                }

                diasDefuncionFamiliarSegundoGrado = value;
                NotifyOfPropertyChange(() => DiasDefuncionFamiliarSegundoGrado);
            }
        }

        [Range(0, 99)]
        public int? DiasCambioDomicilio
        {
            get { return diasCambioDomicilio; }
            set
            {
                if (value == diasCambioDomicilio)
                {
                    return;
                }

                diasCambioDomicilio = value;
                NotifyOfPropertyChange(() => DiasCambioDomicilio);
            }
        }

        [Range(0, 99)]
        public int? MesesExcedencia
        {
            get { return mesesExcedencia; }
            set
            {
                if (value == mesesExcedencia)
                {
                    return;
                }

                mesesExcedencia = value;
                NotifyOfPropertyChange(() => MesesExcedencia);
            }
        }

        [Range(0, 99)]
        public int? DiasVacaciones
        {
            get { return diasVacaciones; }
            set
            {
                if (value == diasVacaciones)
                {
                    return;
                }

                diasVacaciones = value;
                NotifyOfPropertyChange(() => DiasVacaciones);
            }
        }

        [Range(0, 99)]
        public int? HorasExtraNormalesTipo1
        {
            get { return horasExtraNormalesTipo1; }
            set
            {
                if (value == horasExtraNormalesTipo1)
                {
                    return;
                }

                horasExtraNormalesTipo1 = value;
                NotifyOfPropertyChange(() => HorasExtraNormalesTipo1);
            }
        }

        [Range(0, 99)]
        public int? HorasExtraNormalesTipo2
        {
            get { return horasExtraNormalesTipo2; }
            set
            {
                if (value == horasExtraNormalesTipo2)
                {
                    return;
                }

                horasExtraNormalesTipo2 = value;
                NotifyOfPropertyChange(() => HorasExtraNormalesTipo2);
            }
        }

        [Range(0, 99)]
        public int? HorasExtraEstructuralesTipo1
        {
            get { return horasExtraEstructuralesTipo1; }
            set
            {
                if (value == horasExtraEstructuralesTipo1)
                {
                    return;
                }

                horasExtraEstructuralesTipo1 = value;
                NotifyOfPropertyChange(() => HorasExtraEstructuralesTipo1);
            }
        }

        [Range(0, 99)]
        public int? HorasExtraEstructuralesTipo2
        {
            get { return horasExtraEstructuralesTipo2; }
            set
            {
                if (value == horasExtraEstructuralesTipo2)
                {
                    return;
                }

                horasExtraEstructuralesTipo2 = value;
                NotifyOfPropertyChange(() => HorasExtraEstructuralesTipo2);
            }
        }

        /// <summary>
        /// Same pattern as the 0 to 99 fields above, but allows up to 9999 hours.
        /// </summary>
        [Range(0, 9999)]
        public int? HorasTrabajoAnyo
        {
            get { return horasTrabajoAnyo; }
            set
            {
                if (value == horasTrabajoAnyo)
                {
                    return;
                }

                horasTrabajoAnyo = value;
                NotifyOfPropertyChange(() => HorasTrabajoAnyo);
            }
        }

        /// <summary>
        /// The only count here marked required; a value such as 366 fails the range check, while
        /// null fails IsRequired.
        /// </summary>
        [Range(0, 365)]
        [IsRequired]
        public int? DiasTrabajoAnyo
        {
            get { return diasTrabajoAnyo; }
            set
            {
                if (value == diasTrabajoAnyo)
                {
                    return;
                }

                diasTrabajoAnyo = value;
                NotifyOfPropertyChange(() => DiasTrabajoAnyo);
            }
        }

        [ExplicitExpansion]
        public FileDto Documento
        {
            get { return documento; }
            set
            {
                // Static object.Equals is used for the reference-typed properties: two nulls are
                // equal, and otherwise the FileDto's own Equals decides.
                if (Equals(value, documento))
                {
                    return;
                }

                documento = value;
                NotifyOfPropertyChange(() => Documento);
            }
        }

        public string Observaciones
        {
            get { return observaciones; }
            set
            {
                if (value == observaciones)
                {
                    return;
                }

                observaciones = value;
                NotifyOfPropertyChange(() => Observaciones);
            }
        }

        public Domain.Entities.Empresas.Convenios.TipoDiaVacaciones? TipoDiaVacaciones
        {
            get
            {
                return tipoDiaVacaciones;
            }
            set
            {
                if (value == tipoDiaVacaciones)
                {
                    return;
                }

                tipoDiaVacaciones = value;
                NotifyOfPropertyChange(() => TipoDiaVacaciones);
            }
        }

        /// <summary>
        /// The setter neither raises a notification nor attaches NotifyCollectionChanged; only the
        /// collection created in the constructor is wired to that handler.
        /// </summary>
        public ObservableCollection<ConceptoSalarialConvenioDto> ConceptosSalariales
        {
            get => this.conceptosSalariales;
            set => this.conceptosSalariales = value;
        }

        [ExplicitExpansion]
        public ConceptoSalarialConvenioDto ConceptoDetraccionesDerechosPasivosMutualidades
        {
            get
            {
                return conceptoDetraccionesDerechosPasivosMutualidades;
            }
            set
            {
                if (Equals(value, conceptoDetraccionesDerechosPasivosMutualidades))
                {
                    return;
                }

                conceptoDetraccionesDerechosPasivosMutualidades = value;
                NotifyOfPropertyChange(() => ConceptoDetraccionesDerechosPasivosMutualidades);
            }
        }

        [ExplicitExpansion]
        public ConceptoSalarialConvenioDto ConceptoAportacionesMutualidadesPrevisionSocial
        {
            get
            {
                return conceptoAportacionesMutualidadesPrevisionSocial;
            }
            set
            {
                if (Equals(value, conceptoAportacionesMutualidadesPrevisionSocial))
                {
                    return;
                }

                conceptoAportacionesMutualidadesPrevisionSocial = value;
                NotifyOfPropertyChange(() => ConceptoAportacionesMutualidadesPrevisionSocial);
            }
        }

        /// <summary>
        /// Auto-properties like GarantiasIt, PagasExtra and Categorias get their collection and
        /// handler only from the constructor.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<GarantiaItDto> GarantiasIt { get; set; }

        [ExplicitExpansion]
        public ObservableCollection<PagaExtraDto> PagasExtra { get; set; }

        [ExplicitExpansion]
        public ObservableCollection<CategoriaDto> Categorias { get; set; }

        /// <summary>
        /// Each collection is created and immediately subscribed, so even items added right after
        /// construction pass through NotifyCollectionChanged.
        /// </summary>
        public ConvenioDto()
        {
            ultimoCodigoEspecialModificado = -1;
            
            PagasExtra = new ObservableCollection<PagaExtraDto>();
            PagasExtra.CollectionChanged += NotifyCollectionChanged;

            ConceptosSalariales = new ObservableCollection<ConceptoSalarialConvenioDto>();
            ConceptosSalariales.CollectionChanged += NotifyCollectionChanged;

            GarantiasIt = new ObservableCollection<GarantiaItDto>();
            GarantiasIt.CollectionChanged += NotifyCollectionChanged;

            Categorias = new ObservableCollection<CategoriaDto>();
            Categorias.CollectionChanged += NotifyCollectionChanged;
        }

        /// <summary>
        /// string.Format turns a null Descripcion into an empty string, so Codigo "A1" with no
        /// description gives "A1 - ", which Trim reduces to "A1 -".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                                      "{0} - {1}", Codigo, Descripcion).Trim();
        }

        /// <summary>
        /// True as soon as any item in any of the four collections reports
        /// HasChangesWithAggregates, checked in the order written with short-circuiting. Null or
        /// empty collections add nothing, so a convenio with no children returns false here.
        /// </summary>
        public override bool AggregatesHasChanges
        {
            get
            {
                return
                    (ConceptosSalariales != null && ConceptosSalariales.Any(x => x.HasChangesWithAggregates)) ||
                    (PagasExtra != null && PagasExtra.Any(x => x.HasChangesWithAggregates)) ||
                    (GarantiasIt != null && GarantiasIt.Any(x => x.HasChangesWithAggregates)) ||
                    (Categorias != null && Categorias.Any(x => x.HasChangesWithAggregates));
            }
        }

        /// <summary>
        /// Appends every child to the list the base returns, in the order GarantiasIt, PagasExtra,
        /// ConceptosSalariales, Categorias. Each ToList takes a snapshot first, so List.ForEach
        /// walks a copy rather than the live collection.
        /// </summary>
        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                var result = base.ToValidate;

                if (GarantiasIt != null) GarantiasIt.ToList().ForEach(x => result.Add(x));
                if (PagasExtra != null) PagasExtra.ToList().ForEach(x => result.Add(x));
                if (ConceptosSalariales != null) ConceptosSalariales.ToList().ForEach(x => result.Add(x));
                if (Categorias != null) Categorias.ToList().ForEach(x => result.Add(x));

                return result;
            }
        }

        public void OnConceptoSalarialConvenioChanged(object changed, PropertyChangedEventArgs eventArgs)
        {

            // The sender is cast rather than trusted; a sender of another type gives null and the
            // whole check is skipped. Example: concept 5 set to Especial true shows the warning
            // and records 5. Setting it back to false, then true again, raises nothing more until
            // a different concept's Especial changes. A later change from concept 7 is checked,
            // because 7 differs from the recorded 5.
            var item = changed as ConceptoSalarialConvenioDto;
            // Further Especial changes from the same concept are ignored until another concept
            // changes. Switching between two concepts A and B checks each switch, but editing A
            // twice in a row checks only the first edit. Only changes to Especial count.
            if (item != null && eventArgs.PropertyName == nameof(ConceptoSalarialConvenioDto.Especial)
                && ultimoCodigoEspecialModificado != item.Codigo)
            {
                // Holds the Codigo of the last concept whose Especial change reached
                // OnConceptoSalarialConvenioChanged. The constructor sets it to -1 so that the
                // first change from any concept is checked.
                ultimoCodigoEspecialModificado = item.Codigo;
                // al cambiar un concepto a especial se muestra el aviso
                if (item.Especial.GetValueOrDefault() && item.Especial != null)
                {
                    // The format string comes from the translated label
                    // ConceptoSalarialEspecialWarning and receives one argument, the concept's
                    // "Codigo - Descripcion". For example, Codigo 12 and Descripcion "Plus" give
                    // "12 - Plus"; the single-element Concat returns that same text.
                    var message = string.Format(ResourceProviderFactory.TranslateDialogLabel("ConceptoSalarialEspecialWarning"), string.Concat(new[] { string.Concat(item.Codigo, " - ", item.Descripcion) }));
                    // The dialog title is also a translated label; the box is opened directly from
                    // inside the property-change handler.
                    DisplayMessagesHelper.ShowMessageBox(ResourceProviderFactory.TranslateDialogLabel("ConceptoSalarialEspecial"),
                        message);
                }
            }
        }

        /// <summary>
        /// Shared by all four collections, so it must accept items of any child type. Only salary
        /// concepts get the Especial handler; other types are skipped.
        /// </summary>
        protected override void NotifyCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // The base handling runs first, before any new concept is subscribed.
            base.NotifyCollectionChanged(sender, notifyCollectionChangedEventArgs);

            // Remove and Reset events carry no NewItems, so nothing is unsubscribed here. Replace
            // and Move do carry NewItems, so those items pass through SetPropertyChanged again.
            if (notifyCollectionChangedEventArgs.NewItems != null)
            {
                foreach (var item in notifyCollectionChangedEventArgs.NewItems)
                {
                    var converted = item as ConceptoSalarialConvenioDto;
                    if (converted == null)
                        continue;

                    // SetPropertyChanged registers OnConceptoSalarialConvenioChanged with the
                    // concept, so later Especial changes on it reach the warning logic.
                    converted.SetPropertyChanged(OnConceptoSalarialConvenioChanged);
                }
            }
        }
    }

    /// <summary>
    /// Adds an external web code and a Revisado flag to the base convenio and maps from the
    /// ConvenioMaestro entity.
    /// </summary>
    [MapFrom(typeof(Domain.Entities.Empresas.Convenios.ConvenioMaestro))]
    public class ConvenioMaestroDto : ConvenioDto
    {
        string codigoWebExterno;
        bool revisado;
        public ConvenioMaestroDto()
        {
        }

        public string CodigoWebExterno
        {
            get { return codigoWebExterno; }
            set
            {
                // Inverts the early-return pattern of the base class: it assigns and notifies only
                // when the value differs, and string != compares by value.
                if (value != codigoWebExterno)
                {
                    codigoWebExterno = value;
                    NotifyOfPropertyChange(() => CodigoWebExterno);
                }
            }
        }

        public bool Revisado
        {
            get { return revisado; }
            set
            {
                if (value != revisado)
                {
                    revisado = value;
                    NotifyOfPropertyChange(() => Revisado);
                }
            }
        }

        /// <summary>
        /// Returns the same result as the base rule: read-only once IsNew is false.
        /// </summary>
        public override bool CodigoIsReadOnly
        {
            get { return !IsNew; }
        }
        public override bool AnyoIsReadOnly
        {
            get { return !IsNew; }
        }
    }
}
