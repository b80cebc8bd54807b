using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Explotación/Clave
    /// </summary>
    public class EXC : Entity
    {
        /// <summary>
        /// Cabecera del segmento EXC (3)
        /// </summary>
        public string CabeceraSegmentoEXC { get; set; }

        /// <summary>
        /// Tipo de Explotación.
        /// 0=No aplicable/Sólo Url Escrita.
        /// 1=Explotación/Código.
        /// 2=Centro de Trabajo.
        /// 3=Número de Colegio Profesional.
        /// 4=Cuenta de Cotización Agraria.
        /// 5=Sección Especial del Régimen Especial de la Minería del Carbón.
        /// 6=Nº Inscripción Empresa Aseo.
        /// 7=Código Cuenta Cotizac Empresa
        /// 8=Código del REMAR
        /// 9=Clave Trad./Moleculas/Autónomos/Pequeñas Espec.
        /// </summary>
        public string TipoExplotacion { get; set; }

        /// <summary>
        /// Denominación Explotación.
        /// </summary>
        public string DenominacionExplotacion { get; set; }

        /// <summary>
        /// Reservado (51)
        /// </summary>
        public string Reservado { get; set; }
    }
}
