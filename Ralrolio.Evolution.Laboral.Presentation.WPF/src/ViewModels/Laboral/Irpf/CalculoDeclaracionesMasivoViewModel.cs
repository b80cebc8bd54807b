/*
 * Calculates form 111 or 216 for many companies at once, starting from a screen that lists
 * companies with tick boxes. Calcular takes the ticked companies, the year of PeriodoInicial, the
 * chosen period and the chosen type, and passes them to CalcularDeclaraciones inside
 * RunWithLoading. CalcularDeclaraciones works through DeclaracionService one company at a time and
 * returns one summary line per company. That list goes to a results view model, which is resolved
 * from the Unity container and activated through Conductor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Unity.Resolution;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using DTDeclaraciones = Ralrolio.Evolution.Domain.Entities.Declaraciones;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    /// <summary>
    /// The form 111 or 216 (state agency) of a period for many companies at once: for each ticked
    /// company whose form of the period has no file generated, filed or sent yet, the form is
    /// calculated and declared as CalculoDeclaracionesViewModel does for one company, and the
    /// declared forms are shown in the results screen, from where each one is filed or opened.
    /// </summary>
    [AccessPermissionRestriction("AccesoCalculoDeclaraciones")]
    public class CalculoDeclaracionesMasivoViewModel : FiltroGridEmpresaViewModel
    {
        /// <summary>
        /// Starts empty and is filled on the first read of Periodos, so the service is queried once
        /// per view model.
        /// </summary>
        private IList<TipoPeriodoDto> periodos;

        public CalculoDeclaracionesMasivoViewModel(IListadoService listadoService, IDeclaracionService declaracionService, IEmpresaLaboralService empresaLaboralService)
            : base(listadoService)
        {
            DeclaracionService = declaracionService;
            EmpresaLaboralService = empresaLaboralService;
        }

        private IDeclaracionService DeclaracionService { get; }

        private IEmpresaLaboralService EmpresaLaboralService { get; }

        /// <summary>
        /// A new two-item array is built on every read; only these two types can be chosen here.
        /// </summary>
        public IList<TipoDeclaracionEnum> TiposDeclaracion => new[] { TipoDeclaracionEnum.Modelo111, TipoDeclaracionEnum.Modelo216 };

        public TipoDeclaracionEnum SelectedTipoDeclaracion { get; set; } = TipoDeclaracionEnum.Modelo111;

        public IList<TipoPeriodoDto> Periodos => periodos ??= DeclaracionService.GetAllTiposPeriodo();

        public TipoPeriodoDto SelectedPeriodo { get; set; }

        public void Calcular()
        {
            // With no period chosen nothing is calculated and no results screen opens.
            if (SelectedPeriodo == null) return;
            var empresas = Empresas.Where(e => e.IsSelected).ToList();
            // The year always comes from PeriodoInicial; only the period and the type come from
            // the selectors.
            var declaraciones = RunWithLoading(() => CalcularDeclaraciones(empresas, PeriodoInicial.Year, SelectedPeriodo, SelectedTipoDeclaracion));
            // Each override is matched by name to a constructor parameter of the results view
            // model, so renaming one of those parameters stops its value from being passed.
            var resultado = ContainerBootstrapper.Container.Resolve<ResultadoCalculoDeclaracionesMasivoViewModel>(
                new ParameterOverride("declaracionService", DeclaracionService),
                new ParameterOverride("declaraciones", declaraciones),
                new ParameterOverride("selectedEjercicio", PeriodoInicial.Year),
                new ParameterOverride("conductor", Conductor),
                new ParameterOverride("selectedTipoDeclaracion", SelectedTipoDeclaracion));
            // With no Conductor the declarations are still calculated and saved, but no screen
            // shows them.
            Conductor?.ActivateItem(resultado);
        }

        /// <summary>
        /// One summary line per company with the declared form of the period: the forms of the year
        /// calculated, those of the period declared before and not yet filed recalculated (other
        /// periods' saved forms are kept), the new ones of a non-zero result saved.
        /// </summary>
        public IList<DeclaracionResumenDto> CalcularDeclaraciones(IList<EmpresaLaboralListadoDto> empresas, int ejercicio, TipoPeriodoDto periodo, TipoDeclaracionEnum tipo)
        {
            // Companies whose form for this year, period and type already has a file generated are
            // skipped, so their saved forms are never deleted or resaved.
            var generadas = DeclaracionService.GetEmpresasNifCifConFicheroGeneradoModelo111_216(ejercicio, periodo, tipo);
            // Any period DTO that is not quarterly is treated as monthly, for both the entity type
            // and the DTO type.
            bool trimestral = periodo is PeriodoTrimestralDto;
            Type tipoPeriodo = trimestral ? typeof(PeriodoTrimestral) : typeof(PeriodoMensual);
            Type tipoPeriodoDto = trimestral ? typeof(PeriodoTrimestralDto) : typeof(PeriodoMensualDto);
            var resumenes = new List<DeclaracionResumenDto>();
            // The agency lookup runs only for companies not already skipped, and a company that
            // does not file with the state agency gets no summary line at all.
            foreach (var empresa in empresas.Where(e => !generadas.Contains(e.NifCif)
                         && DeclaracionService.GetAgenciasTributariaParaCalcular(e.NifCif).Contains(EAgenciaTributariaPresentacionIrpf.AEAT)))
            {
                var empresaLaboral = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(empresa.IdEmpresaOriginal);
                // Kept as a delegate so the declared forms can be read a second time once the
                // recalculable ones are deleted.
                Func<IList<DeclaracionDto>> declarados;
                string modelo;
                if (tipo == TipoDeclaracionEnum.Modelo216)
                {
                    var calculados = DeclaracionService.GetModelo216Calculado<Modelo216AEATDto, DTDeclaraciones.Modelo216AEAT>(empresa.NifCif, ejercicio, tipoPeriodo);
                    declarados = () => DeclaracionService.GetModelo216Declarado<Modelo216AEATDto, DTDeclaraciones.Modelo216AEAT>(empresaLaboral, ejercicio, tipoPeriodoDto, calculados, periodo).Cast<DeclaracionDto>().ToList();
                    modelo = "216";
                }
                else
                {
                    var calculados = DeclaracionService.GetModelo111Calculado<Modelo111AEATDto, DTDeclaraciones.Modelo111AEAT>(empresa.NifCif, ejercicio, tipoPeriodo);
                    declarados = () => DeclaracionService.GetModelo111Declarado<Modelo111AEATDto, DTDeclaraciones.Modelo111AEAT>(empresaLaboral, ejercicio, tipoPeriodoDto, calculados, periodo).Cast<DeclaracionDto>().ToList();
                    modelo = "111";
                }

                var leidos = declarados();
                // Only saved forms of the chosen period whose Estado is null or has SD or CD set
                // are deleted; forms of other periods and forms in any other state stay as they
                // are.
                var recalculables = leidos.Where(x => !x.IsNew && x.Periodo != null && x.Periodo.Codigo == periodo.Codigo && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                foreach (var id in recalculables)
                    DeclaracionService.Delete(id);
                // After the deletions the second read returns those periods as new forms built
                // from the fresh calculation.
                if (recalculables.Count > 0) leidos = declarados();
                // SaveOrUpdate's result takes the place of the unsaved form; a new form whose
                // Resumen is 0 stays in the list unsaved.
                var guardados = leidos.Select(x => x.IsNew && x.Resumen != 0 ? DeclaracionService.SaveOrUpdate(x) : x).ToList();

                var resumen = DeclaracionService.GetResumen(tipo, modelo, modelo, empresa.NifCif, empresa.NombreEmpresa, periodo.Codigo, guardados, tipoPeriodoDto, true, ejercicio);
                resumen.CodigoEmpresa = empresa.CodigoEmpresa;
                // guardados covers the whole year, but the line carries only the forms of the
                // chosen period.
                resumen.Declaraciones = guardados.Where(x => x.Periodo != null && x.Periodo.Codigo == periodo.Codigo).ToList();
                resumenes.Add(resumen);
            }
            return resumenes;
        }
    }
}
