/*
 * Holds a work centre as bindable data mapped from Centro: scalar fields, many child collections
 * and two configuration objects. Every setter returns early on an equal value, and otherwise
 * stores it and raises NotifyOfPropertyChange. Collection setters compare references, so swapping
 * in a new collection notifies while editing its items does not. Item edits surface through
 * AggregatesHasChanges, which asks each child collection and both configurations whether they
 * changed. NotificarLabelCondicionesCalculo handles the in-place case for CondicionesCalculo.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    /// <summary>
    /// Centro de trabajo con todos sus datos: domicilios, representantes, departamentos, convenios,
    /// cuentas, calendarios, contratos, créditos y variaciones de formación continua, condiciones de
    /// cálculo y configuración de la Seguridad Social y del IRPF. Los calendarios (DatosCalendario) y
    /// IsMainCentro los rellena el servicio.
    /// </summary>
    [MapFrom(typeof(Centro))]
    public class CentroDto : BaseDto
    {
        /// <summary>
        /// Private backing fields written only by the setters below, so every change passes the
        /// equality check before it notifies.
        /// </summary>
        private string codigo;
        private string nombre;
        private int idUserResponsable;
        private bool fLCPagoMensual;
        private bool fLCPagoSemestral;
        private bool fLCPagoAnual;
        private bool fLC1FundacionLaboralConstruccionAsturias;
        private bool fPHIB;
        private string observaciones;
        private string idioma;
        private TipoReciboNominaEnum tipoReciboNomina;
        private bool isMainCentro;
        /// <summary>
        /// Collection fields start null, not empty, until a setter assigns one, so Changed and any
        /// other reader must allow for null.
        /// </summary>
        private ObservableCollection<DomicilioDto> domicilios;
        private ObservableCollection<RepresentanteDto> representantes;
        private ObservableCollection<DepartamentoDto> departamentos;
        private ObservableCollection<ConvenioEmpresaDto> convenios;
        private ObservableCollection<CuentaBancoDto> cuentasBanco;
        private ObservableCollection<DatosCalendarioDto> datosCalendario;
        private ObservableCollection<ContratoCentroDto> contratos;
        private ObservableCollection<CreditoFormacionContinuaDto> creditosFormacionContinua;
        private ObservableCollection<VariacionDto> variaciones;
        private ObservableCollection<CondicionCalculoEmpresaDto> condicionesCalculo;
        private ObservableCollection<IncidenciaImportacionITDto> incidenciasImportacionIT;
        private ObservableCollection<IncidenciaImportacionDiaYHoraDto> incidenciasImportacionDiaYHora;
        private ObservableCollection<PlanPensionEmpresaDto> planesPensionEmpresa;
        /// <summary>
        /// The two configuration objects also start null, and AggregatesHasChanges checks for that
        /// before asking them for changes.
        /// </summary>
        private ConfiguracionSeguridadSocialDto configuracionSeguridadSocial;
        private ConfiguracionIrpfDto configuracionIrpf;

        /// <summary>
        /// Codigo and Nombre are the only properties marked IsRequired, and ToString shows both of
        /// them.
        /// </summary>
        [IsRequired]
        public string Codigo
        {
            get { return this.codigo; }
            set
            {
                // For strings, the static Equals compares by value and treats two nulls as equal,
                // so retyping the same code raises no notification.
                if (Equals(value, this.codigo)) return;
                this.codigo = value;
                this.NotifyOfPropertyChange(() => this.Codigo);
            }
        }

        [IsRequired]
        public string Nombre
        {
            get { return this.nombre; }
            set
            {
                if (Equals(value, this.nombre)) return;
                this.nombre = value;
                this.NotifyOfPropertyChange(() => this.Nombre);
            }
        }

        /// <summary>
        /// An int, so an unassigned responsible user reads 0.
        /// </summary>
        public int IdUserResponsable
        {
            get { return this.idUserResponsable; }
            set
            {
                if (Equals(value, this.idUserResponsable)) return;
                this.idUserResponsable = value;
                this.NotifyOfPropertyChange(() => this.IdUserResponsable);
            }
        }

        /// <summary>
        /// The FLC flags are independent: setting one does not clear the others, so several can be
        /// true together.
        /// </summary>
        public bool FLCPagoMensual
        {
            get { return this.fLCPagoMensual; }
            set
            {
                if (Equals(value, this.fLCPagoMensual)) return;
                this.fLCPagoMensual = value;
                this.NotifyOfPropertyChange(() => this.FLCPagoMensual);
            }
        }

        public bool FLCPagoSemestral
        {
            get { return this.fLCPagoSemestral; }
            set
            {
                if (Equals(value, this.fLCPagoSemestral)) return;
                this.fLCPagoSemestral = value;
                this.NotifyOfPropertyChange(() => this.FLCPagoSemestral);
            }
        }

        public bool FLCPagoAnual
        {
            get { return this.fLCPagoAnual; }
            set
            {
                if (Equals(value, this.fLCPagoAnual)) return;
                this.fLCPagoAnual = value;
                this.NotifyOfPropertyChange(() => this.FLCPagoAnual);
            }
        }

        public bool FLC1FundacionLaboralConstruccionAsturias
        {
            get { return this.fLC1FundacionLaboralConstruccionAsturias; }
            set
            {
                if (Equals(value, this.fLC1FundacionLaboralConstruccionAsturias)) return;
                this.fLC1FundacionLaboralConstruccionAsturias = value;
                this.NotifyOfPropertyChange(() => this.FLC1FundacionLaboralConstruccionAsturias);
            }
        }

        public bool FPHIB
        {
            get { return this.fPHIB; }
            set
            {
                if (Equals(value, this.fPHIB)) return;
                this.fPHIB = value;
                this.NotifyOfPropertyChange(() => this.FPHIB);
            }
        }

        public string Observaciones
        {
            get { return this.observaciones; }
            set
            {
                if (Equals(value, this.observaciones)) return;
                this.observaciones = value;
                this.NotifyOfPropertyChange(() => this.Observaciones);
            }
        }

        /// <summary>
        /// Stored as free text; nothing here checks it against any list of languages.
        /// </summary>
        public string Idioma
        {
            get { return this.idioma; }
            set
            {
                if (Equals(value, this.idioma)) return;
                this.idioma = value;
                this.NotifyOfPropertyChange(() => this.Idioma);
            }
        }

        /// <summary>
        /// Enum values are boxed and compared by value, so only a different member notifies.
        /// </summary>
        public TipoReciboNominaEnum TipoReciboNomina
        {
            get { return this.tipoReciboNomina; }
            set
            {
                if (Equals(value, this.tipoReciboNomina)) return;
                this.tipoReciboNomina = value;
                this.NotifyOfPropertyChange(() => this.TipoReciboNomina);
            }
        }

        public bool IsMainCentro
        {
            get { return this.isMainCentro; }
            set
            {
                if (Equals(value, this.isMainCentro)) return;
                this.isMainCentro = value;
                this.NotifyOfPropertyChange(() => this.IsMainCentro);
            }
        }

        /// <summary>
        /// ObservableCollection keeps reference equality, so the same instance returns early and
        /// any new instance notifies even with identical items. Adding or removing items raises the
        /// collection's own events, not this property's.
        /// </summary>
        public ObservableCollection<DomicilioDto> Domicilios
        {
            get { return this.domicilios; }
            set
            {
                if (Equals(value, this.domicilios)) return;
                this.domicilios = value;
                this.NotifyOfPropertyChange(() => this.Domicilios);
            }
        }

        public ObservableCollection<RepresentanteDto> Representantes
        {
            get { return this.representantes; }
            set
            {
                if (Equals(value, this.representantes)) return;
                this.representantes = value;
                this.NotifyOfPropertyChange(() => this.Representantes);
            }
        }

        public ObservableCollection<DepartamentoDto> Departamentos
        {
            get { return this.departamentos; }
            set
            {
                if (Equals(value, this.departamentos)) return;
                this.departamentos = value;
                this.NotifyOfPropertyChange(() => this.Departamentos);
            }
        }

        public ObservableCollection<ConvenioEmpresaDto> Convenios
        {
            get { return this.convenios; }
            set
            {
                if (Equals(value, this.convenios)) return;
                this.convenios = value;
                this.NotifyOfPropertyChange(() => this.Convenios);
            }
        }

        public ObservableCollection<CuentaBancoDto> CuentasBanco
        {
            get { return this.cuentasBanco; }
            set
            {
                if (Equals(value, this.cuentasBanco)) return;
                this.cuentasBanco = value;
                this.NotifyOfPropertyChange(() => this.CuentasBanco);
            }
        }

        /// <summary>
        /// DatosCalendario counts towards AggregatesHasChanges like the other collections, so a
        /// change in one calendar entry marks the centre as changed.
        /// </summary>
        public ObservableCollection<DatosCalendarioDto> DatosCalendario
        {
            get { return this.datosCalendario; }
            set
            {
                if (Equals(value, this.datosCalendario)) return;
                this.datosCalendario = value;
                this.NotifyOfPropertyChange(() => this.DatosCalendario);
            }
        }

        public ObservableCollection<ContratoCentroDto> Contratos
        {
            get { return this.contratos; }
            set
            {
                if (Equals(value, this.contratos)) return;
                this.contratos = value;
                this.NotifyOfPropertyChange(() => this.Contratos);
            }
        }

        public ObservableCollection<CreditoFormacionContinuaDto> CreditosFormacionContinua
        {
            get { return this.creditosFormacionContinua; }
            set
            {
                if (Equals(value, this.creditosFormacionContinua)) return;
                this.creditosFormacionContinua = value;
                this.NotifyOfPropertyChange(() => this.CreditosFormacionContinua);
            }
        }

        public ObservableCollection<VariacionDto> Variaciones
        {
            get { return this.variaciones; }
            set
            {
                if (Equals(value, this.variaciones)) return;
                this.variaciones = value;
                this.NotifyOfPropertyChange(() => this.Variaciones);
            }
        }

        /// <summary>
        /// Editing this collection in place raises no property change here, and
        /// NotificarLabelCondicionesCalculo covers that case.
        /// </summary>
        public ObservableCollection<CondicionCalculoEmpresaDto> CondicionesCalculo
        {
            get { return this.condicionesCalculo; }
            set
            {
                if (Equals(value, this.condicionesCalculo)) return;
                this.condicionesCalculo = value;
                this.NotifyOfPropertyChange(() => this.CondicionesCalculo);
            }
        }

        /// <summary>
        /// This collection and IncidenciasImportacionDiaYHora are the two that AggregatesHasChanges
        /// does not consult, so edits to their items alone leave it false.
        /// </summary>
        public ObservableCollection<IncidenciaImportacionITDto> IncidenciasImportacionIT
        {
            get { return this.incidenciasImportacionIT; }
            set
            {
                if (Equals(value, this.incidenciasImportacionIT)) return;
                this.incidenciasImportacionIT = value;
                this.NotifyOfPropertyChange(() => this.IncidenciasImportacionIT);
            }
        }

        public ObservableCollection<IncidenciaImportacionDiaYHoraDto> IncidenciasImportacionDiaYHora
        {
            get { return this.incidenciasImportacionDiaYHora; }
            set
            {
                if (Equals(value, this.incidenciasImportacionDiaYHora)) return;
                this.incidenciasImportacionDiaYHora = value;
                this.NotifyOfPropertyChange(() => this.IncidenciasImportacionDiaYHora);
            }
        }

        public ObservableCollection<PlanPensionEmpresaDto> PlanesPensionEmpresa
        {
            // Checked by AggregatesHasChanges, unlike the two incident collections declared just
            // before it.
            get { return this.planesPensionEmpresa; }
            set
            {
                if (Equals(value, this.planesPensionEmpresa)) return;
                this.planesPensionEmpresa = value;
                this.NotifyOfPropertyChange(() => this.PlanesPensionEmpresa);
            }
        }

        /// <summary>
        /// The configuration objects are single DTOs rather than collections, and
        /// AggregatesHasChanges asks them through HasChangesWithAggregates after a null check.
        /// </summary>
        public ConfiguracionSeguridadSocialDto ConfiguracionSeguridadSocial
        {
            get { return this.configuracionSeguridadSocial; }
            set
            {
                if (Equals(value, this.configuracionSeguridadSocial)) return;
                this.configuracionSeguridadSocial = value;
                this.NotifyOfPropertyChange(() => this.ConfiguracionSeguridadSocial);
            }
        }

        public ConfiguracionIrpfDto ConfiguracionIrpf
        {
            get { return this.configuracionIrpf; }
            set
            {
                if (Equals(value, this.configuracionIrpf)) return;
                this.configuracionIrpf = value;
                this.NotifyOfPropertyChange(() => this.ConfiguracionIrpf);
            }
        }

        /// <summary>
        /// Extends the base check with every child part. The || chain runs left to right and stops
        /// at the first true: the base result first, then each collection through Changed, then the
        /// two configurations, skipping any that are null.
        /// </summary>
        public override bool AggregatesHasChanges
        {
            get
            {
                // Example: base false, Domicilios and Representantes unchanged, and one
                // Departamentos item reporting changes gives true without visiting Convenios or
                // anything after it. If every part is null or unchanged, the result is false.
                return base.AggregatesHasChanges
                    || Changed(Domicilios) || Changed(Representantes) || Changed(Departamentos) || Changed(Convenios)
                    || Changed(CuentasBanco) || Changed(DatosCalendario) || Changed(Contratos) || Changed(CreditosFormacionContinua)
                    || Changed(Variaciones) || Changed(CondicionesCalculo) || Changed(PlanesPensionEmpresa)
                    || (ConfiguracionSeguridadSocial != null && ConfiguracionSeguridadSocial.HasChangesWithAggregates)
                    || (ConfiguracionIrpf != null && ConfiguracionIrpf.HasChangesWithAggregates);
            }
        }

        /// <summary>
        /// Returns false for a null or empty sequence and skips null items. It returns true at the
        /// first item whose HasChangesWithAggregates is true; for example, [null, unchanged,
        /// changed] returns true on the third item.
        /// </summary>
        private static bool Changed<T>(IEnumerable<T> items) where T : BaseDto
        {
            // Any stops at the first match, so later items are not asked once one of them reports
            // changes.
            return items != null && items.Any(x => x != null && x.HasChangesWithAggregates);
        }

        /// <summary>
        /// Tells the view that the applied calculation conditions changed.
        /// </summary>
        public void NotificarLabelCondicionesCalculo()
        {
            // The setter stays silent when given the same instance, so this raises the
            // CondicionesCalculo notification directly. Call it after changing the conditions in
            // place so that a bound view rereads them.
            this.NotifyOfPropertyChange(() => this.CondicionesCalculo);
        }

        public override string ToString()
        {
            // Formats with the current culture as "Codigo - Nombre", for example "01 - Central";
            // null parts print as empty text.
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Nombre);
        }
    }
}
