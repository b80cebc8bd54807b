/*
 * Holds the identification part of a worker record as a change-notifying DTO. Each property keeps
 * a private backing field, and its setter stores and notifies only when object.Equals finds the
 * new value different. SetConvenioColectivo is the one write path that skips that check. Pending
 * changes are reported through AggregatesHasChanges, which adds the nested Domicilio's own change
 * state to the inherited check; no other nested DTO here is consulted.
 */
using System;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Datos de identificación de la ficha de un trabajador: domicilio, sexo y estado civil, centro,
    /// convenio y categoría, puesto, ocupación y mutua.
    /// </summary>
    [MapFrom(typeof(DatosIdentificacion))]
    public class DatosIdentificacionDto : BaseDto
    {
        /// <summary>
        /// Backing fields are written only by the matching setters and by SetConvenioColectivo. All
        /// of them start as null, so every reader must allow for a property that was never set.
        /// </summary>
        private DomicilioDto domicilio;
        private TipoEstadoCivil? estadoCivil;
        private TipoSexo? sexo;
        private CategoriaListDto categoriaConvenio;
        private string puestoTrabajo;
        private string numeroMatricula;
        private CodigoCNODto codigoCNO;
        private string codigoOcupacionProfesional;
        private TrabajadorCentroDto centroTrabajo;
        private ConvenioEmpresaListDto convenioColectivo;
        private string observaciones;
        private MutuaAccidenteDto mutua;
        private string nombreRepresentante;
        private string nifRepresentante;
        private string cargoRepresentante;
        private FileDto logo;
        private PuestoTrabajoDto puestoDeTrabajo;
        private string funciones;
        private AgenciaColocacionDto agenciaColocacion;
        private DateTime? busVenida;
        private DateTime? busVuelta;

        /// <summary>
        /// Every property has the same shape: read the field, return early when object.Equals finds
        /// the value unchanged, otherwise store and then notify. Storing before notifying matters,
        /// because a listener that reads the property during the notification must already see the
        /// new value.
        /// </summary>
        public DomicilioDto Domicilio
        {
            get { return this.domicilio; }
            set
            {
                // For DTO-typed properties the comparison is reference equality unless the DTO
                // type overrides Equals. Assigning null when the field is already null returns
                // early.
                if (Equals(value, this.domicilio)) return;
                this.domicilio = value;
                // The lambda names the property as code rather than as a string, so renaming the
                // property carries the notification along with it.
                this.NotifyOfPropertyChange(() => this.Domicilio);
            }
        }

        public TipoEstadoCivil? EstadoCivil
        {
            get { return this.estadoCivil; }
            set
            {
                // Nullable enums are boxed for the comparison. Null against null counts as equal
                // and does nothing, while null against any member, or two different members,
                // stores and notifies.
                if (Equals(value, this.estadoCivil)) return;
                this.estadoCivil = value;
                this.NotifyOfPropertyChange(() => this.EstadoCivil);
            }
        }

        public TipoSexo? Sexo
        {
            get { return this.sexo; }
            set
            {
                if (Equals(value, this.sexo)) return;
                this.sexo = value;
                this.NotifyOfPropertyChange(() => this.Sexo);
            }
        }

        public CategoriaListDto CategoriaConvenio
        {
            get { return this.categoriaConvenio; }
            set
            {
                if (Equals(value, this.categoriaConvenio)) return;
                this.categoriaConvenio = value;
                this.NotifyOfPropertyChange(() => this.CategoriaConvenio);
            }
        }

        public string PuestoTrabajo
        {
            get { return this.puestoTrabajo; }
            set
            {
                // Strings compare ordinally and case-sensitively, so "abc" replacing "ABC"
                // notifies. Null replacing an empty string also notifies, since the two are not
                // equal.
                if (Equals(value, this.puestoTrabajo)) return;
                this.puestoTrabajo = value;
                this.NotifyOfPropertyChange(() => this.PuestoTrabajo);
            }
        }

        public string NumeroMatricula
        {
            get { return this.numeroMatricula; }
            set
            {
                if (Equals(value, this.numeroMatricula)) return;
                this.numeroMatricula = value;
                this.NotifyOfPropertyChange(() => this.NumeroMatricula);
            }
        }

        public CodigoCNODto CodigoCNO
        {
            get { return this.codigoCNO; }
            set
            {
                if (Equals(value, this.codigoCNO)) return;
                this.codigoCNO = value;
                this.NotifyOfPropertyChange(() => this.CodigoCNO);
            }
        }

        public string CodigoOcupacionProfesional
        {
            get { return this.codigoOcupacionProfesional; }
            set
            {
                if (Equals(value, this.codigoOcupacionProfesional)) return;
                this.codigoOcupacionProfesional = value;
                this.NotifyOfPropertyChange(() => this.CodigoOcupacionProfesional);
            }
        }

        public TrabajadorCentroDto CentroTrabajo
        {
            get { return this.centroTrabajo; }
            set
            {
                if (Equals(value, this.centroTrabajo)) return;
                this.centroTrabajo = value;
                this.NotifyOfPropertyChange(() => this.CentroTrabajo);
            }
        }

        public ConvenioEmpresaListDto ConvenioColectivo
        {
            get { return this.convenioColectivo; }
            set
            {
                // Re-assigning the instance already held returns here without notifying;
                // SetConvenioColectivo is the path that notifies anyway.
                if (Equals(value, this.convenioColectivo)) return;
                this.convenioColectivo = value;
                this.NotifyOfPropertyChange(() => this.ConvenioColectivo);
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

        public MutuaAccidenteDto Mutua
        {
            get { return this.mutua; }
            set
            {
                if (Equals(value, this.mutua)) return;
                this.mutua = value;
                this.NotifyOfPropertyChange(() => this.Mutua);
            }
        }

        public string NombreRepresentante
        {
            get { return this.nombreRepresentante; }
            set
            {
                if (Equals(value, this.nombreRepresentante)) return;
                this.nombreRepresentante = value;
                this.NotifyOfPropertyChange(() => this.NombreRepresentante);
            }
        }

        public string NifRepresentante
        {
            get { return this.nifRepresentante; }
            set
            {
                if (Equals(value, this.nifRepresentante)) return;
                this.nifRepresentante = value;
                this.NotifyOfPropertyChange(() => this.NifRepresentante);
            }
        }

        public string CargoRepresentante
        {
            get { return this.cargoRepresentante; }
            set
            {
                if (Equals(value, this.cargoRepresentante)) return;
                this.cargoRepresentante = value;
                this.NotifyOfPropertyChange(() => this.CargoRepresentante);
            }
        }

        public FileDto Logo
        {
            get { return this.logo; }
            set
            {
                if (Equals(value, this.logo)) return;
                this.logo = value;
                this.NotifyOfPropertyChange(() => this.Logo);
            }
        }

        public PuestoTrabajoDto PuestoDeTrabajo
        {
            get { return this.puestoDeTrabajo; }
            set
            {
                if (Equals(value, this.puestoDeTrabajo)) return;
                this.puestoDeTrabajo = value;
                this.NotifyOfPropertyChange(() => this.PuestoDeTrabajo);
            }
        }

        public string Funciones
        {
            get { return this.funciones; }
            set
            {
                if (Equals(value, this.funciones)) return;
                this.funciones = value;
                this.NotifyOfPropertyChange(() => this.Funciones);
            }
        }

        public AgenciaColocacionDto AgenciaColocacion
        {
            get { return this.agenciaColocacion; }
            set
            {
                if (Equals(value, this.agenciaColocacion)) return;
                this.agenciaColocacion = value;
                this.NotifyOfPropertyChange(() => this.AgenciaColocacion);
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only. Assigning the same instant with a different Kind
        /// returns early, and the stored value keeps its old Kind.
        /// </summary>
        public DateTime? BusVenida
        {
            get { return this.busVenida; }
            set
            {
                if (Equals(value, this.busVenida)) return;
                this.busVenida = value;
                this.NotifyOfPropertyChange(() => this.BusVenida);
            }
        }

        public DateTime? BusVuelta
        {
            get { return this.busVuelta; }
            set
            {
                if (Equals(value, this.busVuelta)) return;
                this.busVuelta = value;
                this.NotifyOfPropertyChange(() => this.BusVuelta);
            }
        }

        /// <summary>
        /// Cambia el convenio y avisa siempre, aunque sea el mismo.
        /// </summary>
        public void SetConvenioColectivo(ConvenioEmpresaListDto convenio)
        {
            // Writes the field directly and skips the setter's equality check. Passing the same
            // reference, or null when the field is already null, still raises the notification.
            this.convenioColectivo = convenio;
            this.NotifyOfPropertyChange(() => this.ConvenioColectivo);
        }

        public override bool AggregatesHasChanges
        {
            // Domicilio is the only nested DTO checked here, and a null Domicilio adds nothing.
            // The nested check runs only when the inherited result is false. Changes inside
            // CentroTrabajo, Mutua, Logo or the other nested DTOs are not examined by this
            // override.
            get { return base.AggregatesHasChanges || (Domicilio != null && Domicilio.HasChangesWithAggregates); }
        }
    }
}
