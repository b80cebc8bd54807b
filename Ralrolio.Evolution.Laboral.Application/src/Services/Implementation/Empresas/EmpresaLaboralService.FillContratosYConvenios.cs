/*
 * Brings a work centre's contracts, their clauses and its agreements into line with a centre dto,
 * deleting entries the dto no longer lists, rebuilding stored ones from their dto and creating
 * zero-id ones through the factories. FillContratos passes each contract through
 * GetContratoFromDto, which in turn calls FillClausulasContrato, while FillConveniosFromDto passes
 * each agreement through GetConvenioEmpresaFromDto. Id lists are copied with ToList before each
 * loop because the loop bodies remove and add items in the same collections. FillContratos also
 * removes the zero-id contracts it creates from dto.Contratos, so callers see that list shortened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;


using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Convenio = Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.Convenio;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        #region Centro

        private void FillContratos(Centro centro, CentroDto dto)
        {
            // Snapshots the stored ids so entries can be removed from centro.Contratos while
            // looping.
            foreach (int id in centro.Contratos.Select(x => x.Id).ToList())
            {
                ContratoCentro oldContrato = centro.Contratos.Where(o => o.Id == id).FirstOrDefault();
                // A contract gone from the dto is deleted from the repository together with each
                // of its associated clauses, the clauses first, and then dropped from the
                // collection.
                if (!dto.Contratos.Select(x => x.Id).Contains(oldContrato.Id))
                {
                    IList<int> ids = oldContrato.ClausulasAsociadas.Select(x => x.Id).ToList();
                    foreach (int idClausula in ids)
                    {
                        RepositoryFactory.Delete<ClausulaContratoCentro>(idClausula);
                    }

                    RepositoryFactory.Delete<ContratoCentro>(id);
                    centro.Contratos.Remove(oldContrato);
                }
            }

            // Stored contracts still in the collection with a non-zero id are rebuilt from the
            // dto; contracts missing from the dto have already left the collection above.
            List<int> idUpdate = centro.Contratos.Select(x => x.Id).Where(x => x != 0).ToList();
            foreach (int id in idUpdate)
            {
                var oldC = centro.Contratos.Where(o => o.Id == id).FirstOrDefault();
                centro.Contratos.Remove(oldC);

                var contratoUpdateDto = dto.Contratos.Where(o => o.Id == id).FirstOrDefault();
                centro.AddConTrato(GetContratoFromDto(contratoUpdateDto));
            }

            // For two new contracts idNew is [0, 0]; each pass takes the first remaining zero-id
            // dto, adds it, then removes it from dto.Contratos, so the second pass reaches the
            // next one.
            List<int> idNew = dto.Contratos.Select(x => x.Id).Where(x => x == 0).ToList();
            foreach (int idNuevo in idNew)
            {
                ContratoCentroDto contratoDto = dto.Contratos.Where(o => o.Id == idNuevo).FirstOrDefault();
                centro.AddConTrato(GetContratoFromDto(contratoDto));
                dto.Contratos.Remove(contratoDto);
            }

            // Only dto contracts with non-zero ids are left here; IsNew ones get a fresh factory
            // entity added to the collection, others are loaded by id and have the dto values
            // copied onto the loaded instance.
            foreach (var item in dto.Contratos)
            {
                if (item.IsNew)
                {
                    ContratoCentro contLaboral = null;
                    contLaboral = ContratoFactory.CreateContratoCentro();
                    contLaboral = contLaboral.CopyPropertyValuesFromDto(item);
                    centro.Contratos.Add(contLaboral);
                }
                else
                {
                    ContratoCentro contratoItem = RepositoryFactory.GetById<ContratoCentro>(item.Id);

                    if (centro != null)
                    {
                        contratoItem = contratoItem.CopyPropertyValuesFromDto(item);
                    }
                }
            }
        }

        private ContratoCentro GetContratoFromDto(ContratoCentroDto contratoDto)
        {
            // Id zero means a contract not yet stored, so it comes from the factory; any other id
            // is loaded from the repository before the dto values are copied over it.
            ContratoCentro contrato = contratoDto.Id == 0 ? ContratoFactory.CreateContratoCentro() :
                RepositoryFactory.GetById<ContratoCentro>(contratoDto.Id);

            contrato = contrato.CopyPropertyValuesFromDto(contratoDto);

            // The master contract is resolved by id from the repository rather than taken from the
            // dto, and is left unchanged when the dto has none.
            if (contratoDto.ContratoMaestro != null)
                contrato.ContratoMaestro = RepositoryFactory.GetById<Domain.Entities.Maestros.Contrato>(contratoDto.ContratoMaestro.Id);

            FillClausulasContrato(contrato, contratoDto);
            return contrato;
        }

        private void FillClausulasContrato(ContratoCentro contrato, ContratoCentroDto dto)
        {
            // Clauses the dto no longer lists are deleted from the repository and removed from the
            // contract before new and updated clauses are added.
            IList<int> ids = contrato.ClausulasAsociadas.Select(x => x.Id).ToList();
            foreach (int id in ids)
            {
                if (!dto.ClausulasAsociadas.Select(x => x.Id).Contains(id))
                {
                    RepositoryFactory.Delete<ClausulaContratoCentro>(id);
                    contrato.ClausulasAsociadas.Remove(contrato.ClausulasAsociadas.Where(o => o.Id == id).FirstOrDefault());
                }
            }

            // Only zero-id clauses flagged IsNew are created; a zero-id clause without IsNew is
            // not added here.
            var nuevos = dto.ClausulasAsociadas.Where(x => x.Id == 0);
            foreach (var item in nuevos)
            {
                if (item.IsNew)
                {
                    ClausulaContratoCentro contLaboral = null;
                    contLaboral = ContratoFactory.CreateClausulaContratoCentro();
                    contLaboral = contLaboral.CopyPropertyValuesFromDto(item);
                    if (item.ClausulaContratoMaestro != null)
                        contLaboral.ClausulaContratoMaestro = RepositoryFactory.GetById<ClausulaContrato>(item.ClausulaContratoMaestro.Id);
                    contrato.ClausulasAsociadas.Add(contLaboral);
                }
            }

            // Each stored clause still in the dto is replaced by a new factory entity filled from
            // its dto, with its master clause looked up by id when given.
            IList<int> idUpdate = dto.ClausulasAsociadas.Select(x => x.Id).Where(x => x != 0).ToList();
            foreach (int idActualizar in idUpdate)
            {
                var oldC = contrato.ClausulasAsociadas.Where(o => o.Id == idActualizar).FirstOrDefault();
                contrato.ClausulasAsociadas.Remove(oldC);

                var contratoUpdateDto = dto.ClausulasAsociadas.Where(o => o.Id == idActualizar).FirstOrDefault();
                ClausulaContratoCentro contLaboral = ContratoFactory.CreateClausulaContratoCentro();
                contLaboral = contLaboral.CopyPropertyValuesFromDto(contratoUpdateDto);
                if (contratoUpdateDto.ClausulaContratoMaestro != null && contLaboral != null)
                    contLaboral.ClausulaContratoMaestro = RepositoryFactory.GetById<ClausulaContrato>(contratoUpdateDto.ClausulaContratoMaestro.Id);

                contrato.ClausulasAsociadas.Add(contLaboral);
            }
        }

        private void FillConveniosFromDto(Centro centro, CentroDto centroDto, List<int> nuevosConvenios)
        {
            // Agreements whose ids are absent from the dto are taken off the centre through
            // RemoveConvenio, not deleted through the repository.
            var idDelete = centro.Convenios.Where(x => !centroDto.Convenios.Select(c => c.Id).Contains(x.Id)).Select(x => x.Id).ToList();
            foreach (int id in idDelete)
            {
                ConvenioEmpresa convenio = centro.Convenios.Where(o => o.Id == id).FirstOrDefault();
                centro.RemoveConvenio(convenio);
            }

            // Ids listed in nuevosConvenios are skipped, as are zero ids, so only previously
            // stored agreements are swapped for a copy rebuilt from their dto.
            List<int> idUpdate = centro.Convenios.Select(c => c.Id).Where(x => x != 0 && !nuevosConvenios.Contains(x)).ToList();
            foreach (int idActualizar in idUpdate)
            {
                ConvenioEmpresa convenioEmpresaDelete = centro.Convenios.Where(o => o.Id == idActualizar).FirstOrDefault();
                centro.Convenios.Remove(convenioEmpresaDelete);

                ConvenioEmpresaDto convenioEmpresaDto = centroDto.Convenios.Where(o => o.Id == idActualizar).FirstOrDefault();
                centro.AddConvenio(GetConvenioEmpresaFromDto(convenioEmpresaDto));
            }
        }

        private ConvenioEmpresa GetConvenioEmpresaFromDto(ConvenioEmpresaDto dto)
        {
            // Id zero builds an agreement through CreateConvenioWithoutPagasExtra; other ids load
            // the stored agreement before the dto values are copied in.
            var convenio = dto.Id == 0 ? ConvenioFactory.CreateConvenioWithoutPagasExtra() : RepositoryFactory.GetById<ConvenioEmpresa>(dto.Id);
            convenio = convenio.CopyPropertyValuesFromDto(dto);

            if (dto.ConvenioSeguridadSocial != null)
            {
                // The social security agreement is projected from its dto and set only when the
                // dto carries one.
                convenio.WithConvenioSeguridadSocial(dto.ConvenioSeguridadSocial.ProjectedAs<ConvenioSeguridadSocial>());
            }

            // FillConvenioEmpresa runs after the scalar values and the social security agreement
            // have been set.
            FillConvenioEmpresa(convenio, dto);

            return convenio;
        }



        #endregion

    }
}
