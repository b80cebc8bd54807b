using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Datos Económicos (según R.D. 297/19)
    /// </summary>
    public class DEC : Entity
    {
        /// <summary>
        /// Cabecera del Segmento DEC (3)
        /// </summary>
        public string CabeceraSegmentoDEC { get; set; }

        /// <summary>
        /// Base de cotización del trabajador, o las que correspondan a la TGSS de acuerdo al
        /// IT que se esté tramitando.
        /// </summary>
        public Nullable<decimal> BaseCotizacion { get; set; }

        /// <summary>
        /// Obligatorio cumplimentar en partes de confirmación (las últimas seis bases de cotizaciones al
        /// 365) y en los partes de recaida (las seis bases de cotizaciones inmediatamente anteriores al
        /// día primero del mes en el que se produjo la última baja))
        /// </summary>
        public Nullable<decimal> SumaBasesCotizacion { get; set; }

        /// <summary>
        /// Parte entera del importe de las cotizaciones correspondientes al año anterior
        /// (devengadas pero no liquidadas) por conceptos: Horas extras, No aplicable
        /// </summary>
        public Nullable<decimal> CotizacionAnyoAnteriorHorasExtras { get; set; }

        /// <summary>
        /// Parte entera del importe de las cotizaciones correspondientes al año anterior
        /// (devengadas pero no liquidadas) por conceptos: Otros conceptos, No aplicable
        /// </summary>
        public Nullable<decimal> CotizacionAnyoAnteriorOtrosConceptos { get; set; }

        /// <summary>
        /// Indicativo de carencia:
        ///     C .- Período de carencia cumplido durante la vigencia de la relación laboral.
        ///     S .- Período de carencia adicional cumplido durante la vigencia de la relación laboral.
        ///     T .- Período de carencia cumplido con cotizaciones de períodos anteriores al alta.
        ///     N .- No ha acreditado carencia.
        /// </summary>
        public string Carencia { get; set; }

        /// <summary>
        /// Days paid in the month that goes with BaseCotizacion. Null means the field was not
        /// filled, which is different from zero days.
        /// </summary>
        public Nullable<int> DiasCotizadosMes { get; set; }

        /// <summary>
        /// Total days behind SumaBasesCotizacion. Keep it consistent with the same six bases that
        /// are summed there.
        /// </summary>
        public Nullable<int> SumaDiasCotizados { get; set; }

        /// <summary>
        /// Days that belong to CotizacionAnyoAnteriorHorasExtras. Leave it null whenever that
        /// amount is null.
        /// </summary>
        public Nullable<int> DiasCotizadosAnyoAnteriorHorasExtras { get; set; }

        /// <summary>
        /// Days that belong to CotizacionAnyoAnteriorOtrosConceptos. Leave it null whenever that
        /// amount is null.
        /// </summary>
        public Nullable<int> DiasCotizadosAnyoAnteriorOtrosConceptos { get; set; }

        /// <summary>
        /// Reservado (134)
        /// </summary>
        public string Reservado { get; set; }
    }
}
