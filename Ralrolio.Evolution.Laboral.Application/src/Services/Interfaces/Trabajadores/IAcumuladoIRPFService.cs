/*
 * Declares the contract for reading, saving and listing accumulated IRPF data by worker, ficha,
 * company and centre, on top of the generic IBaseService<AcumuladoIRPFDto> operations. Most
 * queries are scoped by an ejercicio and a month range whose defaults, mesIni 1 and mesFin 12,
 * span the whole year when callers omit them. The listing methods take one boolean per income
 * category, and the New variants add arrears flags, IncluirPagasExtras and a TipoPeriodoDto.
 * HayAcumuladosIRPFModificados and EliminarAcumuladosIRPF work on the same ficha and period pair.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores
{
    public interface IAcumuladoIRPFService : IBaseService<AcumuladoIRPFDto>,
        ITransientDependency
    {
        /// <summary>
        /// Returns a list for one worker and ejercicio. With only those two arguments, months 1
        /// through 12 are used and idFicha is 0.
        /// </summary>
        IList<DatosAcumuladoIRPFDto> GetDatosAcumuladoIRPF(int IdTrabajador, int ejercicio, int mesIni = 1, int mesFin = 12, int idFicha = 0);
        /// <summary>
        /// Uses the same month defaults as the list overload above, but takes an already loaded
        /// FichaListDto instead of an id and returns a single DatosAcumuladoIRPFDto.
        /// </summary>
        DatosAcumuladoIRPFDto GetDatosAcumuladoIRPFFromFicha(int IdTrabajador, FichaListDto ficha, int ejercicio, int mesIni = 1, int mesFin = 12);
        /// <summary>
        /// This overload differs from the one above by idCentro and the long flag list. None of the
        /// booleans has a default, so callers must supply every one, preferably by name to avoid
        /// mixing them up. It returns ListadoAcumuladosIRPFTrabajadorDto (singular Listado), not
        /// the plural type used by the New methods.
        /// </summary>
        IList<ListadoAcumuladosIRPFTrabajadorDto> GetDatosAcumuladoIRPF(int IdTrabajador, int idCentro, int ejercicio, bool ConRetencionIRPFIRPF, bool ConRetencionIRPFRetribucionesOrdinarias, bool ConRetencionIRPFPagasExtra, bool ConRetencionIRPFOtrasRetribuciones, bool ConRetencionIRPFILT, bool ConRetencionIRPFIndemnizacion, bool ConRetencionIRPFAtrasosActual, bool ConRetencionIRPFAtrasosAnterior_1, bool ConRetencionIRPFAtrasosAnterior_2, bool ConRetencionIRPFAtrasosAnterior_3, bool ConRetencionIRPFAtrasosAnterior_4, bool SinRetencionIRPFYOtrosDietasGastosViajes, bool SinRetencionIRPFYOtrosIndemnizacionDespido, bool SinRetencionIRPFYOtrosAportacionEmpresaRD4392007, bool SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil, bool SinRetencionIRPFYOtrosEducacionCentrosAutorizados, bool SinRetencionIRPFYOtrosOtrasRetribucionesImporte, bool SinRetencionIRPFYOtrosEnEspecie, bool SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones, bool SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc, bool SinRetencionIRPFYOtrosDerechosPasivosMutualidad, bool SinRetencionIRPFYOtrosDescuentosPrestamos, bool SinRetencionIRPFYOtrosDescuentosEmbargos, bool CesionDerechosDeImagenDinerarias, bool CesionDerechosDeImagenEnEspecie, bool PremiosDinerarias, bool PremiosEnEspecie);
        /// <summary>
        /// The outcome is reported only through the returned bool, so callers have to check it.
        /// </summary>
        bool SaveDatosAcumuladoIRPF(DatosAcumuladoIRPFDto datos);
        /// <summary>
        /// Takes the same FichaDto and DateTime period pair as EliminarAcumuladosIRPF below, so
        /// both can be called for the same ficha and month.
        /// </summary>
        bool HayAcumuladosIRPFModificados(FichaDto ficha, DateTime periodo);
        void EliminarAcumuladosIRPF(FichaDto ficha, DateTime periodo);
        /// <summary>
        /// Company-level query keyed by idEmpresaLaboral and idCentro, with the same 1 to 12 month
        /// defaults. tenerEnCuentaSoloDeclarados defaults to false.
        /// </summary>
        DatosAcumuladoIRPFDto GetDatosAcumuladoIRPFFromEmpresaLaboral(int idEmpresaLaboral, int idCentro, int ejercicio, int mesIni = 1, int mesFin = 12, bool tenerEnCuentaSoloDeclarados = false);
        /// <summary>
        /// Extends the older flag list with six arrears flags (current ejercicio, previous one and
        /// the one before, each cash and in kind), IncluirPagasExtras and a TipoPeriodoDto. It also
        /// takes display names for company, centre and worker, and spells the year parameter
        /// Ejercicio.
        /// </summary>
        IList<ListadosAcumuladosIRPFTrabajadorDto> GetDatosAcumuladoIRPFNew(string nombreEmpresa, string nombreCentro, string nombreTRabajador, int idTrabajador, int idCentro, int Ejercicio, bool ConRetencionIRPFIRPF, bool ConRetencionIRPFRetribucionesOrdinarias, bool ConRetencionIRPFPagasExtra, bool ConRetencionIRPFOtrasRetribuciones, bool ConRetencionIRPFILT, bool ConRetencionIRPFIndemnizacion, bool ConRetencionIRPFAtrasosActual, bool ConRetencionIRPFAtrasosAnterior_1, bool ConRetencionIRPFAtrasosAnterior_2, bool ConRetencionIRPFAtrasosAnterior_3, bool ConRetencionIRPFAtrasosAnterior_4, bool SinRetencionIRPFYOtrosDietasGastosViajes, bool SinRetencionIRPFYOtrosIndemnizacionDespido, bool SinRetencionIRPFYOtrosAportacionEmpresaRD4392007, bool SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil, bool SinRetencionIRPFYOtrosEducacionCentrosAutorizados, bool SinRetencionIRPFYOtrosOtrasRetribucionesImporte, bool SinRetencionIRPFYOtrosEnEspecie, bool SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones, bool SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc, bool SinRetencionIRPFYOtrosDerechosPasivosMutualidad, bool SinRetencionIRPFYOtrosDescuentosPrestamos, bool SinRetencionIRPFYOtrosDescuentosEmbargos, bool CesionDerechosDeImagenDinerarias, bool CesionDerechosDeImagenEnEspecie, bool PremiosDinerarias, bool PremiosEnEspecie, bool AtrasoEjericioActualDineraria, bool AtrasoEjericioActualEnEspecie, bool AtrasoEjericioAnteriorDineraria, bool AtrasoEjericioAnteriorEnEspecie, bool AtrasoEjericioAnteriorAlAnteriorDineraria, bool AtrasoEjericioAnteriorAlAnteriorEnEspecie, bool IncluirPagasExtras, TipoPeriodoDto SelectedPeriodo);

        /// <summary>
        /// Builds one listing from a list of domain AcumuladoIRPF entities supplied by the caller,
        /// with the same flags, IncluirPagasExtras and period as GetDatosAcumuladoIRPFNew plus a
        /// numeroFicha.
        /// </summary>
        ListadosAcumuladosIRPFTrabajadorDto CreateListadoAcumuladosIRPFTrabajadorNew(int ejercicio, string nombreEmpresa, string nombreCentro, string nombreTRabajador, IList<Domain.Entities.Trabajadores.AcumuladoIRPF> acumulados
            , int numeroFicha, bool ConRetencionIRPFIRPF, bool ConRetencionIRPFRetribucionesOrdinarias, bool ConRetencionIRPFPagasExtra, bool ConRetencionIRPFOtrasRetribuciones, bool ConRetencionIRPFILT, bool ConRetencionIRPFIndemnizacion, bool ConRetencionIRPFAtrasosActual, bool ConRetencionIRPFAtrasosAnterior_1, bool ConRetencionIRPFAtrasosAnterior_2, bool ConRetencionIRPFAtrasosAnterior_3, bool ConRetencionIRPFAtrasosAnterior_4, bool SinRetencionIRPFYOtrosDietasGastosViajes, bool SinRetencionIRPFYOtrosIndemnizacionDespido, bool SinRetencionIRPFYOtrosAportacionEmpresaRD4392007, bool SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil, bool SinRetencionIRPFYOtrosEducacionCentrosAutorizados, bool SinRetencionIRPFYOtrosOtrasRetribucionesImporte, bool SinRetencionIRPFYOtrosEnEspecie, bool SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones, bool SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc, bool SinRetencionIRPFYOtrosDerechosPasivosMutualidad, bool SinRetencionIRPFYOtrosDescuentosPrestamos, bool SinRetencionIRPFYOtrosDescuentosEmbargos, bool CesionDerechosDeImagenDinerarias, bool CesionDerechosDeImagenEnEspecie, bool PremiosDinerarias, bool PremiosEnEspecie, bool AtrasoEjericioActualDineraria, bool AtrasoEjericioActualEnEspecie, bool AtrasoEjericioAnteriorDineraria, bool AtrasoEjericioAnteriorEnEspecie, bool AtrasoEjericioAnteriorAlAnteriorDineraria, bool AtrasoEjericioAnteriorAlAnteriorEnEspecie, bool IncluirPagasExtras, TipoPeriodoDto SelectedPeriodo);

        /// <summary>
        /// Builds a listing from an ObservableCollection of AcumuladoIRPFDto and a TipoPeriodoDto
        /// instead of the per-category flags.
        /// </summary>
        ListadosAcumuladosIRPFTrabajadorDto CreateListadoAcumuladosIRPFTrabajadorNewByEmpresa(int p1, string p2, ObservableCollection<AcumuladoIRPFDto> observableCollection, TipoPeriodoDto SelectedPeriodo);

        /// <summary>
        /// Counterpart of the method above that also receives the selected TrabajadorDto, with the
        /// same collection and period types.
        /// </summary>
        ListadosAcumuladosIRPFTrabajadorDto CreateListadoAcumuladosIRPFTrabajadorNewByTrabajador(int p, TrabajadorDto SelectedItem, ObservableCollection<AcumuladoIRPFDto> observableCollection, TipoPeriodoDto SelectedPeriodo);

        /// <summary>
        /// Listing query that needs only a TrabajadorListDto, an ejercicio and a TipoPeriodoDto,
        /// with no per-category flags.
        /// </summary>
        IList<ListadosAcumuladosIRPFTrabajadorDto> GetListadoDatosAcumuladoIRPF(TrabajadorListDto trabajador, int ejercicio, TipoPeriodoDto periodo);

        /// <summary>
        /// Returns a single string, not a list, for the company, centre, ejercicio and month range
        /// (1 to 12 by default).
        /// </summary>
        string GetTrabajadoresSinAcumulados(int idEmpresaLaboral, int idCentro, int ejercicio, int mesIni = 1, int mesFin = 12);
    }
}
