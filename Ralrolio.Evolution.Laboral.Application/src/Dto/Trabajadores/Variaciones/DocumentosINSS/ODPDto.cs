using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmento ODP: otros datos de los partes.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(ODP))]
    public class ODPDto : BaseDto
    {
        public string CabeceraSegmentoODP
        {
            get { return "ODP"; }
        }

        public DateTime? FechaParteConfirmacion { get; set; }

        public int NumeroParteConfirmacion { get; set; }

        public int? EntidadAseguradoraIT { get; set; }

        public DateTime? FechaCambioEntidadAseguradoraIT { get; set; }

        public DateTime? FechaCumplimiento365Dias { get; set; }

        public bool? UltimoParteConfirmacionTraslado { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoODP
                + FechaParteConfirmacion.ValorSiltra()
                + NumeroParteConfirmacion.ToString()
                + EntidadAseguradoraIT.SafeString()
                + FechaCambioEntidadAseguradoraIT.ValorSiltra()
                + FechaCumplimiento365Dias.ValorSiltra()
                + UltimoParteConfirmacionTraslado.ValorSiltraNullable()
                + Reservado.Safe();
        }
    }
}
