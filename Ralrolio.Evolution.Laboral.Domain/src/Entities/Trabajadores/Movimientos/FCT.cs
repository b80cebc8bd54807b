using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Fechas de control a nivel de trabajador
    /// (Situaciones determinadas de afiliación).
    ///	Un mismo trabajador no pueden estar dado de alta en más de un CCC con en
    ///	simultaneo
    /// </summary>
    public class FCT : Entity
    {
        /// <summary>
        /// Cabecera del segmento FCT (3)
        /// </summary>
        public string CabeceraSegmentoFCT { get; set; }

        /// <summary>
        /// Tipo de situación adicional de la afiliación:
        ///	1-Exención. Deducción Autónomos 50%
        ///	2-Incorporación Socios Trabajo SAL y cuidado hijos
        ///	3-Extranjeros
        ///	4-Exención. Deducción Autónomos 100%
        ///	5-Liquidación de Vacaciones
        ///	6-Liquidación de Vacaciones II
        ///	7-Bonificación Socios Trabajo SAL (a partir de 36 meses)
        ///	8-Parcial Extinto Compatibilidad Trabajo y Jubilación
        ///	9-Exención. Cuota FOGASA (Empresas microempresas y autónomos)
        /// </summary>
        public string TipoSituacionAdicionalAfiliacion { get; set; }

        /// <summary>
        /// Porcentaje de jornada de trabajo que el trabajador efectúa bajo la modalidad de compatibilidad
        /// entre trabajo y jubilación.
        /// </summary>
        public string Porcentaje { get; set; }

        /// <summary>
        /// Fecha fin de vacaciones.
        /// </summary>
        public Nullable<DateTime> FechaFinVacaciones { get; set; }

        /// <summary>
        /// Desde.
        /// </summary>
        public Nullable<DateTime> FechaDesde { get; set; }

        /// <summary>
        /// Hasta
        /// </summary>
        public Nullable<DateTime> FechaHasta { get; set; }

        /// <summary>
        /// Desde, Nueva.
        /// </summary>
        public Nullable<DateTime> FechaDesdeNueva { get; set; }

        /// <summary>
        /// Hasta, Nueva.
        /// </summary>
        public Nullable<DateTime> FechaHastaNueva { get; set; }

        /// <summary>
        /// De os campos FPR son fechas validas entre 01/01/2005 y la fecha actual.
        /// Validar que contienen fecha presentacion
        /// </summary>
        public Nullable<DateTime> FechaPresentacion { get; set; }

        /// <summary>
        /// Fecha efecto ASSC
        /// </summary>
        public Nullable<DateTime> FechaEfectoAlta { get; set; }

        /// <summary>
        /// Indicativo SAA:
        ///	Blanco=No es SAA
        ///	E=Es SAA
        ///	B=Es SAA y requiere Baja
        /// </summary>
        public string IndicativoSAA { get; set; }

        /// <summary>
        /// Reservado (135)
        /// </summary>
        public string Reservado { get; set; }
    }
}
