/*
 * Seeds TitulacionAcademica entities entirely through inherited CsvPopulater behaviour, with no
 * overrides or custom mappings.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    using Core.Infraestructure.Data.Populaters;

    internal class TitulacionAcademicaPopulater : CsvPopulater<TitulacionAcademica>
    {
    }
}
