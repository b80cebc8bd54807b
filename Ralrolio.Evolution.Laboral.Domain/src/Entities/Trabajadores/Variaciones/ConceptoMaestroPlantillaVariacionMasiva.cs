/*
 * Persisted code and description pair, listed by PlantillaVariacionMasiva, which keeps only one
 * entry per Codigo.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    public class ConceptoMaestroPlantillaVariacionMasiva : Entity
    {
        protected internal ConceptoMaestroPlantillaVariacionMasiva() { }

        public int Codigo { get; set; }
        public string Descripcion { get; set; }
    }
}
