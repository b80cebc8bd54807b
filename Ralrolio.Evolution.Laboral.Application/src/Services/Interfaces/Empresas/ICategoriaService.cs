/*
 * Declares the category service, which moves between DTOs and entities, clones categories, loads
 * lookup lists for the DTO and finds categories that belong to one agreement.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas
{
    public interface ICategoriaService : IBaseService<CategoriaDto>
    {
        CategoriaDto CloneDto(CategoriaDto dto);
        /// <summary>
        /// Takes an existing entity along with the DTO and returns an entity.
        /// </summary>
        Categoria EntityFromDtoAux(CategoriaDto dto, Categoria entity);

        #region Entidades auxiliares para el DTO

        IList<ConvenioMaestroDto> GetConvenios();
        IList<LimiteGrupoTarifaDto> GetGruposTarifa();
        IList<ContratoDto> GetContratos();
        ConceptoSalarialCategoriaDto NewConceptoSalarial();
        LineaAntiguedadCategoriaDto NewLineaAntiguedad();
        #endregion
        /// <summary>
        /// The public counterpart needs the owning company agreement instead of an existing entity.
        /// </summary>
        Categoria PublicEntityFromDto(ConvenioEmpresa convenio, CategoriaDto dto);
        IList<CategoriaDto> GetCategoriasHermanasDelMismoConvenio(CategoriaDto categoriaMaestra);
        /// <summary>
        /// Creates its entity from the DTO alone.
        /// </summary>
        Categoria CloneEntityFromDto(CategoriaDto dto);
        IEnumerable<CategoriaDto> GetCategoriasByConvenioId(int convenioId);
        /// <summary>
        /// Goes in the reverse direction, from an entity to a DTO.
        /// </summary>
        CategoriaDto Clone(Categoria baseEntity);
        /// <summary>
        /// Takes both a DTO and an entity and returns nothing, so it works by changing its
        /// arguments.
        /// </summary>
        void FillConceptoSalarialCategoriaAsociado(CategoriaDto dto, Categoria entity);
    }
}
