using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Domicilio
    /// </summary>
    public class DOM : Entity
    {
        /// <summary>
        /// Cabecera del segmento DOM (3)
        /// </summary>
        public string CabeceraSegmentoDOM { get; set; }

        /// <summary>
        /// Tipo de Domicilio.
        ///     1=Habitual.
        ///     2=Conviviente.
        ///     3=Asociación, ídem colegio, etc. Siempre para desempleados.
        ///     9=Exterior.
        /// </summary>
        public string TipoDomicilio { get; set; }

        /// <summary>
        /// Tipo de vía pública.
        /// </summary>
        public string TipoVia { get; set; }

        /// <summary>
        /// Nombre de la vía.
        /// </summary>
        public string NombreVia { get; set; }

        /// <summary>
        /// Número.
        /// </summary>
        public string Numero { get; set; }

        /// <summary>
        /// Bis.
        /// Lo que venga tras el número y tenga valor.
        /// </summary>
        public string Bis { get; set; }

        /// <summary>
        /// Bloque.
        /// </summary>
        public string Bloque { get; set; }

        /// <summary>
        /// Escalera.
        /// </summary>
        public string Escalera { get; set; }

        /// <summary>
        /// Piso.
        /// Se transmite Txt codificado.
        /// </summary>
        public string Piso { get; set; }

        /// <summary>
        /// Puerta.
        /// Se transmite Txt codificado.
        /// </summary>
        public string Puerta { get; set; }

        /// <summary>
        /// Teléfono de contacto.
        /// </summary>
        public string Telefono { get; set; }

        /// <summary>
        /// Reservado (119)
        /// </summary>
        public string Reservado { get; set; }
    }
}
