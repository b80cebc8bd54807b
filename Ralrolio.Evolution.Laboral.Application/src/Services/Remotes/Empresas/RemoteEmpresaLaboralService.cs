/*
 * Implements the company labour service contract on the client side by handing each operation to a
 * remote counterpart instead of running it here. The class derives from RemoteBaseService, typed
 * by the EmpresaLaboral entity, its DTO and the IEmpresaLaboralService contract, and the
 * constructor only passes the configuration provider to that base. Apart from EntityFromDto, every
 * method gives the inherited Invoke helper a lambda. That lambda receives a contract instance and
 * calls the operation of the same name with the caller's arguments unchanged. Methods with a
 * result use the two-type Invoke form and return its value as is, while void operations use the
 * single-type form. The class declares no fields, so nothing is kept between calls at this level.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.ClockIn;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Empresas
{
    /// <summary>
    /// The interface is listed again after the base class, so callers holding an
    /// IEmpresaLaboralService reference reach these forwarding members and the explicit
    /// EntityFromDto below.
    /// </summary>
    public class RemoteEmpresaLaboralService : RemoteBaseService<EmpresaLaboral, EmpresaLaboralDto, IEmpresaLaboralService>, IEmpresaLaboralService
    {
        /// <summary>
        /// The provider goes straight to the base constructor, and this class never reads it. Any
        /// settings that Invoke depends on are therefore resolved in the base, not here.
        /// </summary>
        public RemoteEmpresaLaboralService(IConfigurationProvider configurationProvider) 
            : base(configurationProvider)
        { }

        /// <summary>
        /// Returns the remote answer as a plain bool. The lambda only forwards, so the rule
        /// deciding whether the particularidad applies to the centro lives entirely in the
        /// contract's implementation.
        /// </summary>
        public bool AplicaParticularidadEnCentro(int idCentro, int particularidad)
        {
            return Invoke<IEmpresaLaboralService, bool>(p => p.AplicaParticularidadEnCentro(idCentro, particularidad));
        }

        /// <summary>
        /// The company, the centro and the current credit are passed together in one call, and the
        /// caller gets back whichever CreditoFormacionContinuaDto the remote operation returns.
        /// </summary>
        public CreditoFormacionContinuaDto CalcularCreditoFormacionContinua(EmpresaLaboralDto empresa,
            CentroDto centro, CreditoFormacionContinuaDto creditoFormacionContinua)
        {
            return Invoke<IEmpresaLaboralService, CreditoFormacionContinuaDto>(
                p => p.CalcularCreditoFormacionContinua(empresa, centro, creditoFormacionContinua));
        }

        /// <summary>
        /// Overload taking only the selected credit. Because the lambda passes a single argument,
        /// the call binds to the one-parameter contract operation, not to the three-parameter one
        /// above.
        /// </summary>
        public CreditoFormacionContinuaDto CalcularCreditoFormacionContinua(
            CreditoFormacionContinuaDto SelectedCreditoFormacionContinua)
        {
            return Invoke<IEmpresaLaboralService, CreditoFormacionContinuaDto>(
                p => p.CalcularCreditoFormacionContinua(SelectedCreditoFormacionContinua));
        }

        /// <summary>
        /// Both the ficha id and the ejercicio are forwarded as given. Whether a calendar exists
        /// for that year is answered only by the remote side.
        /// </summary>
        public bool CentroDeFichaTieneCalendarioDelEjercicio(int idFicha, int ejercicio)
        {
            return Invoke<IEmpresaLaboralService, bool>(p => p.CentroDeFichaTieneCalendarioDelEjercicio(idFicha, ejercicio));
        }

        /// <summary>
        /// The enum value is forwarded untouched, so the same centro can give different answers for
        /// different TipoCuentaCotizacionEnum values.
        /// </summary>
        public bool ExistCCCByCentro(int idCentro, TipoCuentaCotizacionEnum tipoCuenta)
        {
            return Invoke<IEmpresaLaboralService, bool>(p => p.ExistCCCByCentro(idCentro, tipoCuenta));
        }

        /// <summary>
        /// Void operation, so the single-type Invoke form is used and no result comes back. The two
        /// convenio DTOs keep the old-then-new order of the contract's parameters.
        /// </summary>
        public void ChangeConvenioOfCentros(ConvenioMaestroDto oldConvenio, ConvenioMaestroDto newConvenio)
        {
            Invoke<IEmpresaLaboralService>(p => p.ChangeConvenioOfCentros(oldConvenio, newConvenio));
        }

        /// <summary>
        /// The entity id, centro and company all go to the remote Clone. The resulting
        /// ConvenioEmpresaDto is built there, and this method just returns it.
        /// </summary>
        public ConvenioEmpresaDto Clone(int entityId, CentroDto centro, EmpresaLaboralDto empresa)
        {
            return Invoke<IEmpresaLaboralService, ConvenioEmpresaDto>(p => p.Clone(entityId, centro, empresa));
        }

        /// <summary>
        /// The copy of the source centro for the given company is produced by the remote operation.
        /// This proxy does no copying of its own.
        /// </summary>
        public CentroDto CloneCentro(EmpresaLaboralDto empresa, CentroDto source)
        {
            return Invoke<IEmpresaLaboralService, CentroDto>(p => p.CloneCentro(empresa, source));
        }

        /// <summary>
        /// Cloning of calendar data is delegated in the same way. The returned DatosCalendarioDto
        /// is whatever the remote side builds from the argument.
        /// </summary>
        public DatosCalendarioDto CloneDatosCalendarioDto(DatosCalendarioDto dto)
        {
            return Invoke<IEmpresaLaboralService, DatosCalendarioDto>(p => p.CloneDatosCalendarioDto(dto));
        }

        /// <summary>
        /// Address cloning is also delegated. Callers should use the returned DomicilioDto, because
        /// nothing here copies fields.
        /// </summary>
        public DomicilioDto CloneDomicilio(DomicilioDto source)
        {
            return Invoke<IEmpresaLaboralService, DomicilioDto>(p => p.CloneDomicilio(source));
        }

        /// <summary>
        /// Unlike most list methods here, this one returns domain entities of type
        /// CondicionCalculoEmpresa rather than DTOs, taken straight from the remote call.
        /// </summary>
        public IList<CondicionCalculoEmpresa> CreateCondicionesCalculoEmpresa()
        {
            return Invoke<IEmpresaLaboralService, IList<CondicionCalculoEmpresa>>(p => p.CreateCondicionesCalculoEmpresa());
        }

        /// <summary>
        /// Takes no arguments. A fresh DatosCalendarioDto comes from the remote factory operation.
        /// </summary>
        public DatosCalendarioDto CreateDatosCalendario()
        {
            return Invoke<IEmpresaLaboralService, DatosCalendarioDto>(p => p.CreateDatosCalendario());
        }

        /// <summary>
        /// Only the id is forwarded, and no check runs before the call. Any precondition on the id
        /// is handled, if at all, by the remote operation.
        /// </summary>
        public void DeleteWithoutValidatingTrabajadores(int entityId)
        {
            Invoke<IEmpresaLaboralService>(p => p.DeleteWithoutValidatingTrabajadores(entityId));
        }

        /// <summary>
        /// Returns whatever bool the remote existence check yields for the given id.
        /// </summary>
        public bool ExisteEmpresa(int idEmpresa)
        {
            return Invoke<IEmpresaLaboralService, bool>(p => p.ExisteEmpresa(idEmpresa));
        }

        /// <summary>
        /// This and the following parameterless list getters each make one forwarded call. They
        /// return the remote list reference without filtering or caching.
        /// </summary>
        public IList<EpigrafeDto> GetActividadesEconomicas()
        {
            return Invoke<IEmpresaLaboralService, IList<EpigrafeDto>>(p => p.GetActividadesEconomicas());
        }

        public IList<LineaCodigoCNAEDto> GetActividadesEconomicasCNAE()
        {
            return Invoke<IEmpresaLaboralService, IList<LineaCodigoCNAEDto>>(p => p.GetActividadesEconomicasCNAE());
        }

        public IList<AdministracionHaciendaSummaryDto> GetAdministracionesHacienda()
        {
            return Invoke<IEmpresaLaboralService, IList<AdministracionHaciendaSummaryDto>>(p => p.GetAdministracionesHacienda());
        }

        public IList<AgenciaInemSummaryDto> GetAgencias()
        {
            return Invoke<IEmpresaLaboralService, IList<AgenciaInemSummaryDto>>(p => p.GetAgencias());
        }

        public IList<AgenciaTributariaPresentacionIrpfDto> GetAgenciasTributariasPresentacionIrpf()
        {
            return Invoke<IEmpresaLaboralService, IList<AgenciaTributariaPresentacionIrpfDto>>(p => p.GetAgenciasTributariasPresentacionIrpf());
        }

        /// <summary>
        /// Looks up a single agency by company id. Any null or empty outcome is decided remotely
        /// and passed through unchanged.
        /// </summary>
        public AgenciaTributariaPresentacionIrpfDto GetAgenciaTributariaByidEmpresaGeneral(int idEmpresa)
        {
            return Invoke<IEmpresaLaboralService, AgenciaTributariaPresentacionIrpfDto>(p => p.GetAgenciaTributariaByidEmpresaGeneral(idEmpresa));
        }

        /// <summary>
        /// The argument is the labour company id, and the result type is the list DTO for labour
        /// companies, not CentroListDto.
        /// </summary>
        public IList<EmpresaLaboralListDto> GetAllCentrosDeEmpresa(int idEmpresaLaboral)
        {
            return Invoke<IEmpresaLaboralService, IList<EmpresaLaboralListDto>>(p => p.GetAllCentrosDeEmpresa(idEmpresaLaboral));
        }

        public IList<EmpresaListDto> GetAllEmpresas()
        {
            return Invoke<IEmpresaLaboralService, IList<EmpresaListDto>>(p => p.GetAllEmpresas());
        }

        public IList<EmpresaLaboralListDto> GetAllEmpresasListado()
        {
            return Invoke<IEmpresaLaboralService, IList<EmpresaLaboralListDto>>(p => p.GetAllEmpresasListado());
        }

        public IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed()
        {
            return Invoke<IEmpresaLaboralService, IList<AutorizadoSistemaRedDto>>(p => p.GetAutorizadosSistemaRed());
        }

        public IList<BancoDto> GetBancos()
        {
            return Invoke<IEmpresaLaboralService, IList<BancoDto>>(p => p.GetBancos());
        }

        /// <summary>
        /// Centro id and ejercicio together select one DatosCalendarioDto, while
        /// GetCalendariosDeCentro below returns every calendar of the centro.
        /// </summary>
        public DatosCalendarioDto GetCalendarioDeCentro(int idCentro, int ejercicio)
        {
            return Invoke<IEmpresaLaboralService, DatosCalendarioDto>(p => p.GetCalendarioDeCentro(idCentro, ejercicio));
        }

        public IList<CalendarioDto> GetCalendarios()
        {
            return Invoke<IEmpresaLaboralService, IList<CalendarioDto>>(p => p.GetCalendarios());
        }

        public IList<DatosCalendarioDto> GetCalendariosDeCentro(int idCentro)
        {
            return Invoke<IEmpresaLaboralService, IList<DatosCalendarioDto>>(p => p.GetCalendariosDeCentro(idCentro));
        }

        public IList<CalificacionNumeroDto> GetCalificacionesNumero()
        {
            return Invoke<IEmpresaLaboralService, IList<CalificacionNumeroDto>>(p => p.GetCalificacionesNumero());
        }

        /// <summary>
        /// The account code comes back as a string straight from the remote operation, with no
        /// formatting applied here.
        /// </summary>
        public string GetCCC(int idCentro)
        {
            return Invoke<IEmpresaLaboralService, string>(p => p.GetCCC(idCentro));
        }

        /// <summary>
        /// Both the centro id and its company id are forwarded. The remote side uses the pair to
        /// locate the centro.
        /// </summary>
        public CentroDto GetCentro(int centroId, int empresaLaboralId)
        {
            return Invoke<IEmpresaLaboralService, CentroDto>(p => p.GetCentro(centroId, empresaLaboralId));
        }

        public IList<CentroListDto> GetCentros(int empresaLaboralId)
        {
            return Invoke<IEmpresaLaboralService, IList<CentroListDto>>(p => p.GetCentros(empresaLaboralId));
        }

        /// <summary>
        /// Differs from GetCentros only in the id it takes and the contract operation it calls.
        /// Both return CentroListDto lists.
        /// </summary>
        public IList<CentroListDto> GetCentrosByEmpresa(int empresaId)
        {
            return Invoke<IEmpresaLaboralService, IList<CentroListDto>>(p => p.GetCentrosByEmpresa(empresaId));
        }

        /// <summary>
        /// The whole ConvenioMaestroDto is sent, not just an id.
        /// </summary>
        public IList<CentroDto> GetCentrosWithConvenio(ConvenioMaestroDto convenio)
        {
            return Invoke<IEmpresaLaboralService, IList<CentroDto>>(p => p.GetCentrosWithConvenio(convenio));
        }

        public string GetClaveAutorizacionSistemaRed(int centroId)
        {
            return Invoke<IEmpresaLaboralService, string>(p => p.GetClaveAutorizacionSistemaRed(centroId));
        }

        public IList<ConceptoSalarialDto> GetCodigosPagaExtraFromConceptosSalariales()
        {
            return Invoke<IEmpresaLaboralService, IList<ConceptoSalarialDto>>(p => p.GetCodigosPagaExtraFromConceptosSalariales());
        }

        /// <summary>
        /// Returns the pending credit as a decimal computed remotely from the same three inputs
        /// used by CalcularCreditoFormacionContinua.
        /// </summary>
        public decimal GetCreditoPendiente(EmpresaLaboralDto empresa, CentroDto centro, CreditoFormacionContinuaDto creditoFormacionContinua)
        {
            return Invoke<IEmpresaLaboralService, decimal>(
                p => p.GetCreditoPendiente(empresa, centro, creditoFormacionContinua));
        }

        public IList<CuentaBancoDto> GetCuentasBanco(int idCentro)
        {
            return Invoke<IEmpresaLaboralService, IList<CuentaBancoDto>>(p => p.GetCuentasBanco(idCentro));
        }

        public DatosCalendarioDto GetDatosCalendario(int datosCalendarioId)
        {
            return Invoke<IEmpresaLaboralService, DatosCalendarioDto>(p => p.GetDatosCalendario(datosCalendarioId));
        }

        public EmpresaDto GetEmpresaComun(int id)
        {
            return Invoke<IEmpresaLaboralService, EmpresaDto>(p => p.GetEmpresaComun(id));
        }

        /// <summary>
        /// One forwarded call returns both objects in a Tuple. Item1 is the EmpresaLaboralDto and
        /// Item2 the main CentroDto.
        /// </summary>
        public Tuple<EmpresaLaboralDto, CentroDto> GetEmpresaLaboralAndMainCentroByEmpresaId(int idEmpresa)
        {
            return Invoke<IEmpresaLaboralService, Tuple<EmpresaLaboralDto, CentroDto>>(p => p.GetEmpresaLaboralAndMainCentroByEmpresaId(idEmpresa));
        }

        /// <summary>
        /// Navigation is computed remotely from the current DTO. GetEmpresaLaboralSiguiente below
        /// works the same way in the other direction.
        /// </summary>
        public EmpresaLaboralDto GetEmpresaLaboralAnterior(EmpresaLaboralDto actual)
        {
            return Invoke<IEmpresaLaboralService, EmpresaLaboralDto>(p => p.GetEmpresaLaboralAnterior(actual));
        }

        /// <summary>
        /// Overload by id. The next overload takes an EmpresaSelectableDto, and both return an
        /// EmpresaLaboralList2Dto.
        /// </summary>
        public EmpresaLaboralList2Dto GetempresaLaboralListDto(int empresaLaboralId)
        {
            return Invoke<IEmpresaLaboralService, EmpresaLaboralList2Dto>(p => p.GetempresaLaboralListDto(empresaLaboralId));
        }

        public EmpresaLaboralList2Dto GetempresaLaboralListDto(EmpresaSelectableDto empresa)
        {
            return Invoke<IEmpresaLaboralService, EmpresaLaboralList2Dto>(p => p.GetempresaLaboralListDto(empresa));
        }

        public EmpresaLaboralDto GetEmpresaLaboralSiguiente(EmpresaLaboralDto actual)
        {
            return Invoke<IEmpresaLaboralService, EmpresaLaboralDto>(p => p.GetEmpresaLaboralSiguiente(actual));
        }

        /// <summary>
        /// Overload by company id. The next overload instead identifies the company by nifCif plus
        /// ejercicio.
        /// </summary>
        public EmpresaLaboralDto GetEmpresaLaboralWithoutCentros(int idEmpresa)
        {
            return Invoke<IEmpresaLaboralService, EmpresaLaboralDto>(p => p.GetEmpresaLaboralWithoutCentros(idEmpresa));
        }

        public EmpresaLaboralDto GetEmpresaLaboralWithoutCentros(string nifCif, int ejercicio)
        {
            return Invoke<IEmpresaLaboralService, EmpresaLaboralDto>(p => p.GetEmpresaLaboralWithoutCentros(nifCif, ejercicio));
        }

        /// <summary>
        /// The signature for the given nifCif is returned as a FileDto from the remote side.
        /// </summary>
        public FileDto GetFirmaEmpresa(string nifCif)
        {
            return Invoke<IEmpresaLaboralService, FileDto>(p => p.GetFirmaEmpresa(nifCif));
        }

        public IList<FormaPagoDto> GetFormasPago()
        {
            return Invoke<IEmpresaLaboralService, IList<FormaPagoDto>>(p => p.GetFormasPago());
        }

        public IList<FormatoNombreDocumentosDto> GetFormatosNombre()
        {
            return Invoke<IEmpresaLaboralService, IList<FormatoNombreDocumentosDto>>(p => p.GetFormatosNombre());
        }

        public IList<FormatoPresentacionIrpfDto> GetFormatosPresentacionIrpf()
        {
            return Invoke<IEmpresaLaboralService, IList<FormatoPresentacionIrpfDto>>(p => p.GetFormatosPresentacionIrpf());
        }

        /// <summary>
        /// The nullable result is passed through untouched. A null from the remote side reaches the
        /// caller, who must check it before using it as an id.
        /// </summary>
        public int? GetIdCentro(int idEmpresaLaboral, string codigoCentro)
        {
            return Invoke<IEmpresaLaboralService, int?>(p => p.GetIdCentro(idEmpresaLaboral, codigoCentro));
        }

        /// <summary>
        /// Same nullable pass-through as GetIdCentro, here resolving a company code to an id.
        /// </summary>
        public int? GetIdEmpresaLaboral(string codigo)
        {
            return Invoke<IEmpresaLaboralService, int?>(p => p.GetIdEmpresaLaboral(codigo));
        }

        public IList<ModalidadPrevencionRiesgosLaboralesDto> GetModalidadesPrencionRiesgosLaborales()
        {
            return Invoke<IEmpresaLaboralService, IList<ModalidadPrevencionRiesgosLaboralesDto>>(p => p.GetModalidadesPrencionRiesgosLaborales());
        }

        public IList<MutuaAccidenteDto> GetMutuas()
        {
            return Invoke<IEmpresaLaboralService, IList<MutuaAccidenteDto>>(p => p.GetMutuas());
        }

        /// <summary>
        /// Maps an account code to a tax id string remotely, and the string is returned as
        /// received.
        /// </summary>
        public string GetNIFByCCC(string ccc)
        {
            return Invoke<IEmpresaLaboralService, string>(p => p.GetNIFByCCC(ccc));
        }

        public IList<PeriodoPresentacionIrpfDto> GetPeriodosPresentacionIrpf()
        {
            return Invoke<IEmpresaLaboralService, IList<PeriodoPresentacionIrpfDto>>(p => p.GetPeriodosPresentacionIrpf());
        }

        public IList<RegimenDto> GetRegimenes()
        {
            return Invoke<IEmpresaLaboralService, IList<RegimenDto>>(p => p.GetRegimenes());
        }

        public RepresentanteDto GetRepresentante(int idRepresentante)
        {
            return Invoke<IEmpresaLaboralService, RepresentanteDto>(p => p.GetRepresentante(idRepresentante));
        }

        public IList<TipoDomicilioDto> GetTiposDomicilio()
        {
            return Invoke<IEmpresaLaboralService, IList<TipoDomicilioDto>>(p => p.GetTiposDomicilio());
        }

        public IList<TipoEmpresarioDto> GetTiposEmpresario()
        {
            return Invoke<IEmpresaLaboralService, IList<TipoEmpresarioDto>>(p => p.GetTiposEmpresario());
        }

        public IList<TipoEntidadDto> GetTiposEntidad()
        {
            return Invoke<IEmpresaLaboralService, IList<TipoEntidadDto>>(p => p.GetTiposEntidad());
        }

        public IList<TipoNumeroDto> GetTiposNumero()
        {
            return Invoke<IEmpresaLaboralService, IList<TipoNumeroDto>>(p => p.GetTiposNumero());
        }

        /// <summary>
        /// The period and the selected company are forwarded as given. The DateTime is not
        /// truncated or adjusted here.
        /// </summary>
        public IList<TrabajadorClockInDto> GetTrabajadoresClockIn(DateTime Periodo, EmpresaListDto EmpresaSelected)
        {
            return Invoke<IEmpresaLaboralService, IList<TrabajadorClockInDto>>(p => p.GetTrabajadoresClockIn(Periodo, EmpresaSelected));
        }

        /// <summary>
        /// The nullable regimen id is forwarded as is, so a null argument reaches the remote
        /// operation unchanged.
        /// </summary>
        public IList<ZonaMaritimaDto> GetZonasMaritimas(int? regimenId)
        {
            return Invoke<IEmpresaLaboralService, IList<ZonaMaritimaDto>>(p => p.GetZonasMaritimas(regimenId));
        }

        /// <summary>
        /// This and the other New* methods obtain new objects from remote factory operations, so
        /// any default values come from there.
        /// </summary>
        public CentroDto NewCentro(EmpresaLaboralDto empresa)
        {
            return Invoke<IEmpresaLaboralService, CentroDto>(p => p.NewCentro(empresa));
        }

        public ContratoDto NewContratoCentro()
        {
            return Invoke<IEmpresaLaboralService, ContratoDto>(p => p.NewContratoCentro());
        }

        public CuentaCotizacionDto NewCuentaCotizacion()
        {
            return Invoke<IEmpresaLaboralService, CuentaCotizacionDto>(p => p.NewCuentaCotizacion());
        }

        public DomicilioDto NewDomicilio()
        {
            return Invoke<IEmpresaLaboralService, DomicilioDto>(p => p.NewDomicilio());
        }

        public DomicilioDto NewDomicilioDto()
        {
            return Invoke<IEmpresaLaboralService, DomicilioDto>(p => p.NewDomicilioDto());
        }

        public EmpresaLaboralDto NewDto(EmpresaDto empresa)
        {
            return Invoke<IEmpresaLaboralService, EmpresaLaboralDto>(p => p.NewDto(empresa));
        }

        public LineaCodigoCNAEDto NewLineaCodigoCnae()
        {
            return Invoke<IEmpresaLaboralService, LineaCodigoCNAEDto>(p => p.NewLineaCodigoCnae());
        }

        /// <summary>
        /// Takes the same EmpresaLaboralDto argument as NewCentro but calls the separate
        /// NewMainCentro operation.
        /// </summary>
        public CentroDto NewMainCentro(EmpresaLaboralDto empresa)
        {
            return Invoke<IEmpresaLaboralService, CentroDto>(p => p.NewMainCentro(empresa));
        }

        public RepresentanteDto NewRepresentanteDto(CentroDto empresaDto)
        {
            return Invoke<IEmpresaLaboralService, RepresentanteDto>(p => p.NewRepresentanteDto(empresaDto));
        }

        /// <summary>
        /// Takes a concrete List rather than IList and forwards it with the period in a void call.
        /// </summary>
        public void SaveVariacionesClockIn(List<TrabajadorClockInDto> list, DateTime periodo)
        {
            Invoke<IEmpresaLaboralService>(p => p.SaveVariacionesClockIn(list, periodo));
        }

        /// <summary>
        /// The company DTO and the centro list entry are both forwarded. Nothing is returned, so
        /// callers learn of the change only by querying again.
        /// </summary>
        public void UnassignCentroFromEmpresa(EmpresaLaboralDto empresaDto, CentroListDto centroDto)
        {
            Invoke<IEmpresaLaboralService>(p => p.UnassignCentroFromEmpresa(empresaDto, centroDto));
        }

        public IList<EmpresaLaboralListDto> GetAll()
        {
            return Invoke<IEmpresaLaboralService, IList<EmpresaLaboralListDto>>(p => p.GetAll());
        }

        /// <summary>
        /// Overload with one id returning a DTO. The two-id overload below returns the domain
        /// entity EmpresaLaboral instead.
        /// </summary>
        public EmpresaLaboralDto GetEmpresa(int baseEmpresaId)
        {
            return Invoke<IEmpresaLaboralService, EmpresaLaboralDto>(p => p.GetEmpresa(baseEmpresaId));
        }

        public EmpresaLaboral GetEmpresa(int id, int baseEmpresaId)
        {
            return Invoke<IEmpresaLaboralService, EmpresaLaboral>(p => p.GetEmpresa(id, baseEmpresaId));
        }

        /// <summary>
        /// Resolves a base company id to the concrete labour company id, returned as a non-nullable
        /// int.
        /// </summary>
        public int GetConcreteEmpresaId(int baseEmpresaId)
        {
            return Invoke<IEmpresaLaboralService, int>(p => p.GetConcreteEmpresaId(baseEmpresaId));
        }

        /// <summary>
        /// Expands a list entry into the full EmpresaLaboralDto through the remote operation.
        /// </summary>
        public EmpresaLaboralDto GetByListDto(EmpresaLaboralListDto empresaLaboralListDto)
        {
            return Invoke<IEmpresaLaboralService, EmpresaLaboralDto>(p => p.GetByListDto(empresaLaboralListDto));
        }

        public IList<ParametroClockInDto> GetParametrizacionClockIn()
        {
            return Invoke<IEmpresaLaboralService, IList<ParametroClockInDto>>(p => p.GetParametrizacionClockIn());
        }

        /// <summary>
        /// Sends the whole parameter list and returns the list produced remotely. Callers should
        /// continue with the returned list, not the one they passed in.
        /// </summary>
        public IList<ParametroClockInDto> GuardarParametrizacionClockIn(IList<ParametroClockInDto> parametrizaciones)
        {
            return Invoke<IEmpresaLaboralService, IList<ParametroClockInDto>>(p => p.GuardarParametrizacionClockIn(parametrizaciones));
        }

        /// <summary>
        /// The input list is forwarded whole, and the filtered list comes back as a separate return
        /// value.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> FiltrarEmpresasGeroa(IList<EmpresaLaboralListadoDto> result)
        {
            return Invoke<IEmpresaLaboralService, IList<EmpresaLaboralListadoDto>>(p => p.FiltrarEmpresasGeroa(result));
        }

        public RepresentanteDto GetRepresentanteCentro(int idCentro)
        {
            return Invoke< IEmpresaLaboralService, RepresentanteDto> ( p=> p.GetRepresentanteCentro(idCentro));
        }

        /// <summary>
        /// The optional idToExclude defaults to null and is forwarded explicitly. The remote
        /// operation therefore always receives either the caller's value or null.
        /// </summary>
        public IList<RepresentanteDto> GetRepresetantesByNif(string nifcif, int? idToExclude = null)
        {
            return Invoke< IEmpresaLaboralService, IList<RepresentanteDto>> ( p=> p.GetRepresetantesByNif(nifcif, idToExclude));
        }

        public DomicilioDto GetDomicilioFiscalEmpresa(int empresaID)
        {
            return Invoke< IEmpresaLaboralService, DomicilioDto> ( p=> p.GetDomicilioFiscalEmpresa(empresaID));
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IEmpresaLaboralService
        /// reference. It calls base.EntityFromDto directly instead of going through Invoke, so this
        /// conversion is the one member that does not forward to the remote contract.
        /// </summary>
        EmpresaLaboral IEmpresaLaboralService.EntityFromDto(EmpresaLaboralDto dto)
        {
            return base.EntityFromDto(dto);
        }

        /// <summary>
        /// Returns company list entries for the given labour company id through the dedicated
        /// contract operation.
        /// </summary>
        public IList<EmpresaLaboralListDto> GetEmpresaLaboralListCnae2025(int idEmpresaLaboral)
        {
            return Invoke<IEmpresaLaboralService, IList<EmpresaLaboralListDto>>(p => p.GetEmpresaLaboralListCnae2025(idEmpresaLaboral));
        }

        public IList<LineaCodigoCNAEListDto> GetAllLineasCodigoCnae2025()
        {
            return Invoke<IEmpresaLaboralService, IList<LineaCodigoCNAEListDto>>(p => p.GetAllLineasCodigoCnae2025());
        }

        public IList<CentroCosteDto> GetCentrosCoste(int empresaLaboralId)
        {
            return Invoke<IEmpresaLaboralService, IList<CentroCosteDto>>(p => p.GetCentrosCoste(empresaLaboralId));
        }


        /// <summary>
        /// Forwards the centro id and returns the remote bool unchanged.
        /// </summary>
        public bool CentroDeFichaTieneCCCFormacion(int idCentro)
        {
            return Invoke<IEmpresaLaboralService, bool>(p => p.CentroDeFichaTieneCCCFormacion(idCentro));
        }

        /// <summary>
        /// Sends the full company DTO and returns the string the remote operation produces.
        /// </summary>
        public string GetCesionDatos(EmpresaLaboralDto empresa)
        {
            return Invoke<IEmpresaLaboralService, string>(p => p.GetCesionDatos(empresa));
        }

        /// <summary>
        /// The Invoke here is typed on IEmpresaService&lt;EmpresaLaboralDto,
        /// EmpresaLaboralListDto&gt; rather than IEmpresaLaboralService. The lambda therefore
        /// receives that generic contract and calls its GetERARs.
        /// </summary>
        public IList<ERARDto> GetERARs()
        {
            return Invoke<IEmpresaService<EmpresaLaboralDto, EmpresaLaboralListDto>, IList<ERARDto>>(p => p.GetERARs());
        }
    }
}
