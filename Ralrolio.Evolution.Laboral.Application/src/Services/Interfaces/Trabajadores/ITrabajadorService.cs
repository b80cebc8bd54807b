/*
 * Declares the worker service contract and a one-member enum. The interface extends the generic
 * IBaseService over TrabajadorDto and TrabajadorListDto, and also extends ITransientDependency.
 * Its members take three kinds of input: DTOs, domain entities such as Ficha and Trabajador, and
 * plain integer ids, so several operations appear as overloads that differ only in which kind they
 * accept. Most queries return IList of list DTOs, and a few return ObservableCollection or
 * Dictionary. The signatures impose no call order, but some methods consume DTOs that others
 * return, such as NewFicha's FichaDto feeding NewProrroga.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores
{
    /// <summary>
    /// Every member below adds to the contract inherited from IBaseService; none of the base
    /// members are redeclared here.
    /// </summary>
    public interface ITrabajadorService : IBaseService<TrabajadorDto, TrabajadorListDto>, ITransientDependency
    {
        /// <summary>
        /// Both flags are writable through the interface, so a caller can change them on an
        /// instance before calling other members; nothing in the signatures ties them to a
        /// particular method.
        /// </summary>
        bool TrabajadoresConBonificacion { get; set; }
        bool TrabajadoresConDepartamento { get; set; }
        string ArreglarAcumuladosAltero(int anyo);
        FichaDto NewFicha(TrabajadorDto trabajador);
        /// <summary>
        /// The three DeleteFicha overloads cover the same operation for DTOs, for domain entities
        /// and for bare ids; only the DTO form returns a value, a FichaListDto, while the entity
        /// and id forms return void.
        /// </summary>
        FichaListDto DeleteFicha(TrabajadorDto trabajador, FichaListDto ficha);
        void DeleteFicha(Trabajador trabajador, Domain.Entities.Trabajadores.Ficha ficha);
        void DeleteFicha(int trabajadorId, int fichaId);
        /// <summary>
        /// Duplication takes only the worker, not a source ficha, unlike DuplicateProrroga, which
        /// receives both the owning FichaDto and the prorroga to copy.
        /// </summary>
        FichaDto DuplicateFicha(TrabajadorDto trabajador);
        ProrrogaContratoDto NewProrroga(FichaDto ficha);
        ProrrogaContratoDto DeleteProrroga(FichaDto ficha, ProrrogaContratoDto prorroga);
        ProrrogaContratoDto DuplicateProrroga(FichaDto ficha, ProrrogaContratoDto prorroga);

        IList<int> GetEmpresasId();
        /// <summary>
        /// GetTrabajadoresByEmpresa has three overloads: EmpresaDto alone, EmpresaDto with a period
        /// and a nullable certificate model, and an int id. The int overload returns
        /// TrabajadorListadoDto rather than TrabajadorListDto.
        /// </summary>
        IList<TrabajadorListDto> GetListTrabajadorListDto(int empresaId);
        IList<TrabajadorListDto> GetTrabajadoresByEmpresa(EmpresaDto empresa);
        TrabajadorDto GetTrabajador(int idTrabajador);
        IList<TrabajadorListDto> GetTrabajadoresByEmpresa(EmpresaDto empresa, DateTime periodo, TipoModeloCertificadoEmpresaEnum? modeloCertificadoEmpresa);
        IList<TrabajadorListadoDto> GetTrabajadoresByEmpresa(int idEmpresa);
        IList<TrabajadorListDto> GetTrabajadoresEnAltaNoProfesionalesByEmpresaLaboral(EmpresaLaboralDto empresaLaboral, DateTime periodo);
        IList<TrabajadorListDto> GetTrabajadoresEnAltaEnPeriodoByEmpresa(EmpresaDto empresa, DateTime periodo);
        IList<TrabajadorListDto> GetTrabajadoresEnAltaEnPeriodoByCentro(int idCentro, DateTime periodoIni, DateTime periodoFin);
        
        /// <summary>
        /// C# compiles optional parameter defaults into each call site from the declared type, so
        /// callers going through this interface get null and true for omitted arguments, whatever
        /// defaults an implementation declares.
        /// </summary>
        IList<TrabajadorListDto> GetTrabajadoresByEmpresaCentro(BaseDto empresa, BaseDto centro, DateTime? PeriodoAMostrar = null, bool mostrarSoloUltimaFicha = true);
        IList<TrabajadorListDto> GetTrabajadoresByEmpresaCentro(EmpresaDto empresa, CentroDto centro, DateTime periodo, TipoModeloCertificadoEmpresaEnum? modeloCertificadoEmpresa);
        /// <summary>
        /// getAllTrabajadores and cogerTrabajadoresAlta both default to false, while
        /// modeloCertificadoEmpresa is nullable but has no default, so callers must pass it,
        /// possibly as null.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadoresByEmpresaCentro(IList<CentroListadoDto> centros, DateTime periodo, TipoModeloCertificadoEmpresaEnum? modeloCertificadoEmpresa, bool getAllTrabajadores = false, bool cogerTrabajadoresAlta = false);
        /// <summary>
        /// When omitted, numeroERE is null and convertirReduccionASuspension is false.
        /// </summary>
        IList<TrabajadorListadoCalendarioDto> GetTrabajadoresByEmpresaPeriodosActividadERE(int empresaId, DateTime periodo, TipoActividadEnum tipoActividad,
                                                                                    string numeroERE = null, bool convertirReduccionASuspension = false);
        IList<TrabajadorListDto> GetTrabajadoresByEmpresaCentroEjercicio(int empresaId, int centroId, int ejercicio);
        /// <summary>
        /// GetTrabajadoresAtrasos and GetTrabajadoresBusqueda share the same shape (an id, a
        /// centre, a year and an optional search string defaulting to null), but the first takes an
        /// empresaId and the second an empresaLaboralId.
        /// </summary>
        IList<TrabajadorListDto> GetTrabajadoresAtrasos(int empresaId, int centroId, int ejercicio, string busqueda = null);
        IList<TrabajadorListDto> GetTrabajadoresBusqueda(int empresaLaboralId, int centroId, int ejercicio, string busqueda = null);
        TrabajadorDto NewTrabajadorDto(BaseDto empresa);
        TrabajadorDto GetTrabajadorByCode(EmpresaDto empresa, string code);
        /// <summary>
        /// Unlike GetTrabajadorByCode, this lookup takes both codes as strings and returns only an
        /// int id instead of a DTO.
        /// </summary>
        int GetIdTrabajadorByCodes(string codeEmpresa, string codeTrabajador);
        FichaDto GetFichaByTrabajador(TrabajadorDto trabajador, int numero);

        /// <summary>
        /// The result is a list, so one bonificacion combined with contract and identification data
        /// can yield several BonificacionTrabajadorDto entries or none.
        /// </summary>
        IList<BonificacionTrabajadorDto> NewBonificacionTrabajador(BonificacionDto bonificacion, DatosContratoDto datosContrato, DatosIdentificacionDto datosIdentificacion);
        /// <summary>
        /// Both change handlers take a FichaDto and return a FichaDto, so a caller can replace its
        /// copy with the result after a centre or agreement change.
        /// </summary>
        FichaDto OnChangeCentro(FichaDto ficha);
        FichaDto OnChangeConvenio(FichaDto fichaDto);
        ConceptoSalarialTrabajadorDto NewConceptoSalarialTrabajador(int empresaLaboralId, ConceptoSalarialDto baseConceptoSalarial);
        PagaExtraTrabajadorDto NewPagaExtraTrabajador(FichaDto ficha, PagaExtraDto pagaExtra);
        ContratoConTiposDto GetContratoConTipo(ContratoDto contrato);

        IList<TrabajadorListDto> GetTrabajadoresByConvenio(ConvenioMaestroDto convenio);
        void ChangeConvenioOfFichas(ConvenioMaestroDto oldConvenio, ConvenioMaestroDto newConvenio);

        /// <summary>
        /// Both calculations return a nullable DateTime, so callers must handle a result with no
        /// value.
        /// </summary>
        DateTime? CalculateFechaVencimientoContrato(DatosContratoDto datosContrato);
        DateTime? CalculateVencimientoBonificacion(BonificacionTrabajadorDto bonificacion);
        /// <summary>
        /// The two day checks take the same day, contract and calendar DTOs and both return bool,
        /// so a caller can switch between them without changing arguments.
        /// </summary>
        bool EsDiaDevengadoConDistribucionJornada(DateTime dia, DatosContratoDto datosContratoDto,
                                                  DatosCalendarioDto calendarioDto);
        bool EsDiaDevengadoConDistribucionJornadaYHoras(DateTime dia, DatosContratoDto datosContratoDto,
                                                  DatosCalendarioDto calendarioDto);
        /// <summary>
        /// This takes the domain Ficha entity and returns void, so any outcome is left on the
        /// passed entity or elsewhere rather than returned.
        /// </summary>
        void CalculateCondicionesCalculo(Ficha ficha);
        FichaDto GetFicha(int id);
        /// <summary>
        /// GetFichaParcial01 takes an id, and GetFichaParcial02 takes a FichaDto and returns one,
        /// so the result of the first can be passed into the second.
        /// </summary>
        FichaDto GetFichaParcial01(int id);
        FichaDto GetFichaParcial02(FichaDto aRellenar);
        /// <summary>
        /// The worker id is passed separately from the ficha, which goes in as a DTO and comes back
        /// as the returned FichaDto.
        /// </summary>
        FichaDto SaveFicha(int trabajadorId, FichaDto ficha);
        TrabajadorDto Clone(int entityId, EmpresaDto empresa);
        FichaListDto FichaListDtoFromFichaDto(FichaDto ficha);
        DepartamentoAsociadoDto NewDepartamentoAsociadoDto();

        IList<TipoDocumentoNifDto> GetTiposDocumentoNif();
        IList<TipoCausaBajaCendarDto> GetTipoCausaBajaCendar();
        IList<TipoCausaBajaCertEmpresaDto> GetCausasBajaCertEmpresa();
        IList<ContratoConTiposDto> GetContratosConTipos();
        IList<ContratoConTiposDto> GetContratosConTipos(RegimenDto regimen);
        IList<CodigoCNODto> GetCodigosCno();
        IList<LimiteGrupoTarifaDto> GetTarifas(RegimenDto regimen);
        /// <summary>
        /// This overload of GetTarifas takes the regime as the fully qualified Laboral Maestros
        /// RegimenEnum instead of a RegimenDto.
        /// </summary>
        IList<LimiteGrupoTarifaDto> GetTarifas(Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.RegimenEnum regimen);
        IList<OcupacionDto> GetOcupaciones();
        IList<TipoRelacionLaboralCaracterEspecialDto> GetTipoRelacionLaboralCaracterEspecial();
        IList<TiposituacionExclusionSocialDto> GetTiposituacionExclusionSocial();
        IList<TipoMujerReincorporadaDto> GetTipoMujerReincorporada();
        IList<TipoCausaCambioPuestoTrabajoDto> GetTipoCausaCambioPuestoTrabajo();
        IList<TipoTrabajadorExcedenteSectorIndustrialDto> GetTipoTrabajadorExcedenteSectorIndustrial();
        IList<TipoRelacionParentescoEmpresarioDto> GetTipoRelacionParentescoEmpresario();
        IList<TipoReduccionJornadaDto> GetTipoReduccionJornada();
        IList<TipoContrato540Dto> GetTipoContrato540();
        IList<AgenciaINEMDto> GetAgenciaINEM();
        IList<TipoSubcontratacionDto> GetTipoSubcontratacion();
        IList<RegimenDto> GetRegimen();
        IList<TipoCotizacionTrabajadorDto> GetTipoCotizacionTrabajador();
        IList<TipoTrabajadoresExtrangerosContingentesDto> GetTipoTrabajadoresExtrangerosContingentes();
        IList<TipoTrabajadoresExcluidosCotizacionDesempleoDto> GetTipoTrabajadoresExcluidosCotizacionDesempleo();
        IList<TrabajadorCentroDto> GetCentros(int empresaId);
        /// <summary>
        /// The modality is a nullable enum with no default, so it must be supplied explicitly, even
        /// when null.
        /// </summary>
        IList<BonificacionDto> GetBonificaciones(Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.ModalidadContratoEnum? modalidad);
        BonificacionDto GetBonificacion(int Codigo);

        /// <summary>
        /// Subkeys are requested separately through GetSubClavesPercepcionIrpf, which takes one of
        /// the ClavePercepcionIrpfDto values returned here.
        /// </summary>
        IList<ClavePercepcionIrpfDto> GetClavesPercepcionIrpf(bool trabajadorNoResidente);
        IList<SubClavePercepcionIrpfDto> GetSubClavesPercepcionIrpf(ClavePercepcionIrpfDto clavePercepcionIrpf);

        IList<TrabajadorSustitutoDto> GetTrabajadoresSustitutos(int empresaLaboralId, int trabajadorToExcludeId);
        IList<DepartamentoDto> GetDepartamentos(int idCentro);
        IList<TitulacionAcademicaDto> GetAllTitulacionAcademica();

        FichaDto NewSalariosDeTramitacion(TrabajadorDto trabajador, CrearSalariosTramitacionMessage message);

        /// <summary>
        /// GetIRPFUsadoEnTrabajador is keyed by worker id, while the four percentage queries below
        /// are keyed by ficha id; all of them take a start and end date and return a decimal.
        /// </summary>
        FichaDto GetFichaActivaByTrabajador(int trabajadorId, DateTime fechaInicio, DateTime fechaFin);
        decimal GetIRPFUsadoEnTrabajador(int trabajadorId, DateTime fechaInicio, DateTime fechaFin);

        decimal GetPorcentajeSeguridadSocialUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin);
        decimal GetPorcentajeAccidentesTrabajoUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin);
        decimal GetPorcentajeHorasExtraUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin);
        decimal GetPorcentajeHorasExtraEstructuralesUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin);
        
        /// <summary>
        /// The deudas DTO is read and written as a whole: SaveDeudas takes one and returns one, and
        /// GetImporteMaximoAnticipo accepts the same type.
        /// </summary>
        TrabajadorDeudasDto GetDeudasTrabajador(int trabajadorId);
        TrabajadorDeudasDto SaveDeudas(TrabajadorDeudasDto trabajadorDeudasDto);

        /// <summary>
        /// Convenio concepts can be requested for a ConvenioEmpresaDto, for the ConvenioEmpresa
        /// entity, and, further down, for a convenio id.
        /// </summary>
        IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenio(ConvenioEmpresaDto convenio);
        IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenioByEntity(ConvenioEmpresa convenio);
        IList<ConceptoSalarialTrabajadorDto> GetConceptosSalarialesDeFicha(int idFicha);
        /// <summary>
        /// GetFichas and GetFichasDeTrabajador each accept either a single period or a start and
        /// end date; the first returns FichaDto and the second FichaListDto.
        /// </summary>
        IList<FichaDto> GetFichas(int trabajadorId, DateTime periodo);
        IList<FichaDto> GetFichas(int trabajadorId, DateTime fechaInicio, DateTime fechaFin);
        IList<FichaListDto> GetFichasDeTrabajador(int trabajadorId, DateTime periodo);
        IList<FichaListDto> GetFichasDeTrabajador(int trabajadorId, DateTime fechaInicio, DateTime fechaFin);
        IList<FichaListDto> GetFichasTrabajadorAtrasos(int trabajadorId, DateTime fechaInicio, DateTime fechaFin);

        IList<TipoPeriodoDto> GetAllTiposPeriodo();
        IList<DatosCalculoIRPFDto> GetAllImportesCalculadosIrpfDeFicha(int idFicha, int ejercicio);
        /// <summary>
        /// The method above returns a list for a ficha and year; this one also takes a month and
        /// returns a single DTO.
        /// </summary>
        DatosCalculoIRPFDto GetDatosCalculoIRPFDeFicha(int idFicha, int ejercicio, int mes);
        string GetCausaBaja(int idFicha);
        string GetNextCodigoTrabajador(int idEmpresaLaboral);
        bool ExisteCodigoTrabajador(int idEmpresa, string codigo);
        /// <summary>
        /// numeroFicha defaults to 0 when omitted, and the outcome comes back as a string, as it
        /// does for ModificarBaja and GenerarAnticipos.
        /// </summary>
        string GenerarVariacion(int idTrabajador, IList<VariacionBaseDto> variaciones, int numeroFicha = 0);
        string ModificarBaja(int idTrabajador, DateTime fechaBaja, DatosBajaDto baja);
        /// <summary>
        /// One clone takes the DatosAntiguedad entity and returns an entity; the other starts from
        /// an id and returns a DTO.
        /// </summary>
        DatosAntiguedad CloneAntiguedad(DatosAntiguedad original);
        DatosAntiguedadDto CloneAntiguedadFromId(int id);
        TrabajadorListadoDto CalculateAntiguedad(int idFicha);
        /// <summary>
        /// The new seniority value is a decimal, and the associated concepts are passed as domain
        /// entities rather than DTOs.
        /// </summary>
        void SetAntiguedad(int idFicha, decimal nuevaAntiguedad, ClaveCalculoConceptoSalarial clave, IList<ConceptoSalarialTrabajador> conceptosAsociados);

        decimal GetImporteMaximoAnticipo(AnticipoDto anticipo, TrabajadorDeudasDto trabajador);
        string GetEmailTrabajador(int IdFicha);

        /// <summary>
        /// Every filter is positional. Sexo, EstadoCivil, NivelFormativo and the four date bounds
        /// are nullable, Contrato and Tarifa are reference types, and the two include flags and
        /// ContratoTiempoParcial must always be given a bool.
        /// </summary>
        IList<TrabajadorListDto> BuscarTrabajadores(bool incluirTrabajadores, bool incluirProfesionales, string NIF, string NAF, string Codigo, string Nombre, string Telefono, TipoSexo? Sexo,
            TipoEstadoCivil? EstadoCivil, ContratoConTiposDto Contrato, bool ContratoTiempoParcial, LimiteGrupoTarifaDto Tarifa, TipoNivelFormativo? NivelFormativo, 
            DateTime? AltaDesde, DateTime? AltaHasta, DateTime? BajaDesde, DateTime? BajaHasta);
        /// <summary>
        /// Both navigation methods take the current worker DTO and return the neighbouring worker
        /// as a TrabajadorDto.
        /// </summary>
        TrabajadorDto GetTrabajadorAnterior(TrabajadorDto actual);
        TrabajadorDto GetTrabajadorSiguiente(TrabajadorDto actual);

        CentroListDto GetCentroDeFicha(int idFicha);

        //Gestión procesos Operativos
        void EliminarCalculos(List<TrabajadorListadoDto> trabajadores,
            DateTime fechaInicio,
            DateTime fechaFin,
            bool borrarCalculosNominasPagasFiniquitos,
            bool borrarCalculosAcumuladosIRPFTrabajadoresProfesionales,
            bool borrarVariacionesTrabajadores,
            bool borrarCalculosAtrasos,
            int revisionDesde, int revisionHasta,
            bool borrarCalculosLiquidacionesComplementarias,
            bool borrarCalculosBonus); 

        IList<TrabajadorDto> GetTrabajadores();
        /// <summary>
        /// Exposes the service's ITypeAdapter so callers can use it directly.
        /// </summary>
        ITypeAdapter GetTypeAdapter();

        ConceptoSalarialDto GetConceptoSalarialMaestro(int codigo);
        IList<PagaExtraDto> GetPagasExtraConvenioCentro(int convenioId);

        /// <summary>
        /// When omitted, clave is ClaveCalculoConceptoSalarial.F and numeroFicha is 0; the method
        /// returns the Variaciones domain entity, not a DTO.
        /// </summary>
        Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionConceptoSalarialTrabajador IntroducirVariacion
            (int idTrabajador, ConceptoSalarialConvenioDto concepto, decimal importe,
            int anyo, int mes, ClaveCalculoConceptoSalarial clave = ClaveCalculoConceptoSalarial.F, int numeroFicha=0);

        /// <summary>
        /// These three counters take the Empresa entity from Evolution.Domain, not a DTO or id,
        /// together with a period.
        /// </summary>
        int GetNumeroAltas(Evolution.Domain.Entities.Empresas.Empresa empresa, DateTime periodo);
        int GetNumeroBajas(Evolution.Domain.Entities.Empresas.Empresa empresa, DateTime periodo);
        int GetNumeroTrabajadoresEnAlta(Ralrolio.Evolution.Domain.Entities.Empresas.Empresa empresa, System.DateTime periodo);
        IList<FichaListDto> GetFichasListDto(int trabajadorId);

        /// <summary>
        /// Because lines is passed by ref, the implementation may assign a different list to the
        /// caller's variable as well as change its contents; the selected results go back through
        /// ImportFileImportacionIncidencias.
        /// </summary>
        IList<IncidenciaImportacionDto> GetDataFileImportacionIncidencias(ref List<string> lines);
        void ImportFileImportacionIncidencias(List<IncidenciaImportacionDto> incidenciasSelected);

        Dictionary<ClaveCalculoConceptoSalarial, string> GetClavesCalculoConceptoSalarial();

        IList<FormulaDto> GetFormulas();
        IList<TrabajadorListDto> GetAllTrabajadoresListShort(int? empresaLaboralId);

        /// <summary>
        /// The centre id here is a nullable decimal, unlike the int centre ids elsewhere; an int
        /// argument converts to it implicitly.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadoresByEmpresaLaboral(int empresaLaboralId, decimal? centroId);

        /// <summary>
        /// This query and GetTrabajadoresProcedimientosERE return ObservableCollection instead of
        /// IList; that type raises change notifications when items are added or removed.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<TrabajadorListDto> GetTrabajadoresAsignacionConveniosCategoria(int empresaLaboralId, int centroId);

        /// <summary>
        /// enMismaEmpresa defaults to true; the source ficha and target worker are domain entities,
        /// and the method returns a Ficha entity.
        /// </summary>
        Ficha CloneFicha(Ficha sourceFicha, Trabajador trabajador, bool enMismaEmpresa = true);

        System.Collections.ObjectModel.ObservableCollection<TrabajadorListEREDto> GetTrabajadoresProcedimientosERE(int empresaLaboralId, DateTime fechaInicio, DateTime fechaFin);

        bool EstaBloqueadoCalculo(FichaDto ficha, DateTime periodo);
        string GenerarAnticipos(DateTime fechaInicio, bool descontarNomina, bool descontarPagaExtra, List<TrabajadorListadoDto> trabajadores);
        /// <summary>
        /// The communication date arrives as a string, not a DateTime.
        /// </summary>
        void UpdateIdentificadorContrato(int fichaId, string identificador, string fechaComunicacion);

        List<CondicionCalculoTrabajador> GetCondicionesCalculoTrabajador();
        ClavePercepcionIrpf GetDefaultClavePercepcionIrpf();
        void ActualizarDescripcionFicha(string trabajador, string empresa, Ficha ficha);

        void AgregarIncidenciasFicherosINSS(List<VariacionPeriodoITListadoDto> list);

        bool CambioDeGrupoDeTarifaConNominasCalculadas(FichaDto ficha);

        IList<CategoriaProfesionalArtistaDto> GetCategoriasProfesionalArtista();

        IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenioById(int convenioEmpresaId);

        TrabajadorDto GetTrabajadorByCodigoEmpresaYTrabajador(string codigoEmpresa, string codigoTrabajador);

        /// <summary>
        /// idToExclude defaults to null through default(int?), so omitting it passes no id to
        /// exclude; GetTrabajadoresByNifCif uses the same default.
        /// </summary>
        IList<TrabajadorDto> GetTrabajadoresByNaf(string naf, int? idToExclude = default(int?));

        IList<TrabajadorDto> GetTrabajadoresByNifCif(string nifCif, int? idToExclude = default(int?));

        IList<VariacionPeriodoITListadoDto> GetVariacionesFromDatosFicheroINSS(Dto.Siltra.FIE.FicheroINSSEmpresaDto datosFichero, bool forzarProceso = false);

        /// <summary>
        /// Unlike IntroducirVariacion, this method gives numeroFicha no default, so it must be
        /// supplied.
        /// </summary>
        VariacionDiaYHora IntroducirVariacionDiaHora(int trabajadorId, int anyo, int mes, TipoDiaYHoraEnum tipo, IList<DiaVariacionDto> dias, int numeroFicha);

        /// <summary>
        /// subTipo is nullable, and the HRInfinity passed in has the same type as the one returned.
        /// </summary>
        HRInfinity SaveHRInfinityModificacion(Ficha ficha, Trabajador trabajador, TipoMedidaEnum tipoMedida, SubTipoMedidaEnum? subTipo, HRInfinity hrInfinity);

        bool TrabajadorNoResidente(int idFicha);

        void UpdateIdentificadorLlamamiento(int fichaId, string identificador);
    }

    /// <summary>
    /// Its only member has the underlying value 0, which is also the default value of any field of
    /// this enum type.
    /// </summary>
    public enum TipoListadoParaModelosIRPF 
    {
        Modelo111Modulo1
    }
}
