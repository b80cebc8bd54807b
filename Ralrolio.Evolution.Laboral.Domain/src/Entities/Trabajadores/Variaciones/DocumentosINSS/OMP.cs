using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Otros Datos de Maternidad/Paternidad (según R.D. 297/19)
    /// </summary>
    public class OMP : Entity
    {
        /// <summary>
        /// Cabecera del Segmento OMP (3)
        /// </summary>
        public string CabeceraSegmentoOMP { get; set; }

        /// <summary>
        /// Modalidad de Contrato.
        ///	1= Con contrato de trabajo a tiempo completo jornada habitual.
        ///	2= Con contrato de trabajo a tiempo completo jornada a tiempo parcial.
        ///	3= Con contrato de trabajo a tiempo parcial.
        ///	4= Con contrato de trabajo discontinuo.
        ///	5= Resto de Contratos.
        /// </summary>
        public ModalidadContratoOMPEnum ModalidadContrato { get; set; }

        /// <summary>
        /// Modalidad de Cotización.
        ///	1= Trabajadores contratados a tiempo completo con contrato indefinido durante todo
        ///	el año.
        ///	6= Trabajadores contratados a tiempo parcial con contrato indefinido durante todo el
        ///	año.
        ///	7= Trabajadores contratados en jornada a tiempo completo con contrato eventual O a
        ///	tiempo parcial y con contrato temporal.
        ///	8= Trabajadores contratados a tiempo completo, o parcial,
        ///	para la prestación de servicios consistentes en la realización de
        ///	encuestas, trabajo de campo y otras actividades análogas
        ///</summary>
        public ModalidadCotizacionOMPEnum ModalidadCotizacion { get; set; }

        /// <summary>
        /// Fecha del último día del trabajo previo a la situación de riesgo durante el embarazo
        /// </summary>
        public DateTime FechaUltimoDiaTrabajoPrevioDescanso { get; set; }

        /// <summary>
        /// Fecha prevista de finalización del contrato de trabajo
        /// </summary>
        public Nullable<DateTime> FechaPrevistaFinalizacionContratoTrabajo { get; set; }

        /// <summary>
        /// Reservado (134)
        /// </summary>
        public string Reservado { get; set; }
    }
}
