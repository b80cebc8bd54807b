/*
 * Builds the data for the arrears listing report from the workers ticked in the inherited grid and
 * a period aligned to whole months, which are passed to the arrears data service. The report name
 * and the check-box flags are fixed in the constructor. GetReportDataSource overrides the
 * inherited hook that supplies the report rows, and it hands back an empty result as null rather
 * than as an empty list.
 */
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    [AccessPermissionRestriction("AccesoListadoDeAtrasos")]
    public class ListadoAtrasosViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel, IListadoAtrasosViewModel
    {
        /// <summary>
        /// Contructor de la clase ListadoAtrasosViewModel
        /// </summary>    
        /// <param name="windowManager">El servicio de gestión de ventanas</param>
        /// <param name="listadoService">El servicio del listado</param>
        /// <param name="datosAtrasoService">El servicio de datos de atrasos</param> 
        public ListadoAtrasosViewModel(IWindowManager windowManager, IListadoService listadoService,
            IDatosAtrasoService datosAtrasoService)
            : base(listadoService, null, null)
        {
            WindowManager = windowManager;
            DatosAtrasoService = datosAtrasoService;
            this.SetReportName("ListadoAtrasosReport");
            // Both flags are switched on here, unlike in the bonus listing, which leaves them at
            // their inherited values.
            MostrarChecksBaja = true;
            MostrarCheckTrabajadoresBaja = true;
        }

        #region Variables

        private bool rellenarListado;

        #endregion

        #region Propiedades

        public bool RellenarListado
        {
            get { return rellenarListado; }
            set
            {
                // Assigning the current value is ignored, so a change notification fires only on a
                // real change.
                if (value != rellenarListado)
                {
                    rellenarListado = value;
                    NotifyOfPropertyChange(() => RellenarListado);
                }
            }
        }

        #endregion

        #region Propiedades Privadas

        private IWindowManager WindowManager { get; set; }

        /// <summary>
        /// Set once in the constructor and used only by GetReportDataSource to fetch the rows.
        /// </summary>
        private IDatosAtrasoService DatosAtrasoService { get; set; }

        #endregion

        public override object GetReportDataSource()
        {
            var trabajadoresSeleccionados =
                Trabajadores.Where(t => t.IsSelected).ToList();

            // The range is widened to whole months. With PeriodoInicial in March and PeriodoFinal
            // null, it runs from the first to the last day of March. With PeriodoFinal in May, it
            // runs from the start of March to the end of May.
            var informe = DatosAtrasoService.GetDatosAtrasoListado(trabajadoresSeleccionados,
                PeriodoInicial.StartOfMonth(),
                PeriodoFinal == null
                    ? PeriodoInicial.EndOfMonth()
                    : PeriodoFinal.Value.EndOfMonth());

            // An empty list becomes null, so the returned value is either null or a non-empty
            // list.
            if (informe.Count == 0)
            {
                informe = null;
            }
            return informe;
        }
    }
}
