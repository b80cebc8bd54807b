using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Documento para el INSS (fichero FDI) de un periodo de incapacidad temporal, maternidad o
    /// riesgo: la empresa, los datos del trabajador, la acción comunicada y su estado.
    /// </summary>
    [MapFrom(typeof(FDI))]
    public class FDIDto : BaseDto
    {
        public EMPDto IdentificadorEmpresa { get; set; }

        public DatosTrabajadorFDIDto DatosTrabajador { get; set; }

        public EstadoEnum Estado { get; set; }

        public AccionINSSEnum Accion { get; set; }

        /// <summary>
        /// Gives a new document the action that opens the kind of period it belongs to (a
        /// maternity or paternity leave, a risk during pregnancy, or else a temporary incapacity)
        /// and the worker data block that the action's segments are written into.
        /// </summary>
        public void SetAccion(VariacionPeriodoITDto variacion, FichaDto ficha)
        {
            if (DatosTrabajador == null)
                DatosTrabajador = new DatosTrabajadorFDIDto();

            if (variacion != null && variacion.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad)
                Accion = AccionINSSEnum.ACM;
            else if (variacion != null && variacion.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo)
                Accion = AccionINSSEnum.ARE;
            else
                Accion = AccionINSSEnum.PB;
        }
    }
}
