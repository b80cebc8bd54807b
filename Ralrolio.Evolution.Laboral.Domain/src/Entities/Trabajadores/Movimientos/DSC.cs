using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Datos de Subcontratación y Cesión
    /// </summary>
    public class DSC : Entity
    {
        /// <summary>
        /// Cabecera del Segmento DSC (3)
        /// </summary>
        public string CabeceraSegmentoDSC { get; set; }

        /// <summary>
        /// Tipo de subcontratación o cesión. Si esta informado, sólo admite 2 valores:
        /// 	4=Cesión de Trabajadores.
        /// 	8=Embarcaciones Pesqueras.
        /// En el caso de tipo 8 (embarcaciones pesqueras), el campo puede venir informado o no.
        /// </summary>
        public string TipoSubcontratacionCesion { get; set; }

        /// <summary>
        /// Régimen de la Seguridad Social CCC Cesión
        /// </summary>
        public string RegimenCCCCesion { get; set; }

        /// <summary>
        /// CCC Cesión
        /// </summary>
        public string CCCCesion { get; set; }

        /// <summary>
        /// Número NSS Cesión
        /// </summary>
        public string NumeroNSSCesion { get; set; }

        /// <summary>
        /// Tipo de embarcación.
        /// Si informado sólo será 'R'
        /// </summary>
        public string TipoEmbarcacion { get; set; }

        /// <summary>
        /// Identificador de Embarcación
        /// </summary>
        public string IdentificadorEmbarcacion { get; set; }

        /// <summary>
        /// Reservado (141)
        /// </summary>
        public string Reservado { get; set; }
    }
}
