/*
 * Builds the data for the bonus calculation listing by passing the workers ticked in the inherited
 * grid, with a period aligned to whole months, to the bonus service. Only the report name is set
 * in the constructor. GetReportDataSource does not return an empty source. Unless the result has
 * at least one entry with arrears (Atrasos) records, it throws ReportEmptyException with a
 * translated message.
 */
using System.Linq;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    [AccessPermissionRestriction("AccesoListadoDeBonus")]
    public class ListadoDeBonusViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel, IListadoDeBonusViewModel
    {
        /// <summary>
        /// Contructor de la clase ListadoDeBonusViewModel
        /// </summary>    
        /// <param name="windowManager">El servicio de gestión de ventanas</param>
        /// <param name="listadoService">El servicio del listado</param>
        /// <param name="bonusService">El servicio de bonus</param> 
        public ListadoDeBonusViewModel(IWindowManager windowManager, IListadoService listadoService,
            IBonusService bonusService)
            : base(listadoService, null, null)
        {
            WindowManager = windowManager;
            BonusService = bonusService;
            // Only the report name is set here, and the check-box flags keep whatever the base
            // class gives them.
            this.SetReportName("ListadoCalculoBonusReport");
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

        private IBonusService BonusService { get; set; }

        #endregion

        public override object GetReportDataSource()
        {
            var trabajadoresSeleccionados =
                Trabajadores.Where(t => t.IsSelected).ToList();

            // The period runs from the start of the month of PeriodoInicial to the end of the
            // month of PeriodoFinal, or of PeriodoInicial when PeriodoFinal is null. For example,
            // a June start with no end covers June 1 to June 30.
            var informe = BonusService.GetBonusListado(trabajadoresSeleccionados,
                PeriodoInicial.StartOfMonth(),
                PeriodoFinal == null
                    ? PeriodoInicial.EndOfMonth()
                    : PeriodoFinal.Value.EndOfMonth());

            // The list is returned only when it is non-null and non-empty, and at least one entry
            // has a non-empty Atrasos collection. Three entries whose Atrasos are all null or
            // empty still count as no data.
            if (informe != null && informe.Count > 0)
            {
                if (informe.Any(x => x.Atrasos != null && x.Atrasos.Count > 0))
                {
                    return informe;
                }
            }
            // Every other case ends here, so the caller gets an exception carrying the translated
            // InformeSinDatos label instead of an empty report.
            throw new ReportEmptyException(ResourceProviderFactory.TranslateLabel("InformeSinDatos"));
        }
    }
}
