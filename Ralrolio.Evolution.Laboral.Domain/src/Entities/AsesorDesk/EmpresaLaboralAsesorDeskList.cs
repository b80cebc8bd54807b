using System;
using System.CodeDom.Compiler;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    /// <summary>
    /// Clase que representa los datos de las empresas que se cargarán en el panel izquierdo de la ventana
    /// </summary>
    public class EmpresaLaboralAsesorDeskList : BaseObject
    {
        /// <summary>
        /// NIF/CIF de la empresa
        /// </summary>
        public string NIFCIF { get; set; }
        /// <summary>
        /// Nombre de la Empresa
        /// </summary>
        public string Nombre { get; set; }
        /// <summary>
        /// Teléfono de la empresa (opcional)
        /// </summary>
        public string Telefono { get; set; }
        /// <summary>
        /// Teléfono móvil de la empresa (opcional)
        /// </summary>
        public string Movil { get; set; }
        /// <summary>
        /// Mail de la empresa (opcional)
        /// </summary>
        public string Mail { get; set; }
        /// <summary>
        /// Programa asignado a la empresa. Nominas por ejemplo
        /// </summary>
        public string Programas { get; set; }
        /// <summary>
        /// Fecha de expiración de la licencia
        /// </summary>
        public DateTime? FcValidez { get; set; }
    }
}
