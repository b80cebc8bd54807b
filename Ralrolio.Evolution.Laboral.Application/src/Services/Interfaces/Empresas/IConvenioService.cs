/*
 * Declares the application-layer contract for convenio data. It covers reading masters, salary
 * concepts and categories, checking codes, copying category data onto Ficha records, pulling
 * convenios from web and server sources, and building comparison DTOs. Most members exchange DTOs,
 * but some take or return domain entities such as ConvenioMaestro, ConvenioEmpresa, Categoria and
 * Ficha directly. Several operations come in pairs whose later overload adds a ConvenioMaestroDto
 * argument. The comparable Fill methods each take and return a ConvenioComparableDto, so one
 * result can be passed into the next before SaveConvenioComparableDtoToConvenio.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas
{
    /// <summary>
    /// Inherits the generic base service with ConvenioMaestroDto and ConvenioListDto as its type
    /// arguments, along with three dependency and scope interfaces, so an implementation must
    /// satisfy every one of them as well as the members below.
    /// </summary>
    public interface IConvenioService : IBaseService<ConvenioMaestroDto, ConvenioListDto>, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        IList<ConvenioSeguridadSocialDto> GetConveniosSeguridadSocial();
        /// <summary>
        /// Unlike GetConveniosSeguridadSocial, this filters by a caller-supplied search string and
        /// returns the same DTO type.
        /// </summary>
        IList<ConvenioSeguridadSocialDto> BuscarConveniosSeguridadSocialDto(string busqueda);
        IList<ConceptosPagasGarantiasDto> GetConceptosPagasGarantias();
        IList<ConvenioMaestroDto> GetConvenios();
        IList<ConceptoSalarialDto> GetConceptosSalarialesMaestros();
        IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenioMaestro(int idConvenioMaestro);
        /// <summary>
        /// The argument defaults to null, so a call with no arguments or with one binds here, while
        /// a call with two arguments binds to the overload that also takes a ConvenioMaestroDto.
        /// </summary>
        IList<ConceptoSalarialListDto> GetConceptosSalarialesMaestroList(ConvenioWebListDto convenioServidor = null);
        /// <summary>
        /// Returns ConceptoSalarial entities, while the next member returns ConceptoSalarialListDto
        /// for the same name stem.
        /// </summary>
        IList<ConceptoSalarial> GetConceptosGeneralesConvenio();
        IList<ConceptoSalarialListDto> GetConceptosGeneralesConvenioList();
        IList<ConvenioListDto> GetAllExcept(ConvenioDto convenio);
        CategoriaDto GetCategoria(int id);
        string CheckIfConvenioIsUsing(string codigo);
        /// <summary>
        /// Takes an id in addition to the code and year that IsCodigoConvenioDuplicated takes, so
        /// the two checks cannot share call sites unchanged.
        /// </summary>
        bool ExisteUnConvenio(int idDistintoDe, string codigo, string anyo);
        IList<ConceptoSalarialDto> GetCodigosPagaExtraFromConceptosSalariales();
        ConvenioMaestroDto GetConvenioByCodigo(string codigo);
        /// <summary>
        /// Takes both the old and the new code plus a ConvenioSeguridadSocialDto, so the caller
        /// must know the previous code before renaming.
        /// </summary>
        void UpdateCodigoOfConvenios(string oldCodigo, string newCodigo, ConvenioSeguridadSocialDto convenioSeguridadSocial);
        /// <summary>
        /// Returns a ResultadoCalculoDto rather than a bool, so callers read the outcome from that
        /// object instead of testing a flag.
        /// </summary>
        ResultadoCalculoDto ElConvenioDelCentroEstaAsignadoAAlgunTrabajador(int idCentro, int convenioEmpresaId);
        ResultadoCalculoDto ElConceptoDelCentroEstaAsignadoAAlgunTrabajador(int conceptoSalarialId);
        ConvenioMaestro EntityFromDto(ConvenioMaestroDto dto);
        /// <summary>
        /// Sixteen of the twenty parameters are positional bools. The first eight end in Empresa
        /// and the last eight in Trabajador. Because they all share one type, a call that swaps two
        /// of them still compiles, so named arguments keep calls checkable.
        /// </summary>
        void ActualizarConvenioYCategorias(ConvenioListDto convenioSeleccionado, IList<CategoriaDto> categoriasSeleccionadas, IEnumerable<EmpresaLaboralListadoDto> empresasSeleccionadas, IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, bool actualizarDatosGeneralesEmpresa, bool actualizarDatosGarantiasITEmpresa, bool actualizarDatosPagasExtrasEmpresa, bool actualizarDatosConceptosSalarialesEmpresa, bool actualizarDatosCategoriasEmpresa, bool mantenerDatosNoInformadosConvenioEmpresa, bool mantenerImportesMayorCuantiaCategoriaEmpresa, bool mantenerDatosJornadaHabitualCategoriaEmpresa, bool actualizarDatosPagasExtrasTrabajador, bool actualizarDatosConceptosSalarialesTrabajador, bool actualizarDatosNoInformadosTrabajador, bool mantenerDatosTrabajadorNoInformadosCategoriaTrabajador, bool mantenerImportesMayorCuantiaCategoriaTrabajador, bool actualizarTrabajadoresBajaTrabajador, bool actualizarDatosAntiguedadTrabajador, bool actualizarDatosJornadaHabitualTrabajador);
        /// <summary>
        /// The defaults are true and false, so passing only the Categoria and the Ficha behaves
        /// like passing true and false explicitly.
        /// </summary>
        void ActualizarDatosJornadaHabitualTrabajador(Categoria categoriaConvenioCentro, Ficha ficha, bool actualizarDatosJornadaHabitualTrabajador = true, bool mantenerDatosTrabajadorNoInformadosCategoria = false);
        string GetCodigoConvenioFactible();
        bool IsCodigoConvenioDuplicated(string codigo, string anyo);
        ConvenioEmpresa EntityFromDtoConvenioEmpresa(ConvenioEmpresaDto convenioDto);
        void BorrarCateegorias(IList<Categoria> categorias);
        IList<FormulaDto> GetFormulas();
        /// <summary>
        /// Keyed by ClaveCalculoConceptoSalarial with string values, so each key appears at most
        /// once in the returned dictionary.
        /// </summary>
        Dictionary<ClaveCalculoConceptoSalarial, string> GetClavesCalculoConceptoSalarial();
        /// <summary>
        /// The nullable date sits next to the duplicarFicha flag, so callers that do not duplicate
        /// can pass null for it.
        /// </summary>
        ResultadoCalculoDto AsignacionConvenioYCategorias(EmpresaLaboralListDto empresa, CentroListDto centro, ConvenioDto convenioAAsignar, CategoriaDto categoriaAAsignar, bool duplicarFicha, System.DateTime? fechaAltaFichaDuplicada, IList<TrabajadorListDto> trabajadores, bool mantenerImportesMayorCuantia, bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador);
        /// <summary>
        /// The four flags come before the Categoria and the Ficha here, while
        /// CopiarDatosCSCategoriaConvenio takes the Ficha and the Categoria first, so argument
        /// order differs between the two.
        /// </summary>
        void ActualizarDatosConceptosSalarialesTrabajador(bool actualizarDatosConceptosSalarialesTrabajador, bool actualizarDatosNoInformadosTrabajador, bool mantenerDatosTrabajadorNoInformadosCategoria, bool mantenerImportesMayorCuantiaCategoria, Categoria categoriaConvenioCentro, Ficha ficha);
        IList<ConvenioEmpresaDto> GetConveniosByCentroId(int id);
        void FillConceptoSalarial(ConceptoSalarial entity, ConceptoSalarialDto dto);
        IList<ConvenioWebListDto> GetConveniosWebFromServiConvenios();
        /// <summary>
        /// Takes the concept relations and the DatosAntiguedadDto as separate arguments alongside
        /// the chosen web list entry, and returns a ConvenioMaestroDto built from them.
        /// </summary>
        ConvenioMaestroDto GetConvenioWebDownloader(ConvenioWebListDto convenioWebList, IList<ConceptoSalarialWebConvenioRelacionDto> conceptosRelacion, DatosAntiguedadDto datosAntiguedad);
        IList<ConvenioWebListDto> GetConveniosWebDownloader();
        IList<ConceptoSalarialWebConvenioRelacionDto> GetConceptosSalarialConvenioRelacion(ConvenioWebListDto convenioWebList);
        IList<ConvenioWebListDto> GetConveniosSuscritosDownloader();
        IList<ConvenioWebListDto> GetConveniosWebSuscritos();
        IList<ConvenioWebListDto> GetConveniosWebSuscritosYNoSuscritos();
        void DeleteConvenioWebDownloaderCliente(ConvenioWebListDto convenioSeleccionado);
        void SaveConveniosWebDownloaderCliente(IList<ConvenioWebListDto> conveniosWebListDto);
        IList<ConceptoSalarialConvenioRelacionDto> GetConceptosSalarialConvenioRelacionClienteWeb(ConvenioWebListDto convenioServidor);
        IList<CategoriaConvenioRelacionDto> GetCategoriaConvenioRelacion(ConvenioWebListDto convenioServidor);
        IList<CategoriaListDto> GetCategoriasMaestrasRelacion(ConvenioWebListDto convenioServidor);
        /// <summary>
        /// Takes both relation lists and a flag, and its longer overload at the end of the
        /// interface appends eliminarYCrear and a ConvenioMaestroDto after these four arguments.
        /// </summary>
        ConvenioMaestroDto GetConvenioServerDownloader(ConvenioWebListDto convenioServidor, IList<ConceptoSalarialConvenioRelacionDto> conceptosRelacion, IList<CategoriaConvenioRelacionDto> categoriasRelacion, bool actualizarConvenioExistente);
        bool ExisteConvenio(ConvenioWebListDto convenioServidor);
        /// <summary>
        /// toRequestServiConvenios defaults to false, so the one-argument call uses that value.
        /// </summary>
        IList<ConvenioWebListDto> GetConveniosServerDisponibles72Horas(IList<ConvenioWebListDto> conveniosASuscribir, bool toRequestServiConvenios = false);
        /// <summary>
        /// Both this member and the next take and return ConvenioMaestroDto, so a returned item can
        /// be passed straight back in to step again.
        /// </summary>
        ConvenioMaestroDto GetconvenioSiguiente(ConvenioMaestroDto SelectedItem);
        ConvenioMaestroDto GetConvenioAnterior(ConvenioMaestroDto SelectedItem);
        /// <summary>
        /// All the comparable members share the first four parameters. The Fill forms and the save
        /// form add the ConvenioComparableDto last, so the same four values must accompany each
        /// call on one comparison.
        /// </summary>
        ConvenioComparableDto GetConvenioComparableDto(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion);
        ConvenioEmpresa GetConvenioEmpresaActualizable(CentroListDto centroListDto, ConvenioMaestro convenioMaestro);
        IList<int> GetAnyosCategoriasConvenioActualizable(CentroListDto centroListDto, ConvenioMaestro convenioMaestro);
        ConvenioComparableDto FillDatosGeneralesCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto);
        ConvenioComparableDto FillValoresFijosCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto);
        ConvenioComparableDto FillConceptosSalarialesCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto);
        ConvenioComparableDto FillPagasExtrasCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto);
        ConvenioComparableDto FillLineasAntiguedadCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto);
        void SaveConvenioComparableDtoToConvenio(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto);
        /// <summary>
        /// Overloaded by argument type: a list of centres yields ConvenioListDto items, while a
        /// registration code string yields ConvenioMaestroDto items.
        /// </summary>
        IList<ConvenioListDto> GetConveniosMaestros(IList<CentroListDto> centros);
        IList<ConvenioMaestroDto> GetConveniosMaestros(string codigoRegistro);
        /// <summary>
        /// Requires a concrete List rather than IList, so callers holding another IList
        /// implementation must convert first.
        /// </summary>
        void AsignarConvenioAEmpresas(ConvenioListDto convenio, System.Collections.Generic.List<EmpresaLaboralListadoDto> empresas);
        /// <summary>
        /// This member and the next share one parameter list, while
        /// CopiarDatosAntiguedadCategoriaConvenio needs only the Ficha.
        /// </summary>
        void CopiarDatosCSCategoriaConvenio(Ficha ficha, Categoria categoria, bool mantenerImportesMayorCuantia, bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador);
        void CopiarPagasExtraCategoriaDelConvenio(Ficha ficha, Categoria categoria, bool mantenerImportesMayorCuantia, bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador);
        void CopiarDatosAntiguedadCategoriaConvenio(Ficha ficha);

        /// <summary>
        /// Same parameter type as BorrarCateegorias. They are separate members, so an
        /// implementation supplies both.
        /// </summary>
        void BorrarCategorias(IList<Categoria> categorias);

        bool ConvenioExistenteTieneCodiboWebExterno(ConvenioWebListDto convenioServidor);

        ConvenioEmpresaDto GetConvenioEmpresa(int id);

        IList<ConvenioEmpresaListDto> GetConveniosListDtoByCentroId(int id);

        /// <summary>
        /// Returns a count as an int instead of the matching items.
        /// </summary>
        int GetCountConveniosByNumberSS(ConvenioWebListDto convenioServidor);

        /// <summary>
        /// The forms below take the stored master agreement the user chose for the download; with
        /// none, they work as the forms without it (the newest with the registration code).
        /// </summary>
        IList<ConceptoSalarialConvenioRelacionDto> GetConceptosSalarialConvenioRelacionClienteWeb(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestro);
        /// <summary>
        /// Overloads GetCategoriaConvenioRelacion. A one-argument call still binds to the earlier
        /// form, because there is no default value here.
        /// </summary>
        IList<CategoriaConvenioRelacionDto> GetCategoriaConvenioRelacion(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestro);
        /// <summary>
        /// A two-argument call binds here even when the second argument is null, because the
        /// earlier form takes only one parameter.
        /// </summary>
        IList<ConceptoSalarialListDto> GetConceptosSalarialesMaestroList(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestro);
        IList<CategoriaListDto> GetCategoriasMaestrasRelacion(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestro);
        /// <summary>
        /// The two trailing parameters are required, so existing four-argument calls keep binding
        /// to the earlier overload.
        /// </summary>
        ConvenioMaestroDto GetConvenioServerDownloader(ConvenioWebListDto convenioServidor, IList<ConceptoSalarialConvenioRelacionDto> conceptosRelacion, IList<CategoriaConvenioRelacionDto> categoriasRelacion, bool actualizarConvenioExistente, bool eliminarYCrear, ConvenioMaestroDto convenioMaestro);
    }
}
