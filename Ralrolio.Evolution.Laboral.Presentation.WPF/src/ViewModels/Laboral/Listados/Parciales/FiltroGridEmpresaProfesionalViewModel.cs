using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales
{
    /// <summary>
    /// The company, centre and worker filter loading the professionals of the companies (see
    /// TipoCargaTrabajadores).
    /// </summary>
    public abstract class FiltroGridEmpresaProfesionalViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        private bool isDetailButtonVisible = true;

        protected FiltroGridEmpresaProfesionalViewModel(IListadoService listadoService, IPreferenciaService preferenciaService = null)
            : base(listadoService, preferenciaService)
        {
            TipoCargaTrabajadores = TipoCargaTrabajadores.Profesionales;
        }

        public bool IsDetailButtonVisible
        {
            get { return isDetailButtonVisible; }
            set { isDetailButtonVisible = value; NotifyOfPropertyChange(() => IsDetailButtonVisible); }
        }

        /// <summary>
        /// Caption of the people grid: professionals or workers, after TipoCargaTrabajadores.
        /// </summary>
        public string TrabajadorOrProfesional
        {
            get { return TipoCargaTrabajadores == TipoCargaTrabajadores.Profesionales ? Resources.Labels.Profesional : Resources.Labels.Trabajador; }
        }
    }
}
