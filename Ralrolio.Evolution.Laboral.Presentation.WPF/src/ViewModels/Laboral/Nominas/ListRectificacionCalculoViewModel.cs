/*
 * Lists the payslips of the month of PeriodoInicial for the first ticked worker from the inherited
 * filter grids, then lets one be corrected. Consultar fills Nominas. Setting SelectedNomina
 * fetches that payslip's DatosCalculoNomina from the payroll service. Rectificar sends the payslip
 * and the edited data back, may delete later payslips, and then calls Consultar so the grid shows
 * what was saved. Rectificar does nothing until Consultar has listed payslips and one is chosen.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Nominas
{
    /// <summary>
    /// Rectification of calculations: the payslips of the ticked worker in the chosen month, the
    /// chosen one's calculation data corrected and saved with it (RectificarCalculo), and, when
    /// asked, the worker's later payslips of the year deleted so that they are calculated again.
    /// </summary>
    [AccessPermissionRestriction("AccesoRectificacionCalculos")]
    public class ListRectificacionCalculoViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        private IList<NominaDto> nominas;
        private NominaDto selectedNomina;
        private DatosCalculoNominaDto datosCalculoNomina;

        public ListRectificacionCalculoViewModel(IListadoService listadoService, INominasService nominasService)
            : base(listadoService)
        {
            NominasService = nominasService;
            // Later payslips are deleted by default, so a rectification leads to recalculating the
            // rest of the year unless the user unticks this.
            EliminarNominasPosteriores = true;
        }

        private INominasService NominasService { get; }

        public bool ModificarAcumuladosIRPFDeclarados { get; set; }

        public bool EliminarNominasPosteriores { get; set; }

        public IList<NominaDto> Nominas
        {
            get => nominas;
            set
            {
                nominas = value;
                NotifyOfPropertyChange(() => Nominas);
            }
        }

        /// <summary>The chosen payslip's calculation data, to be corrected.</summary>
        public NominaDto SelectedNomina
        {
            get => selectedNomina;
            set
            {
                selectedNomina = value;
                // A null selection clears the data without a service call. Otherwise the data is
                // fetched before SelectedNomina is announced, so bindings see matching data.
                DatosCalculoNomina = value == null ? null : RunWithLoading(() => NominasService.GetDatosCalculoNominaFromNomina(value.Id));
                NotifyOfPropertyChange(() => SelectedNomina);
            }
        }

        public DatosCalculoNominaDto DatosCalculoNomina
        {
            get => datosCalculoNomina;
            set
            {
                datosCalculoNomina = value;
                NotifyOfPropertyChange(() => DatosCalculoNomina);
            }
        }

        public void Consultar()
        {
            // Only the first ticked worker counts. With none ticked, or no worker list, Nominas
            // keeps its previous contents.
            var trabajador = Trabajadores?.FirstOrDefault(t => t.IsSelected);
            if (trabajador == null) return;
            Nominas = RunWithLoading(() => NominasService.ObtenerNominasDelPeriodo(PeriodoInicial.StartOfMonth(), PeriodoInicial.EndOfMonth(), trabajador.Id).ToList());
        }

        public void Rectificar()
        {
            if (SelectedNomina == null || DatosCalculoNomina == null) return;
            // The payslip is captured before the work starts, so the deletion range comes from the
            // payslip that was rectified.
            var nomina = SelectedNomina;
            RunWithLoading(() =>
            {
                NominasService.RectificarCalculo(nomina, DatosCalculoNomina, ModificarAcumuladosIRPFDeclarados);
                if (EliminarNominasPosteriores)
                    NominasService.EliminarNominasPosteriores(nomina.IdFicha, nomina.FechaInicio.EndOfMonth().AddDays(1).StartOfDay(), nomina.FechaInicio.EndOfYear());
            });
            // Runs whether or not later payslips were deleted.
            Consultar();
        }
    }
}
