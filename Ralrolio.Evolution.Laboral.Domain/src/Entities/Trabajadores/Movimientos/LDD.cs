using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Localidad del Domicilio del Trabajador
    /// </summary>
    public class LDD : Entity
    {
        /// <summary>
        /// Cabecera del Segmento LDD (3)
        /// </summary>
        public string CabeceraSegmentoLDD { get; set; }

        /// <summary>
        /// Código Postal.
        ///	Obligatorio si es residente en territorio nacional.
        ///	Prohibido si es extranjero
        /// </summary>
        public string CodigoPostal { get; set; }

        /// <summary>
        /// Localidad.
        /// </summary>
        public string Localidad { get; set; }

        /// <summary>
        /// Provincia.
        /// </summary>
        public string Provincia { get; set; }

        /// <summary>
        /// (TX 30) Mensaje que recibirá el ciudadano en el caso de informarse el campo TELEFONO con el número del móvil y opción a la recepción de SMS.
        /// </summary>
        public string MensajeSMS { get; set; }

        /// <summary>
        /// (TX 6). Prefijo internacional del país del teléfono móvil.
        /// </summary>
        public string PrefijoInternacionalPais { get; set; }

        /// <summary>
        /// Reservado (100).
        /// </summary>
        public string Reservado { get; set; }
    }
}
