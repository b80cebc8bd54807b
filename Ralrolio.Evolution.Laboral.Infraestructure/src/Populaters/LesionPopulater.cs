/*
 * Seeds Lesion entities using CsvPopulater's behaviour unchanged, with no custom column mappings
 * or overrides.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DatosParte;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    internal class LesionPopulater : CsvPopulater<Lesion>
    { 
    }
}
