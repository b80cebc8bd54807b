/*
 * Supplies the agreement service's lookups and its deletion. Salary concept lists are read from
 * the repository, kept to one entry per code and, when a server agreement is given, relabelled
 * with the concepts of the newest master agreement linked to it. Social security agreements are
 * searched by text, and a usage check turns the companies whose centres use an agreement code into
 * a translated warning. Delete runs the base deletion inside one all-or-nothing unit, and
 * BeforeDelete removes the agreement's categories, salary concepts and other dependent records
 * before saving it.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Utils;

using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Core.Application.Dto;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService
        : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        public IList<Dto.Maestros.ConceptoSalarialListDto> GetConceptosSalarialesMaestroList(ConvenioWebListDto convenioServidor = null)
        {
            var list = new List<Dto.Maestros.ConceptoSalarialListDto>();
            // Ordering by code puts equal codes next to each other, and the loop below keeps only
            // the first row it meets for each code.
            var conceptosSalariales =
                (from c in RepositoryFactory.GetAll<ConceptoSalarial>().Where(x => x.EsMaestro)
                 select new { c.Id, c.Codigo, c.Descripcion }).OrderBy(x => x.Codigo).ToList();
            foreach (var entidad in conceptosSalariales)
            {
                // Codes already added are skipped; for codes A, A, B the list ends with two
                // entries, A and B.
                if (list.Any(data => data.Codigo == entidad.Codigo))
                    continue;

                list.Add(new Dto.Maestros.ConceptoSalarialListDto
                {
                    Id = entidad.Id,
                    Codigo = entidad.Codigo,
                    Descripcion = entidad.Descripcion
                });
            }
            if (convenioServidor != null)
            {
                // Of the master agreements whose social security agreement has the server's
                // registration code, only the one with the greatest Anyo is used.
                var convenioFiltrado = RepositoryFactory.GetAll<ConvenioMaestro>().Where(x => x.ConvenioSeguridadSocial != null && x.ConvenioSeguridadSocial.Codigo == convenioServidor.CodigoRegistro).OrderByDescending(x => x.Anyo).FirstOrDefault();
                if (convenioFiltrado != null)
                {
                    foreach (var c in list)
                    {
                        // A code found in that agreement replaces both the description and the Id,
                        // so the returned Id then refers to the agreement's own concept. Codes not
                        // found there keep the master values.
                        var element = convenioFiltrado.ConceptosSalariales.FirstOrDefault(x => x.Codigo == c.Codigo);
                        if (element != null)
                        {
                            c.Descripcion = element.Descripcion;
                            c.Id = element.Id;
                        }
                    }
                }
            }
            return list;
        }

        public IList<ConceptoSalarial> GetConceptosGeneralesConvenio()
        {
            var dbValues = RepositoryFactory.GetAllMatching(ConceptoSalarialSpecification.ConceptosSalarialesMaestro())
                .Where(ConceptoSalarialSpecification.ConceptosSalarialesGeneralesConvenioFilter).ToList();
            // Rows that ConceptoSalarialComparer treats as equal collapse into one, so each
            // general concept appears once.
            var result = dbValues.Distinct(new ConceptoSalarialComparer()).ToList();
            return result;
        }

        public IList<Dto.Maestros.ConceptoSalarialListDto> GetConceptosGeneralesConvenioList()
        {
            //Es Maestro con indicador de concepto salarial pagado en convenio maestro
            var dbValues = GetConceptosGeneralesConvenio();
            var result = dbValues.Select(x => new Dto.Maestros.ConceptoSalarialListDto
            {
                Id = x.Id,
                Codigo = x.Codigo,
                Descripcion = x.Descripcion
            }).ToList();
            return result;
        }

        public IList<ConvenioSeguridadSocialDto> BuscarConveniosSeguridadSocialDto(string busqueda)
        {
            // A row matches when the search text occurs anywhere in its code or in its
            // description.
            var spec = new DirectSpecification<ConvenioSeguridadSocial>(
                x => x.Codigo.Contains(busqueda) || x.Descripcion.Contains(busqueda)
                );
            var entities = RepositoryFactory.GetAllMatching(spec).ToList();
            var dbValues = entities != null ? entities : new List<ConvenioSeguridadSocial>();
            var result = dbValues.ProjectedAsCollection<ConvenioSeguridadSocial, ConvenioSeguridadSocialDto>(TypeAdapter);
            return result;
        }

        public string CheckIfConvenioIsUsing(string codigo)
        {
            var advertencia = string.Empty;

            // Finds every centre that uses the agreement code. An empty result leaves the warning
            // empty, which tells the caller the agreement is not in use.
            var listConvenios = RepositoryFactory.GetAllMatching(CentroSpecification.GetCentrosByConvenio(codigo)).ToList();
            if (listConvenios.Any())
            {
                var stringEmpresas = new StringBuilder();
                var separator = string.Empty;
                foreach (var conv in listConvenios)
                {
                    var empresa = RepositoryFactory.GetSingleMatching(EmpresaLaboralSpecification.GetEmpresaOfCentro(conv.Id));
                    if (empresa != null)
                    {
                        // The separator is empty for the first centre and a comma afterwards, so
                        // two companies A and B give " A, B".
                        stringEmpresas.AppendFormat("{0} {1}", separator, empresa.Empresa.ToString());
                    }
                    if (string.IsNullOrEmpty(separator))
                    {
                        separator = ",";
                    }
                }
                // The company names fill the translated deletion warning, and the translated
                // question asking whether to continue is appended after it.
                advertencia = string.Format("{0} {1}", string.Format(ResourceProviderFactory.TranslateDialogLabel("AdvertenciaEliminandoConvenio"), stringEmpresas), ResourceProviderFactory.TranslateDialogLabel("DeseaContinuar"));
            }

            return advertencia;
        }

        public bool ExisteUnConvenio(int idDistintoDe, string codigo, string anyo)
        {
            // The record with the given Id is left out, so saving an existing agreement does not
            // count as a clash with itself. Code and year must both match exactly.
            var convenio =
                RepositoryFactory.GetAll<ConvenioMaestro>().Where(
                    c => (c.Id != idDistintoDe) && (c.Codigo.CompareTo(codigo) == 0)
                         && (c.Anyo.CompareTo(anyo) == 0)).FirstOrDefault();
            return (convenio != null);
        }

        /// <summary>
        /// The agreement and what depends on it are removed as one: a delete that fails stores
        /// nothing, as the shared save does.
        /// </summary>
        public override void Delete(int entityId)
        {
            // The lambda returns true only because AllOrNothing expects a result from the work it
            // wraps.
            RepositoryFactory.AllOrNothing(() => { base.Delete(entityId); return true; });
        }

        public override void BeforeDelete(int entityId)
        {
            var entidad = RepositoryFactory.GetById<Convenio>(entityId);

            BorrarCateegorias(entidad.Categorias);

            // The Ids are copied first, so deleting each concept does not change the collection
            // while it is being walked.
            var ids = entidad.ConceptosSalariales.Select(x => x.Id).ToList();
            foreach (var id in ids)
            {
                RepositoryFactory.Delete<ConceptoSalarialConvenio>(id);
            }

            // The remaining dependent collections are only marked here; the save below writes
            // these changes together with the agreement.
            RepositoryFactory.MarkAsDeleted(entidad.ConceptoDetraccionesDerechosPasivosMutualidades);
            RepositoryFactory.MarkAsDeleted(entidad.ConceptoAportacionesMutualidadesPrevisionSocial);
            RepositoryFactory.MarkAsDeleted(entidad.PagasExtra);

            DeleteGarantiaIt(entidad);
            RepositoryFactory.SaveOrUpdate(entidad);
        }

        public void BorrarCateegorias(IList<Categoria> categorias)
        {
            // The Ids are copied before deleting, for the same reason as above. Each category goes
            // through CategoriaService.Delete, so that service's own delete rules apply to it.
            var ids = categorias.Select(b => b.Id).ToList();

            foreach (var id in ids)
            {
                this.CategoriaService.Delete(id);
            }
        }
    }
}
