/*
 * Copies edited DTO values onto collective-agreement entities: seniority lines with their included
 * salary concepts, IT guarantee lines, and the references held by salary concepts and extra
 * payments. Child collections are synced in two passes. First, children whose Id no longer appears
 * in the DTO are deleted through RepositoryFactory. Then each DTO entry is either created through
 * a factory and added, or loaded by Id and overwritten. References given only by Id are loaded
 * with RepositoryFactory.GetById, and what a null or zero Id does to an existing reference differs
 * between methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {

        /// <summary>
        /// Scalar values are copied first. Included concepts missing from the DTO are then deleted,
        /// and EntitiesFromDtos adds or updates the rest, filling each one with
        /// FillConceptoAsociadoLinea.
        /// </summary>
        private void FillLineaAntiguedad(LineaAntiguedadCategoria linea, LineaAntiguedadCategoriaDto lineaDto)
        {
            linea.CopyPropertyValuesFromDto(lineaDto);

            //Solo se considerarán claves para eliminar, aquellas de la propia linea
            IList<int> idConceptosIncluidos = linea.ConceptosIncluidos.Select(x => x.Id).ToList();

            // The Ids are copied to a list first, so the loop does not enumerate
            // linea.ConceptosIncluidos itself while deletes run.
            foreach (int conceptoId in idConceptosIncluidos)
            {
                // Example: the entity holds concepts 4 and 7 and the DTO lists 7 and 9. Only 4 is
                // deleted, and 9 is left for EntitiesFromDtos to create.
                if (!lineaDto.ConceptosIncluidos.Select(x => x.Id).Contains(conceptoId))
                    RepositoryFactory.Delete<ConceptoSalarialConvenio>(conceptoId);
            }

            EntitiesFromDtos(linea.ConceptosIncluidos, lineaDto.ConceptosIncluidos, CategoriaFactory.CreateConceptoSalarialConvenio, linea.AddConceptoIncluido, FillConceptoAsociadoLinea, false);
        }

        private void FillConceptoAsociadoLinea(ConceptoSalarialConvenio entity, ConceptoSalarialConvenioDto dto)
        {
            entity.CopyPropertyValuesFromDto(dto);
        }

        public void FillConceptoSalarial(ConceptoSalarial conceptoSalarial, ConceptoSalarialDto conceptoSalarialDto)
        {
            // A missing CRA reference or an Id of 0 clears the entity's ConceptoCRA rather than
            // keeping the previous value.
            conceptoSalarial.ConceptoCRA = (conceptoSalarialDto.ConceptoCRA != null && conceptoSalarialDto.ConceptoCRA.Id != 0)
                ? RepositoryFactory.GetById<ConceptoCRA>(conceptoSalarialDto.ConceptoCRA.Id)
                : null;

            conceptoSalarial.OtrasRetribucionesClaveL =
                CopyReference<ConceptoSalarial, ConceptoSalarialDto, Ralrolio.Evolution.Domain.Entities.Maestros.SubClavePercepcionIrpf>
                    (conceptoSalarial, conceptoSalarialDto, "OtrasRetribucionesClaveL");
        }

        /// <summary>
        /// Only loads the stored concept by the DTO's Id; no DTO values are copied onto it.
        /// </summary>
        private ConceptoSalarialConvenio FillConceptoSalarial(ConceptoSalarialDto dto)
        {
            return RepositoryFactory.GetById<ConceptoSalarialConvenio>(dto.Id);
        }

        private void FillLineaGarantiaIt(GarantiaIT garantia, GarantiaItDto garantiaItDto)
        {
            //Solo se considerarán claves para eliminar, aquellas de la propia linea
            IList<int> idLineasGarantías = garantia.Lineas.Select(x => x.Id).ToList();

            foreach (int lineaId in idLineasGarantías)
            {
                // Same rule as for seniority concepts: a stored line whose Id is absent from the
                // DTO is deleted, and DTO lines not yet stored are handled below.
                if (!garantiaItDto.Lineas.Select(x => x.Id).Contains(lineaId))
                {
                    RepositoryFactory.Delete<LineaGarantiaIt>(lineaId);
                }
            }

            LineaGarantiaIt linea;
            LineaGarantiaIt lineaExistente;
            foreach (LineaGarantiaItDto dtoLinea in garantiaItDto.Lineas)
            {
                // New lines are built by ConvenioFactory and added to garantia.Lineas before their
                // Formula and concept are set. Existing lines are loaded by Id instead.
                if (dtoLinea.IsNew)
                {
                    linea = null;
                    // The factory receives the guarantee's amount type, and the line DTO is given
                    // it too, as for existing lines, so the copy keeps the parent's TipoImporte.
                    linea = ConvenioFactory.CreateLineaGarantiaIt(garantiaItDto.TipoImporte);
                    
                    // This writes to the incoming DTO itself, so after the call each line DTO
                    // carries the guarantee's TipoImporte.
                    dtoLinea.TipoImporte = garantiaItDto.TipoImporte;
                    linea = linea.CopyPropertyValuesFromDto(dtoLinea);
                    garantia.Lineas.Add(linea);

                    linea.Formula = CopyReference<LineaGarantiaIt, LineaGarantiaItDto, Formula>(linea, dtoLinea, "Formula");
                    FillConceptoPagasGarantias(linea, dtoLinea);
                }
                else
                {
                    lineaExistente = RepositoryFactory.GetById<LineaGarantiaIt>(dtoLinea.Id);
                    // A line Id that no longer loads is skipped, with no error and no new line
                    // inserted.
                    if (lineaExistente != null)
                    {
                        dtoLinea.TipoImporte = garantiaItDto.TipoImporte;
                        lineaExistente = lineaExistente.CopyPropertyValuesFromDto(dtoLinea);
                        lineaExistente.Formula = CopyReference<LineaGarantiaIt, LineaGarantiaItDto, Formula>(lineaExistente, dtoLinea, "Formula");
                        FillConceptoPagasGarantias(lineaExistente, dtoLinea);
                    }
                }
            }
        }

        private void FillConceptoPagasGarantias(LineaGarantiaIt linea, LineaGarantiaItDto lineaDto)
        {
            // A null or 0 Id means no concept was chosen. The line's current concept is then kept,
            // not cleared.
            bool noEsConceptoEspecificado = lineaDto.ConceptoPagasGarantiasId == null || lineaDto.ConceptoPagasGarantiasId == 0;
            if (!noEsConceptoEspecificado)
                linea.WithConceptoPagasGarantias(RepositoryFactory.GetById<ConceptosPagasGarantias>(lineaDto.ConceptoPagasGarantiasId.Value));
        }

        /// <summary>
        /// Each reference is set only when the DTO supplies it, so a null DTO value leaves the
        /// current reference unchanged. Both references are loaded through the
        /// ConceptosPagasGarantias overload of FillConceptoSalarial.
        /// </summary>
        private void FillPagasTarifasDiarias(PagaExtra result, PagaExtraDto pagaExtra)
        {
            if (pagaExtra.PagasTarifasDiarias != null)
            {
                result.WithPagasTarifasDiarias(FillConceptoSalarial(pagaExtra.PagasTarifasDiarias));
            }
            if (pagaExtra.PagasTarifasMensuales != null)
            {
                result.WithPagasTarifasMensuales(FillConceptoSalarial(pagaExtra.PagasTarifasMensuales));
            }
        }

        private ConceptosPagasGarantias FillConceptoSalarial(ConceptosPagasGarantiasDto dto)
        {
            if (dto == null) return null;
            return RepositoryFactory.GetById<ConceptosPagasGarantias>(dto.Id);
        }
    }
}
