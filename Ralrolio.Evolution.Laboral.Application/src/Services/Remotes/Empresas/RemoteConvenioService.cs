/*
 * Implements IConvenioService on the client side by handing each call to an IConvenioService
 * instance that the base class's Invoke helpers supply. Each method wraps the same-named interface
 * call in a lambda that captures its arguments unchanged. Methods without a result use
 * Invoke<IConvenioService>. Methods with a result use Invoke<IConvenioService, TResult> and return
 * that value as is, and none of them validates, converts or caches anything. The class declares no
 * fields: the configuration provider only goes to the base constructor, and the explicit
 * IConvenioService.EntityFromDto is the one method that calls the base class directly instead of
 * Invoke. Argument order must match the interface exactly, because many methods take several
 * adjacent values of the same type.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Empresas
{
    /// <summary>
    /// Represents ConvenioService.
    /// </summary>
    public class RemoteConvenioService : RemoteBaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto, IConvenioService>, IConvenioService
    {
        /// <summary>
        /// Initializes a new instance of RemoteConvenioService.
        /// </summary>
        public RemoteConvenioService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {         
        }

        /// <summary>
        /// The proxy applies none of these flags and checks none of the sequences. Every value,
        /// including null or empty collections, is captured in the lambda and passed on unchanged.
        /// </summary>
        public void ActualizarConvenioYCategorias(ConvenioListDto convenioSeleccionado, IList<CategoriaDto> categoriasSeleccionadas, IEnumerable<EmpresaLaboralListadoDto> empresasSeleccionadas, IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, bool actualizarDatosGeneralesEmpresa, bool actualizarDatosGarantiasITEmpresa, bool actualizarDatosPagasExtrasEmpresa, bool actualizarDatosConceptosSalarialesEmpresa, bool actualizarDatosCategoriasEmpresa, bool mantenerDatosNoInformadosConvenioEmpresa, bool mantenerImportesMayorCuantiaCategoriaEmpresa, bool mantenerDatosJornadaHabitualCategoriaEmpresa, bool actualizarDatosPagasExtrasTrabajador, bool actualizarDatosConceptosSalarialesTrabajador, bool actualizarDatosNoInformadosTrabajador, bool mantenerDatosTrabajadorNoInformadosCategoriaTrabajador, bool mantenerImportesMayorCuantiaCategoriaTrabajador, bool actualizarTrabajadoresBajaTrabajador, bool actualizarDatosAntiguedadTrabajador, bool actualizarDatosJornadaHabitualTrabajador)
        {
            // All twenty arguments are positional and sixteen of them are bool, so swapping two
            // flags still compiles but sends one option under another's name. Keep this argument
            // list in exactly the order of the IConvenioService declaration whenever a flag is
            // added, removed or moved.
            Invoke<IConvenioService>(p => p.ActualizarConvenioYCategorias(convenioSeleccionado, categoriasSeleccionadas, empresasSeleccionadas, trabajadoresSeleccionados, actualizarDatosGeneralesEmpresa, actualizarDatosGarantiasITEmpresa, actualizarDatosPagasExtrasEmpresa, actualizarDatosConceptosSalarialesEmpresa, actualizarDatosCategoriasEmpresa, mantenerDatosNoInformadosConvenioEmpresa, mantenerImportesMayorCuantiaCategoriaEmpresa, mantenerDatosJornadaHabitualCategoriaEmpresa, actualizarDatosPagasExtrasTrabajador, actualizarDatosConceptosSalarialesTrabajador, actualizarDatosNoInformadosTrabajador, mantenerDatosTrabajadorNoInformadosCategoriaTrabajador, mantenerImportesMayorCuantiaCategoriaTrabajador, actualizarTrabajadoresBajaTrabajador, actualizarDatosAntiguedadTrabajador, actualizarDatosJornadaHabitualTrabajador));
        }

        /// <summary>
        /// These flags come in a different order from the three shared by
        /// CopiarDatosCSCategoriaConvenio and CopiarPagasExtraCategoriaDelConvenio. Here
        /// actualizarDatosNoInformadosTrabajador comes before the two mantener flags and the
        /// importes flag is last. Those methods start with mantenerImportesMayorCuantia and end
        /// with actualizarDatosNoInformadosTrabajador, so reorder the values when passing the same
        /// choices from one method to the other.
        /// </summary>
        public void ActualizarDatosConceptosSalarialesTrabajador(bool actualizarDatosConceptosSalarialesTrabajador, bool actualizarDatosNoInformadosTrabajador, bool mantenerDatosTrabajadorNoInformadosCategoria, bool mantenerImportesMayorCuantiaCategoria, Categoria categoriaConvenioCentro, Ficha ficha)
        {
            // Four adjacent bool arguments come before the two entities. They must follow the
            // interface order, because the compiler cannot catch a swap between them.
            Invoke<IConvenioService>(p => p.ActualizarDatosConceptosSalarialesTrabajador(actualizarDatosConceptosSalarialesTrabajador,actualizarDatosNoInformadosTrabajador,mantenerDatosTrabajadorNoInformadosCategoria,mantenerImportesMayorCuantiaCategoria,categoriaConvenioCentro,ficha));
        }

        /// <summary>
        /// These default values are used only when the caller holds a RemoteConvenioService
        /// reference. A call through an IConvenioService reference takes the defaults declared on
        /// the interface instead. Either way, both flags are then forwarded explicitly, so the
        /// remote side always receives concrete values.
        /// </summary>
        public void ActualizarDatosJornadaHabitualTrabajador(Categoria categoriaConvenioCentro, Ficha ficha, bool actualizarDatosJornadaHabitualTrabajador = true, bool mantenerDatosTrabajadorNoInformadosCategoria = false)
        {
            // Forwarded in declaration order: the two entities first, then the two flags.
            Invoke<IConvenioService>(p => p.ActualizarDatosJornadaHabitualTrabajador(categoriaConvenioCentro,ficha,actualizarDatosJornadaHabitualTrabajador,mantenerDatosTrabajadorNoInformadosCategoria));
        }

        /// <summary>
        /// The company and worker parameters are EmpresaLaboralListDto and IList of
        /// TrabajadorListDto, not the Listado DTO types that ActualizarConvenioYCategorias takes,
        /// so selections made for that method do not fit here without conversion. The nullable date
        /// travels next to duplicarFicha, but this wrapper does not tie them together: a date is
        /// forwarded even when duplicarFicha is false, and null is forwarded when it is true.
        /// </summary>
        public ResultadoCalculoDto AsignacionConvenioYCategorias(EmpresaLaboralListDto empresa, CentroListDto centro, ConvenioDto convenioAAsignar, CategoriaDto categoriaAAsignar, bool duplicarFicha, System.DateTime? fechaAltaFichaDuplicada, IList<TrabajadorListDto> trabajadores, bool mantenerImportesMayorCuantia, bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador)
        {
            // The three trailing flags are in the same order as in CopiarDatosCSCategoriaConvenio
            // and CopiarPagasExtraCategoriaDelConvenio, so the same three values can be passed on
            // to those methods in place. The ResultadoCalculoDto is returned exactly as Invoke
            // yields it.
            return Invoke<IConvenioService, ResultadoCalculoDto>(p => p.AsignacionConvenioYCategorias(empresa, centro, convenioAAsignar, categoriaAAsignar, duplicarFicha, fechaAltaFichaDuplicada, trabajadores, mantenerImportesMayorCuantia, mantenerDatosTrabajadoresNoInformadosCategoria, actualizarDatosNoInformadosTrabajador));
        }

        /// <summary>
        /// This takes a concrete List rather than IList, so callers holding any other IList
        /// implementation must copy it into a List first.
        /// </summary>
        public void AsignarConvenioAEmpresas(ConvenioListDto convenio, List<EmpresaLaboralListadoDto> empresas)
        {
            // The list reference is captured in the lambda and this wrapper makes no copy, so the
            // object given to Invoke is the caller's own List.
            Invoke<IConvenioService>(p => p.AsignarConvenioAEmpresas(convenio, empresas));
        }

        /// <summary>
        /// No guard for an empty or null list. Whether that is accepted is decided on the other
        /// side of Invoke, not here.
        /// </summary>
        public void BorrarCategorias(IList<Categoria> categorias)
        {
            // Takes domain Categoria entities, not CategoriaDto, so the DTOs returned by
            // GetCategoria cannot be passed here directly.
            Invoke<IConvenioService>(p => p.BorrarCategorias(categorias));
        }

        /// <summary>
        /// The search text is passed without trimming, case folding or a null check, and any
        /// matching rule is applied beyond Invoke.
        /// </summary>
        public IList<ConvenioSeguridadSocialDto> BuscarConveniosSeguridadSocialDto(string busqueda)
        {
            return Invoke<IConvenioService, IList<ConvenioSeguridadSocialDto>>(p => p.BuscarConveniosSeguridadSocialDto(busqueda));
        }

        /// <summary>
        /// The answer comes back as a string rather than a bool. This wrapper does not interpret
        /// it, so callers must read the returned text themselves.
        /// </summary>
        public string CheckIfConvenioIsUsing(string codigo)
        {
            return Invoke<IConvenioService, string>(p => p.CheckIfConvenioIsUsing(codigo));
        }

        public bool ConvenioExistenteTieneCodiboWebExterno(ConvenioWebListDto convenioServidor)
        {
            // The convenio is identified only by the ConvenioWebListDto passed in, and the bool
            // result is returned unchanged.
            return Invoke<IConvenioService, bool>(p => p.ConvenioExistenteTieneCodiboWebExterno(convenioServidor));
        }

        public void CopiarDatosAntiguedadCategoriaConvenio(Ficha ficha)
        {
            // Only the Ficha is passed, with no Categoria and no option flags, unlike the two
            // Copiar methods that follow.
            Invoke<IConvenioService>(p => p.CopiarDatosAntiguedadCategoriaConvenio(ficha));
        }

        public void CopiarDatosCSCategoriaConvenio(Ficha ficha, Categoria categoria, bool mantenerImportesMayorCuantia, bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador)
        {
            // Ficha comes first and Categoria second. The three flags follow in the same order as
            // in AsignacionConvenioYCategorias and CopiarPagasExtraCategoriaDelConvenio.
            Invoke<IConvenioService>(p => p.CopiarDatosCSCategoriaConvenio(ficha,categoria,mantenerImportesMayorCuantia,mantenerDatosTrabajadoresNoInformadosCategoria, actualizarDatosNoInformadosTrabajador));
        }

        public void CopiarPagasExtraCategoriaDelConvenio(Ficha ficha, Categoria categoria, bool mantenerImportesMayorCuantia, bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador)
        {
            // Has the same argument list and order as CopiarDatosCSCategoriaConvenio, so a caller
            // can apply both copies with identical values.
            Invoke<IConvenioService>(p => p.CopiarPagasExtraCategoriaDelConvenio(ficha, categoria, mantenerImportesMayorCuantia, mantenerDatosTrabajadoresNoInformadosCategoria, actualizarDatosNoInformadosTrabajador));
        }

        public void DeleteConvenioWebDownloaderCliente(ConvenioWebListDto convenioSeleccionado)
        {
            // Returns nothing, so the caller learns no outcome from a return value.
            Invoke<IConvenioService>(p => p.DeleteConvenioWebDownloaderCliente(convenioSeleccionado));

        }

        public ResultadoCalculoDto ElConceptoDelCentroEstaAsignadoAAlgunTrabajador(int conceptoSalarialId)
        {
            // Returns a ResultadoCalculoDto rather than a bool, so the answer must be read from
            // that DTO, which this wrapper passes back untouched.
            return Invoke<IConvenioService, ResultadoCalculoDto>(p => p.ElConceptoDelCentroEstaAsignadoAAlgunTrabajador(conceptoSalarialId));
        }

        public ResultadoCalculoDto ElConvenioDelCentroEstaAsignadoAAlgunTrabajador(int idCentro, int convenioEmpresaId)
        {
            // idCentro comes before convenioEmpresaId. Both are int, so swapping them still
            // compiles and asks about a different pair.
            return Invoke<IConvenioService, ResultadoCalculoDto>(p=>p.ElConvenioDelCentroEstaAsignadoAAlgunTrabajador(idCentro, convenioEmpresaId));
        }

        /// <summary>
        /// Unlike the explicit EntityFromDto at the end of this class, this conversion is forwarded
        /// through Invoke like every other member.
        /// </summary>
        public ConvenioEmpresa EntityFromDtoConvenioEmpresa(ConvenioEmpresaDto convenioDto)
        {
            // Takes a ConvenioEmpresaDto and returns a domain ConvenioEmpresa, the opposite
            // direction to GetConvenioEmpresa, which returns the DTO.
            return Invoke<IConvenioService, ConvenioEmpresa>(p => p.EntityFromDtoConvenioEmpresa(convenioDto));
        }

        public bool ExisteConvenio(ConvenioWebListDto convenioServidor)
        {
            // Takes the whole ConvenioWebListDto, whereas ExisteUnConvenio below takes an int and
            // two strings.
            return Invoke<IConvenioService, bool>(p => p.ExisteConvenio(convenioServidor));
        }

        public bool ExisteUnConvenio(int idDistintoDe, string codigo, string anyo)
        {
            // codigo and anyo are both strings, so swapping them compiles.
            // IsCodigoConvenioDuplicated takes the same pair in the same order.
            return Invoke<IConvenioService, bool>(p=>p.ExisteUnConvenio(idDistintoDe, codigo, anyo));
        }

        public void FillConceptoSalarial(ConceptoSalarial entity, ConceptoSalarialDto dto)
        {
            // Returns nothing. This wrapper copies no values back into entity, so entity holds
            // only what Invoke and its target leave in that object.
            Invoke<IConvenioService>(p=> p.FillConceptoSalarial(entity, dto));
        }

        public ConvenioComparableDto FillConceptosSalarialesCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto)
        {
            // This method and the four Fill…ComparableOpcionChanged methods after it share one
            // parameter list and differ only in the interface member they call. Each one hands in
            // the caller's current ConvenioComparableDto and returns whatever Invoke yields. The
            // wrapper never assigns the result to the argument, so a caller that ignores the
            // return value keeps only what its own reference holds.
            return Invoke<IConvenioService, ConvenioComparableDto>(p => p.FillConceptosSalarialesCategoriaComparableOpcionChanged(convenioMaestroListDto, empresaLaboralListDto, centroListDto, opcion, convenioComparableDto));
        }

        public ConvenioComparableDto FillDatosGeneralesCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto)
        {
            return Invoke<IConvenioService, ConvenioComparableDto>(p => p.FillDatosGeneralesCategoriaComparableOpcionChanged(convenioMaestroListDto, empresaLaboralListDto, centroListDto, opcion, convenioComparableDto));
        }

        public ConvenioComparableDto FillLineasAntiguedadCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto)
        {
            // Same arguments and return handling as the other Fill methods; only the interface
            // member that is called differs.
            return Invoke<IConvenioService, ConvenioComparableDto>(p => p.FillLineasAntiguedadCategoriaComparableOpcionChanged(convenioMaestroListDto, empresaLaboralListDto, centroListDto, opcion, convenioComparableDto));

        }

        public ConvenioComparableDto FillPagasExtrasCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto)
        {
            return Invoke<IConvenioService, ConvenioComparableDto>(p => p.FillPagasExtrasCategoriaComparableOpcionChanged(convenioMaestroListDto, empresaLaboralListDto, centroListDto, opcion, convenioComparableDto));
        }

        public ConvenioComparableDto FillValoresFijosCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto)
        {
            // The last of the five Fill methods, with the same five arguments in the same order.
            return Invoke<IConvenioService, ConvenioComparableDto>(p => p.FillValoresFijosCategoriaComparableOpcionChanged(convenioMaestroListDto, empresaLaboralListDto, centroListDto, opcion, convenioComparableDto));
        }

        public IList<ConvenioListDto> GetAllExcept(ConvenioDto convenio)
        {
            // Takes a full ConvenioDto but returns list DTOs. Which convenio is left out is
            // decided beyond Invoke from the object passed.
            return Invoke<IConvenioService, IList<ConvenioListDto>>(p=>p.GetAllExcept(convenio));
        }

        public IList<int> GetAnyosCategoriasConvenioActualizable(CentroListDto centroListDto, ConvenioMaestro convenioMaestro)
        {
            // Takes a domain ConvenioMaestro entity, not a DTO, together with a centre list DTO.
            // GetConvenioEmpresaActualizable takes the same pair in the same order.
            return Invoke<IConvenioService, IList<int>>(p => p.GetAnyosCategoriasConvenioActualizable(centroListDto, convenioMaestro));
        }

        public CategoriaDto GetCategoria(int id)
        {
            return Invoke<IConvenioService, CategoriaDto>(p=>p.GetCategoria(id));
        }

        public IList<CategoriaConvenioRelacionDto> GetCategoriaConvenioRelacion(ConvenioWebListDto convenioServidor)
        {
            // This one-argument overload and the two-argument overload near the end of the class
            // call separate interface members, and passing a ConvenioMaestroDto as well selects
            // the latter. GetCategoriasMaestrasRelacion,
            // GetConceptosSalarialConvenioRelacionClienteWeb and GetConceptosSalarialesMaestroList
            // come in the same pairs.
            return Invoke<IConvenioService, IList<CategoriaConvenioRelacionDto>>(p => p.GetCategoriaConvenioRelacion(convenioServidor));
        }

        public IList<CategoriaListDto> GetCategoriasMaestrasRelacion(ConvenioWebListDto convenioServidor)
        {
            return Invoke<IConvenioService, IList<CategoriaListDto>>(p => p.GetCategoriasMaestrasRelacion(convenioServidor));
        }

        public Dictionary<ClaveCalculoConceptoSalarial, string> GetClavesCalculoConceptoSalarial()
        {
            // Returns a concrete Dictionary keyed by ClaveCalculoConceptoSalarial with string
            // values, passed through as Invoke yields it.
            return Invoke<IConvenioService, Dictionary<ClaveCalculoConceptoSalarial, string>>(p=>p.GetClavesCalculoConceptoSalarial());
        }

        public string GetCodigoConvenioFactible()
        {
            return Invoke<IConvenioService, string>(p=>p.GetCodigoConvenioFactible());
        }

        public IList<ConceptoSalarialDto> GetCodigosPagaExtraFromConceptosSalariales()
        {
            return Invoke<IConvenioService, IList<ConceptoSalarialDto>>(p=>p.GetCodigosPagaExtraFromConceptosSalariales());
        }

        public IList<ConceptoSalarial> GetConceptosGeneralesConvenio()
        {
            // Returns domain ConceptoSalarial entities, whereas GetConceptosGeneralesConvenioList
            // below returns list DTOs.
            return Invoke<IConvenioService, IList<ConceptoSalarial>>(p=>p.GetConceptosGeneralesConvenio());
        }

        public IList<ConceptoSalarialListDto> GetConceptosGeneralesConvenioList()
        {
            return Invoke<IConvenioService, IList<ConceptoSalarialListDto>>(p=>p.GetConceptosGeneralesConvenioList());
        }

        public IList<ConceptosPagasGarantiasDto> GetConceptosPagasGarantias()
        {
            return Invoke<IConvenioService, IList<ConceptosPagasGarantiasDto>>(p=>p.GetConceptosPagasGarantias());
        }

        public IList<ConceptoSalarialWebConvenioRelacionDto> GetConceptosSalarialConvenioRelacion(ConvenioWebListDto convenioWebList)
        {
            // Returns ConceptoSalarialWebConvenioRelacionDto, the element type that
            // GetConvenioWebDownloader takes. GetConceptosSalarialConvenioRelacionClienteWeb
            // instead returns ConceptoSalarialConvenioRelacionDto, the type that
            // GetConvenioServerDownloader takes.
            return Invoke<IConvenioService, IList<ConceptoSalarialWebConvenioRelacionDto>>(p => p.GetConceptosSalarialConvenioRelacion(convenioWebList));
        }

        public IList<ConceptoSalarialConvenioRelacionDto> GetConceptosSalarialConvenioRelacionClienteWeb(ConvenioWebListDto convenioServidor)
        {
            return Invoke<IConvenioService, IList<ConceptoSalarialConvenioRelacionDto>>(p => p.GetConceptosSalarialConvenioRelacionClienteWeb(convenioServidor));
        }

        public IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenioMaestro(int idConvenioMaestro)
        {
            return Invoke<IConvenioService, IList<ConceptoSalarialConvenioDto>>(p=>p.GetConceptosSalarialesDeConvenioMaestro(idConvenioMaestro));
        }

        public IList<ConceptoSalarialListDto> GetConceptosSalarialesMaestroList(ConvenioWebListDto convenioServidor = null)
        {
            // Called with no argument, convenioServidor defaults to null and null is forwarded.
            // Any one-argument call binds to this overload, because the other overload needs two
            // arguments.
            return Invoke<IConvenioService, IList<ConceptoSalarialListDto>>(p => p.GetConceptosSalarialesMaestroList(convenioServidor));
        }

        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestros()
        {
            return Invoke<IConvenioService, IList<ConceptoSalarialDto>>(p=>p.GetConceptosSalarialesMaestros());
        }

        public ConvenioMaestroDto GetConvenioAnterior(ConvenioMaestroDto SelectedItem)
        {
            // The parameter is named SelectedItem with a capital S, and named-argument calls must
            // spell it that way. GetconvenioSiguiente takes the same parameter.
            return Invoke<IConvenioService, ConvenioMaestroDto>(p=>p.GetConvenioAnterior(SelectedItem));
        }

        public ConvenioMaestroDto GetConvenioByCodigo(string codigo)
        {
            return Invoke<IConvenioService, ConvenioMaestroDto>(p=>p.GetConvenioByCodigo(codigo));
        }

        public ConvenioComparableDto GetConvenioComparableDto(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion)
        {
            // Takes the first four arguments of the Fill…ComparableOpcionChanged methods but no
            // existing ConvenioComparableDto, and returns one.
            return Invoke<IConvenioService, ConvenioComparableDto>(p => p.GetConvenioComparableDto(convenioMaestroListDto, empresaLaboralListDto, centroListDto, opcion));
        }

        public ConvenioEmpresaDto GetConvenioEmpresa(int id)
        {
            return Invoke<IConvenioService, ConvenioEmpresaDto>(p=>p.GetConvenioEmpresa(id));
        }

        public ConvenioEmpresa GetConvenioEmpresaActualizable(CentroListDto centroListDto, ConvenioMaestro convenioMaestro)
        {
            // GetConvenioEmpresa above returns a DTO by id, whereas this method returns the domain
            // entity chosen from a centre and a ConvenioMaestro.
            return Invoke<IConvenioService, ConvenioEmpresa>(p=>p.GetConvenioEmpresaActualizable(centroListDto, convenioMaestro));
        }

        public IList<ConvenioMaestroDto> GetConvenios()
        {
            return Invoke<IConvenioService, IList<ConvenioMaestroDto>>(p=>p.GetConvenios());
        }
        
        public IList<ConvenioEmpresaDto> GetConveniosByCentroId(int id)
        {
            // Takes the same int argument as GetConveniosListDtoByCentroId. The two differ only in
            // returning ConvenioEmpresaDto or ConvenioEmpresaListDto.
            return Invoke<IConvenioService, IList<ConvenioEmpresaDto>>(p=>p.GetConveniosByCentroId(id));
        }

        public ConvenioMaestroDto GetConvenioServerDownloader(ConvenioWebListDto convenioServidor, IList<ConceptoSalarialConvenioRelacionDto> conceptosRelacion, IList<CategoriaConvenioRelacionDto> categoriasRelacion, bool actualizarConvenioExistente)
        {
            // This is the four-parameter overload; the six-parameter one near the end adds
            // eliminarYCrear and a ConvenioMaestroDto. The two relation lists have the element
            // types returned by GetConceptosSalarialConvenioRelacionClienteWeb and
            // GetCategoriaConvenioRelacion.
            return Invoke<IConvenioService, ConvenioMaestroDto>(p => p.GetConvenioServerDownloader(convenioServidor, conceptosRelacion, categoriasRelacion, actualizarConvenioExistente));
        }

        public ConvenioMaestroDto GetconvenioSiguiente(ConvenioMaestroDto SelectedItem)
        {
            return Invoke<IConvenioService, ConvenioMaestroDto>(p=>p.GetconvenioSiguiente(SelectedItem));
        }

        public IList<ConvenioEmpresaListDto> GetConveniosListDtoByCentroId(int id)
        {
            return Invoke<IConvenioService, IList<ConvenioEmpresaListDto>>(p=>p.GetConveniosListDtoByCentroId(id));
        }

        /// <summary>
        /// This overload and the one taking a string both accept a null literal, so
        /// GetConveniosMaestros(null) is ambiguous and will not compile. Cast the null to
        /// IList&lt;CentroListDto&gt; or to string to choose one.
        /// </summary>
        public IList<ConvenioListDto> GetConveniosMaestros(IList<CentroListDto> centros)
        {
            return Invoke<IConvenioService, IList<ConvenioListDto>>(p=>p.GetConveniosMaestros(centros));
        }

        /// <summary>
        /// See the overload above: a null argument needs an explicit cast to string to reach this
        /// method.
        /// </summary>
        public IList<ConvenioMaestroDto> GetConveniosMaestros(string codigoRegistro)
        {
            return Invoke<IConvenioService, IList<ConvenioMaestroDto>>(p=>p.GetConveniosMaestros(codigoRegistro));
        }

        public IList<ConvenioSeguridadSocialDto> GetConveniosSeguridadSocial()
        {
            return Invoke<IConvenioService, IList<ConvenioSeguridadSocialDto>>(p=>p.GetConveniosSeguridadSocial());
        }

        /// <summary>
        /// Called through this class with one argument, toRequestServiConvenios is forwarded as
        /// false. Called through IConvenioService, the interface's own default applies.
        /// </summary>
        public IList<ConvenioWebListDto> GetConveniosServerDisponibles72Horas(IList<ConvenioWebListDto> conveniosASuscribir, bool toRequestServiConvenios = false)
        {
            // The subscription list is forwarded as received. An empty or null list is not
            // short-circuited here.
            return Invoke<IConvenioService, IList<ConvenioWebListDto>>(p=>p.GetConveniosServerDisponibles72Horas(conveniosASuscribir, toRequestServiConvenios));
        }

        /// <summary>
        /// This method and the four parameterless methods after it all return IList of
        /// ConvenioWebListDto. SaveConveniosWebDownloaderCliente takes that same list type, and
        /// several other methods take a single ConvenioWebListDto.
        /// </summary>
        public IList<ConvenioWebListDto> GetConveniosSuscritosDownloader()
        {
            return Invoke<IConvenioService, IList<ConvenioWebListDto>>(p=>p.GetConveniosSuscritosDownloader());
        }

        public IList<ConvenioWebListDto> GetConveniosWebDownloader()
        {
            return Invoke<IConvenioService, IList<ConvenioWebListDto>>(p=>p.GetConveniosWebDownloader());
        }

        public IList<ConvenioWebListDto> GetConveniosWebFromServiConvenios()
        {
            return Invoke<IConvenioService, IList<ConvenioWebListDto>>(p=>p.GetConveniosWebFromServiConvenios());
        }

        public IList<ConvenioWebListDto> GetConveniosWebSuscritos()
        {
            return Invoke<IConvenioService, IList<ConvenioWebListDto>>(p=>p.GetConveniosWebSuscritos());
        }

        public IList<ConvenioWebListDto> GetConveniosWebSuscritosYNoSuscritos()
        {
            return Invoke<IConvenioService, IList<ConvenioWebListDto>>(p=>p.GetConveniosWebSuscritosYNoSuscritos());
        }

        public ConvenioMaestroDto GetConvenioWebDownloader(ConvenioWebListDto convenioWebList, IList<ConceptoSalarialWebConvenioRelacionDto> conceptosRelacion, DatosAntiguedadDto datosAntiguedad)
        {
            // conceptosRelacion has the web relation type returned by
            // GetConceptosSalarialConvenioRelacion, not the client-web type that
            // GetConvenioServerDownloader uses.
            return Invoke<IConvenioService, ConvenioMaestroDto>(p=>p.GetConvenioWebDownloader(convenioWebList, conceptosRelacion, datosAntiguedad));
        }

        public int GetCountConveniosByNumberSS(ConvenioWebListDto convenioServidor)
        {
            // The count comes back as a plain int from Invoke. Nothing at this layer reports a
            // failed call through a sentinel value.
            return Invoke<IConvenioService, int>(p=>p.GetCountConveniosByNumberSS(convenioServidor));
        }

        public IList<FormulaDto> GetFormulas()
        {
            return Invoke<IConvenioService, IList<FormulaDto>>(p=>p.GetFormulas());
        }

        public bool IsCodigoConvenioDuplicated(string codigo, string anyo)
        {
            // Takes the same string pair in the same order as ExisteUnConvenio, without the int.
            return Invoke<IConvenioService, bool>(p => p.IsCodigoConvenioDuplicated(codigo, anyo));
        }

        public void SaveConvenioComparableDtoToConvenio(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto)
        {
            // Takes the same five arguments as the Fill…ComparableOpcionChanged methods but
            // returns nothing. Any change made to convenioComparableDto on the remote side is not
            // handed back to the caller by this method.
            Invoke<IConvenioService>(p => p.SaveConvenioComparableDtoToConvenio(convenioMaestroListDto, empresaLaboralListDto, centroListDto, opcion, convenioComparableDto));
        }

        public void SaveConveniosWebDownloaderCliente(IList<ConvenioWebListDto> conveniosWebListDto)
        {
            // The list type matches what the web getters return, so their result can be passed
            // straight in.
            Invoke<IConvenioService>(p => p.SaveConveniosWebDownloaderCliente(conveniosWebListDto));
        }

        public void UpdateCodigoOfConvenios(string oldCodigo, string newCodigo, ConvenioSeguridadSocialDto convenioSeguridadSocial)
        {
            // oldCodigo comes before newCodigo. Both are strings, so reversing them compiles and
            // forwards the rename the other way round.
            Invoke<IConvenioService>(p => p.UpdateCodigoOfConvenios(oldCodigo, newCodigo, convenioSeguridadSocial));
        }

        #region Factory methods

        /// <summary>
        /// This is an explicit interface implementation, so it can only be reached through an
        /// IConvenioService reference. It is the one member here that does not go through
        /// Invoke&lt;IConvenioService&gt;; instead it calls the base class's EntityFromDto. Routing
        /// it through Invoke would change which code performs the conversion.
        /// </summary>
        ConvenioMaestro IConvenioService.EntityFromDto(ConvenioMaestroDto dto)
        {
            // Uses base. deliberately. A plain call to EntityFromDto inside this class would not
            // bind to this explicit member, but relying on that distinction is easy to break when
            // renaming.
            return base.EntityFromDto(dto);
        }
        #endregion


        public void BorrarCateegorias(IList<Categoria> categorias)
        {
            // This is a separate method from BorrarCategorias above, and each one forwards only to
            // the interface member spelled exactly as it is.
            Invoke<IConvenioService>(p => p.BorrarCateegorias(categorias));
        }

        public IList<ConceptoSalarialConvenioRelacionDto> GetConceptosSalarialConvenioRelacionClienteWeb(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestro)
        {
            // This overload adds a ConvenioMaestroDto after the server DTO. A call with only the
            // first argument goes to the one-argument overload instead.
            return Invoke<IConvenioService, IList<ConceptoSalarialConvenioRelacionDto>>(p => p.GetConceptosSalarialConvenioRelacionClienteWeb(convenioServidor, convenioMaestro));
        }

        public IList<CategoriaConvenioRelacionDto> GetCategoriaConvenioRelacion(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestro)
        {
            return Invoke<IConvenioService, IList<CategoriaConvenioRelacionDto>>(p => p.GetCategoriaConvenioRelacion(convenioServidor, convenioMaestro));
        }

        public IList<ConceptoSalarialListDto> GetConceptosSalarialesMaestroList(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestro)
        {
            // Unlike the earlier overload, convenioServidor has no default here, so both arguments
            // are required.
            return Invoke<IConvenioService, IList<ConceptoSalarialListDto>>(p => p.GetConceptosSalarialesMaestroList(convenioServidor, convenioMaestro));
        }

        public IList<CategoriaListDto> GetCategoriasMaestrasRelacion(ConvenioWebListDto convenioServidor, ConvenioMaestroDto convenioMaestro)
        {
            return Invoke<IConvenioService, IList<CategoriaListDto>>(p => p.GetCategoriasMaestrasRelacion(convenioServidor, convenioMaestro));
        }

        public ConvenioMaestroDto GetConvenioServerDownloader(ConvenioWebListDto convenioServidor, IList<ConceptoSalarialConvenioRelacionDto> conceptosRelacion, IList<CategoriaConvenioRelacionDto> categoriasRelacion, bool actualizarConvenioExistente, bool eliminarYCrear, ConvenioMaestroDto convenioMaestro)
        {
            // actualizarConvenioExistente and eliminarYCrear are adjacent bools, so swapping them
            // compiles. convenioMaestro is the last argument, as in the other overloads that add
            // it.
            return Invoke<IConvenioService, ConvenioMaestroDto>(p => p.GetConvenioServerDownloader(convenioServidor, conceptosRelacion, categoriasRelacion, actualizarConvenioExistente, eliminarYCrear, convenioMaestro));
        }
    }
}
