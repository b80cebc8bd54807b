using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Datos de Régimen Especial Agrario
    /// </summary>
    public class DRA : Entity
    {
        /// <summary>
        /// Cabecera del Segmento DRA (3)
        /// </summary>
        public string CabeceraSegmentoDRA { get; set; }

        /// <summary>
        /// Año.
        /// </summary>
        public int Anyo { get; set; }

        /// <summary>
        /// Mes.
        /// </summary>
        public int Mes { get; set; }

        /// <summary>
        /// Día.
        /// </summary>
        public string Dia { get; set; }

        /// <summary>
        /// Fecha Real consolidada.
        /// Solo obligatoria si las prácticas no fueron
        /// previstas y el trabajador pide consolidar
        /// las previstas como efectivas
        /// </summary>
        public Nullable<DateTime> FechaRealConsolidada { get; set; }

        /// <summary>
        /// Nueva Fecha Real.
        /// Solo obligatoria si las prácticas no fueron
        /// previstas y el trabajador pide modificar
        /// las fechas de prácticas efectivas.
        /// </summary>
        public Nullable<DateTime> NuevaFechaReal { get; set; }

        /// <summary>
        /// Días efectivos de prácticas
        /// </summary>
        public int DiasEfectivosPracticas { get; set; }

        /// <summary>
        /// Días previstos de prácticas del ITAT.
        /// </summary>
        public int DiasPrevistosPracticasITAT { get; set; }

        /// <summary>
        /// Días previstos de prácticas del Pago Directo.
        /// </summary>
        public int DiasPrevistosPracticasPagoDirecto { get; set; }

        /// <summary>
        /// Indicativo de práctica.
        /// A = Añadir Prácticas.
        /// M = Modificar Prácticas.
        /// T = Modificar total Prácticas.
        /// D = Consolidar prácticas iniciales o sustituidas.
        /// </summary>
        public string IndicativoPracticas { get; set; }

        /// <summary>
        /// Reservado (99).
        /// </summary>
        public string Reservado { get; set; }
    }
}
