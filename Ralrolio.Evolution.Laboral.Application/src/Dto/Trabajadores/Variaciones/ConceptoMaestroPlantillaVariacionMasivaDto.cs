/*
 * Names a master salary concept of a bulk-variation template by its integer Codigo and its
 * Descripcion.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones
{
    /// <summary>
    /// Concepto salarial maestro de una plantilla de variaciones masivas.
    /// </summary>
    [MapFrom(typeof(ConceptoMaestroPlantillaVariacionMasiva))]
    public class ConceptoMaestroPlantillaVariacionMasivaDto : BaseDto
    {
        public int Codigo { get; set; }

        public string Descripcion { get; set; }

        public override string ToString()
        {
            // Codigo is an int and prints without padding, so Codigo 5 with Descripcion "X" gives
            // "5 - X".
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
