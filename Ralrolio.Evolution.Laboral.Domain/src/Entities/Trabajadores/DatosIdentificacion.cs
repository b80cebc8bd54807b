/*
 * Holds a set of identification and employment data as one entity: address, civil status, sex,
 * agreement category, workplace, collective agreement, insurer, representative, logo, job post and
 * levels. The job post is stored twice, as free text and as a linked entity. WithPuestoTrabajo
 * sets the linked one, and GetPuestoTrabajo decides which of the two is returned.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    public class DatosIdentificacion : Entity
    {
        /// <summary>
        /// Protected internal, so only code in this assembly or a derived type can create an
        /// instance.
        /// </summary>
        protected internal DatosIdentificacion()
        {
        }

        public virtual Domicilio Domicilio { get; set; }
        
        public TipoEstadoCivil? EstadoCivil { get; set; }

        public TipoSexo? Sexo { get; set; }

        public virtual Categoria CategoriaConvenio { get; set; }
        

        /// <summary>
        /// Free-text job post, kept apart from the linked PuestoDeTrabajo entity; GetPuestoTrabajo
        /// falls back to it.
        /// </summary>
        public string PuestoTrabajo { get; set; }

        public string NumeroMatricula { get; set; }
        
        [Clonable]
        public virtual CodigoCNO CodigoCNO { get; set; }
        
        public string CodigoOcupacionProfesional { get; set; }
        

        public virtual Centro CentroTrabajo { get; set; }

        public virtual ConvenioEmpresa ConvenioColectivo { get; set; }

        public string Observaciones { get; set; }
        [Clonable]
        public virtual MutuaAccidente Mutua { get; set; }

        public string NombreRepresentante { get; set; }
        public string NifRepresentante { get; set; }
        public string CargoRepresentante { get; set; }

        public virtual File Logo { get; set; }
        
        public virtual PuestoTrabajo PuestoDeTrabajo { get; set; }
        public string Funciones { get; set; }
        public TipoEmpleado TipoEmpleado { get; set; }
        public TipoNivel Nivel1 { get; set; }
        public TipoNivel Nivel2 { get; set; }
        public TipoNivel Nivel3 { get; set; }
        public TipoNivel Nivel4 { get; set; }
        public TipoNivel Nivel5 { get; set; }
        
        #region [Getter/Setter]

        /// <summary>
        /// Sets only the linked post and leaves the free text unchanged; returning this allows
        /// chained calls.
        /// </summary>
        public DatosIdentificacion WithPuestoTrabajo(PuestoTrabajo puestoTrabajo)
        {
            PuestoDeTrabajo = puestoTrabajo;
            return this;
        }

        /// <summary>
        /// With the flag set, the free text is always returned. Otherwise a linked post with
        /// Descripcion "Soldador" wins over free text "x", and a missing post or empty description
        /// falls back to "x".
        /// </summary>
        public string GetPuestoTrabajo(bool puestoTrabajoLibre = false)
        {
            if (puestoTrabajoLibre) return PuestoTrabajo.Safe();
            if (PuestoDeTrabajo != null && !string.IsNullOrEmpty(PuestoDeTrabajo.Descripcion))
                return PuestoDeTrabajo.Descripcion.ToString();
            return PuestoTrabajo.Safe();
        }

        public virtual AgenciaColocacion AgenciaColocacion { get; set; }
        
        /// <summary>
        /// Nullable, so a missing time is stored as null rather than a default date.
        /// </summary>
        public DateTime? BusVenida { get; set; }
        
        public DateTime? BusVuelta { get; set; }
        
        #endregion
    }
}
