/*
 * Client for the salary category service of collective agreements. Cloning, lookups of categories,
 * contracts, agreements and tariff groups, creation of blank sub-items, and DTO-to-entity mapping
 * all pass through the inherited Invoke with ICategoriaService as the target. Each method only
 * builds a lambda over its own arguments, and the class declares no fields, so any state lives in
 * the base class.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Empresas
{
    public class RemoteCategoriaService : RemoteBaseService<Categoria, CategoriaDto,
        ICategoriaService>, ICategoriaService
    {

        public RemoteCategoriaService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }
        /// <summary>
        /// Clone starts from a domain entity while CloneDto starts from a DTO; both return a
        /// CategoriaDto.
        /// </summary>
        public CategoriaDto Clone(Categoria baseEntity)
        {
            return Invoke<ICategoriaService, CategoriaDto>(p => p.Clone(baseEntity));
        }

        public CategoriaDto CloneDto(CategoriaDto dto)
        {
            return Invoke<ICategoriaService, CategoriaDto>(p => p.CloneDto(dto));
        }

        /// <summary>
        /// Returns IEnumerable rather than IList like the other lookups, so callers should not
        /// assume indexed access.
        /// </summary>
        public IEnumerable<CategoriaDto> GetCategoriasByConvenioId(int convenioId)
        {
            return Invoke<ICategoriaService, IEnumerable<CategoriaDto>>(p => p.GetCategoriasByConvenioId(convenioId));
        }
        public IList<CategoriaDto> GetCategoriasHermanasDelMismoConvenio(CategoriaDto categoriaMaestra)
        {
            return Invoke<ICategoriaService, IList<CategoriaDto>>(p => p.GetCategoriasHermanasDelMismoConvenio(categoriaMaestra));
        }
        public IList<ContratoDto> GetContratos()
        {
            return Invoke<ICategoriaService, IList<ContratoDto>>(p => p.GetContratos());
        }
        public IList<ConvenioMaestroDto> GetConvenios()
        {
            return Invoke<ICategoriaService, IList<ConvenioMaestroDto>>(p => p.GetConvenios());
        }
        public IList<LimiteGrupoTarifaDto> GetGruposTarifa()
        {
            return Invoke<ICategoriaService, IList<LimiteGrupoTarifaDto>>(p => p.GetGruposTarifa());
        }

        /// <summary>
        /// NewConceptoSalarial and NewLineaAntiguedad take no input; the new DTOs come entirely
        /// from the Invoke result.
        /// </summary>
        public ConceptoSalarialCategoriaDto NewConceptoSalarial()
        {
            return Invoke<ICategoriaService, ConceptoSalarialCategoriaDto>(p => p.NewConceptoSalarial());
        }

        public LineaAntiguedadCategoriaDto NewLineaAntiguedad()
        {
            return Invoke<ICategoriaService, LineaAntiguedadCategoriaDto>(p => p.NewLineaAntiguedad());
        }

        public Categoria PublicEntityFromDto(ConvenioEmpresa convenio, CategoriaDto dto)
        {
            return Invoke<ICategoriaService, Categoria>(p => p.PublicEntityFromDto(convenio, dto));
        }

      

        /// <summary>
        /// The fully qualified names are the same Categoria and CategoriaDto types used by the
        /// short names above. The lambda parameter is named e here instead of p, with no other
        /// difference.
        /// </summary>
        public Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.Categoria CloneEntityFromDto(Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios.CategoriaDto dto)
        {
            return Invoke<ICategoriaService, Categoria>(e => e.CloneEntityFromDto(dto));
        }

        public Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.Categoria EntityFromDtoAux(Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios.CategoriaDto dto, Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.Categoria entity)
        {
            return Invoke<ICategoriaService, Categoria>(e => e.EntityFromDtoAux(dto, entity));
        }

        /// <summary>
        /// Void, so it goes through the single-type-argument Invoke; dto and entity are captured
        /// exactly as passed.
        /// </summary>
        public void FillConceptoSalarialCategoriaAsociado(CategoriaDto dto, Categoria entity)
        {
            Invoke<ICategoriaService>(e => e.FillConceptoSalarialCategoriaAsociado(dto, entity));
        }
    }
}
