/*
 * Collects every repository, service and facade that the listing service works with, and holds
 * each in a readonly field of ListadoService so that all of its listing methods read from one
 * shared set of instances. The only code that runs is the constructor, which copies its arguments
 * into those fields without calling any of them. Data and control pass through these dependencies
 * only later, when a listing method queries them. The using aliases apply only within this file.
 * An alias wins over types with the same simple name from the imported namespaces, so
 * MachineState, Trabajador, DatosExactos and AnyoPeriodo always mean the types named in their
 * alias lines.
 */
#region Using

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using MachineState = Ralrolio.Evolution.Domain.Enums.MachineState;
using Trabajador = Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Trabajador;
using DatosExactos = Ralrolio.Evolution.Laboral.Application.Dto.Listados.DatosExactos;
using AnyoPeriodo = Ralrolio.Evolution.Laboral.Application.Dto.Listados.AnyoPeriodo;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// The fields below are readonly and set only in the constructor, so every listing method
        /// in the partial parts of this class works with the same instances for the lifetime of the
        /// service.
        /// </summary>
        private readonly IEmpresaService _empresaService;
        /// <summary>
        /// Like _empresaService, this is a service rather than a repository. Both are the first
        /// values assigned in the constructor body.
        /// </summary>
        private readonly IParametroGlobalService _parametroService;
        private readonly ITrabajadorRepository _trabajadorRepository;
        /// <summary>
        /// The field name matches its constructor parameter letter for letter, so any code that
        /// reads it must use this exact spelling.
        /// </summary>
        private readonly ITrabajadorFichaRepository _fichaRepotitory;
        private readonly ITrabajadorDatosMedicosRepository _datosMedicosRepository;
        private readonly ITrabajadorContratoRepository _trabContratoRepository;
        private readonly ITrabajadorVariacionRepository _trabVariacionRepository;
        /// <summary>
        /// This field is assigned from bajaRep together with the other worker repositories, in the
        /// same order as they are declared here.
        /// </summary>
        private readonly ITrabajadorBajaRepository _bajaRep;
        /// <summary>
        /// This field is declared with the worker group but assigned on its own further down. The
        /// fields are independent, so the position of that assignment does not change the result.
        /// </summary>
        private readonly ITrabajadorVacacionRepository _vacacionRepository;

        /// <summary>
        /// This field is declared on its own but assigned inside the worker block of the
        /// constructor. Its position in either place has no effect on behaviour.
        /// </summary>
        private readonly IConceptoRepository _conceptoRepository;

        /// <summary>
        /// These four payroll repositories each have their own interface, so each one can be a
        /// separate instance. All four are assigned together, in this order, by a single block of
        /// the constructor.
        /// </summary>
        private readonly INominaRepository _nominaRepository;
        private readonly INominaAtrasoRepository _nominaAtrasoRepository;
        private readonly INominaPagaExtraRepository _nominaPagaExtraRepository;
        private readonly INominaFiniquitoRepository _nominaFiniquitoRepository;

        //REPORT
        private readonly IDatosExactosReportRepository _datosExactosReportRepository;
        /// <summary>
        /// The REPORT fields from here down to _autoliquidacionAseguridadSocialRepository each have
        /// a distinct interface. The constructor assigns them in exactly this declaration order,
        /// which makes a missing assignment easy to spot by comparing the two lists.
        /// </summary>
        private readonly IPromedioPagoReportRepository _promedioPagoReportRepository;
        private readonly IAntigReportRepository _antigReportRepository;
        private readonly IAPResumenAmortizacionReportRepository _APResumenAmortizacionReportRepository;
        private readonly IAPAltasReportRepository _APAltasReportRepository;
        private readonly IAPAmortizacionesReportRepository _APAmortizacionesReportRepository;
        private readonly IAPAmortizacionesBonificitarioReportRepository _APAmortizacionesBonificitarioReportRepository;
        /// <summary>
        /// The long AP names differ only in their middle words. Check the full interface type, not
        /// just the prefix, when picking a field for a query.
        /// </summary>
        private readonly IAPAmortizacionesLiquidacionSeguridadReportRepository _APAmortizacionesLiquidacionSeguridadReportRepository;
        private readonly IAPAmortizacionesDNISReportRepository _APAmortizacionesDNISReportRepository;
        private readonly IAPAnyosBonificarioReportRepository _APAnyosBonificarioReportRepository;
        private readonly IAPAnyosLiquidacionSeguridadReportRepository _APAnyosLiquidacionSeguridadReportRepository;
        private readonly IAPAnyosDNISReportRepository _APAnyosDNISReportRepository;
        private readonly IASICDelegacionReportRepository _ASICDelegacionReportRepository;
        private readonly IASICCentroReportRepository _ASICCentroReportRepository;
        private readonly IASICOtrosReportRepository _ASICOtrosReportRepository;
        private readonly IACPubReportRepository _ACPubReportRepository;
        private readonly IACExtReportRepository _ACExtReportRepository;
        private readonly IACPubAyoReportRepository _ACPubAyoReportRepository;
        private readonly IACExtAyoReportRepository _ACExtAyoReportRepository;
        /// <summary>
        /// Unlike its neighbours, this field drops the Repository suffix. It is filled from the
        /// parameter EVCData, which is written the same way.
        /// </summary>
        private readonly IEVCDatosExactosReportRepository _EVCData;
        private readonly IListadoAutoliquidacionAseguridadSocialRepository _autoliquidacionAseguridadSocialRepository;
        /// <summary>
        /// This dependency is a concrete repository class rather than an interface, so the
        /// container must be able to build that exact type, and it cannot be swapped for another
        /// implementation through registration alone.
        /// </summary>
        private readonly Repository.Implementation.Trabajadores.General.VariacionesCuadroMandoRepository _variacionesCuadroMandoRepository;
        /// <summary>
        /// The interface here, IAntigListadoRepository, is not the same as IAntigReportRepository
        /// behind _antigReportRepository. The two fields can therefore hold unrelated objects
        /// despite their similar names.
        /// </summary>
        private readonly IAntigListadoRepository _antigListadoRepository;
        /// <summary>
        /// This parameter shares its type with trabContTrabajoRepository further down the
        /// constructor list. If the class is ever built by hand, swapping those two arguments would
        /// still compile, but the two fields would silently trade instances.
        /// </summary>
        private readonly ITrabajadorTipoContratoRepository _tipoTrabEmpContratoRepository;
        /// <summary>
        /// Unlike most of its neighbours, this dependency is a service interface rather than a
        /// repository. It is stored as is, and no call is made on it here.
        /// </summary>
        private readonly ITipoContratoMenorService _tipoContratoService;
        /// <summary>
        /// This field and _tipoTrabEmpContratoRepository have the same interface type and come from
        /// two separate constructor parameters, so the container may supply the same instance or
        /// two different ones depending on how ITrabajadorTipoContratoRepository is registered.
        /// </summary>
        private readonly ITrabajadorTipoContratoRepository _trabContTrabajoRepository;
        /// <summary>
        /// The contract filter and the contract repository are held as two separate fields. Code
        /// that filters contracts and code that loads them may therefore work through different
        /// objects.
        /// </summary>
        private readonly IFiltroContratoLaboralListado _filtroContratoLaboralListado;
        private readonly IContratoLaboralRepository _contratoLaboralRepository;
        /// <summary>
        /// The working-day and leave dependencies in these three fields are typed by interfaces
        /// without a Repository or Service suffix. They are stored like every other dependency.
        /// </summary>
        private readonly ITrabajadorJornadaTurnoPartido _trabajadorJornadaTurnoPartido;
        private readonly ITrabajadorJornadaContinua _trabajadorJornadaContinua;
        private readonly ITrabajadorPermisosAnuales _trabajadorPermisos;

        /// <summary>
        /// These two dependencies are used for the timekeeping documentation listing and the
        /// medical data utilities; the facade is typed on the medical data entity, so it only
        /// serves that entity.
        /// </summary>
        private readonly IAPListadoDocumentacionFichajeEstado _APListadoDocumentacionFichajeEstado;
        private readonly IUtilFacade<Domain.Entities.Trabajadores.DatosMedicos.DatosMedicos> _utilDatosMedicosFacade;
        private readonly IMotivoContratoTempService _motivoContratoTempService;
        /// <summary>
        /// The field name uses the plural minusvalias while its interface is
        /// IMinusvaliaUtilsRepository. Search for both spellings when tracing its use.
        /// </summary>
        private readonly IMinusvaliaUtilsRepository _minusvaliasUtilsRepository;

        //Repo Cálculo Ceses
        private readonly IATListadoCalculoCesesRepository _ATListadoCalculoCesesRepository;

        //Repo listado LPPP
        private readonly ICambioResultadoRepository _cambioResultadoRepository;
        /// <summary>
        /// The LPPP group keeps four separate dependencies. They are assigned in the constructor in
        /// the same order as they are declared here.
        /// </summary>
        private readonly IMensajeFormateadoRepository _mensajeFormateadoRepository;
        private readonly IListadoLegalizacionPPPRepository _listadoLegalizacionPPPRepository;
        private readonly ILegalizacionPPPRepository _legalizacionPPPRepository;

        //REPO Listado Evolución de Contratos
        private readonly ITipoContratoListadoRepo _tipoContratoRepo;
        /// <summary>
        /// The contract-evolution repositories use short names. Several of them sit beside older
        /// fields of a different type, such as _nominaRepo next to _nominaRepository, _trabRepo
        /// next to _trabajadorRepository, and _empresaRepo next to _empresaService. Choose the
        /// field by its interface, not by its name.
        /// </summary>
        private readonly IEmpresaListadoRepo _empresaRepo;
        private readonly ITrabajadorListadoRepo _trabRepo;
        private readonly INominaListadoRepo _nominaRepo;
        private readonly IProvinciaRepo _provRepo;

        #region Repositories

        /// <summary>
        /// All dependencies arrive through constructor injection and are only stored here; no call
        /// is made on any of them during construction, so a missing registration surfaces when the
        /// container resolves this type, not later inside a listing method.
        /// </summary>
        public ListadoService(IATListadoCalculoCesesRepository aTListadoCalculoCesesRepository, IEmpresaService empresaService, IParametroGlobalService parametroService,
            ITrabajadorRepository trabajadorRepository, ITrabajadorFichaRepository fichaRepotitory, ITrabajadorDatosMedicosRepository datosMedicosRepository,
            ITrabajadorContratoRepository trabContratoRepository, IConceptoRepository conceptoRepository, ITrabajadorVariacionRepository trabVariacionRepository,
            ITrabajadorBajaRepository bajaRep, INominaRepository nominaRepository, INominaAtrasoRepository nominaAtrasoRepository, INominaPagaExtraRepository nominaPagaExtraRepository,
            INominaFiniquitoRepository nominaFiniquitoRepository,
            IDatosExactosReportRepository datosExactosReportRepository, IPromedioPagoReportRepository promedioPagoReportRepository,
            IAntigReportRepository antigReportRepository, IAPResumenAmortizacionReportRepository APResumenAmortizacionReportRepository,
            IAPAltasReportRepository APAltasReportRepository, IAPAmortizacionesReportRepository APAmortizacionesReportRepository,
            IAPAmortizacionesBonificitarioReportRepository APAmortizacionesBonificitarioReportRepository,
            IAPAmortizacionesLiquidacionSeguridadReportRepository APAmortizacionesLiquidacionSeguridadReportRepository,
            IAPAmortizacionesDNISReportRepository APAmortizacionesDNISReportRepository,
            IAPAnyosBonificarioReportRepository APAnyosBonificarioReportRepository, IAPAnyosLiquidacionSeguridadReportRepository APAnyosLiquidacionSeguridadReportRepository,
            IAPAnyosDNISReportRepository APAnyosDNISReportRepository,
            IASICDelegacionReportRepository ASICDelegacionReportRepository, IASICCentroReportRepository ASICCentroReportRepository,
            IASICOtrosReportRepository ASICOtrosReportRepository,
            IACPubReportRepository ACPubReportRepository, IACExtReportRepository ACExtReportRepository,
            IACPubAyoReportRepository ACPubAyoReportRepository, IACExtAyoReportRepository ACExtAyoReportRepository,
            IEVCDatosExactosReportRepository EVCData,
            IListadoAutoliquidacionAseguridadSocialRepository autoliquidacionAseguridadSocialRepository,
            Repository.Implementation.Trabajadores.General.VariacionesCuadroMandoRepository variacionesCuadroMandoRepository,
            IAntigListadoRepository antigListadoRepository, ITrabajadorVacacionRepository vacacionRepository,
            ITrabajadorTipoContratoRepository tipoTrabEmpContratoRepository, ITipoContratoMenorService tipoContratoService,
            ITrabajadorTipoContratoRepository trabContTrabajoRepository, IFiltroContratoLaboralListado filtroContratoLaboralListado,
            IContratoLaboralRepository contratoLaboralRepository, ITrabajadorJornadaTurnoPartido trabajadorJornadaTurnoPartido,
            ITrabajadorJornadaContinua trabajadorJornadaContinua, ITrabajadorPermisosAnuales trabajadorPermisos,
            IAPListadoDocumentacionFichajeEstado APListadoDocumentacionFichajeEstado,
            IUtilFacade<Domain.Entities.Trabajadores.DatosMedicos.DatosMedicos> utilDatosMedicosFacade,
            IMotivoContratoTempService motivoContratoTempService, IMinusvaliaUtilsRepository minusvaliasUtilsRepository,
                                   ICambioResultadoRepository cambioResultadoRepository, IMensajeFormateadoRepository mensajeFormateadoRepository, IListadoLegalizacionPPPRepository listadoLegalizacionPPPRepository, ILegalizacionPPPRepository legalizacionPPPRepository,
            ITipoContratoListadoRepo tipoContratoRepo, IEmpresaListadoRepo empresaRepo, ITrabajadorListadoRepo trabRepo, INominaListadoRepo nominaRepo, IProvinciaRepo provRepo
        )
        {
            // Each field receives the matching constructor argument unchanged; no null check is
            // done, so a null argument is only noticed when the listing that uses it runs.
            _empresaService = empresaService;
            // No argument is validated, so a null passed for any of these parameters is simply
            // stored in its field.
            _parametroService = parametroService;

            // This block fills the worker fields in declaration order, except _vacacionRepository,
            // which is assigned a few lines below. The result is the same either way.
            _trabajadorRepository = trabajadorRepository;
            _fichaRepotitory = fichaRepotitory;
            _datosMedicosRepository = datosMedicosRepository;
            _trabContratoRepository = trabContratoRepository;
            _trabVariacionRepository = trabVariacionRepository;
            _bajaRep = bajaRep;
            // _conceptoRepository is set here, inside the worker block, even though it is declared
            // apart from that group.
            _conceptoRepository = conceptoRepository;

            // This block fills the four payroll fields from parameters of the same names.
            _nominaRepository = nominaRepository;
            _nominaAtrasoRepository = nominaAtrasoRepository;
            _nominaPagaExtraRepository = nominaPagaExtraRepository;
            _nominaFiniquitoRepository = nominaFiniquitoRepository;

            // _vacacionRepository comes late in the parameter list, next to
            // antigListadoRepository, but it is stored in this spot.
            _vacacionRepository = vacacionRepository;

            // This block of report assignments follows the field list one to one, from
            // datosExactos through to autoliquidacion.
            _datosExactosReportRepository = datosExactosReportRepository;
            _promedioPagoReportRepository = promedioPagoReportRepository;
            _antigReportRepository = antigReportRepository;
            _APResumenAmortizacionReportRepository = APResumenAmortizacionReportRepository;
            _APAltasReportRepository = APAltasReportRepository;
            _APAmortizacionesReportRepository = APAmortizacionesReportRepository;
            _APAmortizacionesBonificitarioReportRepository = APAmortizacionesBonificitarioReportRepository;
            _APAmortizacionesLiquidacionSeguridadReportRepository = APAmortizacionesLiquidacionSeguridadReportRepository;
            _APAmortizacionesDNISReportRepository = APAmortizacionesDNISReportRepository;
            _APAnyosBonificarioReportRepository = APAnyosBonificarioReportRepository;
            _APAnyosLiquidacionSeguridadReportRepository = APAnyosLiquidacionSeguridadReportRepository;
            _APAnyosDNISReportRepository = APAnyosDNISReportRepository;
            _ASICDelegacionReportRepository = ASICDelegacionReportRepository;
            _ASICCentroReportRepository = ASICCentroReportRepository;
            _ASICOtrosReportRepository = ASICOtrosReportRepository;
            _ACPubReportRepository = ACPubReportRepository;
            _ACExtReportRepository = ACExtReportRepository;
            _ACPubAyoReportRepository = ACPubAyoReportRepository;
            _ACExtAyoReportRepository = ACExtAyoReportRepository;
            // EVCData is stored with its name unchanged apart from the leading underscore.
            _EVCData = EVCData;
            _autoliquidacionAseguridadSocialRepository = autoliquidacionAseguridadSocialRepository;

            // _datosMedicosRepository was already set from the same argument a few lines above;
            // assigning it again leaves the field unchanged, so the order of these two lines does
            // not matter.
            _datosMedicosRepository = datosMedicosRepository;

            // This parameter is typed as a concrete class, so the field holds exactly the instance
            // passed in, whatever its runtime type.
            _variacionesCuadroMandoRepository = variacionesCuadroMandoRepository;
            _antigListadoRepository = antigListadoRepository;

            // Because tipoTrabEmpContratoRepository and trabContTrabajoRepository share a type,
            // position alone decides which argument goes to which field. This line and the
            // assignment two lines below must keep their matching parameter names.
            _tipoTrabEmpContratoRepository = tipoTrabEmpContratoRepository;
            _tipoContratoService = tipoContratoService;
            _trabContTrabajoRepository = trabContTrabajoRepository;
            // This block stores the filter, the contract repository and the three working-time and
            // leave dependencies in the same order as their fields.
            _filtroContratoLaboralListado = filtroContratoLaboralListado;
            _contratoLaboralRepository = contratoLaboralRepository;
            _trabajadorJornadaTurnoPartido = trabajadorJornadaTurnoPartido;
            _trabajadorJornadaContinua = trabajadorJornadaContinua;
            _trabajadorPermisos = trabajadorPermisos;

            // This field is stored alone and without any processing, like the rest.
            _APListadoDocumentacionFichajeEstado = APListadoDocumentacionFichajeEstado;

            // The facade's generic argument is fixed to the medical data entity, so only a facade
            // built for that entity type can be passed here.
            _utilDatosMedicosFacade = utilDatosMedicosFacade;
            _motivoContratoTempService = motivoContratoTempService;

            // This is the last dependency assigned before the terminations repository, which was
            // taken from the first parameter.
            _minusvaliasUtilsRepository = minusvaliasUtilsRepository;

            // The calculation-of-terminations repository is the first constructor parameter but is
            // stored near the end; it is kept separate from the other report repositories that it
            // sits beside in the field list.
            _ATListadoCalculoCesesRepository = aTListadoCalculoCesesRepository;

            // This block fills the four LPPP fields in their declared order.
            _cambioResultadoRepository = cambioResultadoRepository;
            _mensajeFormateadoRepository = mensajeFormateadoRepository;
            _listadoLegalizacionPPPRepository = listadoLegalizacionPPPRepository;
            _legalizacionPPPRepository = legalizacionPPPRepository;

            // The contract-evolution repositories are assigned last. Once this block runs, every
            // field declared above holds the value passed to the constructor.
            _tipoContratoRepo = tipoContratoRepo;
            _empresaRepo = empresaRepo;
            _trabRepo = trabRepo;
            _nominaRepo = nominaRepo;
            _provRepo = provRepo;
        }
        #endregion
    }
}
