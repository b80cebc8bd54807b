using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Variaciones
{
    /// <summary>
    /// A popup over one kind of a worker's variations, shown for a year (Periodo) and month; the
    /// current ones when it opens. Variaciones is the worker's shared set, changed in place.
    /// </summary>
    public abstract class TipoVariacionBaseModel : Screen
    {
        private int periodo = DateTime.Today.Year;
        private MesesDelAnyo mes = (MesesDelAnyo)DateTime.Today.Month;

        protected TipoVariacionBaseModel(ObservableCollection<VariacionBaseDto> variaciones)
        {
            Variaciones = variaciones;
        }

        public ObservableCollection<VariacionBaseDto> Variaciones { get; private set; }

        public int Periodo
        {
            get { return periodo; }
            set
            {
                periodo = value;
                NotifyOfPropertyChange(() => Periodo);
                OnPeriodoSelected(value);
            }
        }

        public MesesDelAnyo Mes
        {
            get { return mes; }
            set
            {
                mes = value;
                NotifyOfPropertyChange(() => Mes);
                OnMesSelected(value);
            }
        }

        protected virtual void OnPeriodoSelected(int periodo)
        {
        }

        protected virtual void OnMesSelected(MesesDelAnyo mes)
        {
        }

        protected MesesDelAnyo ObtenerMesDelAnyo(int mes)
        {
            return (MesesDelAnyo)mes;
        }

        /// <summary>
        /// The variations of the kind among the worker's.
        /// </summary>
        protected IEnumerable<T> ObtenerIncidenciasIT<T>() where T : VariacionBaseDto
        {
            return Variaciones.OfType<T>();
        }
    }
}
