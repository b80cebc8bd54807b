using System.Linq;
using AutoMapper;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// How a saved template reads back into its DTO: each column's position (the entity's Orden) is
    /// the DTO's Columna, and the columns come in that order.
    /// </summary>
    public class PlantillaListadoDeCalculosProfile : Profile
    {
        public PlantillaListadoDeCalculosProfile()
        {
            CreateMap<PlantillaListadoDeCalculos, PlantillaListadoDeCalculosDto>()
                .ForMember(d => d.ColumnasPlantilla, o => o.MapFrom(s => s.ColumnasPlantilla.OrderBy(c => c.Orden)));
            CreateMap<ColumnaPlantilla, ColumnaPlantillaDto>()
                .ForMember(d => d.Columna, o => o.MapFrom(s => s.Orden));
        }
    }
}
