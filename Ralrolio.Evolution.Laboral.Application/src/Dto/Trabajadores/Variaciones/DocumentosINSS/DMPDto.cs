using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmento DMP: datos de maternidad, paternidad o cuidado del menor.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(DMP))]
    public class DMPDto : BaseDto
    {
        public string CabeceraSegmentoDMP
        {
            get { return "DMP"; }
        }

        public AccionINSSEnum Accion { get; set; }

        public MotivoMaternidadPaternidadEnum Motivo { get; set; }

        public DateTime? FechaInicioDescanso { get; set; }

        public DateTime? FechaFinDescanso { get; set; }

        public IndicadorEmpleadoPublicoEnum? IndicadorEmpleadoPublico { get; set; }

        public DateTime? FechaInicioPermisoCargoEmpresaPublica { get; set; }

        public DateTime? FechaFinPermisoCargoEmpresaPublica { get; set; }

        public TipoContratoINSSEnum? TipoContrato { get; set; }

        public bool? IndicativoImpresion { get; set; }

        public DateTime? FechaFinCuartaSemana { get; set; }

        public DateTime? FechaInicioQuintaSemana { get; set; }

        public DateTime? FechaFinQuintaSemana { get; set; }

        public int? CoeficienteTiempoParcial { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoDMP
                + Accion.GetStringValue()
                + Motivo.GetStringValue()
                + FechaInicioDescanso.ValorSiltra()
                + FechaFinDescanso.ValorSiltra()
                + (IndicadorEmpleadoPublico.HasValue ? IndicadorEmpleadoPublico.Value.GetStringValue() : string.Empty)
                + FechaInicioPermisoCargoEmpresaPublica.ValorSiltra()
                + FechaFinPermisoCargoEmpresaPublica.ValorSiltra()
                + TipoContrato.GetStringValue()
                + IndicativoImpresion.ValorSiltraNullable()
                + FechaFinCuartaSemana.ValorSiltra()
                + FechaInicioQuintaSemana.ValorSiltra()
                + FechaFinQuintaSemana.ValorSiltra()
                + CoeficienteTiempoParcial.SafeString()
                + Reservado.Safe();
        }
    }
}
