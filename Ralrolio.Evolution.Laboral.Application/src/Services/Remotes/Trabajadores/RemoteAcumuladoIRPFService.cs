/*
 * Forwards every IRPF accumulation operation of IAcumuladoIRPFService to a remote implementation
 * of that same interface. Each member wraps a call with the same name and arguments in a lambda,
 * hands it to Invoke inherited from RemoteBaseService to run against a service instance p, and
 * returns whatever Invoke returns. The class has no fields of its own, so no member keeps state
 * between calls, validates input or reshapes results. The methods are independent of one another:
 * none has to be called before another, and the only shared piece is the configuration passed to
 * the base class at construction.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Trabajadores
{
    /// <summary>
    /// Client-side proxy that implements the same IAcumuladoIRPFService it calls. Every member
    /// passes its arguments unchanged to Invoke and returns the remote result as is, so a member
    /// added to the interface needs a matching pass-through here.
    /// </summary>
    public class RemoteAcumuladoIRPFService : RemoteBaseService<AcumuladoIRPF, AcumuladoIRPFDto, IAcumuladoIRPFService>, IAcumuladoIRPFService
    {
        /// <summary>
        /// The configuration provider only goes to the base class; this class never reads it.
        /// </summary>
        public RemoteAcumuladoIRPFService(IConfigurationProvider configurationProvider)
            : base(configurationProvider) { }

        /// <summary>
        /// The caller's collection and selected period go to the remote call as they are; this
        /// method does not check or copy them.
        /// </summary>
        public ListadosAcumuladosIRPFTrabajadorDto CreateListadoAcumuladosIRPFTrabajadorNewByEmpresa(int p1, string p2, ObservableCollection<AcumuladoIRPFDto> observableCollection, TipoPeriodoDto SelectedPeriodo)
        {
            // The lambda captures p1, p2, the collection and the period, and the call inside it
            // runs only when the delegate is executed. It runs against the p instance supplied
            // from Invoke's side, not against any object this class holds.
            return Invoke((IAcumuladoIRPFService p) => p.CreateListadoAcumuladosIRPFTrabajadorNewByEmpresa(p1, p2, observableCollection, SelectedPeriodo));
        }

        /// <summary>
        /// Differs from the ByEmpresa variant only in naming the scope by a TrabajadorDto and an
        /// int x instead of p1 and p2. Both take the same collection and period and return a single
        /// ListadosAcumuladosIRPFTrabajadorDto.
        /// </summary>
        public ListadosAcumuladosIRPFTrabajadorDto CreateListadoAcumuladosIRPFTrabajadorNewByTrabajador(int x, TrabajadorDto SelectedItem, System.Collections.ObjectModel.ObservableCollection<AcumuladoIRPFDto> observableCollection, TipoPeriodoDto SelectedPeriodo)
        {
            // SelectedItem and observableCollection are handed to the wrapped call as the caller's
            // own references; this method builds no replacement objects and does not check them
            // for null.
            return Invoke((IAcumuladoIRPFService p) => p.CreateListadoAcumuladosIRPFTrabajadorNewByTrabajador(x, SelectedItem, observableCollection, SelectedPeriodo));
        }

        /// <summary>
        /// Nothing is returned, so the caller gets no result here to confirm the delete.
        /// </summary>
        public void EliminarAcumuladosIRPF(FichaDto ficha, DateTime periodo)
        {
            // The wrapped call returns void, so this lambda produces no value and needs an Invoke
            // form that takes a result-less delegate, unlike the value-returning members around
            // it.
            Invoke((IAcumuladoIRPFService p) => p.EliminarAcumuladosIRPF(ficha, periodo));
        }

        /// <summary>
        /// The defaults cover the whole year: mesIni 1 to mesFin 12 is January through December. A
        /// call made through the IAcumuladoIRPFService interface takes the defaults declared on the
        /// interface, not these, so keep both sets in step.
        /// </summary>
        public IList<DatosAcumuladoIRPFDto> GetDatosAcumuladoIRPF(int IdTrabajador, int ejercicio, int mesIni = 1, int mesFin = 12, int idFicha = 0)
        {
            // Every argument is sent explicitly, defaults included, so the server sees the values
            // already settled on the client.
            return Invoke((IAcumuladoIRPFService p) => p.GetDatosAcumuladoIRPF(IdTrabajador, ejercicio, mesIni, mesFin, idFicha));
        }

        /// <summary>
        /// calcularAcumuladoTrabajadoresConNominaSinAcumulados defaults to false, so callers that
        /// omit it keep the behaviour they had without the flag.
        /// </summary>
        public DatosAcumuladoIRPFDto GetDatosAcumuladoIRPFFromEmpresaLaboral(int idEmpresaLaboral, int idCentro, int ejercicio,
            int mesIni = 1, int mesFin = 12, bool calcularAcumuladoTrabajadoresConNominaSinAcumulados = false)
        {
            // The flag comes last, after mesIni and mesFin. A caller who wants it set for the full
            // year must either repeat 1 and 12 or use a named argument, for example
            // calcularAcumuladoTrabajadoresConNominaSinAcumulados: true.
            return Invoke((IAcumuladoIRPFService p) => p.GetDatosAcumuladoIRPFFromEmpresaLaboral(idEmpresaLaboral, idCentro, ejercicio,
                                                                           mesIni, mesFin, calcularAcumuladoTrabajadoresConNominaSinAcumulados));
        }

        /// <summary>
        /// Unlike EliminarAcumuladosIRPF and HayAcumuladosIRPFModificados, which take a FichaDto,
        /// this member takes the list form FichaListDto together with the worker id. It returns one
        /// DatosAcumuladoIRPFDto rather than a list.
        /// </summary>
        public DatosAcumuladoIRPFDto GetDatosAcumuladoIRPFFromFicha(int IdTrabajador, FichaListDto ficha, int ejercicio,
            int mesIni = 1, int mesFin = 12)
        {
            // IdTrabajador, ejercicio, mesIni and mesFin are all int, so swapping any two here
            // would still compile. Keep this order matched exactly to the interface signature.
            return Invoke((IAcumuladoIRPFService p) => p.GetDatosAcumuladoIRPFFromFicha(IdTrabajador, ficha,
                                                                  ejercicio, mesIni, mesFin));
        }

        /// <summary>
        /// Takes display names for empresa, centro and worker alongside the worker and centro ids,
        /// followed by a long run of bool flags, IncluirPagasExtras and the selected period. The
        /// flags reach the wrapped call one by one in declared order; none is combined, defaulted
        /// or checked here.
        /// </summary>
        public IList<ListadosAcumuladosIRPFTrabajadorDto> GetDatosAcumuladoIRPFNew(string nombreEmpresa, string nombreCentro, string nombreTRabajador, int idTrabajador, int idCentro, int Ejercicio, bool ConRetencionIRPFIRPF, bool ConRetencionIRPFRetribucionesOrdinarias, bool ConRetencionIRPFPagasExtra, bool ConRetencionIRPFOtrasRetribuciones, bool ConRetencionIRPFILT, bool ConRetencionIRPFIndemnizacion, bool ConRetencionIRPFAtrasosActual, bool ConRetencionIRPFAtrasosAnterior_1, bool ConRetencionIRPFAtrasosAnterior_2, bool ConRetencionIRPFAtrasosAnterior_3, bool ConRetencionIRPFAtrasosAnterior_4, bool SinRetencionIRPFYOtrosDietasGastosViajes, bool SinRetencionIRPFYOtrosIndemnizacionDespido, bool SinRetencionIRPFYOtrosAportacionEmpresaRD4392007, bool SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil, bool SinRetencionIRPFYOtrosEducacionCentrosAutorizados, bool SinRetencionIRPFYOtrosOtrasRetribucionesImporte, bool SinRetencionIRPFYOtrosEnEspecie, bool SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones, bool SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc, bool SinRetencionIRPFYOtrosDerechosPasivosMutualidad, bool SinRetencionIRPFYOtrosDescuentosPrestamos, bool SinRetencionIRPFYOtrosDescuentosEmbargos, bool CesionDerechosDeImagenDinerarias, bool CesionDerechosDeImagenEnEspecie, bool PremiosDinerarias, bool PremiosEnEspecie, bool AtrasoEjericioActualDineraria, bool AtrasoEjericioActualEnEspecie, bool AtrasoEjericioAnteriorDineraria, bool AtrasoEjericioAnteriorEnEspecie, bool AtrasoEjericioAnteriorAlAnteriorDineraria, bool AtrasoEjericioAnteriorAlAnteriorEnEspecie, bool IncluirPagasExtras, TipoPeriodoDto SelectedPeriodo)
        {
            // The type arguments are written out because p is untyped in this lambda. The members
            // that annotate p instead let the compiler infer them. The flags are positional bools,
            // so swapping two of them in this list still compiles but sets the wrong flags; match
            // the interface order exactly.
            return Invoke<IAcumuladoIRPFService, IList<ListadosAcumuladosIRPFTrabajadorDto>>(p => p.GetDatosAcumuladoIRPFNew(nombreEmpresa, nombreCentro, nombreTRabajador, idTrabajador, idCentro, Ejercicio, ConRetencionIRPFIRPF, ConRetencionIRPFRetribucionesOrdinarias, ConRetencionIRPFPagasExtra, ConRetencionIRPFOtrasRetribuciones, ConRetencionIRPFILT, ConRetencionIRPFIndemnizacion, ConRetencionIRPFAtrasosActual, ConRetencionIRPFAtrasosAnterior_1, ConRetencionIRPFAtrasosAnterior_2, ConRetencionIRPFAtrasosAnterior_3, ConRetencionIRPFAtrasosAnterior_4, SinRetencionIRPFYOtrosDietasGastosViajes, SinRetencionIRPFYOtrosIndemnizacionDespido, SinRetencionIRPFYOtrosAportacionEmpresaRD4392007, SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil, SinRetencionIRPFYOtrosEducacionCentrosAutorizados, SinRetencionIRPFYOtrosOtrasRetribucionesImporte, SinRetencionIRPFYOtrosEnEspecie, SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones, SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc, SinRetencionIRPFYOtrosDerechosPasivosMutualidad, SinRetencionIRPFYOtrosDescuentosPrestamos, SinRetencionIRPFYOtrosDescuentosEmbargos, CesionDerechosDeImagenDinerarias, CesionDerechosDeImagenEnEspecie, PremiosDinerarias, PremiosEnEspecie, AtrasoEjericioActualDineraria, AtrasoEjericioActualEnEspecie, AtrasoEjericioAnteriorDineraria, AtrasoEjericioAnteriorEnEspecie, AtrasoEjericioAnteriorAlAnteriorDineraria, AtrasoEjericioAnteriorAlAnteriorEnEspecie, IncluirPagasExtras, SelectedPeriodo));
        }

        /// <summary>
        /// Here the range is given by a TipoPeriodoDto instead of mesIni and mesFin, and the worker
        /// by a TrabajadorListDto rather than an id. The result is a list of
        /// ListadosAcumuladosIRPFTrabajadorDto.
        /// </summary>
        public IList<ListadosAcumuladosIRPFTrabajadorDto> GetListadoDatosAcumuladoIRPF(TrabajadorListDto trabajador, int ejercicio, TipoPeriodoDto periodo)
        {
            return Invoke((IAcumuladoIRPFService p) => p.GetListadoDatosAcumuladoIRPF(trabajador, ejercicio, periodo));
        }

        /// <summary>
        /// Same month-range defaults as GetDatosAcumuladoIRPF, so 1 to 12 covers the full
        /// ejercicio. The string comes back exactly as the server built it.
        /// </summary>
        public string GetTrabajadoresSinAcumulados(int idEmpresaLaboral, int idCentro, int ejercicio,
            int mesIni = 1, int mesFin = 12)
        {
            // Defaults are forwarded like any other value. A call through this class such as
            // GetTrabajadoresSinAcumulados(5, 2, ejercicio) therefore reaches the wrapped call as
            // (5, 2, ejercicio, 1, 12).
            return Invoke((IAcumuladoIRPFService p) => p.GetTrabajadoresSinAcumulados(idEmpresaLaboral, idCentro, ejercicio, mesIni, mesFin));
        }

        /// <summary>
        /// The answer comes straight from the remote call for this ficha and period; nothing is
        /// cached on the client.
        /// </summary>
        public bool HayAcumuladosIRPFModificados(FichaDto ficha, DateTime periodo)
        {
            // periodo is a full DateTime and goes along unchanged, including any time part it
            // carries, together with the ficha it applies to.
            return Invoke((IAcumuladoIRPFService p) => p.HayAcumuladosIRPFModificados(ficha, periodo));
        }

        /// <summary>
        /// The bool result is the server's; this proxy adds no check of its own.
        /// </summary>
        public bool SaveDatosAcumuladoIRPF(DatosAcumuladoIRPFDto datos)
        {
            return Invoke((IAcumuladoIRPFService p) => p.SaveDatosAcumuladoIRPF(datos));
        }

        /// <summary>
        /// This GetDatosAcumuladoIRPF overload takes idCentro and a shorter flag list. It has no
        /// month range, no atraso flags, no IncluirPagasExtras and no period. It returns
        /// ListadoAcumuladosIRPFTrabajadorDto items (singular Listado), a different type from the
        /// Listados results elsewhere. A call with only ints always resolves to the other overload,
        /// because this one needs every bool.
        /// </summary>
        public IList<ListadoAcumuladosIRPFTrabajadorDto> GetDatosAcumuladoIRPF(int IdTrabajador, int idCentro, int ejercicio, bool ConRetencionIRPFIRPF, bool ConRetencionIRPFRetribucionesOrdinarias, bool ConRetencionIRPFPagasExtra, bool ConRetencionIRPFOtrasRetribuciones, bool ConRetencionIRPFILT, bool ConRetencionIRPFIndemnizacion, bool ConRetencionIRPFAtrasosActual, bool ConRetencionIRPFAtrasosAnterior_1, bool ConRetencionIRPFAtrasosAnterior_2, bool ConRetencionIRPFAtrasosAnterior_3, bool ConRetencionIRPFAtrasosAnterior_4, bool SinRetencionIRPFYOtrosDietasGastosViajes, bool SinRetencionIRPFYOtrosIndemnizacionDespido, bool SinRetencionIRPFYOtrosAportacionEmpresaRD4392007, bool SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil, bool SinRetencionIRPFYOtrosEducacionCentrosAutorizados, bool SinRetencionIRPFYOtrosOtrasRetribucionesImporte, bool SinRetencionIRPFYOtrosEnEspecie, bool SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones, bool SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc, bool SinRetencionIRPFYOtrosDerechosPasivosMutualidad, bool SinRetencionIRPFYOtrosDescuentosPrestamos, bool SinRetencionIRPFYOtrosDescuentosEmbargos, bool CesionDerechosDeImagenDinerarias, bool CesionDerechosDeImagenEnEspecie, bool PremiosDinerarias, bool PremiosEnEspecie)
        {
            // The flags pass through in the same order as the parameters above, with explicit type
            // arguments for the untyped p. A misplaced bool here is not caught by the compiler, so
            // keep the order matched to the interface.
            return Invoke<IAcumuladoIRPFService, IList<ListadoAcumuladosIRPFTrabajadorDto>>(p => p.GetDatosAcumuladoIRPF(IdTrabajador, idCentro, ejercicio, ConRetencionIRPFIRPF, ConRetencionIRPFRetribucionesOrdinarias, ConRetencionIRPFPagasExtra, ConRetencionIRPFOtrasRetribuciones, ConRetencionIRPFILT, ConRetencionIRPFIndemnizacion, ConRetencionIRPFAtrasosActual, ConRetencionIRPFAtrasosAnterior_1, ConRetencionIRPFAtrasosAnterior_2, ConRetencionIRPFAtrasosAnterior_3, ConRetencionIRPFAtrasosAnterior_4, SinRetencionIRPFYOtrosDietasGastosViajes, SinRetencionIRPFYOtrosIndemnizacionDespido, SinRetencionIRPFYOtrosAportacionEmpresaRD4392007, SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil, SinRetencionIRPFYOtrosEducacionCentrosAutorizados, SinRetencionIRPFYOtrosOtrasRetribucionesImporte, SinRetencionIRPFYOtrosEnEspecie, SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones, SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc, SinRetencionIRPFYOtrosDerechosPasivosMutualidad, SinRetencionIRPFYOtrosDescuentosPrestamos, SinRetencionIRPFYOtrosDescuentosEmbargos, CesionDerechosDeImagenDinerarias, CesionDerechosDeImagenEnEspecie, PremiosDinerarias, PremiosEnEspecie));
        }

        /// <summary>
        /// Unlike the other members, whose object inputs are all DTOs, this one takes a list of
        /// AcumuladoIRPF domain entities. That is the entity type named first in the base class's
        /// type arguments. Its flag list, IncluirPagasExtras and SelectedPeriodo match
        /// GetDatosAcumuladoIRPFNew. It adds numeroFicha and returns a single
        /// ListadosAcumuladosIRPFTrabajadorDto.
        /// </summary>
        public ListadosAcumuladosIRPFTrabajadorDto CreateListadoAcumuladosIRPFTrabajadorNew(int ejercicio, string nombreEmpresa, string nombreCentro, string nombreTRabajador, IList<Domain.Entities.Trabajadores.AcumuladoIRPF> acumulados , int numeroFicha, bool ConRetencionIRPFIRPF, bool ConRetencionIRPFRetribucionesOrdinarias, bool ConRetencionIRPFPagasExtra, bool ConRetencionIRPFOtrasRetribuciones, bool ConRetencionIRPFILT, bool ConRetencionIRPFIndemnizacion, bool ConRetencionIRPFAtrasosActual, bool ConRetencionIRPFAtrasosAnterior_1, bool ConRetencionIRPFAtrasosAnterior_2, bool ConRetencionIRPFAtrasosAnterior_3, bool ConRetencionIRPFAtrasosAnterior_4, bool SinRetencionIRPFYOtrosDietasGastosViajes, bool SinRetencionIRPFYOtrosIndemnizacionDespido, bool SinRetencionIRPFYOtrosAportacionEmpresaRD4392007, bool SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil, bool SinRetencionIRPFYOtrosEducacionCentrosAutorizados, bool SinRetencionIRPFYOtrosOtrasRetribucionesImporte, bool SinRetencionIRPFYOtrosEnEspecie, bool SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones, bool SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc, bool SinRetencionIRPFYOtrosDerechosPasivosMutualidad, bool SinRetencionIRPFYOtrosDescuentosPrestamos, bool SinRetencionIRPFYOtrosDescuentosEmbargos, bool CesionDerechosDeImagenDinerarias, bool CesionDerechosDeImagenEnEspecie, bool PremiosDinerarias, bool PremiosEnEspecie, bool AtrasoEjericioActualDineraria, bool AtrasoEjericioActualEnEspecie, bool AtrasoEjericioAnteriorDineraria, bool AtrasoEjericioAnteriorEnEspecie, bool AtrasoEjericioAnteriorAlAnteriorDineraria, bool AtrasoEjericioAnteriorAlAnteriorEnEspecie, bool IncluirPagasExtras, TipoPeriodoDto SelectedPeriodo)
        {
            // The type arguments are explicit for the same reason as in GetDatosAcumuladoIRPFNew.
            // acumulados is captured as the caller's list reference and is neither copied nor
            // mapped to DTOs before the call.
            return Invoke<IAcumuladoIRPFService, ListadosAcumuladosIRPFTrabajadorDto>(p => p.CreateListadoAcumuladosIRPFTrabajadorNew(ejercicio, nombreEmpresa, nombreCentro, nombreTRabajador, acumulados, numeroFicha, ConRetencionIRPFIRPF, ConRetencionIRPFRetribucionesOrdinarias, ConRetencionIRPFPagasExtra, ConRetencionIRPFOtrasRetribuciones, ConRetencionIRPFILT, ConRetencionIRPFIndemnizacion, ConRetencionIRPFAtrasosActual, ConRetencionIRPFAtrasosAnterior_1, ConRetencionIRPFAtrasosAnterior_2, ConRetencionIRPFAtrasosAnterior_3, ConRetencionIRPFAtrasosAnterior_4, SinRetencionIRPFYOtrosDietasGastosViajes, SinRetencionIRPFYOtrosIndemnizacionDespido, SinRetencionIRPFYOtrosAportacionEmpresaRD4392007, SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil, SinRetencionIRPFYOtrosEducacionCentrosAutorizados, SinRetencionIRPFYOtrosOtrasRetribucionesImporte, SinRetencionIRPFYOtrosEnEspecie, SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones, SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc, SinRetencionIRPFYOtrosDerechosPasivosMutualidad, SinRetencionIRPFYOtrosDescuentosPrestamos, SinRetencionIRPFYOtrosDescuentosEmbargos, CesionDerechosDeImagenDinerarias, CesionDerechosDeImagenEnEspecie, PremiosDinerarias, PremiosEnEspecie, AtrasoEjericioActualDineraria, AtrasoEjericioActualEnEspecie, AtrasoEjericioAnteriorDineraria, AtrasoEjericioAnteriorEnEspecie, AtrasoEjericioAnteriorAlAnteriorDineraria, AtrasoEjericioAnteriorAlAnteriorEnEspecie, IncluirPagasExtras, SelectedPeriodo));
        }
    }
}
