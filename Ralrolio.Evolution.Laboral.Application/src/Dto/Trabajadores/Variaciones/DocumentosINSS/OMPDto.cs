using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmento OMP: otros datos de maternidad, paternidad o cuidado del menor.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(OMP))]
    public class OMPDto : BaseDto
    {
        public string CabeceraSegmentoOMP
        {
            get { return "OMP"; }
        }

        public ModalidadContratoOMPEnum ModalidadContrato { get; set; }

        public ModalidadCotizacionOMPEnum ModalidadCotizacion { get; set; }

        public DateTime FechaUltimoDiaTrabajoPrevioDescanso { get; set; }

        public DateTime? FechaPrevistaFinalizacionContratoTrabajo { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoOMP
                + ModalidadContrato.GetStringValue()
                + ModalidadCotizacion.GetStringValue()
                + FechaUltimoDiaTrabajoPrevioDescanso.ValorSiltra()
                + FechaPrevistaFinalizacionContratoTrabajo.ValorSiltra()
                + Reservado.Safe();
        }
    }
}
