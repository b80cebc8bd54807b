using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmento para Mensajes a ventanilla (según R.D. 297/19)
    /// </summary>
    public class TXT : Entity
    {
        /// <summary>
        /// Cabecera del Segmento TXT (3)
        /// </summary>
        public string CabeceraSegmentoTXT { get; set; }

        /// <summary>
        /// Normativa aplicable en el caso de que el trabajador sea funcionario y esté acogido por
        /// una clase de mutualidad, alternativo a la seguridad social:
        /// 	01 RD 1136/2002 MUFACE (funcionarios de la AGE y RESTO)
        /// 	02 RD 375/2003 ISFAS (Fuerzas Armadas)
        /// 	03 LORAP Art 93 CCMMP (funcionarios de la AGE)
        /// </summary>
        public string OtraNormaEBEP { get; set; }
    }
}
