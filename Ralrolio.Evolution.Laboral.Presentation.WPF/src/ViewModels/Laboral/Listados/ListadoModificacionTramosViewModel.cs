/*
 * Edits a worker record's contribution segments for one month. The record is chosen through the
 * inherited salary screen. Whenever the record changes or Periodo is set, OnFichaChanged reloads
 * Tramos from the payroll service for that record and month. Save writes the edited segments back
 * and reloads them, so the grid shows what was stored.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The contribution segments of a worker's record in a month, chosen as on the salary history
    /// screen, edited and saved back as the payslip's segments.
    /// </summary>
    [AccessPermissionRestriction("AccesoModificacioncionTramos")]
    public class ListadoModificacionTramosViewModel : ListadoSueldoTrabajadorViewModel
    {
        /// <summary>
        /// Starts at the current date and time, and that value is passed to the service unchanged.
        /// </summary>
        private DateTime periodo = DateTime.Now;
        private ObservableCollection<TramoDto> tramos;

        public ListadoModificacionTramosViewModel(IEmpresaLaboralService empresaLaboralService, ITrabajadorService trabajadorService, INominasService nominasService)
            : base(empresaLaboralService, trabajadorService, nominasService)
        {
            SetReportName("ListadoModificacionTramosReport");
        }

        public DateTime Periodo
        {
            get => periodo;
            set { periodo = value; NotifyOfPropertyChange(() => Periodo); OnFichaChanged(); }
        }

        public ObservableCollection<TramoDto> Tramos
        {
            get => tramos;
            set { tramos = value; NotifyOfPropertyChange(() => Tramos); }
        }

        protected override void OnFichaChanged()
        {
            // With no record chosen, Tramos becomes null, which also makes Save refuse and the
            // report source null.
            Tramos = SelectedFicha == null ? null : new ObservableCollection<TramoDto>(NominasService.GetTramos(SelectedFicha.Id, Periodo));
        }

        public override object GetReportDataSource()
        {
            return Tramos?.ToList();
        }

        public override bool Save()
        {
            // Returns false without saving when there is no record or no segments are loaded.
            if (SelectedFicha == null || Tramos == null)
                return false;
            RunWithLoading(() => NominasService.SaveTramosDeNomina(Tramos.ToList(), Periodo, SelectedFicha.Id));
            OnFichaChanged();
            return true;
        }
    }
}
