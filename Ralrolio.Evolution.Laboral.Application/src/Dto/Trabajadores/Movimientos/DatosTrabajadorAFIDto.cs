using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmentos de un trabajador dentro de un movimiento de afiliación; each one that is set is
    /// written as its own record.
    /// </summary>
    [MapFrom(typeof(DatosTrabajadorAFI))]
    public class DatosTrabajadorAFIDto : BaseDto
    {
        public TRADto Trabajador { get; set; }

        public AYNDto ApellidosNombre { get; set; }

        public DOMDto Domicilio { get; set; }

        public LDDDto LocalidadDomicilio { get; set; }

        public FABDto FechasAltaBaja { get; set; }

        public DAMDto DatosAsociadosMovimiento { get; set; }

        public ODLDto OtrosDatosLaborables { get; set; }

        public OTDDto OtrosDatos { get; set; }

        public DBADto DatosBasesAdicionales { get; set; }

        public DSCDto DatosSubcontratacionCesion { get; set; }

        public DRADto DatosRegimenEspecialAgrario { get; set; }

        public FCTDto FechasControlTrabajadores { get; set; }
    }
}
