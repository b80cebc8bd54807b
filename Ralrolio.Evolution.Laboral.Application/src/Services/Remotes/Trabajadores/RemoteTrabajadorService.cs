/*
 * Implements ITrabajadorService by forwarding almost every call to the inherited Invoke of
 * RemoteBaseService, built from the IConfigurationProvider given to the constructor. Each method
 * builds a lambda that calls the member of the same name on the ITrabajadorService instance Invoke
 * supplies, passing the arguments in the same order and returning that call's result unchanged.
 * Some calls use this.Invoke and let the compiler infer the result type, others name
 * ITrabajadorService and the result type explicitly; both forms go through the inherited Invoke. A
 * few members throw NotSupportedException instead. GetDataFileImportacionIncidencias copies its
 * ref list into a local and writes it back after the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using FicheroINSSEmpresaDto = Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FicheroINSSEmpresaDto;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.WCF.Client;

using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Remotes;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Trabajadores
{
    /// <summary>
    /// Servicio para el CRUDL de trabajadores
    /// </summary>
    public class RemoteTrabajadorService : RemoteBaseService<Trabajador, TrabajadorDto, TrabajadorListDto, ITrabajadorService>, ITrabajadorService
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteTrabajadorService(IConfigurationProvider configurationProvider)
            : base(configurationProvider) { }
        #endregion

        #region Methods

        #region ServiceMethods

        /// <summary>
        /// Both accessors of this flag throw NotSupportedException, so any read or assignment
        /// through this class fails at run time. No value is ever stored or forwarded for it.
        /// </summary>
        public bool TrabajadoresConBonificacion {
            get {
                throw new NotSupportedException();
            }
            set {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Behaves the same as TrabajadoresConBonificacion: the getter and the setter both throw
        /// NotSupportedException, and nothing is kept or passed to Invoke.
        /// </summary>
        public bool TrabajadoresConDepartamento {
            get {
                throw new NotSupportedException();
            }
            set {
                throw new NotSupportedException();
            }
        }

        public void ActualizarDescripcionFicha(string trabajador, string empresa, Ficha ficha) {
            // The lambda captures trabajador, empresa and ficha and passes them in that order. The
            // two leading strings share a type, so swapping them here would still compile but
            // would pass the wrong values.
            this.Invoke(p => p.ActualizarDescripcionFicha(trabajador, empresa, ficha));
        }

        public bool TrabajadorNoResidente(int idFicha) {
            // The lambda returns a bool, so type inference selects the Invoke overload that yields
            // a value, and the flag for idFicha is returned as the service gives it.
            return this.Invoke(p => p.TrabajadorNoResidente(idFicha));
        }

        public void AgregarIncidenciasFicherosINSS(List<VariacionPeriodoITListadoDto> list) {
            this.Invoke(p => p.AgregarIncidenciasFicherosINSS(list));
        }

        public string ArreglarAcumuladosAltero(int anyo)
        {
            // The type arguments are written out here: ITrabajadorService for the target and
            // string for the result. The effect matches the inferred this.Invoke form used
            // elsewhere, and the string is returned as received for the year in anyo.
            return Invoke<ITrabajadorService, string>(p => p.ArreglarAcumuladosAltero(anyo));
        }

        public IList<TrabajadorListDto> BuscarTrabajadores(bool incluirTrabajadores, bool incluirProfesionales, string NIF, string NAF, string Codigo, string Nombre, string Telefono, TipoSexo? Sexo, TipoEstadoCivil? EstadoCivil, ContratoConTiposDto Contrato, bool ContratoTiempoParcial, LimiteGrupoTarifaDto Tarifa, TipoNivelFormativo? NivelFormativo, DateTime? AltaDesde, DateTime? AltaHasta, DateTime? BajaDesde, DateTime? BajaHasta) {
            // All seventeen filters go through positionally, in the order they are declared.
            // Several neighbours share a type: the five strings NIF, NAF, Codigo, Nombre and
            // Telefono, and the four DateTime? date bounds. A reordering would compile and still
            // swap filters. Null nullable filters and null DTOs are passed through as null, with
            // no defaulting here.
            return this.Invoke(p => p.BuscarTrabajadores(incluirTrabajadores, incluirProfesionales, NIF, NAF, Codigo, Nombre, Telefono, Sexo, EstadoCivil, Contrato, ContratoTiempoParcial, Tarifa, NivelFormativo, AltaDesde, AltaHasta, BajaDesde, BajaHasta));
        }

        public TrabajadorListadoDto CalculateAntiguedad(int idFicha) {
            // Returns the TrabajadorListadoDto the service builds for idFicha. This method
            // computes nothing itself, despite its Calculate prefix.
            return this.Invoke(p => p.CalculateAntiguedad(idFicha));
        }

        public void CalculateCondicionesCalculo(Ficha ficha) {
            // Void forwarder. The Ficha entity is passed as given, and the caller gets nothing
            // back from this call.
            this.Invoke(p => p.CalculateCondicionesCalculo(ficha));
        }

        public DateTime? CalculateFechaVencimientoContrato(DatosContratoDto datosContrato) {
            // The nullable result is returned unchanged, so a null from the service reaches the
            // caller as null and is not replaced by a default date.
            return this.Invoke(p => p.CalculateFechaVencimientoContrato(datosContrato));
        }

        public DateTime? CalculateVencimientoBonificacion(BonificacionTrabajadorDto bonificacion) {
            // As with CalculateFechaVencimientoContrato, a null DateTime? from the service is
            // passed back to the caller unchanged.
            return this.Invoke(p => p.CalculateVencimientoBonificacion(bonificacion));
        }

        public void ChangeConvenioOfFichas(ConvenioMaestroDto oldConvenio, ConvenioMaestroDto newConvenio) {
            // oldConvenio and newConvenio share a type, so their order is the only thing that
            // tells them apart. Passing them the other way round would still compile but would
            // invert the change of convenio.
            this.Invoke(p => p.ChangeConvenioOfFichas(oldConvenio, newConvenio));
        }

        public TrabajadorDto Clone(int entityId, EmpresaDto empresa) {
            // Passes the id of the entity to copy and the target EmpresaDto, and returns the
            // TrabajadorDto the service produces.
            return this.Invoke(p => p.Clone(entityId, empresa));
        }

        public DatosAntiguedad CloneAntiguedad(DatosAntiguedad original) {
            // Takes and returns the DatosAntiguedad domain entity rather than a DTO. The object
            // returned is whatever the service hands back.
            return this.Invoke(p => p.CloneAntiguedad(original));
        }

        public DatosAntiguedadDto CloneAntiguedadFromId(int id) {
            // The id-based variant of CloneAntiguedad returns a DatosAntiguedadDto instead of the
            // entity.
            return this.Invoke(p => p.CloneAntiguedadFromId(id));
        }

        public Ficha CloneFicha(Ficha sourceFicha, Trabajador trabajador, bool enMismaEmpresa = true) {
            // enMismaEmpresa defaults to true. The lambda forwards the parameter's value, so the
            // default applies only when the caller omits the argument, and the service then
            // receives true explicitly.
            return this.Invoke(p => p.CloneFicha(sourceFicha, trabajador, enMismaEmpresa));
        }

        public FichaListDto DeleteFicha(TrabajadorDto trabajador, FichaListDto ficha) {
            // This is the first of three DeleteFicha overloads. The compiler picks one from the
            // static types of the caller's arguments. Because each lambda keeps the same argument
            // types, each overload reaches the matching overload on the service. This one returns
            // a FichaListDto.
            return this.Invoke(p => p.DeleteFicha(trabajador, ficha));
        }

        public void DeleteFicha(Trabajador trabajador, Ficha ficha) {
            // This overload takes domain entities instead of DTOs and returns nothing, so the
            // caller gets no result object back.
            this.Invoke(p => p.DeleteFicha(trabajador, ficha));
        }

        public void DeleteFicha(int trabajadorId, int fichaId) {
            // This overload identifies the worker and the ficha by id. Both are int, so
            // trabajadorId and fichaId must stay in this order or the wrong ficha would be
            // targeted.
            this.Invoke(p => p.DeleteFicha(trabajadorId, fichaId));
        }

        public ProrrogaContratoDto DeleteProrroga(FichaDto ficha, ProrrogaContratoDto prorroga) {
            // Returns the ProrrogaContratoDto the service gives back for the deletion of prorroga
            // from ficha.
            return this.Invoke(p => p.DeleteProrroga(ficha, prorroga));
        }

        public FichaDto DuplicateFicha(TrabajadorDto trabajador) {
            // Takes only the worker. It returns the FichaDto produced by the service, not an
            // object built here.
            return this.Invoke(p => p.DuplicateFicha(trabajador));
        }

        public ProrrogaContratoDto DuplicateProrroga(FichaDto ficha, ProrrogaContratoDto prorroga) {
            // Same argument pair as DeleteProrroga. The result is the duplicated
            // ProrrogaContratoDto from the service.
            return this.Invoke(p => p.DuplicateProrroga(ficha, prorroga));
        }

        public void EliminarCalculos(List<TrabajadorListadoDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool borrarCalculosNominasPagasFiniquitos, bool borrarCalculosAcumuladosIRPFTrabajadoresProfesionales, bool borrarVariacionesTrabajadores, bool borrarCalculosAtrasos, int revisionDesde, int revisionHasta, bool borrarCalculosLiquidacionesComplementarias, bool borrarCalculosBonus) {
            // Eleven arguments go through positionally. Apart from the list, the two dates and the
            // two revision ints, six bools select what to delete. Adjacent bools and the two dates
            // share types, so a reordered argument compiles and silently changes what is deleted.
            // The revisionDesde and revisionHasta bounds are passed as given, with no range check
            // here.
            this.Invoke(p => p.EliminarCalculos(trabajadores, fechaInicio, fechaFin, borrarCalculosNominasPagasFiniquitos, borrarCalculosAcumuladosIRPFTrabajadoresProfesionales, borrarVariacionesTrabajadores, borrarCalculosAtrasos, revisionDesde, revisionHasta, borrarCalculosLiquidacionesComplementarias, borrarCalculosBonus));
        }

        public bool EsDiaDevengadoConDistribucionJornada(DateTime dia, DatosContratoDto datosContratoDto, DatosCalendarioDto calendarioDto) {
            // Evaluates one day against the contract and calendar DTOs and returns the bool from
            // the service.
            return this.Invoke(p => p.EsDiaDevengadoConDistribucionJornada(dia, datosContratoDto, calendarioDto));
        }

        public bool EsDiaDevengadoConDistribucionJornadaYHoras(DateTime dia, DatosContratoDto datosContratoDto, DatosCalendarioDto calendarioDto) {
            // Same arguments as EsDiaDevengadoConDistribucionJornada, forwarded to the variant
            // whose name adds hours. The two differ only in which service member they reach.
            return this.Invoke(p => p.EsDiaDevengadoConDistribucionJornadaYHoras(dia, datosContratoDto, calendarioDto));
        }

        public IList<VariacionPeriodoITListadoDto> GetVariacionesFromDatosFicheroINSS(FicheroINSSEmpresaDto datosFichero, bool forzarProceso = false) {
            // forzarProceso defaults to false, and the lambda passes the parameter on. Callers
            // that omit it therefore send false, not an unset value.
            return this.Invoke(p => p.GetVariacionesFromDatosFicheroINSS(datosFichero, forzarProceso));
        }

        public bool EstaBloqueadoCalculo(FichaDto ficha, DateTime periodo) {
            // Checks whether calculation is locked for ficha at periodo and returns the service's
            // bool unchanged.
            return this.Invoke(p => p.EstaBloqueadoCalculo(ficha, periodo));
        }

        public bool ExisteCodigoTrabajador(int idEmpresa, string codigo) {
            // idEmpresa is the int and codigo the string. The check depends wholly on the
            // service's answer, and nothing is cached here.
            return this.Invoke(p => p.ExisteCodigoTrabajador(idEmpresa, codigo));
        }

        public FichaListDto FichaListDtoFromFichaDto(FichaDto ficha) {
            // The conversion from FichaDto to FichaListDto happens in the service, not locally.
            return this.Invoke(p => p.FichaListDtoFromFichaDto(ficha));
        }

        public string GenerarAnticipos(DateTime fechaInicio, bool descontarNomina, bool descontarPagaExtra, List<TrabajadorListadoDto> trabajadores) {
            // The two bools, descontarNomina and descontarPagaExtra, are adjacent and must stay in
            // order. The string result is returned exactly as the service produces it.
            return this.Invoke(p => p.GenerarAnticipos(fechaInicio, descontarNomina, descontarPagaExtra, trabajadores));
        }

        public string GenerarVariacion(int idTrabajador, IList<VariacionBaseDto> variaciones, int numeroFicha = 0) {
            // numeroFicha defaults to 0 and is forwarded explicitly with idTrabajador and the
            // variations list.
            return this.Invoke(p => p.GenerarVariacion(idTrabajador, variaciones, numeroFicha));
        }

        public IList<AgenciaINEMDto> GetAgenciaINEM() {
            // A parameterless lookup that returns the service's list directly.
            return this.Invoke(p => p.GetAgenciaINEM());
        }

        public IList<DatosCalculoIRPFDto> GetAllImportesCalculadosIrpfDeFicha(int idFicha, int ejercicio) {
            // idFicha and ejercicio are both int, and their order must match the service member.
            return this.Invoke(p => p.GetAllImportesCalculadosIrpfDeFicha(idFicha, ejercicio));
        }

        /// <summary>
        /// Obtiene los periodos de liquidación
        /// </summary>
        public IList<TipoPeriodoDto> GetAllTiposPeriodo() {
            // A parameterless lookup: the list of period types is whatever the service returns.
            return this.Invoke(p => p.GetAllTiposPeriodo());
        }


        public IList<Ralrolio.Evolution.Laboral.Application.Dto.Contratos.TitulacionAcademicaDto> GetAllTitulacionAcademica() {
            // The return type is written fully qualified, so it resolves to the Contratos
            // namespace's TitulacionAcademicaDto regardless of the using directives above.
            return this.Invoke(p => p.GetAllTitulacionAcademica());
        }

        public IList<TrabajadorListDto> GetAllTrabajadoresListShort(int? empresaLaboralId)
        {
            // empresaLaboralId is nullable. A null argument is forwarded as null, with no
            // filtering or substitution in this method.
            return Invoke<ITrabajadorService, IList<TrabajadorListDto>>(p => p.GetAllTrabajadoresListShort(empresaLaboralId));
        }

        public BonificacionDto GetBonificacion(int Codigo) {
            // The code lookup is the only argument, and the BonificacionDto from the service is
            // returned as is.
            return this.Invoke(p => p.GetBonificacion(Codigo));
        }

        public IList<BonificacionDto> GetBonificaciones(ModalidadContratoEnum? modalidad) {
            // modalidad is nullable, and null is sent through unchanged to the service.
            return this.Invoke(p => p.GetBonificaciones(modalidad));
        }

        public IList<CategoriaProfesionalArtistaDto> GetCategoriasProfesionalArtista() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetCategoriasProfesionalArtista());
        }

        public string GetCausaBaja(int idFicha) {
            // Returns the string the service gives for idFicha. A null or empty result is passed
            // on without a check here.
            return this.Invoke(p => p.GetCausaBaja(idFicha));
        }

        public IList<TipoCausaBajaCertEmpresaDto> GetCausasBajaCertEmpresa() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetCausasBajaCertEmpresa());
        }

        public CentroListDto GetCentroDeFicha(int idFicha) {
            // Looks up the centre of one ficha by id and returns the service's CentroListDto.
            return this.Invoke(p => p.GetCentroDeFicha(idFicha));
        }

        public IList<TrabajadorCentroDto> GetCentros(int empresaId)
        {
            // Written with explicit type arguments. The result list for empresaId is returned
            // unchanged.
            return Invoke<ITrabajadorService, IList<TrabajadorCentroDto>>(p => p.GetCentros(empresaId));
        }

        public Dictionary<ClaveCalculoConceptoSalarial, string> GetClavesCalculoConceptoSalarial() {
            // The result is a Dictionary keyed by ClaveCalculoConceptoSalarial. This class neither
            // builds nor changes it.
            return this.Invoke(p => p.GetClavesCalculoConceptoSalarial());
        }

        /// <summary>
        /// Obtiene las claves de percepción IRPF
        /// </summary>
        public IList<ClavePercepcionIrpfDto> GetClavesPercepcionIrpf(bool trabajadorNoResidente) {
            // The trabajadorNoResidente flag is the only filter and goes straight to the service.
            return this.Invoke(p => p.GetClavesPercepcionIrpf(trabajadorNoResidente));
        }

        public IList<CodigoCNODto> GetCodigosCno() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetCodigosCno());
        }

        public ConceptoSalarialDto GetConceptoSalarialMaestro(int codigo) {
            // Takes a maestro code as int and returns the service's ConceptoSalarialDto.
            return this.Invoke(p => p.GetConceptoSalarialMaestro(codigo));
        }

        /// <summary>
        /// Obtiene los conceptos salariales deun convenio
        /// </summary>
        /// <param name="convenio">Convenio</param>
        /// <returns>Conceptos salariales del convenio</returns>
        public IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenio(ConvenioEmpresaDto convenio) {
            // The DTO form of the convenio lookup. GetConceptosSalarialesDeConvenioByEntity and
            // GetConceptosSalarialesDeConvenioById reach the same kind of result from an entity or
            // an id.
            return this.Invoke(p => p.GetConceptosSalarialesDeConvenio(convenio));
        }

        /// <summary>
        /// Obtiene los conceptos salariales deun convenio
        /// </summary>
        /// <param name="convenio">Convenio</param>
        /// <returns>Conceptos salariales del convenio</returns>
        public IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenioByEntity(ConvenioEmpresa convenio) {
            // The entity form: it takes a ConvenioEmpresa domain object instead of its DTO.
            return this.Invoke(p => p.GetConceptosSalarialesDeConvenioByEntity(convenio));
        }

        public IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenioById(int convenioEmpresaId) {
            // The id form of the same lookup, keyed by convenioEmpresaId.
            return this.Invoke(p => p.GetConceptosSalarialesDeConvenioById(convenioEmpresaId));
        }

        public IList<ConceptoSalarialTrabajadorDto> GetConceptosSalarialesDeFicha(int idFicha) {
            // Returns the salary concepts of one ficha from the service, keyed by idFicha.
            return this.Invoke(p => p.GetConceptosSalarialesDeFicha(idFicha));
        }

        public List<CondicionCalculoTrabajador> GetCondicionesCalculoTrabajador() {
            // Returns a List of CondicionCalculoTrabajador, not an IList, and the list comes
            // straight from the service.
            return this.Invoke(p => p.GetCondicionesCalculoTrabajador());
        }

        public ContratoConTiposDto GetContratoConTipo(ContratoDto contrato) {
            // Forwards one ContratoDto and returns the ContratoConTiposDto the service builds for
            // it.
            return this.Invoke(p => p.GetContratoConTipo(contrato));
        }

        public IList<ContratoConTiposDto> GetContratosConTipos() {
            // This parameterless overload and the RegimenDto one that follows are chosen at
            // compile time by argument count.
            return this.Invoke(p => p.GetContratosConTipos());
        }

        public IList<ContratoConTiposDto> GetContratosConTipos(RegimenDto regimen) {
            // The regimen-filtered overload of GetContratosConTipos.
            return this.Invoke(p => p.GetContratosConTipos(regimen));
        }


        public IList<IncidenciaImportacionDto> GetDataFileImportacionIncidencias(ref List<string> lines)
        {
            // A C# lambda cannot capture a ref parameter, so the list reference is copied into a
            // local that the lambda can pass by ref.
            List<string> linesRemoto = lines;
            // The local is passed by ref, so the service may replace the list reference as well as
            // return the incidences.
            IList<IncidenciaImportacionDto> resultado = Invoke<ITrabajadorService, IList<IncidenciaImportacionDto>>(p => p.GetDataFileImportacionIncidencias(ref linesRemoto));
            // This writes back whatever reference the call left in the local, so the caller's
            // variable sees a replaced list. If Invoke throws, this line never runs and lines
            // keeps its original reference.
            lines = linesRemoto;
            return resultado;
        }
        public DatosCalculoIRPFDto GetDatosCalculoIRPFDeFicha(int idFicha, int ejercicio, int mes) {
            // idFicha, ejercicio and mes are three ints in a row. Only their position tells them
            // apart, so their order must match the service.
            return this.Invoke(p => p.GetDatosCalculoIRPFDeFicha(idFicha, ejercicio, mes));
        }


        public ClavePercepcionIrpf GetDefaultClavePercepcionIrpf() {
            // Returns a ClavePercepcionIrpf domain value, not a DTO, exactly as the service
            // supplies it.
            return this.Invoke(p => p.GetDefaultClavePercepcionIrpf());
        }

        public IList<DepartamentoDto> GetDepartamentos(int idCentro) {
            // Lists departments for the centre given by idCentro.
            return this.Invoke(p => p.GetDepartamentos(idCentro));
        }

        public TrabajadorDeudasDto GetDeudasTrabajador(int trabajadorId) {
            // Returns the debts DTO for one worker. SaveDeudas is the write counterpart that sends
            // such a DTO back.
            return this.Invoke(p => p.GetDeudasTrabajador(trabajadorId));
        }

        public string GetEmailTrabajador(int IdFicha) {
            // The email string for the ficha is returned without any validation here.
            return this.Invoke(p => p.GetEmailTrabajador(IdFicha));
        }

        public IList<int> GetEmpresasId() {
            // A parameterless call that returns a list of company ids from the service.
            return this.Invoke(p => p.GetEmpresasId());
        }

        public FichaDto GetFicha(int id) {
            // Loads one ficha by its id.
            return this.Invoke(p => p.GetFicha(id));
        }

        public FichaDto GetFichaActivaByTrabajador(int trabajadorId, DateTime fechaInicio, DateTime fechaFin) {
            // Both DateTime bounds are forwarded as given. This method does not check that
            // fechaInicio precedes fechaFin.
            return this.Invoke(p => p.GetFichaActivaByTrabajador(trabajadorId, fechaInicio, fechaFin));
        }

        public FichaDto GetFichaByTrabajador(TrabajadorDto trabajador, int numero) {
            // numero is forwarded with the worker DTO to select which of the worker's fichas to
            // return.
            return this.Invoke(p => p.GetFichaByTrabajador(trabajador, numero));
        }

        /// <summary>
        /// Devuelve una ficha dada de alta, con todos los datos rellenos 
        /// necesarios para mostrarla en la screen tal y como viene de BD
        /// </summary>
        /// <param name="id">Id de la ficha</param>
        public FichaDto GetFichaParcial01(int id) {
            // The first step of loading a ficha in two parts. GetFichaParcial02 takes a FichaDto
            // to complete.
            return this.Invoke(p => p.GetFichaParcial01(id));
        }

        /// <summary>
        /// Segunda parte para cargar la ficha.
        /// </summary>
        public FichaDto GetFichaParcial02(FichaDto aRellenar) {
            // Sends aRellenar to the service and returns the FichaDto the service gives back. This
            // method does not merge the result into aRellenar itself.
            return this.Invoke(p => p.GetFichaParcial02(aRellenar));
        }

        /// <summary>
        /// Obtiene las fichas del trabajador en el periodo
        /// </summary>
        /// <param name="trabajadorId">Id del trabajador</param>
        /// <param name="periodo">Periodo</param>
        /// <returns>Fichas</returns>
        public IList<FichaDto> GetFichas(int trabajadorId, DateTime periodo) {
            // The single-period overload. The next one takes an explicit start and end date
            // instead.
            return this.Invoke(p => p.GetFichas(trabajadorId, periodo));
        }

        public IList<FichaDto> GetFichas(int trabajadorId, DateTime fechaInicio, DateTime fechaFin) {
            // The date-range overload of GetFichas. It is chosen when the caller supplies two
            // DateTime values.
            return this.Invoke(p => p.GetFichas(trabajadorId, fechaInicio, fechaFin));
        }

        public IList<FichaListDto> GetFichasDeTrabajador(int trabajadorId, DateTime periodo) {
            // Like GetFichas, but returns list DTOs. This is the single-period form.
            return this.Invoke(p => p.GetFichasDeTrabajador(trabajadorId, periodo));
        }

        public IList<FichaListDto> GetFichasDeTrabajador(int trabajadorId, DateTime fechaInicio, DateTime fechaFin) {
            // The date-range form of GetFichasDeTrabajador.
            return this.Invoke(p => p.GetFichasDeTrabajador(trabajadorId, fechaInicio, fechaFin));
        }

        public IList<FichaListDto> GetFichasListDto(int trabajadorId) {
            // Returns every FichaListDto of the worker, with no period filter applied here.
            return this.Invoke(p => p.GetFichasListDto(trabajadorId));
        }

        public IList<FichaListDto> GetFichasTrabajadorAtrasos(int trabajadorId, DateTime fechaInicio, DateTime fechaFin) {
            // Forwards the worker id and the two dates for the arrears listing and returns the
            // service's result.
            return this.Invoke(p => p.GetFichasTrabajadorAtrasos(trabajadorId, fechaInicio, fechaFin));
        }

        public IList<FormulaDto> GetFormulas() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetFormulas());
        }

        public int GetIdTrabajadorByCodes(string codeEmpresa, string codeTrabajador) {
            // Both codes are strings, in the order company then worker. Swapping them would
            // compile and look up the wrong worker.
            return this.Invoke(p => p.GetIdTrabajadorByCodes(codeEmpresa, codeTrabajador));
        }

        public decimal GetImporteMaximoAnticipo(AnticipoDto anticipo, TrabajadorDeudasDto trabajador) {
            // The decimal maximum is computed by the service from the advance and the worker's
            // debts.
            return this.Invoke(p => p.GetImporteMaximoAnticipo(anticipo, trabajador));
        }

        public decimal GetIRPFUsadoEnTrabajador(int trabajadorId, DateTime fechaInicio, DateTime fechaFin) {
            // Returns the decimal IRPF figure that the service reports for the worker over the two
            // dates.
            return this.Invoke(p => p.GetIRPFUsadoEnTrabajador(trabajadorId, fechaInicio, fechaFin));
        }

        public IList<TrabajadorListDto> GetListTrabajadorListDto(int empresaId)
        {
            // Returns the list for empresaId, using the explicit-type-argument form of Invoke.
            return Invoke<ITrabajadorService, IList<TrabajadorListDto>>(p => p.GetListTrabajadorListDto(empresaId));
        }

        public string GetNextCodigoTrabajador(int idEmpresaLaboral)
        {
            // The next worker code comes back as a string from the service. Nothing here reserves
            // or increments it.
            return Invoke<ITrabajadorService, string>(p => p.GetNextCodigoTrabajador(idEmpresaLaboral));
        }

        public int GetNumeroAltas(Empresa empresa, DateTime periodo) {
            // Counts hires for a domain Empresa in the given period. The int comes straight from
            // the service.
            return this.Invoke(p => p.GetNumeroAltas(empresa, periodo));
        }

        public int GetNumeroBajas(Empresa empresa, DateTime periodo) {
            // The leaving counterpart of GetNumeroAltas, with the same arguments.
            return this.Invoke(p => p.GetNumeroBajas(empresa, periodo));
        }

        public int GetNumeroTrabajadoresEnAlta(Empresa empresa, DateTime periodo) {
            // Returns the count of workers active in periodo for the empresa.
            return this.Invoke(p => p.GetNumeroTrabajadoresEnAlta(empresa, periodo));
        }

        public IList<OcupacionDto> GetOcupaciones() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetOcupaciones());
        }

        public IList<PagaExtraDto> GetPagasExtraConvenioCentro(int convenioId) {
            // Looks up the extra pays by convenioId and returns them unchanged.
            return this.Invoke(p => p.GetPagasExtraConvenioCentro(convenioId));
        }

        public decimal GetPorcentajeAccidentesTrabajoUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin) {
            // The first of four percentage getters. All take fichaId and two dates, and return a
            // decimal from the service.
            return this.Invoke(p => p.GetPorcentajeAccidentesTrabajoUsadoEnTrabajador(fichaId, fechaInicio, fechaFin));
        }

        public decimal GetPorcentajeHorasExtraEstructuralesUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin) {
            // The same shape as GetPorcentajeAccidentesTrabajoUsadoEnTrabajador, for structural
            // overtime.
            return this.Invoke(p => p.GetPorcentajeHorasExtraEstructuralesUsadoEnTrabajador(fichaId, fechaInicio, fechaFin));
        }

        public decimal GetPorcentajeHorasExtraUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin) {
            // The same shape again, for overtime.
            return this.Invoke(p => p.GetPorcentajeHorasExtraUsadoEnTrabajador(fichaId, fechaInicio, fechaFin));
        }

        public decimal GetPorcentajeSeguridadSocialUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin) {
            // The same shape again, for social security.
            return this.Invoke(p => p.GetPorcentajeSeguridadSocialUsadoEnTrabajador(fichaId, fechaInicio, fechaFin));
        }

        /// <summary>
        /// Obtiene los regimenes seguridad social
        /// </summary>
        public IList<RegimenDto> GetRegimen() {
            // A parameterless lookup of the social security regimes.
            return this.Invoke(p => p.GetRegimen());
        }

        /// <summary>
        /// Obtiene las subclaves de percepción IRPF
        /// </summary>
        public IList<SubClavePercepcionIrpfDto> GetSubClavesPercepcionIrpf(ClavePercepcionIrpfDto clavePercepcionIrpf) {
            // Returns the subkeys belonging to the given IRPF key.
            return this.Invoke(p => p.GetSubClavesPercepcionIrpf(clavePercepcionIrpf));
        }

        /// <summary>
        /// Obtiene las tarifas de un régimen
        /// </summary>
        public IList<LimiteGrupoTarifaDto> GetTarifas(RegimenDto regimen) {
            // The DTO overload of GetTarifas. The next overload takes a RegimenEnum value instead.
            return this.Invoke(p => p.GetTarifas(regimen));
        }

        public IList<LimiteGrupoTarifaDto> GetTarifas(RegimenEnum regimen) {
            // The enum overload. The compiler picks it when the caller passes a RegimenEnum.
            return this.Invoke(p => p.GetTarifas(regimen));
        }

        public IList<TipoCausaBajaCendarDto> GetTipoCausaBajaCendar() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoCausaBajaCendar());
        }

        public IList<TipoCausaCambioPuestoTrabajoDto> GetTipoCausaCambioPuestoTrabajo() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoCausaCambioPuestoTrabajo());
        }

        public IList<TipoContrato540Dto> GetTipoContrato540() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoContrato540());
        }

        public IList<TipoCotizacionTrabajadorDto> GetTipoCotizacionTrabajador() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoCotizacionTrabajador());
        }

        public IList<TipoMujerReincorporadaDto> GetTipoMujerReincorporada() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoMujerReincorporada());
        }

        public IList<TipoReduccionJornadaDto> GetTipoReduccionJornada() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoReduccionJornada());
        }

        public IList<TipoRelacionLaboralCaracterEspecialDto> GetTipoRelacionLaboralCaracterEspecial() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoRelacionLaboralCaracterEspecial());
        }

        public IList<TipoRelacionParentescoEmpresarioDto> GetTipoRelacionParentescoEmpresario() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoRelacionParentescoEmpresario());
        }

        public IList<TipoDocumentoNifDto> GetTiposDocumentoNif() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTiposDocumentoNif());
        }

        public IList<TiposituacionExclusionSocialDto> GetTiposituacionExclusionSocial() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTiposituacionExclusionSocial());
        }

        public IList<TipoSubcontratacionDto> GetTipoSubcontratacion() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoSubcontratacion());
        }

        public IList<TipoTrabajadoresExcluidosCotizacionDesempleoDto> GetTipoTrabajadoresExcluidosCotizacionDesempleo() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoTrabajadoresExcluidosCotizacionDesempleo());
        }

        public IList<TipoTrabajadoresExtrangerosContingentesDto> GetTipoTrabajadoresExtrangerosContingentes() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoTrabajadoresExtrangerosContingentes());
        }

        public IList<TipoTrabajadorExcedenteSectorIndustrialDto> GetTipoTrabajadorExcedenteSectorIndustrial() {
            // A parameterless lookup forwarded to the service.
            return this.Invoke(p => p.GetTipoTrabajadorExcedenteSectorIndustrial());
        }

        /// <summary>
        /// Obtiene el trabajador con los ids pasados.
        /// </summary>
        /// <param name="idTrabajador">Id del Trabajador</param>
        public TrabajadorDto GetTrabajador(int idTrabajador) {
            // Loads one worker by its id, returned as the service's TrabajadorDto.
            return this.Invoke(p => p.GetTrabajador(idTrabajador));
        }

        public TrabajadorDto GetTrabajadorAnterior(TrabajadorDto actual) {
            // Navigation helper: given the current worker, returns whichever worker the service
            // treats as previous. GetTrabajadorSiguiente is its forward counterpart.
            return this.Invoke(p => p.GetTrabajadorAnterior(actual));
        }

        public TrabajadorDto GetTrabajadorByCode(EmpresaDto empresa, string code)
        {
            // Looks up a worker by company DTO and code, using the explicit-type-argument form of
            // Invoke.
            return Invoke<ITrabajadorService, TrabajadorDto>(p => p.GetTrabajadorByCode(empresa, code));
        }

        public TrabajadorDto GetTrabajadorByCodigoEmpresaYTrabajador(string codigoEmpresa, string codigoTrabajador) {
            // Looks up a worker by two string codes, company first, and returns the service's
            // TrabajadorDto.
            return this.Invoke(p => p.GetTrabajadorByCodigoEmpresaYTrabajador(codigoEmpresa, codigoTrabajador));
        }

        /// <summary>
        /// Obtiene todos los trabajadores
        /// </summary>
        /// <returns>Trabajadores</returns>
        public IList<TrabajadorDto> GetTrabajadores() {
            // Returns every worker the service gives back, with no filter applied here.
            return this.Invoke(p => p.GetTrabajadores());
        }

        public IList<TrabajadorDto> GetTrabajadoresByNifCif(string nifCif, int? idToExclude = default(int?)) {
            // idToExclude defaults to null, and that null is forwarded explicitly. Whether one id
            // is skipped depends on the value passed.
            return this.Invoke(p => p.GetTrabajadoresByNifCif(nifCif, idToExclude));
        }

        public IList<TrabajadorDto> GetTrabajadoresByNaf(string naf, int? idToExclude = default(int?)) {
            // The NAF counterpart of GetTrabajadoresByNifCif, with the same optional exclusion id.
            return this.Invoke(p => p.GetTrabajadoresByNaf(naf, idToExclude));
        }

        public System.Collections.ObjectModel.ObservableCollection<TrabajadorListDto> GetTrabajadoresAsignacionConveniosCategoria(int empresaLaboralId, int centroId)
        {
            // Returns an ObservableCollection rather than an IList. The collection is the one the
            // service returns.
            return Invoke<ITrabajadorService, System.Collections.ObjectModel.ObservableCollection<TrabajadorListDto>>(p => p.GetTrabajadoresAsignacionConveniosCategoria(empresaLaboralId, centroId));
        }

        public IList<TrabajadorListDto> GetTrabajadoresBusqueda(int empresaLaboralId, int centroId, int ejercicio, string busqueda = null) {
            // busqueda defaults to null and is forwarded as given, together with the company,
            // centre and year ids.
            return this.Invoke(p => p.GetTrabajadoresBusqueda(empresaLaboralId, centroId, ejercicio, busqueda));
        }

        public IList<TrabajadorListDto> GetTrabajadoresByConvenio(ConvenioMaestroDto convenio) {
            // Lists the workers tied to one maestro convenio.
            return this.Invoke(p => p.GetTrabajadoresByConvenio(convenio));
        }

        public IList<TrabajadorListDto> GetTrabajadoresByEmpresa(EmpresaDto empresa)
        {
            // The DTO-only overload of GetTrabajadoresByEmpresa. Two more overloads follow: one
            // filtered by period and certificate model, and one keyed by int id.
            return Invoke<ITrabajadorService, IList<TrabajadorListDto>>(p => p.GetTrabajadoresByEmpresa(empresa));
        }

        public IList<TrabajadorListDto> GetTrabajadoresByEmpresa(EmpresaDto empresa, DateTime periodo, TipoModeloCertificadoEmpresaEnum? modeloCertificadoEmpresa) {
            // modeloCertificadoEmpresa is nullable, and null is passed through as null.
            return this.Invoke(p => p.GetTrabajadoresByEmpresa(empresa, periodo, modeloCertificadoEmpresa));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresByEmpresa(int idEmpresa) {
            // The int overload returns TrabajadorListadoDto items, not TrabajadorListDto.
            return this.Invoke(p => p.GetTrabajadoresByEmpresa(idEmpresa));
        }

        /// <summary>
        /// Obtiene los trabajadores de una empresa en un centro asociados al centro dado como parametro
        /// </summary>
        /// <param name="empresa">Empresa a comprobar</param>
        /// <param name="centro">Centro de la empresa a utilizar</param>
        /// <param name="PeriodoAMostrar">En caso de no ser null, sólo se mostrarán aquellos trabajadores que cumplan:
        /// - Posean centro vigente en aquel mes
        /// - Posean Fecha de alta previa a PeriodoAMostrar
        /// - Esten de baja a fecha PeriodoAMostrar o no posean fecha de baja</param>
        /// <param name="mostrarSoloUltimaFicha">En caso de ser true, sólo se mostrarán el último centro vigente en el mes PeriodoAMostrar
        /// En caso de ser false, todos los centros vigentes en aquel mes</param>
        public IList<TrabajadorListDto> GetTrabajadoresByEmpresaCentro(BaseDto empresa, BaseDto centro, DateTime? PeriodoAMostrar = default(DateTime?), bool mostrarSoloUltimaFicha = true) {
            // Both optional arguments are forwarded with their resolved values: PeriodoAMostrar is
            // null and mostrarSoloUltimaFicha is true when omitted. The service therefore always
            // receives concrete values for them.
            return this.Invoke(p => p.GetTrabajadoresByEmpresaCentro(empresa, centro, PeriodoAMostrar, mostrarSoloUltimaFicha));
        }

        /// <summary>
        /// Obtiene los trabajadores de una empresa en un centro asociados al centro dado como parametro
        /// </summary>
        /// <param name="empresa">Empresa a comprobar</param>
        /// <param name="centro">Centro de la empresa a utilizar</param>
        /// <param name="periodo">En caso de no ser null, sólo se mostrarán aquellos trabajadores que cumplan:
        /// - Posean centro vigente en aquel mes
        /// - Posean Fecha de alta previa a PeriodoAMostrar
        /// - Esten de baja a fecha PeriodoAMostrar o no posean fecha de baja</param>
        public IList<TrabajadorListDto> GetTrabajadoresByEmpresaCentro(EmpresaDto empresa, CentroDto centro, DateTime periodo, TipoModeloCertificadoEmpresaEnum? modeloCertificadoEmpresa) {
            // The periodo parameter here is a plain DateTime, not nullable. The certificate model
            // filter is the only nullable input.
            return this.Invoke(p => p.GetTrabajadoresByEmpresaCentro(empresa, centro, periodo, modeloCertificadoEmpresa));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresByEmpresaCentro(IList<CentroListadoDto> centros, DateTime periodo, TipoModeloCertificadoEmpresaEnum? modeloCertificadoEmpresa, bool getAllTrabajadores = false, bool cogerTrabajadoresAlta = false) {
            // This overload takes a list of centres. getAllTrabajadores and cogerTrabajadoresAlta
            // both default to false and sit next to each other, so their order matters.
            return this.Invoke(p => p.GetTrabajadoresByEmpresaCentro(centros, periodo, modeloCertificadoEmpresa, getAllTrabajadores, cogerTrabajadoresAlta));
        }

        public IList<TrabajadorListDto> GetTrabajadoresByEmpresaCentroEjercicio(int empresaId, int centroId, int ejercicio) {
            // empresaId, centroId and ejercicio are three ints forwarded positionally.
            return this.Invoke(p => p.GetTrabajadoresByEmpresaCentroEjercicio(empresaId, centroId, ejercicio));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresByEmpresaLaboral(int empresaLaboralId, decimal? centroId) {
            // centroId is a nullable decimal, not an int, and null is forwarded unchanged.
            return this.Invoke(p => p.GetTrabajadoresByEmpresaLaboral(empresaLaboralId, centroId));
        }

        public IList<TrabajadorListadoCalendarioDto> GetTrabajadoresByEmpresaPeriodosActividadERE(int empresaId, DateTime periodo, TipoActividadEnum tipoActividad, string numeroERE = null, bool convertirReduccionASuspension = false) {
            // numeroERE defaults to null and convertirReduccionASuspension defaults to false. Both
            // are forwarded explicitly with the activity type.
            return this.Invoke(p => p.GetTrabajadoresByEmpresaPeriodosActividadERE(empresaId, periodo, tipoActividad, numeroERE, convertirReduccionASuspension));
        }

        /// <summary>
        /// Obtiene los trabajadores que habia en alta en un centro en un periodo
        /// </summary>
        /// <param name="idCentro">Id del centro</param>
        /// <param name="periodoIni">periodo de inicio</param>
        /// <param name="periodoFin">periodo de fin</param>
        public IList<TrabajadorListDto> GetTrabajadoresEnAltaEnPeriodoByCentro(int idCentro, DateTime periodoIni, DateTime periodoFin) {
            // The two period bounds are passed as given, with no ordering check here.
            return this.Invoke(p => p.GetTrabajadoresEnAltaEnPeriodoByCentro(idCentro, periodoIni, periodoFin));
        }

        /// <summary>
        /// Obtiene los trabajadores en alta de una empresa en el periodo
        /// </summary>
        public IList<TrabajadorListDto> GetTrabajadoresEnAltaEnPeriodoByEmpresa(EmpresaDto empresa, DateTime periodo) {
            // Returns workers active in periodo for the empresa DTO.
            return this.Invoke(p => p.GetTrabajadoresEnAltaEnPeriodoByEmpresa(empresa, periodo));
        }

        public IList<TrabajadorListDto> GetTrabajadoresEnAltaNoProfesionalesByEmpresaLaboral(EmpresaLaboralDto empresaLaboral, DateTime periodo) {
            // Takes an EmpresaLaboralDto, not an EmpresaDto, and one period.
            return this.Invoke(p => p.GetTrabajadoresEnAltaNoProfesionalesByEmpresaLaboral(empresaLaboral, periodo));
        }

        /// <summary>
        /// Obtiene los trabajadores de la empresa con fecha de procedimiento en el periodo.
        /// </summary>
        /// <param name="empresaLaboralId">Id de la empresa</param>
        /// <param name="fechaInicio">Fecha inicio</param>
        /// <param name="fechaFin">Fecha fin</param>
        /// <returns>Lista de trabajadores que han pasado por un procedimiento en ese periodo</returns>
        public System.Collections.ObjectModel.ObservableCollection<TrabajadorListEREDto> GetTrabajadoresProcedimientosERE(int empresaLaboralId, DateTime fechaInicio, DateTime fechaFin) {
            // Returns an ObservableCollection from the service for the company and date range.
            return this.Invoke(p => p.GetTrabajadoresProcedimientosERE(empresaLaboralId, fechaInicio, fechaFin));
        }

        public IList<TrabajadorSustitutoDto> GetTrabajadoresSustitutos(int empresaLaboralId, int trabajadorToExcludeId) {
            // trabajadorToExcludeId goes with the company id so that the service can leave that
            // worker out.
            return this.Invoke(p => p.GetTrabajadoresSustitutos(empresaLaboralId, trabajadorToExcludeId));
        }

        public TrabajadorDto GetTrabajadorSiguiente(TrabajadorDto actual) {
            // The forward counterpart of GetTrabajadorAnterior.
            return this.Invoke(p => p.GetTrabajadorSiguiente(actual));
        }

        public ITypeAdapter GetTypeAdapter() {
            // Even the type adapter is obtained through Invoke, so this class creates none of its
            // own.
            return this.Invoke(p => p.GetTypeAdapter());
        }

        /// <summary>
        /// Importa las variaciones del fichero de incidencias marcados
        /// </summary>
        public void ImportFileImportacionIncidencias(List<IncidenciaImportacionDto> incidenciasSelected)
        {
            // A void call, so Invoke takes only the service type argument and no result type.
            Invoke<ITrabajadorService>(p => p.ImportFileImportacionIncidencias(incidenciasSelected));
        }

        public Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionConceptoSalarialTrabajador IntroducirVariacion(int idTrabajador, ConceptoSalarialConvenioDto concepto, decimal importe, int anyo, int mes, ClaveCalculoConceptoSalarial clave = ClaveCalculoConceptoSalarial.F, int numeroFicha=0)
        {
            // clave defaults to ClaveCalculoConceptoSalarial.F and numeroFicha to 0. Both are
            // forwarded explicitly, and the domain variation entity is returned.
            return Invoke<ITrabajadorService, Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionConceptoSalarialTrabajador>(p => p.IntroducirVariacion(idTrabajador, concepto, importe, anyo, mes, clave, numeroFicha));
        }

        public string ModificarBaja(int idTrabajador, DateTime fechaBaja, DatosBajaDto baja)
        {
            // Returns the service's string for the leave change on the worker at fechaBaja.
            return Invoke<ITrabajadorService, string>(p => p.ModificarBaja(idTrabajador, fechaBaja, baja));
        }

        /// <summary>
        /// Crea una nueva Bonificacion para el trabajador y la inicializa.
        /// </summary>
        public IList<BonificacionTrabajadorDto> NewBonificacionTrabajador(BonificacionDto bonificacion, DatosContratoDto datosContrato, DatosIdentificacionDto datosIdentificacion) {
            // Returns a list rather than a single bonus. It is built by the service from the
            // bonus, contract and identification DTOs.
            return this.Invoke(p => p.NewBonificacionTrabajador(bonificacion, datosContrato, datosIdentificacion));
        }

        public ConceptoSalarialTrabajadorDto NewConceptoSalarialTrabajador(int empresaLaboralId, ConceptoSalarialDto baseConceptoSalarial) {
            // Creates the worker concept from a base concept, scoped by empresaLaboralId.
            return this.Invoke(p => p.NewConceptoSalarialTrabajador(empresaLaboralId, baseConceptoSalarial));
        }

        public DepartamentoAsociadoDto NewDepartamentoAsociadoDto() {
            // Even this parameterless factory goes through Invoke, so the new DTO comes from the
            // service.
            return this.Invoke(p => p.NewDepartamentoAsociadoDto());
        }

        /// <summary>
        /// Crea una nueva ficha para el trabajador y la inicializa.
        /// </summary>
        public FichaDto NewFicha(TrabajadorDto trabajador) {
            // The new, initialised ficha is built by the service for the given worker.
            return this.Invoke(p => p.NewFicha(trabajador));
        }

        public PagaExtraTrabajadorDto NewPagaExtraTrabajador(FichaDto ficha, PagaExtraDto pagaExtra) {
            // Builds a worker extra pay for the ficha from the convenio's PagaExtraDto.
            return this.Invoke(p => p.NewPagaExtraTrabajador(ficha, pagaExtra));
        }

        public ProrrogaContratoDto NewProrroga(FichaDto ficha) {
            // Returns a new prorroga for the given ficha from the service.
            return this.Invoke(p => p.NewProrroga(ficha));
        }

        public FichaDto NewSalariosDeTramitacion(TrabajadorDto trabajador, CrearSalariosTramitacionMessage message) {
            // Passes the worker and the CrearSalariosTramitacionMessage, and returns the FichaDto
            // the service creates.
            return this.Invoke(p => p.NewSalariosDeTramitacion(trabajador, message));
        }

        /// <summary>
        /// Crea un nuevo trabajador en base a la empresa pasada como parámetro
        /// </summary>
        /// <param name="empresa">Empresa</param>
        public TrabajadorDto NewTrabajadorDto(BaseDto empresa) {
            // Accepts any BaseDto as the company and forwards it unchanged.
            return this.Invoke(p => p.NewTrabajadorDto(empresa));
        }

        public FichaDto OnChangeCentro(FichaDto ficha) {
            // Returns the ficha the service produces after a centre change. The caller gets that
            // returned FichaDto.
            return this.Invoke(p => p.OnChangeCentro(ficha));
        }

        public FichaDto OnChangeConvenio(FichaDto fichaDto) {
            // The convenio-change counterpart of OnChangeCentro.
            return this.Invoke(p => p.OnChangeConvenio(fichaDto));
        }

        public TrabajadorDeudasDto SaveDeudas(TrabajadorDeudasDto trabajadorDeudasDto) {
            // Saves the debts and returns the DTO the service sends back.
            return this.Invoke(p => p.SaveDeudas(trabajadorDeudasDto));
        }

        public FichaDto SaveFicha(int trabajadorId, FichaDto ficha) {
            // Saves the ficha for trabajadorId and returns the resulting FichaDto from the
            // service.
            return this.Invoke(p => p.SaveFicha(trabajadorId, ficha));
        }

        public HRInfinity SaveHRInfinityModificacion(Ficha ficha, Trabajador trabajador, TipoMedidaEnum tipoMedida, SubTipoMedidaEnum? subTipo, HRInfinity hrInfinity) {
            // subTipo is nullable. All five arguments are forwarded, and the service's HRInfinity
            // is returned.
            return this.Invoke(p => p.SaveHRInfinityModificacion(ficha, trabajador, tipoMedida, subTipo, hrInfinity));
        }

        public void SetAntiguedad(int idFicha, decimal nuevaAntiguedad, ClaveCalculoConceptoSalarial clave, IList<ConceptoSalarialTrabajador> conceptosAsociados) {
            // Void call. The new seniority value, the key and the associated concepts all go
            // through as given.
            this.Invoke(p => p.SetAntiguedad(idFicha, nuevaAntiguedad, clave, conceptosAsociados));
        }

        public void UpdateIdentificadorContrato(int fichaId, string identificador, string fechaComunicacion)
        {
            // Both identifier and fechaComunicacion are strings, so their order must be kept. A
            // void call with a single type argument.
            Invoke<ITrabajadorService>(p => p.UpdateIdentificadorContrato(fichaId, identificador, fechaComunicacion));
        }

        public void UpdateIdentificadorLlamamiento(int fichaId, string identificador) {
            // Void forwarder for the call identifier of one ficha.
            this.Invoke(p => p.UpdateIdentificadorLlamamiento(fichaId, identificador));
        }

        public bool CambioDeGrupoDeTarifaConNominasCalculadas(FichaDto ficha) {
            // Returns the service's bool for the ficha.
            return this.Invoke(p => p.CambioDeGrupoDeTarifaConNominasCalculadas(ficha));
        }

        #endregion

        #region ITrabajadorService

        public DatosContrato GetDatosContratoFromDatosContratoDto(DatosContratoDto datosContratoDto, bool excluirIds = false) {
            // Always throws NotSupportedException. Neither argument is used and Invoke is never
            // reached.
            throw new NotSupportedException();
        }

        public DatosConceptosSalarialesTrabajador GetDatosConceptosSalarialesTrabajadorFromDatosConceptosSalarialesTrabajadorDto(DatosConceptosSalarialesTrabajadorDto datosConceptosSalarialesDto) {
            // Also throws NotSupportedException without touching its argument.
            throw new NotSupportedException();
        }

        public VariacionDiaYHora IntroducirVariacionDiaHora(int trabajadorId, int anyo, int mes, TipoDiaYHoraEnum tipo, IList<DiaVariacionDto> dias, int numeroFicha) {
            // The day and hour variation is forwarded with all six arguments, including
            // numeroFicha, which has no default in this overload.
            return this.Invoke(p => p.IntroducirVariacionDiaHora(trabajadorId, anyo, mes, tipo, dias, numeroFicha));
        }


        #endregion
        #endregion

        public IList<TrabajadorListDto> GetTrabajadoresAtrasos(int empresaId, int centroId, int ejercicio, string busqueda = null)
        {
            // busqueda defaults to null. The same three ints and optional text as
            // GetTrabajadoresBusqueda are forwarded to the arrears variant.
            return Invoke<ITrabajadorService, IList<TrabajadorListDto>>(p => p.GetTrabajadoresAtrasos(empresaId, centroId, ejercicio, busqueda));
        }
    }
}
