/*
 * Modal step that splits a variation's continuous-training bonus among its workers and refuses to
 * close while the amounts do not add up to it. The constructor runs GetList once. When every
 * amount is zero, GetList shares the bonus evenly. Otherwise it shares what remains after manually
 * entered amounts among the workers without a manual amount. On its first run it also registers
 * itself as the change callback for each worker's Importe, so each later edit triggers a new
 * split. TryClose compares the rounded total with the bonus, and Previous sets a flag that skips
 * that check once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas.Modales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas.Modales
{
    public class EditTrabajadoresEnFormacionValoresViewModel : DXDockingScreen, IEditTrabajadoresEnFormacionValoresViewModel
    {
        #region Constructor
        /// <summary>
        /// Holds the Importe listeners registered in GetList for as long as this view model lives.
        /// </summary>
        private readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();

        /// <summary>
        /// selectedVariacion must not be null and needs a bonus value, because GetList runs at
        /// once. IListadoService comes from the container rather than from a constructor argument.
        /// </summary>
        public EditTrabajadoresEnFormacionValoresViewModel(CentroDto centro, VariacionDto selectedVariacion, IEmpresaLaboralService service)
        {
            this.DisplayName = Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.Importes;
            Centro = centro;

            ListadoService = ContainerBootstrapper.Resolve<IListadoService>();
            SelectedVariacion = selectedVariacion;
            EmpresaLaboralService = service;

            // GetList runs on the calling thread, so the amounts are calculated before the
            // constructor returns.
            GetList(null);
        }
        #endregion

        #region Private properties
        private CentroDto Centro { get; set; }

        private IListadoService ListadoService { get; set; }            

        private IEmpresaLaboralService EmpresaLaboralService { get; set; }

        private VariacionDto SelectedVariacion { get; set; }

        private IWindowManager WindowManager { get; set; }

        /// <summary>
        /// Set by Previous and read and cleared by TryClose, so only the close that comes from
        /// Previous skips the sum check.
        /// </summary>
        private Boolean irAPrevious { get; set; }
        #endregion

        #region Public properties
        /// <summary>
        /// Ends up true only after Finish passes the sum check. Previous and a failed check both
        /// leave it false.
        /// </summary>
        public bool Guardado { get; set; }

        /// <summary>
        /// Returns the variation's own list, so amounts edited in the view are written straight
        /// into the DTO.
        /// </summary>
        public IList<TrabajadorBonificacionFormacionContinuaDto> TrabajadoresBonificacionFormacionContinua
        {
            get { return SelectedVariacion.TrabajadoresBonificacionFormacionContinua; }
        }

        /// <summary>
        /// Makes sure the Importe listeners are registered only on the first GetList call.
        /// </summary>
        private Boolean listaYaCargada { get; set; }

        #endregion

        #region Public Methods
        /// <summary>
        /// The argument is ignored; it exists so the method matches the listener callback
        /// signature.
        /// </summary>
        public void GetList(Object changed)
        {
            // Only amounts greater than zero count, so negative amounts are treated like zeros
            // here.
            var sumaTodosCeros = SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Where(t => t.Importe > 0).Count() == 0;

            // Si todos los trabajadores tienen importe 0 recalculamos los importes
            if (sumaTodosCeros)
            {
                // Even split, for example a bonus of 300 with 3 workers gives 100 each. A negative
                // quotient is clamped to 0 below.
                decimal sumatorio = SelectedVariacion.BonificacionFormacionContinua.Value / SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Count;

                if (sumatorio < 0)
                {
                    sumatorio = 0;
                }

                // Actualizamos los importes calculados
                foreach (var trabajador in SelectedVariacion.TrabajadoresBonificacionFormacionContinua)
                {
                    trabajador.AssignImporteCalculado(sumatorio);
                }

                NotifyOfPropertyChange(() => TrabajadoresBonificacionFormacionContinua);
            }

            // Se auto calcula el importe en caso de añadir Trabajadores manualmente
            else
            {
                // Manual amounts are kept, and the rest of the bonus is shared among the other
                // workers. For example, a bonus of 300 with one manual amount of 120 and two other
                // workers gives (300 − 120) / 2 = 90 each. If the manual amounts exceed the bonus,
                // the others get 0.
                decimal importeModificado = SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Where(t => t.ModificacionManual).Sum(t => t.Importe);
                var diferencia = SelectedVariacion.BonificacionFormacionContinua.Value - importeModificado;
                
                if (diferencia < 0)
                {
                    diferencia = 0;
                }

                decimal trabajadoresCount = SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Where(t => !t.ModificacionManual).Count();

                // When every worker has a manual amount, nothing is recalculated.
                if (trabajadoresCount != 0)
                { 
                    decimal sumatorio = diferencia / trabajadoresCount;

                    foreach (var trabajador in SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Where(t => !t.ModificacionManual))
                    {
                        trabajador.AssignImporteCalculado(sumatorio);
                    }
                }
            }

            // Se registran los cambios de los importes de cada trabajador con el Listener
            if (!listaYaCargada)
            {
                foreach (var trabajador in SelectedVariacion.TrabajadoresBonificacionFormacionContinua)
                {
                    propertyChangedViewModel.AddPropertyToListen(() => trabajador.Importe, GetList);
                }
                // Set after the loop so that callbacks from these listeners do not register more
                // listeners.
                listaYaCargada = true;
            }

            NotifyOfPropertyChange(() => TrabajadoresBonificacionFormacionContinua);
        }


        /// <summary>
        /// Sets the flag before closing so TryClose lets the dialog go back without checking the
        /// amounts.
        /// </summary>
        public void Previous()
        {
            irAPrevious = true;
            this.Guardado=false;
            TryClose();
        }

        public void Finish()
        {
            // Set before the check, and TryClose sets it back to false if the sums do not match.
            this.Guardado = true;
            TryClose();
        }

        /// <summary>
        /// Normal closes are blocked while the rounded sum of amounts differs from the bonus. For
        /// example, amounts 150 and 100 against a bonus of 300 give 250, so a message shows and the
        /// dialog stays open.
        /// </summary>
        public override void TryClose(bool? dialogResult = null)
        {
            if (irAPrevious == false)
            {
                // Si la suma de los importes modificados no es igual a la bonificacion obtenemos un error
                if (SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Sum(t => t.Importe).Redondear() != SelectedVariacion.BonificacionFormacionContinua.Value)
                {
                    // Custom numeric format with digit grouping and exactly two decimals; the
                    // separators follow the current culture.
                    String mascaraFormato = "###,###,###,###,###,###,###,##0.00";
                    DisplayMessagesHelper.ShowMessageBox("", 
                        String.Format("La suma de los importes ({0}) no coincide con la bonificación ({1}).", SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Sum(t => t.Importe).ToString(mascaraFormato), SelectedVariacion.BonificacionFormacionContinua.Value.ToString(mascaraFormato)));
                    
                    this.Guardado = false;                     
                }
                else
                {
                    base.TryClose(dialogResult);
                }
            }
            else
            {
                // Cleared so that the next close attempt is checked again.
                irAPrevious = false;
                base.TryClose(dialogResult);
            }
        }
        #endregion
    }
}
