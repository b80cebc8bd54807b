using System.CodeDom.Compiler;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;


namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    /// <summary>
    /// Clase de entidad para comunicarse con la plataforma Asesor Desk
    /// </summary>
    public class TrabajadorAsesorDesk : EntityAsesorDesk
    {
        /// <summary>
        /// Cif del Cliente que corresponderá con el CentroTrabajo que tenga asignado
        /// </summary>
        public string CIFCliente { get; set; }
        /// <summary>
        /// Id de Laboral
        /// </summary>
        public int IdLaboral { get; set; }
        /// <summary>
        /// NIF del empleado
        /// </summary>
        public string NIFEmpleado { get; set; }
        /// <summary>
        /// Tipo de Identificación del empleado. 1-NIE 2-NIF 3-Pasaporte 4-Identificación extranjero
        /// </summary>
        public int? TipoIdent { get; set; }
        /// <summary>
        /// Código del empleado. Solo cuando trabajemos con el estándar de Laboral
        /// </summary>
        public string Codigo { get; set; }
        /// <summary>
        /// Nombre del trabajador
        /// </summary>
        public string Nombre { get; set; }
        /// <summary>
        /// Primer apellido del trabajador
        /// </summary>
        public string Apellido1 { get; set; }
        /// <summary>
        /// Segundo apellido del trabajador
        /// </summary>
        public string Apellido2 { get; set; }
        /// <summary>
        /// Dirección completa
        /// </summary>
        public string Direccion { get; set; }
        /// <summary>
        /// Código Postal
        /// </summary>
        public string CodigoPostal { get; set; }
        /// <summary>
        /// Población del empleado
        /// </summary>
        public string Poblacion { get; set; }
        /// <summary>
        /// Mail del empleado
        /// </summary>
        public string Mail { get; set; }
        /// <summary>
        /// Teléfono del empleado
        /// </summary>
        public string Movil { get; set; }
        /// <summary>
        /// NAF del empleado
        /// </summary>
        public string NAF { get; set; }
        /// <summary>
        /// Nacionalidad. Código ISO 3166
        /// </summary>
        public string Nacionalidad { get; set; }
        /// <summary>
        /// País de nacimiento. Código ISO 3166
        /// </summary>
        public string LugarNacimiento { get; set; }
        /// <summary>
        /// Estado civil del empleado
        /// </summary>
        public int? EstadoCivil { get; set; }
        /// <summary>
        /// Fecha de nacimiento
        /// </summary>
        public string FechaNacimiento { get; set; }
        /// <summary>
        /// Código IBAN de la cuenta bancaria
        /// </summary>
        public string IBAN { get; set; }
        /// <summary>
        /// Tipo de contrato. Indefinido, Temporal...
        /// </summary>
        public string TipoContrato { get; set; }
        /// <summary>
        /// Duración del contrato. Obra, servicio,fijo...
        /// </summary>
        public string DuracionContrato { get; set; }
        /// <summary>
        /// Fecha de alta del empleado
        /// </summary>
        public string FechaAltaContrato { get; set; }
        /// <summary>
        /// Fecha de fin del contrato
        /// </summary>
        public string FechaFinContrato { get; set; }
        /// <summary>
        /// Puesto que realiza
        /// </summary>
        public string Puesto { get; set; }
        /// <summary>
        /// Titulación (formación con estándar)
        /// </summary>
        public string Titulacion { get; set; }
        /// <summary>
        /// Grado de la discapacidad
        /// </summary>
        public string GradoDiscapacidad { get; set; }
        /// <summary>
        /// Horas de los contratos semanales
        /// </summary>
        public int? HorasContratoSemanales { get; set; }
        /// <summary>
        /// Horas anuales del contrato
        /// </summary>
        public int? HorasContratoAnuales { get; set; }
        /// <summary>
        /// Tipo de la jornada
        /// </summary>
        public int? TipoJornada { get; set; }
        /// <summary>
        /// Código del Centro de trabajo. 
        /// </summary>
        public string CodigoCentroTrabajo { get; set; }
        /// <summary>
        /// Código del convenio
        /// </summary>
        public string CodigoConvenio { get; set; }
    }
}
