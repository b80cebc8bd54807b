using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    /// <summary>
    /// The records of form 111 of the ticked companies for the year of the initial period and the
    /// chosen period: for each company and tax agency it files with, the lists of every module
    /// (ListadoModelo111ViewModel over the company's form of that period).
    /// </summary>
    [AccessPermissionRestriction("AccesoListadoModelo111")]
    public class ListadoDatosModelo111ViewModel : FiltroGridEmpresaViewModel
    {
        private IList<TipoPeriodoDto> periodos;
        private TipoPeriodoDto selectedPeriodo;
        private IList<RegistroModeloDto> listado;

        public ListadoDatosModelo111ViewModel(IListadoService listadoService, IDeclaracionService declaracionService, IEmpresaLaboralService empresaLaboralService)
            : base(listadoService)
        {
            DeclaracionService = declaracionService;
            EmpresaLaboralService = empresaLaboralService;
        }

        protected IDeclaracionService DeclaracionService { get; }

        protected IEmpresaLaboralService EmpresaLaboralService { get; }

        /// <summary>The modules (kinds of perception) of the form.</summary>
        protected virtual IEnumerable<string> Modulos => new[] { "1", "2", "3", "4", "5" };

        public IList<TipoPeriodoDto> Periodos => periodos ??= DeclaracionService.GetAllTiposPeriodo();

        public TipoPeriodoDto SelectedPeriodo
        {
            get => selectedPeriodo;
            set
            {
                selectedPeriodo = value;
                NotifyOfPropertyChange(() => SelectedPeriodo);
            }
        }

        public IList<RegistroModeloDto> Listado
        {
            get => listado;
            set
            {
                listado = value;
                NotifyOfPropertyChange(() => Listado);
            }
        }

        public void Consultar()
        {
            if (SelectedPeriodo == null) return;
            var empresas = Empresas.Where(e => e.IsSelected).ToList();
            Listado = RunWithLoading(() => empresas
                .SelectMany(e => DeclaracionService.GetAgenciasTributariaParaCalcular(e.NifCif), (e, agencia) => new { e.NifCif, agencia })
                .SelectMany(x => Modulos.SelectMany(modulo => GetListado(x.NifCif, x.agencia, modulo)))
                .ToList());
        }

        /// <summary>The list of one module of the company's form of the period, as the form's screen shows it.</summary>
        protected virtual IList<RegistroModeloDto> GetListado(string nifCif, EAgenciaTributariaPresentacionIrpf agencia, string modulo)
        {
            var modelo = new Modelo111Dto { NifCif = nifCif, Ejercicio = PeriodoInicial.Year, Periodo = SelectedPeriodo, AgenciaTributariaPresentacionIrpf = agencia };
            return new ListadoModelo111ViewModel(DeclaracionService, EmpresaLaboralService, modelo, modulo).Listado;
        }
    }
}
