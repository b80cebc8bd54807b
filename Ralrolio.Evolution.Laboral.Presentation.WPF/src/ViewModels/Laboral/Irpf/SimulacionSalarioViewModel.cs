using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    /// <summary>
    /// The salary simulation: a gross yearly salary, the contribution group and the family situation give the
    /// year's contributions, IRPF withholding and net pay.
    /// </summary>
    [AccessPermissionRestriction("AccesoEstimacionCosteSalarial")]
    public class SimulacionSalarioViewModel : DXDockingScreen
    {
        public SimulacionSalarioViewModel(ISimulacionSalarioService simulacionSalarioService)
        {
            SimulacionSalarioService = simulacionSalarioService;
            Tarifas = SimulacionSalarioService.GetTarifas();
            Datos = new SimulacionSalarioDto { SituacionFamiliar = SituacionFamiliar.SolteroViudoDivorciadoSeparado, NumeroPagas = 12, GrupoTarifa = Tarifas == null ? null : Tarifas.FirstOrDefault() };
        }

        private ISimulacionSalarioService SimulacionSalarioService { get; set; }

        /// <summary>The general regime's contribution groups with their monthly limits.</summary>
        public IList<LimiteGrupoTarifaDto> Tarifas { get; private set; }

        public IDictionary<SituacionFamiliar, string> SituacionesFamiliares
        {
            get { return EnumExtensions.GetTranslatedValues<SituacionFamiliar>(); }
        }

        public SimulacionSalarioDto Datos { get; private set; }

        private ResultadoSimulacionSalarioDto resultado;
        public ResultadoSimulacionSalarioDto Resultado
        {
            get { return resultado; }
            set { resultado = value; NotifyOfPropertyChange(() => Resultado); }
        }

        /// <summary>
        /// Works out the simulation; a salary of zero or no group chosen is asked for first.
        /// </summary>
        public void Calcular()
        {
            if (Datos.SueldoBrutoAnual <= 0 || Datos.GrupoTarifa == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ImporteBruto);
                return;
            }
            Resultado = RunWithLoading(() => SimulacionSalarioService.CalculateResultado(Datos));
        }
    }
}
