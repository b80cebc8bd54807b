using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmento DIT: datos de la incapacidad temporal.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(DIT))]
    public class DITDto : BaseDto
    {
        public string CabeceraSegmentoDIT
        {
            get { return "DIT"; }
        }

        public AccionINSSEnum Accion { get; set; }

        public CausaAltaINSSEnum? CausaAlta { get; set; }

        public ContingenciaEnum Contingencia { get; set; }

        public DateTime? FechaBaja { get; set; }

        public DateTime? FechaAlta { get; set; }

        public DateTime? FechaATEP { get; set; }

        public string NumeroColegiado { get; set; }

        public string CodigoIdentificacionAreaSanitaria { get; set; }

        public int? DiasProbablesBaja { get; set; }

        public string Reservado1 { get; set; }

        public string CategoriaProfesional { get; set; }

        public bool? Recaida { get; set; }

        public string Reservado2 { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoDIT
                + Accion.GetStringValue()
                + (CausaAlta.HasValue ? CausaAlta.Value.GetStringValue() : string.Empty)
                + Contingencia.GetStringValue()
                + FechaBaja.ValorSiltra()
                + FechaAlta.ValorSiltra()
                + FechaATEP.ValorSiltra()
                + NumeroColegiado.Safe()
                + CodigoIdentificacionAreaSanitaria.Safe()
                + DiasProbablesBaja.SafeString()
                + Reservado1.Safe()
                + CategoriaProfesional.Safe()
                + Recaida.ValorSiltraNullable()
                + Reservado2.Safe();
        }

        /// <summary>
        /// A new, unsaved segment with the same values.
        /// </summary>
        public DITDto Clone()
        {
            return new DITDto
            {
                Accion = Accion,
                CausaAlta = CausaAlta,
                Contingencia = Contingencia,
                FechaBaja = FechaBaja,
                FechaAlta = FechaAlta,
                FechaATEP = FechaATEP,
                NumeroColegiado = NumeroColegiado,
                CodigoIdentificacionAreaSanitaria = CodigoIdentificacionAreaSanitaria,
                DiasProbablesBaja = DiasProbablesBaja,
                Reservado1 = Reservado1,
                CategoriaProfesional = CategoriaProfesional,
                Recaida = Recaida,
                Reservado2 = Reservado2
            };
        }
    }
}
