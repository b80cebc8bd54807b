/*
 * Builds one fixed-width text segment from values mapped from a DBA entity. ToString concatenates
 * the header, the cause, two zero-padded numbers, two dates formatted by ValorSiltra, a
 * zero-padded type code and the 33-space reserved tail, in that fixed order.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
	[MapFrom(typeof(DBA))]
    public class DBADto : BaseDto
	{
        public string CabeceraSegmentoDBA { get; set; }
        public string CausaBaseAdicional { get; set; }
		public int? RetribucionesAnualesPrevistas { get; set; }
		public int? HorasTrabajoAnualesPrevistas { get; set; }
		public DateTime? FechaHasta { get; set; }

        public TipoInformacionEnum? TipoInformacion { get; set; }
        public DateTime? FechaDesdeTipoInformacion { get; set; }

        /// <summary>
        /// Always 33 spaces, filling the reserved tail of the fixed-width segment.
        /// </summary>
        public string Reservado
        {
            get { return string.Empty.PadLeft(33); }
        }

        public override string ToString()
        {
            // Field order and widths set each value's position. PadLeft only pads and never
            // truncates, so 1500 retributions becomes "00001500", but a nine-digit value would
            // widen the segment and shift every later field. The strings are appended unpadded, so
            // they must already have the expected length.
            var membrete = CabeceraSegmentoDBA +                                                                           
                            (CausaBaseAdicional) +
                            (RetribucionesAnualesPrevistas.Safe().ToString().PadLeft(8,'0')) +
                            (HorasTrabajoAnualesPrevistas.Safe().ToString().PadLeft(4, '0')) +
                            (FechaHasta).ValorSiltra() +
                            ((int?)(TipoInformacion)).Safe().ToString().PadLeft(3, '0') +
                            (FechaDesdeTipoInformacion).ValorSiltra() +
                            Reservado;



            return membrete;
        }
	}
}
