/*
 * Province record with code, name, a CodigoComunidad value and child lists of calendars and towns,
 * all auto-properties without notification.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// Representa el Dto de Provincia
    /// </summary>
    [MapFrom(typeof(Provincia))]
    public class ProvinciaDto : BaseDto
    {
        public ProvinciaDto()
        { }


        public string Codigo { get; set; }
        public string Nombre { get; set; }

        public string CodigoComunidad { get; set; }

        /// <summary>
        /// The constructor creates neither list, so both are null until assigned.
        /// </summary>
        public IList<CalendarioDto> Calendarios { get; set; }
        public IList<PoblacionDto> Poblaciones { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Nombre); 
        }
    }
}
