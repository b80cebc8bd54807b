using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using AutoMapper;
using DevExpress.XtraReports.UI;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        /// <summary>
        /// Metodo que devuelve los convenios guardados por el usuario para ser mostrados en pantalla
        /// </summary>
        /// <returns></returns>
        public IList<ConvenioWebListDto> GetConveniosWebSuscritos()
        {
            var conveniosSuscritos = RepositoryFactory.GetAll<ConvenioSuscrito>().Select(x => new ConvenioWebListDto
            {
                CodigoWebExterno = x.CodigoWebExterno
                ,
                CodigoRegistro = x.CodigoConvenioSeguridadSocial
            }).ToList();

            var conveniosWeb = GetConveniosWebFromServiConvenios();

            var codigosRegistros = conveniosSuscritos.Select(x => x.CodigoRegistro).ToList();

            // Keeps the web agreements whose CodigoRegistro matches no saved subscription.
            // Registry codes are compared here, not external web codes, so a subscription whose
            // registry code changed on the web shows up twice before the DistinctBy below.
            var modificacion = conveniosWeb.Where(x => codigosRegistros.All(c => c != x.CodigoRegistro)).ToList();

            // Union removes only equal references, and each DTO here is a new object, so
            // DistinctBy does the real deduplication. It keeps the first item per CodigoRegistro,
            // and subscriptions come first, so the saved row wins over the web row. Example: saved
            // {web A, reg 1} and web {A, 1} and {B, 2} give [{A,1}, {B,2}].
            var conveniosFinal = conveniosSuscritos.Union(modificacion).DistinctBy(x => x.CodigoRegistro).ToList();

            return conveniosFinal;
        }

        /// <summary>
        /// Método que devuelve la lista de convenios que el usuario puede que quiera guardar en el sistema
        /// y marca los ya suscritos
        /// </summary>
        /// <returns></returns>
        public IList<ConvenioWebListDto> GetConveniosWebSuscritosYNoSuscritos()
        {
            var conveniosSuscritos = RepositoryFactory.GetAll<ConvenioSuscrito>().Select(x => new ConvenioWebListDto
            {
                Id = x.Id
                ,
                CodigoWebExterno = x.CodigoWebExterno
                ,
                CodigoRegistro = x.CodigoConvenioSeguridadSocial
            }).ToList();
            var conveniosWeb = GetConveniosWebFromServiConvenios();
            foreach (var convenioSuscrito in conveniosSuscritos)
            {
                // Matches on CodigoWebExterno. A subscription with no counterpart in the current
                // web list is left out of the result, because only conveniosWeb is returned.
                var convenio = conveniosWeb.Where(x => x.CodigoWebExterno == convenioSuscrito.CodigoWebExterno)
                    .FirstOrDefault();
                if (convenio != null)
                {
                    convenio.IsSelected = true;
                    // A subscribed agreement is shown as selected but locked, and it carries the
                    // subscription Id so DeleteConvenioWebDownloaderCliente can remove it later.
                    convenio.IsSelectable = false;
                    convenio.Id = convenioSuscrito.Id;
                    convenio.IsSuscrito = true;
                    convenio.UrlPdf = $"https://convenios-pdf.example/{convenio.CodigoWebExterno}.pdf";
                }
            }

            return conveniosWeb;
        }

        /// <summary>
        /// Metodo que permite borrar convenios seleccionados en el downloader de nuestros clientes
        /// </summary>
        /// <returns></returns>
        public void DeleteConvenioWebDownloaderCliente(ConvenioWebListDto convenioSeleccionado)
        {
            // Deletes by Id alone, so the DTO must carry the subscription Id set in
            // GetConveniosWebSuscritosYNoSuscritos. Other fields are ignored.
            RepositoryFactory.Delete<ConvenioSuscrito>(convenioSeleccionado.Id);
        }

        /// <summary>
        /// Metodo que guarda los convenios que llegan de la web
        /// </summary>
        /// <returns></returns>
        public void SaveConveniosWebDownloaderCliente(IList<ConvenioWebListDto> conveniosWebListDto)
        {
            // All subscriptions are loaded once, before the loop. The lookup below searches only
            // this snapshot, so two DTOs with the same CodigoWebExterno in one call each create a
            // new row.
            var conveniosSuscritos = RepositoryFactory.GetAll<ConvenioSuscrito>().ToList();

            if (conveniosWebListDto != null)
            {
                foreach (var dto in conveniosWebListDto)
                {
                    var convenioSuscrito = conveniosSuscritos.FirstOrDefault(x => x.CodigoWebExterno == dto.CodigoWebExterno);
                    // An unknown code is always created, even if its DTO has IsBaja set. IsBaja
                    // only deletes a subscription that already exists.
                    if (convenioSuscrito == null)
                    {
                        convenioSuscrito = new ConvenioSuscrito();
                        convenioSuscrito.CodigoWebExterno = dto.CodigoWebExterno;
                        convenioSuscrito.CodigoConvenioSeguridadSocial = dto.CodigoRegistro;
                        RepositoryFactory.SaveOrUpdate(convenioSuscrito);
                    }
                    else if (dto.IsBaja)
                    {
                        RepositoryFactory.Delete<ConvenioSuscrito>(convenioSuscrito.Id);
                    }
                    else
                    {
                        // For an existing subscription only the registry code is refreshed;
                        // CodigoWebExterno is the lookup key and stays as it is.
                        convenioSuscrito.CodigoConvenioSeguridadSocial = dto.CodigoRegistro;
                        RepositoryFactory.SaveOrUpdate(convenioSuscrito);
                    }
                }
            }
        }

        /// <summary>
        /// Metodo que permite mostrar la lista de convenios actuales que se pueden descargar hace 72 horas
        /// IMPORTANTE añadimos "toRequestServiConvenios" para que solo se haga la request en determinado momento 
        ///(default=false) esto se debe ya que haciendo una request cada vez que se añade/descarga un convenio vemos
        /// que la query tarda mas de lo permitido y pete ralrolio, ahora habrá que añadir este parametro 
        ///cuando se descargue el convenio
        /// </summary>
        /// <returns></returns>
        public IList<ConvenioWebListDto> GetConveniosServerDisponibles72Horas(IList<ConvenioWebListDto> conveniosASuscribir,bool toRequestServiConvenios = false)
        {
            var conveniosDisponibles = new List<ConvenioWebListDto>();

            //IMPORTANTE añadimos "toRequestServiConvenios" para que solo se haga la request en determinado momento 
            //(default=false) esto se debe ya que haciendo una request cada vez que se añade/descarga un convenio vemos
            //que la query tarda mas de lo permitido y pete ralrolio, ahora habrá que añadir este parametro 
            //cuando se descargue el convenio

            var convenios = toRequestServiConvenios ? GetConveniosServerDownloaderAll(): GetConveniosServerDownloader();

            foreach (var convenioASuscribir in conveniosASuscribir)
            {
                var convenioSuscritoEncontradoEnServerDownloader = convenios
                    .Where(x => x.CodigoWebExterno == convenioASuscribir.CodigoWebExterno)
                    .FirstOrDefault();
                if (convenioSuscritoEncontradoEnServerDownloader == null)
                {
                    conveniosDisponibles.Add(convenioASuscribir);
                }
            }

            return conveniosDisponibles;
        }

        /// <summary>
        /// Metodo que obtiene convenios del servidor del downloader siempre hace 72 horas
        /// </summary>
        /// <returns></returns>
        private IList<ConvenioMaestro> GetConveniosServerDownloader()
        {
            IList<ConvenioMaestro> convenios = new List<ConvenioMaestro>();

            var serviConvenio = new ServiceConvenioClient();

            // Each call opens a new WCF client and fetches the full list. Only entries with
            // Revisado == true are kept; a null Revisado is dropped as well.
            convenios = serviConvenio.GetConvenios().ToList()
                .Where(x=>x.Revisado==true)
                .ToList();
            return convenios;
        }

        /// <summary>
        /// Metodo que obtiene convenios del servidor del downloader siempre hace 72 horas
        /// </summary>
        /// <returns></returns>
        private IList<ConvenioMaestro> GetConveniosServerDownloaderAll()
        {
            IList<ConvenioMaestro> convenios = new List<ConvenioMaestro>();

            var serviConvenio = new ServiceConvenioClient();

            // Same call as GetConveniosServerDownloader but with no Revisado filter.
            convenios = serviConvenio.GetConvenios().ToList();

            return convenios;
        }

        /// <summary>
        /// Metodo que obtiene convenios del servidor del downloader siempre hace 72 horas
        /// </summary>
        /// <returns></returns>
        public IList<ConvenioWebListDto> GetConveniosSuscritosDownloader()
        {
            var conveniosDisponibles = new List<ConvenioWebListDto>();

            var convenios = GetConveniosServerDownloader();

            // Result: subscribed agreements, plus web agreements not yet subscribed, that the
            // reviewed server list does not contain yet, matched by CodigoWebExterno.
            conveniosDisponibles = GetConveniosWebSuscritos()
                .Where(x => convenios.All(c => c.CodigoWebExterno != x.CodigoWebExterno)).ToList();

            return conveniosDisponibles;
        }



        /// <summary>
        /// Metodo que genera el nuevo convenio leyendo JSON generado por el downloader
        /// </summary>
        /// <param name="convenioServidor"></param>
        public ConvenioMaestroDto GetConvenioServerDownloader(ConvenioWebListDto convenioServidor
            , IList<ConceptoSalarialConvenioRelacionDto> conceptosRelacion
            , IList<CategoriaConvenioRelacionDto> categoriasRelacion, bool actualizarConvenioExistente)
        {
            // If the server has no data for the agreement, or the mapping yields null, the caller
            // gets a fresh empty DTO, never null.
            ConvenioMaestroDto dto = NewDto();

            var convenio = ConvenioFactory.CreateConvenioEmpty();

            var convenioServer = GetConvenioServer(convenioServidor);

            if (convenioServer != null)
            {
                convenio = GetConvenioMaestroFromConvenioServer(convenioServer, conceptosRelacion, categoriasRelacion, actualizarConvenioExistente);

                if (convenio != null) dto = convenio.ProjectedAs<ConvenioMaestroDto>();
            }

            return dto;
        }

        private Categoria GetCategoriaEmpresaAnterior(Categoria categoriaMaestra, ConvenioEmpresa convenioEmpresaActualizable)
        {
            Categoria selectedCategory = null;

            if (convenioEmpresaActualizable != null)
            {
                // Matches the master category by code (the centre's categories are its own copies)
                // and, where a company agreement holds several years of it, takes the one with the
                // highest Anyo.
                selectedCategory = convenioEmpresaActualizable.Categorias.Where(x => x.Codigo == categoriaMaestra.Codigo)
                    .OrderByDescending(x => x.Anyo).FirstOrDefault();
            }

            return selectedCategory;
        }

        private ConceptoSalarialCategoria GetConceptoSalarialCategoriaEmpresaAnterior(
            ConceptoSalarialCategoria conceptoCategoriaMaestro, Categoria categoriaEmpresaAnterior)
        {
            // The three helpers below return null when there is no earlier company category;
            // otherwise they return the matching element (same concept code, extra pay code or
            // number of periods), or null if none matches.
            ConceptoSalarialCategoria conceptoCategoriaActualizable = null;

            if (categoriaEmpresaAnterior != null)
            {
                conceptoCategoriaActualizable = categoriaEmpresaAnterior.ConceptosSalariales
                    .FirstOrDefault(x => x.ConceptoSalarial?.Codigo == conceptoCategoriaMaestro.ConceptoSalarial?.Codigo);
            }

            return conceptoCategoriaActualizable;
        }

        private PagaExtraCategoria GetPagaExtraCategoriaEmpresaAnterior(PagaExtraCategoria pagaExtraMaestro, Categoria categoriaEmpresaAnterior)
        {
            PagaExtraCategoria pagaExtraCategoriaActualizable = null;

            if (categoriaEmpresaAnterior != null)
            {
                pagaExtraCategoriaActualizable = categoriaEmpresaAnterior.PagasExtra.Where(x => x.PagaExtra?.Codigo == pagaExtraMaestro.PagaExtra?.Codigo)
                    .FirstOrDefault();
            }

            return pagaExtraCategoriaActualizable;
        }

        private LineaAntiguedadCategoria GetLineaAntiguedadCategoriaEmpresaAnterior(LineaAntiguedadCategoria lineaAntiguedadMaestro, Categoria categoriaEmpresaAnterior)
        {
            LineaAntiguedadCategoria lineaAntiguedadCategoriaActualizable = null;

            if (categoriaEmpresaAnterior != null)
            {
                // Assumes DatosAntiguedad and its Lineas are set whenever the category exists; a
                // null here throws.
                lineaAntiguedadCategoriaActualizable = categoriaEmpresaAnterior.DatosAntiguedad
                    .Lineas.Where(x => x.NumeroPeriodos == lineaAntiguedadMaestro.NumeroPeriodos && x.TipoPeriodoAntiguedad == lineaAntiguedadMaestro.TipoPeriodoAntiguedad).FirstOrDefault();
            }

            return lineaAntiguedadCategoriaActualizable;
        }
    }
}
