/*
 * Holds the ODI segment of an INSS temporary-incapacity document and turns it into its text
 * record. ToString joins the fixed header with each field in declared order, and Clone copies the
 * values for a new segment. Fields are read only when ToString runs, so the record shows whatever
 * was set last. Nothing is validated here.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmento ODI: otros datos de la incapacidad temporal.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(ODI))]
    public class ODIDto : BaseDto
    {
        /// <summary>
        /// The header is constant and has no setter, so Clone has nothing to copy for it and it
        /// always leads the record.
        /// </summary>
        public string CabeceraSegmento
        {
            get { return "ODI"; }
        }

        /// <summary>
        /// Like the other nullable codes, a null value adds an empty string in ToString rather than
        /// a blank of fixed width, so every later field starts earlier in the record.
        /// </summary>
        public EntidadEmisoraEnum? EntidadEmisora { get; set; }

        public SituacionTrabajadorEnum? SituacionTrabajador { get; set; }

        public string NumeroTarjetaSanitaria { get; set; }

        public TipoProcesoEnum? TipoProceso { get; set; }

        public DateTime? FechaBajaProcesoAnterior { get; set; }

        public DateTime? FechaBajaProcesoInicial { get; set; }

        public TipoAccidenteEnum? TipoAccidente { get; set; }

        public TipoAsistenciaEnum? TipoAsistencia { get; set; }

        public DateTime? FechaSiguienteRevisionMedica { get; set; }

        /// <summary>
        /// ToString writes only Codigo of this object, and nothing at all when the object is null.
        /// </summary>
        public CodigoCNODto OcupacionCNO { get; set; }

        public ModalidadContratoFDIEnum? ModalidadContrato { get; set; }

        public string Reservado { get; set; }

        /// <summary>
        /// The order of the terms is the order of the fields in the record, so moving a term moves
        /// that field in the output.
        /// </summary>
        public override string ToString()
        {
            return CabeceraSegmento
                + (EntidadEmisora.HasValue ? EntidadEmisora.Value.GetStringValue() : string.Empty)
                + (SituacionTrabajador.HasValue ? SituacionTrabajador.Value.GetStringValue() : string.Empty)
                + NumeroTarjetaSanitaria.Safe()
                + (TipoProceso.HasValue ? TipoProceso.Value.GetStringValue() : string.Empty)
                + FechaBajaProcesoAnterior.ValorSiltra()
                + FechaBajaProcesoInicial.ValorSiltra()
                + (TipoAccidente.HasValue ? TipoAccidente.Value.GetStringValue() : string.Empty)
                + (TipoAsistencia.HasValue ? TipoAsistencia.Value.GetStringValue() : string.Empty)
                + FechaSiguienteRevisionMedica.ValorSiltra()
                + (OcupacionCNO != null ? OcupacionCNO.Codigo.Safe() : string.Empty)
                + (ModalidadContrato.HasValue ? ModalidadContrato.Value.GetStringValue() : string.Empty)
                + Reservado.Safe();
        }

        /// <summary>
        /// A new, unsaved segment with the same values.
        /// </summary>
        public ODIDto Clone()
        {
            // OcupacionCNO is assigned by reference, so the copy and the original share one
            // CodigoCNODto, and a change made to it through either one shows in both.
            return new ODIDto
            {
                EntidadEmisora = EntidadEmisora,
                SituacionTrabajador = SituacionTrabajador,
                NumeroTarjetaSanitaria = NumeroTarjetaSanitaria,
                TipoProceso = TipoProceso,
                FechaBajaProcesoAnterior = FechaBajaProcesoAnterior,
                FechaBajaProcesoInicial = FechaBajaProcesoInicial,
                TipoAccidente = TipoAccidente,
                TipoAsistencia = TipoAsistencia,
                FechaSiguienteRevisionMedica = FechaSiguienteRevisionMedica,
                OcupacionCNO = OcupacionCNO,
                ModalidadContrato = ModalidadContrato,
                Reservado = Reservado
            };
        }
    }
}
