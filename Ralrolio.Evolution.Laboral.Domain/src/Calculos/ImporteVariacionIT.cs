/*
 * Accumulates the figures of one IT variation within a period: days, company benefit and INSS
 * amounts, guarantee values and contribution bases, plus the per-day ImportePrestacionOGarantia
 * entries behind them. Most amounts come in three forms, a combined value and NoCotizaEnAlta and
 * CotizaEnAlta variants. The class does not tie these forms together, so each one is set
 * separately.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    internal class ImporteVariacionIT
    {
        /// <summary>
        /// Members are internal, so only this assembly reads or writes them.
        /// </summary>
        internal decimal DiasBaja { get; set; }
        internal decimal DiasBajaNatural { get; set; }
        internal decimal PrestacionEmpresa { get; set; }
        internal decimal IndemnizacionINSS { get; set; }
        internal decimal IndemnizacionINSS75 { get; set; }
        internal decimal PrestacionEmpresaNoCotizaEnAlta { get; set; }
        internal decimal IndemnizacionINSSNoCotizaEnAlta { get; set; }
        internal decimal IndemnizacionINSS75NoCotizaEnAlta { get; set; }
        internal decimal PrestacionEmpresaCotizaEnAlta { get; set; }
        internal decimal IndemnizacionINSSCotizaEnAlta { get; set; }
        internal decimal IndemnizacionINSS75CotizaEnAlta { get; set; }
        internal decimal Garantia { get; set; }
        internal decimal DiferenciaGarantia { get; set; }
        internal decimal BRDCC { get; set; }
        internal decimal BRDCP { get; set;}
        internal decimal BCCIncapacidadTemporal { get; set; }
        internal decimal BCPIncapacidadTemporal { get; set; }
        internal decimal BCCIncapacidadTemporalNoCotizaEnAlta { get; set; }
        internal decimal BCPIncapacidadTemporalNoCotizaEnAlta { get; set; }
        internal decimal BCCIncapacidadTemporalCotizaEnAlta { get; set; }
        internal decimal BCPIncapacidadTemporalCotizaEnAlta { get; set; }
        internal VariacionPeriodoIT Variacion { get; set; }
        /// <summary>
        /// No initializer: the list is null until assigned.
        /// </summary>
        internal List<ImportePrestacionOGarantia> ImportesPrestacionesYGarantias { get; set; }
    }
}
