using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    /// <summary>
    /// The core of ConvenioService: its construction and the members of IConvenioService that no
    /// piece of this version holds.
    /// </summary>
    public partial class ConvenioService
    {
        public ConvenioService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker,
            ICategoriaService categoriaService, IConveniosCloner conveniosCloner)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            CategoriaService = categoriaService;
            ConveniosCloner = conveniosCloner;
        }

        /// <summary>
        /// Resolved per access: the worker service needs the company service, which needs this one.
        /// </summary>
        private ITrabajadorService TrabajadorService
        {
            get { return ContainerBootstrapper.Resolve<ITrabajadorService>(); }
        }

        private IFormulaService FormulaService
        {
            get { return ContainerBootstrapper.Resolve<IFormulaService>(); }
        }

        public override ConvenioMaestro EntityFromDto(ConvenioMaestroDto dto)
        {
            var entity = base.EntityFromDto(dto);
            FillAggregates(entity, dto);
            return entity;
        }

        public ConvenioEmpresa EntityFromDtoConvenioEmpresa(ConvenioEmpresaDto convenioDto)
        {
            var entity = convenioDto.IsNew ? new ConvenioEmpresa() : RepositoryFactory.GetById<ConvenioEmpresa>(convenioDto.Id);
            entity = EntityFromDto(entity, convenioDto, convenioDto.IsNew);
            FillAggregates(entity, convenioDto);
            return entity;
        }

        public IList<ConvenioSeguridadSocialDto> GetConveniosSeguridadSocial()
        {
            return RepositoryFactory.GetAll<ConvenioSeguridadSocial>().ProjectedAsCollection<ConvenioSeguridadSocial, ConvenioSeguridadSocialDto>(TypeAdapter);
        }

        public IList<ConceptosPagasGarantiasDto> GetConceptosPagasGarantias()
        {
            return RepositoryFactory.GetAll<ConceptosPagasGarantias>().ProjectedAsCollection<ConceptosPagasGarantias, ConceptosPagasGarantiasDto>(TypeAdapter);
        }

        public IList<ConvenioMaestroDto> GetConvenios()
        {
            return RepositoryFactory.GetAll<ConvenioMaestro>().ProjectedAsCollection<ConvenioMaestro, ConvenioMaestroDto>(TypeAdapter);
        }

        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestros()
        {
            return ContainerBootstrapper.Resolve<IConceptosSalarialesService>().GetConceptosSalarialesMaestro();
        }

        public IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenioMaestro(int idConvenioMaestro)
        {
            return RepositoryFactory.GetById<ConvenioMaestro>(idConvenioMaestro).ConceptosSalariales
                .ProjectedAsCollection<ConceptoSalarialConvenio, ConceptoSalarialConvenioDto>(TypeAdapter);
        }

        public IList<ConvenioListDto> GetAllExcept(ConvenioDto convenio)
        {
            return RepositoryFactory.GetAll<ConvenioMaestro>().Where(x => x.Id != convenio.Id)
                .ProjectedAsCollection<ConvenioMaestro, ConvenioListDto>(TypeAdapter);
        }

        public CategoriaDto GetCategoria(int id)
        {
            return RepositoryFactory.GetById<Categoria>(id).ProjectedAs<CategoriaDto>(TypeAdapter);
        }

        /// <summary>
        /// The lowest positive number that no agreement, master or centre copy, uses as its code.
        /// </summary>
        public string GetCodigoConvenioFactible()
        {
            var codigos = RepositoryFactory.GetAll<Convenio>().Select(x => x.Codigo).ToList();
            var codigo = 1;
            while (codigos.Contains(codigo.ToString()))
            {
                codigo++;
            }
            return codigo.ToString();
        }

        public bool IsCodigoConvenioDuplicated(string codigo, string anyo)
        {
            return RepositoryFactory.GetAll<ConvenioMaestro>().Any(x => x.Codigo == codigo && x.Anyo == anyo);
        }

        public IList<FormulaDto> GetFormulas()
        {
            return FormulaService.GetAll();
        }

        public Dictionary<ClaveCalculoConceptoSalarial, string> GetClavesCalculoConceptoSalarial()
        {
            return TrabajadorService.GetClavesCalculoConceptoSalarial();
        }

        /// <summary>
        /// Each agreement whole, categories included (the assignment screen proposes them): a
        /// projected collection would leave out the members marked ExplicitExpansion.
        /// </summary>
        public IList<ConvenioEmpresaDto> GetConveniosByCentroId(int id)
        {
            return RepositoryFactory.GetAll<ConvenioEmpresa>().Where(x => x.Centro.Id == id).ToList()
                .Select(x => x.ProjectedAs<ConvenioEmpresaDto>(TypeAdapter)).ToList();
        }

        public IList<ConvenioEmpresaListDto> GetConveniosListDtoByCentroId(int id)
        {
            return RepositoryFactory.GetAll<ConvenioEmpresa>().Where(x => x.Centro.Id == id)
                .ProjectedAsCollection<ConvenioEmpresa, ConvenioEmpresaListDto>(TypeAdapter);
        }

        public ConvenioEmpresaDto GetConvenioEmpresa(int id)
        {
            return RepositoryFactory.GetById<ConvenioEmpresa>(id).ProjectedAs<ConvenioEmpresaDto>(TypeAdapter);
        }

        public ConvenioMaestroDto GetconvenioSiguiente(ConvenioMaestroDto actual)
        {
            ConvenioMaestro c;
            c = RepositoryFactory.GetAll<ConvenioMaestro>().Where(t => t.Id > actual.Id).OrderBy(t => t.Id).FirstOrDefault();
            if (c == null)
            {
                // With no higher Id, this wraps to the lowest Id below the current one, so the
                // master list is walked as a cycle.
                c = RepositoryFactory.GetAll<ConvenioMaestro>().Where(t => t.Id < actual.Id).OrderBy(t => t.Id).FirstOrDefault();
            }
            // Only the current agreement exists, so it is returned unchanged.
            if (c == null)
                return actual;
            return GetById(c.Id);
        }

        /// <summary>
        /// An agreement counts as stored when any master agreement has a social security agreement
        /// whose code equals the registration code from the remote listing. Masters without one are
        /// never matched.
        /// </summary>
        public bool ExisteConvenio(ConvenioWebListDto convenioServidor)
        {
            return RepositoryFactory.GetAll<ConvenioMaestro>().Any(x => x.ConvenioSeguridadSocial != null && x.ConvenioSeguridadSocial.Codigo == convenioServidor.CodigoRegistro);
        }

        /// <summary>
        /// Fetches one agreement from the remote agreement service by its external web code and
        /// year, opening a new client for each call.
        /// </summary>
        private ConvenioMaestro GetConvenioServer(ConvenioWebListDto convenio)
        {
               ServiceConvenioClient binding = new ServiceConvenioClient();
                var convenioServidor = binding.GetConvenio(convenio.CodigoWebExterno, convenio.Anyo);
                // Close is reached only when GetConvenio returns normally; if the call throws, the
                // client is not closed here.
                binding.Close();
                return convenioServidor;
        }

        /// <summary>
        /// Returns an empty list when convenioServidor is null or no local version matches.
        /// </summary>
        public IList<CategoriaListDto> GetCategoriasMaestrasRelacion(ConvenioWebListDto convenioServidor)
        {
            IList<CategoriaListDto> categoriaMaestro = new List<CategoriaListDto>();

            if (convenioServidor != null)
            {
                var conveniomaestro =
                    RepositoryFactory.GetAll<ConvenioMaestro>()
                        .Where(
                            x =>
                                x.ConvenioSeguridadSocial != null &&
                                x.ConvenioSeguridadSocial.Codigo == convenioServidor.CodigoRegistro)
                        .OrderByDescending(x => x.Anyo)
                        .FirstOrDefault();
                if (conveniomaestro != null)
                {
                    // Categories of the newest local version are reduced to one per Codigo before
                    // projection. No remote call is made here.
                    categoriaMaestro =
                        conveniomaestro.Categorias.DistinctBy(x => x.Codigo).ProjectedAsCollection<Categoria, CategoriaListDto>();
                }


            }

            return categoriaMaestro;
        }

        /// <summary>
        /// Returns the master agreements that are linked to any of the given workplaces. A null
        /// list gives an empty result, and so does a list whose centres have no agreements.
        /// </summary>
        public IList<ConvenioListDto> GetConveniosMaestros(IList<CentroListDto> centros)
        {
            IList<ConvenioListDto> conveniosResult = new List<ConvenioListDto>();

            if (centros != null)
            {
                // Only the ids are used, and duplicate ids are harmless because the filter uses
                // Any.
                IList<int> centrosIds = centros.Select(x => x.Id).ToList();

                // All master agreements are loaded and then filtered in memory against the
                // centres' agreements.
                IList<ConvenioListDto> todosLosConveniosMaestros = GetAll();

                // The centres' agreements are projected to the four fields used in the match, so
                // that workplace entities and master DTOs can be compared by value rather than by
                // reference.
                var conveniosCentros = RepositoryFactory.GetAll<Centro>(x => x.Convenios)
                                                        .Where(x => centrosIds.Any(y => y == x.Id))
                                                        .SelectMany(x => x.Convenios)
                                                        .Select(x => new
                                                                         {
                                                                             x.Id,
                                                                             x.Codigo,
                                                                             x.Anyo,
                                                                             x.Descripcion
                                                                         })
                                                        .ToList();

                // An entry is kept only when id, code, year and description all match. A workplace
                // agreement whose description differs from the master, for example, excludes that
                // master even if the id is equal. Each master appears at most once, even when
                // several centres share it.
                if (conveniosCentros != null)
                    conveniosResult = todosLosConveniosMaestros.Where(x => conveniosCentros.Any(y => y.Id == x.Id &&
                                                                                                      y.Codigo == x.Codigo &&
                                                                                                      y.Anyo == x.Anyo &&
                                                                                                      y.Descripcion == x.Descripcion)).ToList();
            }

            return conveniosResult;
        }

        /// <summary>
        /// The master agreements (every year) registered under one Social Security agreement code,
        /// newest first.
        /// </summary>
        public IList<ConvenioMaestroDto> GetConveniosMaestros(string codigoRegistro)
        {
            return RepositoryFactory.GetAll<ConvenioMaestro>()
                .Where(x => x.ConvenioSeguridadSocial != null && x.ConvenioSeguridadSocial.Codigo == codigoRegistro)
                .OrderByDescending(x => x.Anyo)
                .ProjectedAsCollection<ConvenioMaestro, ConvenioMaestroDto>(TypeAdapter);
        }

        /// <summary>
        /// Picks the workplace agreement to update: the same code as the master, whatever its year
        /// (the master's own year included), the highest year first. It returns null when the
        /// workplace has none. It assumes the centre id exists, because Convenios is read without a
        /// null check. The Where list is materialised before ordering.
        /// </summary>
        public ConvenioEmpresa GetConvenioEmpresaActualizable(CentroListDto centroListDto, ConvenioMaestro convenioMaestro)
        {
            return RepositoryFactory.GetById<Centro>(centroListDto.Id).Convenios.Where(
                x => x.Codigo == convenioMaestro.Codigo).ToList().
                OrderByDescending(x => x.Anyo).FirstOrDefault();
        }

        /// <summary>
        /// Same year set that GetConvenioComparableDto uses to skip master years. It is empty when
        /// there is no updatable agreement.
        /// </summary>
        public IList<int> GetAnyosCategoriasConvenioActualizable(CentroListDto centroListDto, ConvenioMaestro convenioMaestro)
        {
            ConvenioEmpresa convenioEmpresaActualizable = GetConvenioEmpresaActualizable(centroListDto, convenioMaestro);

            return convenioEmpresaActualizable != null ? convenioEmpresaActualizable.Categorias.Select(x => x.Anyo).Distinct().ToList() : new List<int>();
        }

        /// <summary>
        /// The previous master agreement by Id; from the lowest it wraps to the highest, as
        /// GetconvenioSiguiente walks the list the other way.
        /// </summary>
        public ConvenioMaestroDto GetConvenioAnterior(ConvenioMaestroDto actual)
        {
            var c = RepositoryFactory.GetAll<ConvenioMaestro>().Where(t => t.Id < actual.Id).OrderByDescending(t => t.Id).FirstOrDefault()
                ?? RepositoryFactory.GetAll<ConvenioMaestro>().Where(t => t.Id > actual.Id).OrderByDescending(t => t.Id).FirstOrDefault();
            return c == null ? actual : GetById(c.Id);
        }

        /// <summary>
        /// Each centre of each company gets its own copy of the master agreement.
        /// </summary>
        public void AsignarConvenioAEmpresas(ConvenioListDto convenio, List<EmpresaLaboralListadoDto> empresas)
        {
            var convenioMaestro = RepositoryFactory.GetById<ConvenioMaestro>(convenio.Id);
            foreach (var empresa in empresas)
            {
                foreach (var centroDto in empresa.Centros)
                {
                    var centro = RepositoryFactory.GetById<Centro>(centroDto.Id);
                    var convenioEmpresa = ConveniosCloner.Clone<ConvenioEmpresa>(convenioMaestro, new ConvenioEmpresa(), centro.Codigo, empresa.CodigoEmpresa);
                    convenioEmpresa.Centro = centro;
                    RepositoryFactory.SaveOrUpdate(convenioEmpresa);
                }
            }
        }

        public void BorrarCategorias(IList<Categoria> categorias)
        {
            BorrarCateegorias(categorias);
        }

        public bool ConvenioExistenteTieneCodiboWebExterno(ConvenioWebListDto convenioServidor)
        {
            return RepositoryFactory.GetAll<ConvenioMaestro>().Any(x => x.ConvenioSeguridadSocial != null
                && x.ConvenioSeguridadSocial.Codigo == convenioServidor.CodigoRegistro && x.CodigoWebExterno != null && x.CodigoWebExterno != string.Empty);
        }

        public int GetCountConveniosByNumberSS(ConvenioWebListDto convenioServidor)
        {
            return RepositoryFactory.GetAll<ConvenioMaestro>().Count(x => x.ConvenioSeguridadSocial != null && x.ConvenioSeguridadSocial.Codigo == convenioServidor.CodigoRegistro);
        }

        /// <summary>
        /// The agreements the agreement server (ServiceConvenioClient) offers, one row each.
        /// </summary>
        public IList<ConvenioWebListDto> GetConveniosWebFromServiConvenios()
        {
            var client = new ServiceConvenioClient();
            var convenios = client.GetConvenios();
            client.Close();
            return convenios.Select(x => new ConvenioWebListDto
            {
                CodigoWebExterno = x.CodigoWebExterno,
                CodigoRegistro = x.ConvenioSeguridadSocial != null ? x.ConvenioSeguridadSocial.Codigo : null,
                Descripcion = x.Descripcion,
                Anyo = x.Anyo,
                AmbitoAplicacion = x.AmbitoAplicacion,
                Boletin = x.Boletin,
                FechaAplicacion = x.FechaAplicacion,
                FechaEntradaVigor = x.FechaEntradaVigor,
                FechaCaducidad = x.FechaCaducidad
            }).ToList();
        }

        /// <summary>
        /// Pairs each salary concept of the server's agreement with the concept of the newest local
        /// version of that agreement that has its code, or else its description; unmatched ones keep
        /// a null ConceptoRelacion.
        /// </summary>
        public IList<ConceptoSalarialConvenioRelacionDto> GetConceptosSalarialConvenioRelacionClienteWeb(ConvenioWebListDto convenioServidor)
        {
            return GetConceptosSalarialConvenioRelacionClienteWeb(convenioServidor, (ConvenioMaestroDto)null);
        }

        public IList<ConceptoSalarialConvenioRelacionDto> GetConceptosSalarialConvenioRelacionClienteWeb(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestroDto)
        {
            var result = new List<ConceptoSalarialConvenioRelacionDto>();
            var convenioMaestro = GetConvenioMaestroLocal(convenioServidor, convenioMaestroDto);
            if (convenioMaestro == null)
                return result;

            foreach (var conceptoServidor in GetConvenioServer(convenioServidor).ConceptosSalariales)
            {
                var concepto = convenioMaestro.ConceptosSalariales.FirstOrDefault(x => x.Codigo == conceptoServidor.Codigo)
                    ?? convenioMaestro.ConceptosSalariales.FirstOrDefault(x => string.Equals(x.Descripcion, conceptoServidor.Descripcion, StringComparison.OrdinalIgnoreCase));
                result.Add(new ConceptoSalarialConvenioRelacionDto
                {
                    ConceptoOrigen = conceptoServidor.ProjectedAs<ConceptoSalarialListDto>(),
                    ConceptoRelacion = concepto != null ? concepto.ProjectedAs<ConceptoSalarialListDto>() : null
                });
            }
            return result;
        }

        /// <summary>
        /// Pairs each category of the server's agreement (one per code) with the local category of
        /// the newest local version that has its code, or else its description.
        /// </summary>
        public IList<CategoriaConvenioRelacionDto> GetCategoriaConvenioRelacion(ConvenioWebListDto convenioServidor)
        {
            return GetCategoriaConvenioRelacion(convenioServidor, (ConvenioMaestroDto)null);
        }

        public IList<CategoriaConvenioRelacionDto> GetCategoriaConvenioRelacion(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestroDto)
        {
            var result = new List<CategoriaConvenioRelacionDto>();
            var convenioMaestro = GetConvenioMaestroLocal(convenioServidor, convenioMaestroDto);
            if (convenioMaestro == null)
                return result;

            foreach (var categoriaServidor in GetConvenioServer(convenioServidor).Categorias.DistinctBy(x => x.Codigo))
            {
                var categoria = convenioMaestro.Categorias.FirstOrDefault(x => x.Codigo == categoriaServidor.Codigo)
                    ?? convenioMaestro.Categorias.FirstOrDefault(x => string.Equals(x.Descripcion, categoriaServidor.Descripcion, StringComparison.OrdinalIgnoreCase));
                result.Add(new CategoriaConvenioRelacionDto
                {
                    CategoriaOrigen = categoriaServidor.ProjectedAs<CategoriaListDto>(),
                    CategoriaRelacion = categoria != null ? categoria.ProjectedAs<CategoriaListDto>() : null
                });
            }
            return result;
        }

        public IList<Dto.Maestros.ConceptoSalarialListDto> GetConceptosSalarialesMaestroList(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestro)
        {
            if (convenioMaestro == null)
                return GetConceptosSalarialesMaestroList(convenioServidor);

            // As the form without it, with the names and ids of the chosen agreement's concepts.
            var list = GetConceptosSalarialesMaestroList();
            var conceptos = RepositoryFactory.GetById<ConvenioMaestro>(convenioMaestro.Id).ConceptosSalariales;
            foreach (var c in list)
            {
                var element = conceptos.FirstOrDefault(x => x.Codigo == c.Codigo);
                if (element != null)
                {
                    c.Descripcion = element.Descripcion;
                    c.Id = element.Id;
                }
            }
            return list;
        }

        public IList<CategoriaListDto> GetCategoriasMaestrasRelacion(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestro)
        {
            if (convenioMaestro == null || convenioServidor == null)
                return GetCategoriasMaestrasRelacion(convenioServidor);
            return RepositoryFactory.GetById<ConvenioMaestro>(convenioMaestro.Id).Categorias.DistinctBy(x => x.Codigo)
                .ProjectedAsCollection<Categoria, CategoriaListDto>(TypeAdapter);
        }

        /// <summary>
        /// The download mapped onto the stored agreement the user chose: with eliminarYCrear that
        /// agreement is deleted and the download takes its place; with actualizarConvenioExistente
        /// the download becomes its new version.
        /// </summary>
        public ConvenioMaestroDto GetConvenioServerDownloader(ConvenioWebListDto convenioServidor, IList<ConceptoSalarialConvenioRelacionDto> conceptosRelacion, IList<CategoriaConvenioRelacionDto> categoriasRelacion, bool actualizarConvenioExistente, bool eliminarYCrear, ConvenioMaestroDto convenioMaestro)
        {
            if (convenioMaestro == null)
            {
                // No agreement chosen: the one stored under the server's Social Security code is the
                // one replaced.
                var convenioReemplazado = eliminarYCrear ? GetConvenioMaestroLocal(convenioServidor, null) : null;
                if (convenioReemplazado != null)
                    Delete(convenioReemplazado.Id);
                return GetConvenioServerDownloader(convenioServidor, conceptosRelacion, categoriasRelacion, actualizarConvenioExistente && !eliminarYCrear);
            }

            var convenioServer = GetConvenioServer(convenioServidor);
            if (convenioServer == null)
                return NewDto();

            ConvenioMaestro convenioExistente = null;
            if (eliminarYCrear)
                Delete(convenioMaestro.Id);
            else if (actualizarConvenioExistente)
                convenioExistente = RepositoryFactory.GetById<ConvenioMaestro>(convenioMaestro.Id);
            return GetConvenioMaestroFromConvenioServer(convenioServer, convenioExistente).ProjectedAs<ConvenioMaestroDto>(TypeAdapter);
        }

        /// <summary>
        /// The stored master agreement the user chose, or else the newest local one with the
        /// registration code of the server's one.
        /// </summary>
        private ConvenioMaestro GetConvenioMaestroLocal(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestro)
        {
            if (convenioServidor == null)
                return null;
            if (convenioMaestro != null)
                return RepositoryFactory.GetById<ConvenioMaestro>(convenioMaestro.Id);
            return RepositoryFactory.GetAll<ConvenioMaestro>()
                .Where(x => x.ConvenioSeguridadSocial != null && x.ConvenioSeguridadSocial.Codigo == convenioServidor.CodigoRegistro)
                .OrderByDescending(x => x.Anyo).FirstOrDefault();
        }

        /// <summary>
        /// A new master agreement copied from the server's: it keeps the code of the stored one
        /// being updated (the copy is that agreement's new version), else takes a free code.
        /// </summary>
        private ConvenioMaestro GetConvenioMaestroFromConvenioServer(ConvenioMaestro convenioServer, ConvenioMaestro convenioExistente)
        {
            var convenioNuevo = ConveniosCloner.Clone<ConvenioMaestro>(convenioServer, ConvenioFactory.CreateConvenioEmpty());
            convenioNuevo.Codigo = convenioExistente != null ? convenioExistente.Codigo : GetCodigoConvenioFactible();
            convenioNuevo.CodigoWebExterno = convenioServer.CodigoWebExterno;
            if (convenioServer.ConvenioSeguridadSocial != null)
            {
                var codigoSS = convenioServer.ConvenioSeguridadSocial.Codigo;
                convenioNuevo.ConvenioSeguridadSocial = RepositoryFactory.GetAll<ConvenioSeguridadSocial>().FirstOrDefault(x => x.Codigo == codigoSS)
                    ?? new ConvenioSeguridadSocial { Codigo = codigoSS, Descripcion = convenioServer.ConvenioSeguridadSocial.Descripcion };
            }
            return convenioNuevo;
        }

        /// <summary>
        /// The record takes the agreement just assigned: its extra pays are rebuilt from the
        /// agreement's. Its salary items stay while the category copy that follows runs, which
        /// refreshes those the category pays and replaces the list.
        /// </summary>
        private void ActualizarConvenioFicha(Ficha ficha, ConvenioEmpresa convenioEmpresa)
        {
            ficha.WithPagasExtra(convenioEmpresa.PagasExtra.Select(p => TrabajadorFactory.CreatePagaExtra(ficha, p)).ToList());
        }

        /// <summary>
        /// The agreement web server: its catalogue (convenios.xml, rows of the root format) and one
        /// file per agreement (its CodigoWebExterno + ".xml"). The maker's server is not part of
        /// the program: the setting ConveniosWebUrl, this machine unless set.
        /// </summary>
        private static string ConveniosWebUrl
        {
            get { return ConfigManager.GetValue("ConveniosWebUrl") ?? "http://localhost:8738/convenios/"; }
        }

        private IList<ConceptoSalarial> conceptosMaetro;

        private IList<ConceptoSalarial> GetConceptosSalarialesMaestro()
        {
            return RepositoryFactory.GetAllMatching(ConceptoSalarialSpecification.ConceptosSalarialesMaestro()).ToList();
        }

        /// <summary>
        /// The agreements the agreement web server lists in its catalogue.
        /// </summary>
        public IList<ConvenioWebListDto> GetConveniosWebDownloader()
        {
            return GetConveniosWebListDto(FileHelper.DownloadFileXML(ConveniosWebUrl + "convenios.xml", "<user>", "<password>"));
        }

        /// <summary>
        /// One row per salary concept of the agreement's web file, each paired with the master
        /// concept of the same description when there is one (the user may change the pairing).
        /// </summary>
        public IList<ConceptoSalarialWebConvenioRelacionDto> GetConceptosSalarialConvenioRelacion(ConvenioWebListDto convenioWebList)
        {
            var conceptosMaestro = GetConceptosSalarialesMaestroList();
            return GetConceptosConvenioWeb(convenioWebList).Select(x => new ConceptoSalarialWebConvenioRelacionDto
            {
                CodigoWebExterno = (int)x.CODIGO,
                DescripcionWebExterno = x.NOMBRE,
                Tipo = x.TIPO_AMDH,
                Concepto = conceptosMaestro.FirstOrDefault(c => string.Equals(c.Descripcion, x.NOMBRE, StringComparison.OrdinalIgnoreCase))
            }).ToList();
        }

        /// <summary>
        /// The master agreement built from the agreement's web file with the chosen concepts (not
        /// saved).
        /// </summary>
        public ConvenioMaestroDto GetConvenioWebDownloader(ConvenioWebListDto convenioWebList, IList<ConceptoSalarialWebConvenioRelacionDto> conceptosRelacion, DatosAntiguedadDto datosAntiguedad)
        {
            var convenioWeb = GetConvenioWeb(convenioWebList);
            if (convenioWeb == null)
                return NewDto();
            return GetConvenioMaestroFromConvenioWeb(convenioWeb, convenioWebList, conceptosRelacion, datosAntiguedad).ProjectedAs<ConvenioMaestroDto>(TypeAdapter);
        }

        /// <summary>
        /// The category of the web file pays each chosen concept the agreement now holds, with the
        /// calculation key chosen for it; the salary tables of the file carry no amounts.
        /// </summary>
        private void AddConceptosCategoria(Categoria categoria, ConvenioMaestro convenioMaestro, IList<ConceptoSalarialWebConvenioRelacionDto> conceptosRelacion, CAT_PROF_IT categoriaWeb)
        {
            foreach (var relacion in conceptosRelacion.Where(x => x.Concepto != null))
            {
                var concepto = convenioMaestro.ConceptosSalariales.FirstOrDefault(x => x.Codigo == relacion.Concepto.Codigo);
                if (concepto == null || categoria.ConceptosSalariales.Any(x => x.ConceptoSalarial == concepto))
                    continue;
                var conceptoCategoria = CategoriaFactory.CreateConceptoSalarialCategoria().WithConceptoSalarial(concepto);
                conceptoCategoria.ClaveCalculo = relacion.Clave;
                categoria.ConceptosSalariales.Add(conceptoCategoria);
            }
        }

        /// <summary>
        /// The category keeps the extra pays its newest stored version had, on the agreement's
        /// extra pay of the same code.
        /// </summary>
        private void AddPagasExtraCategoria(ConvenioMaestro convenioMaestro, Categoria categoriaExistente, Categoria categoria)
        {
            if (categoriaExistente == null)
                return;
            foreach (var pagaExistente in categoriaExistente.PagasExtra.Where(x => x.PagaExtra != null))
            {
                var pagaExtra = convenioMaestro.PagasExtra.FirstOrDefault(x => x.Codigo == pagaExistente.PagaExtra.Codigo);
                if (pagaExtra == null)
                    continue;
                var paga = CategoriaFactory.CreatePagaExtraCategoria(pagaExtra);
                paga.ClaveCalculo = pagaExistente.ClaveCalculo;
                paga.Importe = pagaExistente.Importe;
                paga.ImporteProrrata = pagaExistente.ImporteProrrata;
                categoria.PagasExtra.Add(paga);
            }
        }

        /// <summary>
        /// The seniority data given on the download screen, else that of the category's newest
        /// stored version, else none; included concepts are the agreement's of the same code.
        /// </summary>
        private void AddDatosAntiguedadCategoria(ConvenioMaestro convenioMaestro, Categoria categoriaExistente, Categoria categoria, DatosAntiguedadDto datosAntiguedad)
        {
            var datos = CategoriaFactory.CreateDatosAntiguedad();
            if (datosAntiguedad != null)
            {
                datos.CopyPropertyValuesFromDto(datosAntiguedad, isNew: true);
                foreach (var linea in datosAntiguedad.Lineas)
                    datos.AddLineaAntiguedad(CreateLineaAntiguedad(convenioMaestro, linea, linea.ConceptosIncluidos.Select(x => x.Codigo)));
            }
            else if (categoriaExistente != null && categoriaExistente.DatosAntiguedad != null)
            {
                datos.CopyPropertyValuesFromDto(categoriaExistente.DatosAntiguedad, isNew: true);
                foreach (var linea in categoriaExistente.DatosAntiguedad.Lineas)
                    datos.AddLineaAntiguedad(CreateLineaAntiguedad(convenioMaestro, linea, linea.ConceptosIncluidos.Select(x => x.Codigo)));
            }
            categoria.WithDatosAntiguedad(datos);
        }

        private static LineaAntiguedadCategoria CreateLineaAntiguedad(Convenio convenio, object origen, IEnumerable<int> codigosIncluidos)
        {
            var linea = CategoriaFactory.CreateLineaAntiguedadCategoria().CopyPropertyValuesFromDto(origen, isNew: true);
            foreach (var concepto in convenio.ConceptosSalariales.Where(x => codigosIncluidos.Contains(x.Codigo)).ToList())
                linea.AddConceptoIncluido(concepto);
            return linea;
        }

        /// <summary>
        /// The stored agreement being updated from the server's takes each server category it
        /// lacks (by code and year), under the code and name of the stored category the user
        /// related it to.
        /// </summary>
        private void AddCategorias(ConvenioMaestro convenioNuevo, ConvenioMaestro convenioExistente, ConvenioMaestro convenioServer, IList<ConceptoSalarialConvenioRelacionDto> conceptosRelacion, IList<CategoriaConvenioRelacionDto> categoriasRelacion)
        {
            foreach (var categoriaServer in convenioServer.Categorias.ToList())
            {
                var relacion = categoriasRelacion == null ? null : categoriasRelacion.FirstOrDefault(x => x.CategoriaOrigen != null && x.CategoriaRelacion != null && x.CategoriaOrigen.Codigo == categoriaServer.Codigo);
                var codigo = relacion != null ? relacion.CategoriaRelacion.Codigo : categoriaServer.Codigo;
                if (convenioNuevo.Categorias.Any(x => x.Codigo == codigo && x.Anyo == categoriaServer.Anyo))
                    continue;
                var categoria = ConveniosCloner.CloneCategoria(convenioNuevo, categoriaServer);
                categoria.Codigo = codigo;
                if (relacion != null)
                    categoria.Descripcion = relacion.CategoriaRelacion.Descripcion;
                convenioNuevo.AddCategoria(categoria);
            }
        }
    }
}
