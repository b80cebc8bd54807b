using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.ClockIn;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas {
	/// <summary>
	/// Service with CRUD operations over the Empresa Entity
	/// </summary>
	public interface IEmpresaLaboralService : IEmpresaService<EmpresaLaboralDto, EmpresaLaboralListDto>, IConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto> 
	{
		/// <summary>
		/// Obtiene el id de la empresa laboral
		/// </summary>
		int? GetIdEmpresaLaboral(string codigo);

		/// <summary>
		/// Looks up a centre id by its code within one empresa laboral, so the company id decides
		/// which centre a given codigoCentro refers to. The result is nullable, like that of
		/// GetIdEmpresaLaboral, so callers must check for null before using it as an id. When the
		/// two lookups are chained, both results need checking.
		/// </summary>
		int? GetIdCentro(int idEmpresaLaboral, string codigoCentro);

		/// <summary>
		/// Determina si exist la empresa con el id proporcionado
		/// </summary>
		bool ExisteEmpresa(int idEmpresa);

		/// <summary>
		/// Gets all the tipo domicilio
		/// </summary>
		IList<TipoDomicilioDto> GetTiposDomicilio();

		/// <summary>
		/// Creates a new representante dto
		/// </summary>
		RepresentanteDto NewRepresentanteDto(CentroDto empresaDto);

		/// <summary>
		/// Creates a new DomicilioDto
		/// </summary>
		DomicilioDto NewDomicilioDto();

		/// <summary>
		/// Builds a new centro
		/// </summary>
		CentroDto NewCentro(EmpresaLaboralDto empresa);

		/// <summary>
		/// Builds the central center of the enterprise
		/// </summary>
		CentroDto NewMainCentro(EmpresaLaboralDto empresa);

		/// <summary>
		/// Creates a new codigo cnae dto
		/// </summary>
		LineaCodigoCNAEDto NewLineaCodigoCnae();

		/// <summary>
		/// Creates a new cuenta cotizacion
		/// </summary>
		CuentaCotizacionDto NewCuentaCotizacion();

		/// <summary>
		/// Unassigns a centro from centros of empresa
		/// </summary>
		/// <param name="empresaDto">The empresa dto</param>
		/// <param name="centroDto">The centro dto</param>
		void UnassignCentroFromEmpresa(EmpresaLaboralDto empresaDto, CentroListDto centroDto);

		/// <summary>
		/// Clones a centro
		/// </summary>
		/// <param name="empresa">The empresa laboral</param>
		/// <param name="source">Source centro to clone</param>
		CentroDto CloneCentro(EmpresaLaboralDto empresa, CentroDto source);

		/// <summary>
		/// Obtiene todas las modalidades de prevencion de riesgos laborales
		/// </summary>
		IList<ModalidadPrevencionRiesgosLaboralesDto> GetModalidadesPrencionRiesgosLaborales();

		/// <summary>
		/// Obtiene todas las Mutuas accidente
		/// </summary>
		IList<MutuaAccidenteDto> GetMutuas();

		/// <summary>
		/// Gets all the agencias
		/// </summary>
		IList<AgenciaInemSummaryDto> GetAgencias();

		/// <summary>
		/// Gets all the regimenes sociales
		/// </summary>
		IList<RegimenDto> GetRegimenes();

		/// <summary>
		/// Gets all the actividades economicas (epigrafes)
		/// </summary>
		IList<EpigrafeDto> GetActividadesEconomicas();

		/// <summary>
		/// Gets all the actividades economicas cnae (epigrafes)
		/// </summary>
		IList<LineaCodigoCNAEDto> GetActividadesEconomicasCNAE();

		/// <summary>
		/// Gets all the administraciones hacienda
		/// </summary>
		IList<AdministracionHaciendaSummaryDto> GetAdministracionesHacienda();

		/// <summary>
		/// Gets all the periodos presentacion de IRPF
		/// </summary>
		IList<PeriodoPresentacionIrpfDto> GetPeriodosPresentacionIrpf();

		/// <summary>
		/// Gets all the formatos presentacion IRPF
		/// </summary>
		IList<FormatoPresentacionIrpfDto> GetFormatosPresentacionIrpf();

		/// <summary>
		/// Gets all the agencias tributarias presentacion IRPF
		/// </summary>
		IList<AgenciaTributariaPresentacionIrpfDto> GetAgenciasTributariasPresentacionIrpf();

		/// <summary>
		/// Gets all the tipos de empresario.
		/// </summary>
		IList<TipoEmpresarioDto> GetTiposEmpresario();

		/// <summary>
		/// Gets all the FormasPago 
		/// </summary>
		IList<FormaPagoDto> GetFormasPago();

		/// <summary>
		/// Gets all the zonas marítimas
		/// </summary>
		IList<ZonaMaritimaDto> GetZonasMaritimas(int? regimenId);

		/// <summary>
		/// Gets the autorizados del sistema de red
		/// </summary>
		IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed();

		/// <summary>
		/// Gets the clave autorización sistema de red
		/// </summary>
		string GetClaveAutorizacionSistemaRed(int centroId);

		/// <summary>
		/// Builds an EmpresaLaboralDto from a general EmpresaDto. NewCentro, NewMainCentro and
		/// CloneCentro all take an EmpresaLaboralDto, so this DTO must exist before any centre can
		/// be built for the company through them. It is the link between the general company record
		/// and its labour-specific data.
		/// </summary>
		EmpresaLaboralDto NewDto(EmpresaDto empresa);

		/// <summary>
		/// Gets all the calendarios
		/// </summary>
		IList<CalendarioDto> GetCalendarios();

		/// <summary>
		/// Converts an EmpresaLaboralDto to the EmpresaLaboral domain entity. These are the same
		/// two types this interface binds through IConcreteEmpresaService. Most members here return
		/// DTOs, so the domain entity is mainly reached through this method.
		/// </summary>
		EmpresaLaboral EntityFromDto(EmpresaLaboralDto dto);

		/// <summary>
		/// Obtiene todos los centros de trabajo que tienen asociado el convenio que se pasa de entrada.
		/// </summary>
		/// <param name="convenio">Convenio</param>
		/// <returns>Lista con todos los centros que tienen el convenio que se pasa de entrada</returns>
		IList<CentroDto> GetCentrosWithConvenio(ConvenioMaestroDto convenio);

		/// <summary>
		/// Cambia el convenio de todos los centros de trabajo que tienen asociado el convenio que se pasa de entrada
		/// </summary>
		/// <param name="oldConvenio">Convenio a sutituir</param>
		/// <param name="newConvenio">Convenio nuevo</param>
		void ChangeConvenioOfCentros(ConvenioMaestroDto oldConvenio, ConvenioMaestroDto newConvenio);

		/// <summary>
		/// Clona un convenio y lo guesa en base de datos
		/// </summary>
		/// <param name="entityId">Id del convenio a clonar</param>
		/// <param name="centro">Centro asociado al convenio</param>
		/// <param name="empresa">Empresa asociado al convenio</param>
		/// <returns>Convenio clonado</returns>
		ConvenioEmpresaDto Clone(int entityId, CentroDto centro, EmpresaLaboralDto empresa);

		/// <summary>
		/// Borra una empresa y está sin validar los trabajadores pertenecientes a la misma
		/// </summary>
		/// <param name="entityId">Id de la empresa</param>
		void DeleteWithoutValidatingTrabajadores(int entityId);

		/// <summary>
		/// Obtiene un centro de trabajo y lo relaciona con un empresa laboral (la empresa laboral no se carga con los datos completos)
		/// </summary>
		/// <param name="centroId">Id del centro</param>
		/// <param name="empresaLaboralId">Id de la empresa laboral</param>
		/// <returns>Centro con  los datos de la empresa laboral rellenos</returns>
		CentroDto GetCentro(int centroId, int empresaLaboralId);

		/// <summary>
		/// Gets centros from empresa laboral id
		/// </summary>
		IList<CentroListDto> GetCentros(int empresaLaboralId);

		/// <summary>
		/// Keyed by empresaId, whereas GetCentros is keyed by empresaLaboralId, although both
		/// return CentroListDto lists. Elsewhere in this interface, idEmpresa parameters are
		/// documented as the general company id. Check which id the caller holds before choosing
		/// between these two methods.
		/// </summary>
		IList<CentroListDto> GetCentrosByEmpresa(int empresaId);

		/// <summary>
		/// Clona el calendario, en el que está incluido el test de idoneidad de los festivos para el calendario asociado, y lo guarda en base de datos.
		/// </summary>
		/// <param name="dto">Dto del calendario</param>
		/// <returns>Calendario clonado</returns>
		DatosCalendarioDto CloneDatosCalendarioDto(DatosCalendarioDto dto);
		
		/// <summary>
		/// Creates a new calendario entity
		/// </summary>
		DatosCalendarioDto CreateDatosCalendario();

		/// <summary>
		/// Determina si en la ficha se encuetra algún calendario para el ejercicio (si sólo se tiene la ficha es que es modo alta) 
		/// </summary>
		bool CentroDeFichaTieneCalendarioDelEjercicio(int idFicha, int ejercicio);

		/// <summary>
		/// Obtiene el calendario de un centro para el ejercicio indicado
		/// </summary>
		/// <param name="idCentro">Id del centro</param>
		/// <param name="ejercicio">Ejercicio</param>
		/// <returns>Calendario del centro</returns>
		DatosCalendarioDto GetCalendarioDeCentro(int idCentro, int ejercicio);

		/// <summary>
		/// Obtiene el listado de calendarios de un centro para su ventana de histórico de calendarios
		/// </summary>
		/// <param name="idCentro">Id del centro</param>
		/// <returns>Calendarios del centro</returns>
		IList<DatosCalendarioDto> GetCalendariosDeCentro(int idCentro);

		/// <summary>
		/// Obtiene el listado de empresas
		/// </summary>
		/// <returns>Listado de empresas</returns>
		IList<EmpresaListDto> GetAllEmpresas();

		/// <summary>
		/// Obtiene el listado de empresas laborales
		/// </summary>
		/// <returns>Listado de empresas laborales</returns>
		IList<EmpresaLaboralListDto> GetAllEmpresasListado();

		/// <summary>
		/// Obtiene las cuentas de banco para un centro de trabajo pasado de entrada
		/// </summary>
		/// <returns>Lista de Cuentas de banco, vacía si no existen</returns>
		IList<CuentaBancoDto> GetCuentasBanco(int idCentro);

		/// <summary>
		/// Dice si el centro tiene un CCC de Formacion
		/// </summary>
		/// <param name="idCentro">Id del centro</param>
		bool CentroDeFichaTieneCCCFormacion(int idCentro);

		/// <summary>
		/// Obtiene el CCC del centro que se pasa de entrada
		/// </summary>
		/// <param name="idCentro">Id del centro</param>
		/// <returns>CCC del centro</returns>
		string GetCCC(int idCentro);

		/// <summary>
		/// Obtiene los conceptos salariales de tipo PAGA EXTRA
		/// </summary>
		IList<ConceptoSalarialDto> GetCodigosPagaExtraFromConceptosSalariales();

		/// <summary>
		/// Obtiene la AgenciaTributariaPresentacionIrpfDto asociada a la empresa general
		/// </summary>
		/// <param name="idEmpresa">Id de la empresa</param>
		/// <returns>AgenciaTributariaPresentacionIrpfDto asociada a la empresa general</returns>
		AgenciaTributariaPresentacionIrpfDto GetAgenciaTributariaByidEmpresaGeneral(int idEmpresa);

		/// <summary>
		/// Obtiene los datos de la empresa laboral (sin los datos de sus centros
		/// </summary>
		/// <param name="idEmpresa">Id de la empresa</param>
		/// <returns>Empresa laboral</returns>
		EmpresaLaboralDto GetEmpresaLaboralWithoutCentros(int idEmpresa);

		/// <summary>
		/// Obtiene la empresa laboral por el cif y el ejercicio
		/// </summary>
		/// <param name="nifCif">Cid de la empresa</param>
		/// <param name="ejercicio">Ejercicio</param>
		/// <returns>Dto de la empresa laboral</returns>
		EmpresaLaboralDto GetEmpresaLaboralWithoutCentros(string nifCif, int ejercicio);

		/// <summary>
		/// Obtiene la cesión de datos de la empresa lboral
		/// </summary>
		/// <param name="empresa">Dto de la empresa</param>
		/// <returns>Cesión de datos</returns>
		string GetCesionDatos(EmpresaLaboralDto empresa);

		/// <summary>
		/// Obtiene el resumen de los centros de trabajo de una empresa
		/// </summary>
		/// <param name="idEmpresaLaboral">Id de la empresa laboral</param>
		/// <returns>La lista de los resumenes de los centros</returns>
		IList<EmpresaLaboralListDto> GetAllCentrosDeEmpresa(int idEmpresaLaboral);

		/// <summary>
		/// Clonar un domicilio
		/// </summary>
		/// <param name="source">Ddomicilio a clonar</param>
		/// <returns>Domicilio clonado</returns>
		DomicilioDto CloneDomicilio(DomicilioDto source);

		/// <summary>
		/// Calcula el credito de formacion continua
		/// </summary>
		/// <param name="empresa">Empresa asociada</param>
		/// <param name="centro">Centro asociado</param>
		/// <param name="creditoFormacionContinua">Credito de formacion continua</param>
		CreditoFormacionContinuaDto CalcularCreditoFormacionContinua(EmpresaLaboralDto empresa, CentroDto centro, CreditoFormacionContinuaDto creditoFormacionContinua);

		/// <summary>
		/// Calcula el credito de formación continua pendiente (total del crédito menos el asignado al resto de centros)
		/// </summary>
		/// <param name="empresa">Empresa en la que se encuentra el centro</param>
		/// <param name="centro">Centro</param>
		/// <param name="creditoFormacionContinua">Credito de fromacion continua</param>
		/// <returns>Crédito de formación continua pendiente</returns>
		decimal GetCreditoPendiente(EmpresaLaboralDto empresa, CentroDto centro, CreditoFormacionContinuaDto creditoFormacionContinua);

		/// <summary>
		/// Calcula el crédito de formación continua (pendiente de asignar al centro)
		/// </summary>
		/// <param name="SelectedCreditoFormacionContinua">Credito de formacion continua del centro asociado</param>
		/// <returns>Nuevo crédito de formación continua</returns>
		CreditoFormacionContinuaDto CalcularCreditoFormacionContinua(CreditoFormacionContinuaDto SelectedCreditoFormacionContinua);

		/// <summary>
		/// Gets a representante.
		/// </summary>
		RepresentanteDto GetRepresentante(int idRepresentante);

		/// <summary>
		/// Crea un nuevo contrato para el centro
		/// </summary>
		ContratoDto NewContratoCentro();

		/// <summary>
		/// Obtiene la empresa laboral y el centro de trabajo principal,
		/// mediante el id de la empresa general
		/// </summary>
		/// <param name="idEmpresa">Id de la empresa general</param>
		/// <returns>Empresa laboral y centro de trabajo principal</returns>
		Tuple<EmpresaLaboralDto, CentroDto> GetEmpresaLaboralAndMainCentroByEmpresaId(int idEmpresa);

		/// <summary>
		/// Crea las condiciones de cálculo por defecto que tendrá la empresa
		/// </summary>
		IList<CondicionCalculoEmpresa> CreateCondicionesCalculoEmpresa();

		/// <summary>
		/// Returns the company that follows actual when moving through the companies one at a time.
		/// The return type is a reference type, so callers should handle a null result, for
		/// instance when actual is the last company.
		/// </summary>
		EmpresaLaboralDto GetEmpresaLaboralSiguiente(EmpresaLaboralDto actual);

		/// <summary>
		/// Returns the company that precedes actual, the counterpart of GetEmpresaLaboralSiguiente.
		/// Callers should handle a null result, for instance when actual is the first company.
		/// </summary>
		EmpresaLaboralDto GetEmpresaLaboralAnterior(EmpresaLaboralDto actual);

		/// <summary>
		/// Obtiene la firma de la empresa buscandolo por el nif/cif
		/// </summary>
		/// <param name="nifCif">Nif/Cif</param>
		/// <returns>La firma de la empresa</returns>
		FileDto GetFirmaEmpresa(string nifCif);

		bool AplicaParticularidadEnCentro(int idCentro, int particularidad);

		bool ExistCCCByCentro(int idCentro, TipoCuentaCotizacionEnum tipoCuenta);

		IList<EmpresaLaboralListadoDto> FiltrarEmpresasGeroa(IList<EmpresaLaboralListadoDto> result);

		IList<LineaCodigoCNAEListDto> GetAllLineasCodigoCnae2025();

		EmpresaLaboralDto GetByListDto(EmpresaLaboralListDto empresaLaboralListDto);

		IList<CentroCosteDto> GetCentrosCoste(int empresaLaboralId);

		DatosCalendarioDto GetDatosCalendario(int datosCalendarioId);

		DomicilioDto GetDomicilioFiscalEmpresa(int empresaID);

		IList<EmpresaLaboralListDto> GetEmpresaLaboralListCnae2025(int idEmpresaLaboral);

		IList<FormatoNombreDocumentosDto> GetFormatosNombre();

		string GetNIFByCCC(string ccc);

		IList<ParametroClockInDto> GetParametrizacionClockIn();

		RepresentanteDto GetRepresentanteCentro(int idCentro);

		IList<RepresentanteDto> GetRepresetantesByNif(string nifcif, int? idToExclude = null);

		IList<TrabajadorClockInDto> GetTrabajadoresClockIn(DateTime Periodo, EmpresaListDto EmpresaSelected);

		EmpresaLaboralList2Dto GetempresaLaboralListDto(int empresaLaboralId);

		EmpresaLaboralList2Dto GetempresaLaboralListDto(EmpresaSelectableDto empresa);

		IList<ParametroClockInDto> GuardarParametrizacionClockIn(IList<ParametroClockInDto> parametrizaciones);

		void SaveVariacionesClockIn(List<TrabajadorClockInDto> list, DateTime periodo);
	}
}
