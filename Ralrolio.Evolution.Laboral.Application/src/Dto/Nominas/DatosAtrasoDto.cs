/*
 * Holds one arrears record that is mapped from DatosAtraso and notifies bindings of every change:
 * year, revision, reason, type, accrual period, control date, company, centre, worker,
 * compensation range, surcharge, calculation options and a list of AtrasoDto lines. Nearly every
 * setter stores the value and raises a property-change notification only when the new value
 * differs, so re-assigning the same value is silent; the Ficha setter is the exception.
 * PeriodoDevengo drives FechaControl, so the order of assignment decides which control date
 * survives. AggregatesHasChanges reports pending edits inside the lines. ToString,
 * GetTipoMotivoString and TextoEliminar build display text from the other properties.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    [MapFrom(typeof(DatosAtraso))]
    public class DatosAtrasoDto : BaseDto
    {
        public DatosAtrasoDto()
        {
            // Revision starts at 1 for a new record, and it is written to the field directly, so
            // construction raises no Revision notification.
            revision = 1;

            // The collection is created here, so Atrasos is not null on a fresh object and
            // AggregatesHasChanges can enumerate it.
            Atrasos = new ObservableCollection<AtrasoDto>();
            // The base class's NotifyCollectionChanged is subscribed to this initial collection
            // only; the Atrasos setter attaches no handler to a collection assigned later.
            Atrasos.CollectionChanged += NotifyCollectionChanged;
        }

        private int ejercicio;

        [IsRequired]
        public int Ejercicio
        {
            get { return ejercicio; }
            set
            {
                if (value != ejercicio)
                {
                    ejercicio = value;
                    NotifyOfPropertyChange("Ejercicio");
                }
            }
        }

        private int revision;

        public int Revision
        {
            get { return revision; }
            set
            {
                if (value != revision)
                {
                    revision = value;
                    NotifyOfPropertyChange("Revision");
                }
            }
        }

        private MotivoAtrasoEnum motivo;

        [IsRequired]
        public MotivoAtrasoEnum Motivo
        {
            get { return motivo; }
            set
            {
                if (value != motivo)
                {
                    motivo = value;
                    NotifyOfPropertyChange("Motivo");
                }
            }
        }

        private DateTime fechaControl;

        [IsRequired]
        public DateTime FechaControl
        {
            get { return fechaControl; }
            set
            {
                if (fechaControl != value)
                {
                    fechaControl = value;
                    NotifyOfPropertyChange("FechaControl");
                }
            }
        }

        private DateTime periodoDevengo;

        [IsRequired]
        public DateTime PeriodoDevengo
        {
            get { return periodoDevengo; }
            set
            {
                if (value != periodoDevengo)
                {
                    periodoDevengo = value;
                    NotifyOfPropertyChange("PeriodoDevengo");
                    // The setter derives FechaControl from the new period through EndOfMonth. It
                    // goes through the FechaControl property, so that change is also notified.
                    // This runs only when the period actually changes. Setting FechaControl after
                    // the period keeps the explicit date. Setting the period afterwards, or to a
                    // new value, overwrites it.
                    FechaControl = PeriodoDevengo.EndOfMonth();
                }
            }
        }

        private PorcentajeIRPFAtrasoEnum porcentajeIRPFAplicar;

        [IsRequired]
        public PorcentajeIRPFAtrasoEnum PorcentajeIRPFAplicar
        {
            get { return porcentajeIRPFAplicar; }
            set
            {
                if (value != porcentajeIRPFAplicar)
                {
                    porcentajeIRPFAplicar = value;
                    NotifyOfPropertyChange("PorcentajeIRPFAplicar");
                }
            }
        }

        private TipoAtrasoEnum tipo;

        [IsRequired]
        public TipoAtrasoEnum Tipo
        {
            get { return tipo; }
            set
            {
                if (value != tipo)
                {
                    tipo = value;
                    NotifyOfPropertyChange("Tipo");
                }
            }
        }

        //Necesario para los reportes
        public string GetTipoMotivoString
        {
            get
            {
                // Computed on every read as the translated type, " / " and the translated reason.
                // Changes to Tipo or Motivo raise no notification for this property, so bound
                // views must re-read it.
                return Tipo.GetTranslatedValue() + " / " + Motivo.GetTranslatedValue();
            }
        }

        private ObservableCollection<AtrasoDto> atrasos;

        /// <summary>
        /// Validation requires at least one arrears line; an empty collection fails.
        /// </summary>
        [ListMinLength(1)]
        public ObservableCollection<AtrasoDto> Atrasos
        {
            get { return atrasos; }
            set
            {
                if (value != atrasos)
                {
                    atrasos = value;
                    NotifyOfPropertyChange("Atrasos");
                }
            }
        }

        private EmpresaListDto empresa;

        [IsRequired]
        public EmpresaListDto Empresa
        {
            get { return empresa; }
            set
            {
                if (value != empresa)
                {
                    empresa = value;
                    NotifyOfPropertyChange("Empresa");
                }
            }
        }

        private CentroListDto centro;

        [IsRequired]
        public CentroListDto Centro
        {
            get { return centro; }
            set
            {
                if (value != centro)
                {
                    centro = value;
                    NotifyOfPropertyChange("Centro");
                }
            }
        }

        private TrabajadorListDto trabajador;
        [IsRequired]
        public TrabajadorListDto Trabajador
        {
            get { return trabajador; }
            set
            {
                if (value != trabajador)
                {
                    trabajador = value;
                    NotifyOfPropertyChange("Trabajador");
                }
            }
        }

        private DateTime? fechaCompensacionDesde;

        public DateTime? FechaCompensacionDesde
        {
            // The getter passes the stored value through ValueOrNull, while the setter compares
            // against the raw field. A value the getter turns into null can therefore still count
            // as a change when null is assigned.
            get { return fechaCompensacionDesde.ValueOrNull(); }
            set
            {
                if (value != fechaCompensacionDesde)
                {
                    fechaCompensacionDesde = value;
                    NotifyOfPropertyChange("FechaCompensacionDesde");
                }
            }
        }

        private DateTime? fechaCompensacionHasta;
        public DateTime? FechaCompensacionHasta
        {
            // Same read-through-ValueOrNull and compare-raw-field behaviour as
            // FechaCompensacionDesde.
            get { return fechaCompensacionHasta.ValueOrNull(); }
            set
            {
                if (value != fechaCompensacionHasta)
                {
                    fechaCompensacionHasta = value;
                    NotifyOfPropertyChange("FechaCompensacionHasta");
                }
            }
        }

        public override bool AggregatesHasChanges
        {
            get
            {
                // Any stops at the first line that reports changes. An empty list yields false. If
                // Atrasos has been set to null, this throws.
                return Atrasos.Any(x => x.HasChangesWithAggregates);
            }
        }

        public override string ToString()
        {
            // With Ejercicio 2023 and a worker whose names are "Ana", "Ruiz", "Gil", this gives
            // "Atraso: 2023-Ana Ruiz Gil". Without a worker it gives "Atraso: 2023-". Only Nombre
            // goes through Safe; the surnames are formatted as they are.
            return string.Format("Atraso: {0}-{1}",
                Ejercicio,
                Trabajador != null ? string.Format("{0} {1} {2}", Trabajador.Nombre.Safe(), Trabajador.Apellido, Trabajador.SegundoApellido) : string.Empty);
        }

        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;
                    NotifyOfPropertyChange("IsSelected");
                }
            }
        }

        public string TextoEliminar
        {
            get
            {
                // A record that is still new gets no text. A persisted one gets the translated
                // label for the EliminarParaNuevasCondicionesCalculo key.
                return IsNew ? string.Empty : ResourceProviderFactory.TranslateLabel("EliminarParaNuevasCondicionesCalculo");
            }
        }

        public decimal? recargo;
        /// <summary>
        /// Nullable surcharge: null is a separate state from zero, and moving between null and 0 is
        /// reported as a change.
        /// </summary>
        public decimal? Recargo
        {
            get { return recargo; }
            set
            {
                if (value != recargo)
                {
                    recargo = value;
                    NotifyOfPropertyChange("Recargo");
                }
            }
        }

        private FichaListDto ficha;
        public FichaListDto Ficha
        {
            get { return ficha; }
            // Unlike the other properties, this setter neither compares nor notifies, so bindings
            // do not learn of a new Ficha until something else makes them re-read it.
            set { ficha = value; }
        }

        /// <summary>
        /// Options of the arrears calculation; changing one recalculates the arrears on the screen.
        /// </summary>
        private bool calcularBonificaciones;

        public bool CalcularBonificaciones
        {
            get { return calcularBonificaciones; }
            set
            {
                // Early return on an equal value keeps repeated assignments from raising
                // notifications.
                if (Equals(value, calcularBonificaciones)) return;
                calcularBonificaciones = value;
                // The expression overload takes the property name from the lambda, so a rename
                // keeps the notification in step, unlike the string literals above.
                NotifyOfPropertyChange(() => CalcularBonificaciones);
            }
        }

        private bool calcularPrestacion;

        public bool CalcularPrestacion
        {
            get { return calcularPrestacion; }
            set
            {
                // Same early-return and lambda-notification pattern as CalcularBonificaciones.
                if (Equals(value, calcularPrestacion)) return;
                calcularPrestacion = value;
                NotifyOfPropertyChange(() => CalcularPrestacion);
            }
        }

        private bool cotizacionACargoEmpresa;

        public bool CotizacionACargoEmpresa
        {
            get { return cotizacionACargoEmpresa; }
            set
            {
                // Same early-return and lambda-notification pattern as CalcularBonificaciones.
                if (Equals(value, cotizacionACargoEmpresa)) return;
                cotizacionACargoEmpresa = value;
                NotifyOfPropertyChange(() => CotizacionACargoEmpresa);
            }
        }

        private bool descontarAtrasosAnteriores;

        public bool DescontarAtrasosAnteriores
        {
            get { return descontarAtrasosAnteriores; }
            set
            {
                // Same early-return and lambda-notification pattern as CalcularBonificaciones.
                if (Equals(value, descontarAtrasosAnteriores)) return;
                descontarAtrasosAnteriores = value;
                NotifyOfPropertyChange(() => DescontarAtrasosAnteriores);
            }
        }
    }
}
