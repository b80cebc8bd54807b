using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Datos de Empresario y Autónomo (según R.D. 297/19)
    /// </summary>
    public class EAU : Entity
    {
        /// <summary>
        /// Cabecera del Segmento EAU (3)
        /// </summary>
        public string CabeceraSegmentoEAU { get; set; }

        /// <summary>
        /// NAF del empresario o autónomo asegurado. Tiene un formato específico:
		/// FF/PPPPPPPPPPP/CC, donde FF es una letra Provincia, P son 11 dígitos
		/// de número de afiliación y CC son dos dígitos de control.
        /// </summary>
        public string Naf { get; set; }

        /// <summary>
        /// Tipo identificador del Empresario o Autónomo.
        /// Libre - consultar documentación (10)
        /// </summary>
        public string TipoIdentificador { get; set; }

        /// <summary>
        /// Alfaclave o Número de identificación del Empresario o Autónomo.
        /// </summary>
        public string Alfaclave { get; set; }

        /// <summary>
        /// Régimen de seguridad social. Ver situaciones posibles en Anexo XIV: Regímenes
        /// y Colectivos de la Seguridad Social. Solo puede ser:
        /// 0111 - Régimen General
        /// 0521 - Trabajador autónomo del sector agrario
        /// 0782 - Trabajadores por cuenta propia EAUs
        /// 0941 - Minero de interior
        /// 1121 - Trabajador autónomo del régimen especial del mar del sector pesquero
        /// </summary>
        public string RegimenSeguridadSocial { get; set; }

        /// <summary>
        /// Reservado (39)
        /// </summary>
        public string Reservado { get; set; }
    }
}
