/*
 * Bindable DTO mapped from DatosAntiguedad that holds an optional PeriodoCambioAntiguedad, an
 * optional AplicarDeFormaAutomatica flag and a list of LineaAntiguedadCategoriaDto lines. Each
 * setter raises change notification only when the value actually differs. AggregatesHasChanges
 * reports changes found in the nested lines.
 */
using System.Linq;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;


namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
	[MapFrom(typeof(DatosAntiguedad))]
	public class DatosAntiguedadDto : BaseDto
	{
		#region Campos

		private PeriodoCambioAntiguedad? periodoCambioAntiguedad;	
		private bool? aplicarDeFormaAutomatica;
        private ObservableCollection<LineaAntiguedadCategoriaDto> lineas;

		#endregion


		#region Construcción
        
		public DatosAntiguedadDto()
            : base()
		{
            Lineas = new ObservableCollection<LineaAntiguedadCategoriaDto>();
            // The collection is created first and the handler attached after it, so every later
            // add or remove on this instance reaches the base class's NotifyCollectionChanged
            // handler.
            Lineas.CollectionChanged += this.NotifyCollectionChanged;
		}

		#endregion

		#region Propiedades


		public PeriodoCambioAntiguedad? PeriodoCambioAntiguedad
		{
			get { return periodoCambioAntiguedad; }
			set
			{
				// Lifted comparison on the nullable enum: null equals null, so clearing a value
				// that is already unset raises no notification.
				if (value == periodoCambioAntiguedad)
					return;

				periodoCambioAntiguedad = value;
				NotifyOfPropertyChange(() => PeriodoCambioAntiguedad);
			}
		}
        public bool? AplicarDeFormaAutomatica
        {
            get { return aplicarDeFormaAutomatica; }
            set
            {
                if (value == aplicarDeFormaAutomatica)
                    return;

                aplicarDeFormaAutomatica = value;
                NotifyOfPropertyChange(() => AplicarDeFormaAutomatica);
            }
        }
        public ObservableCollection<LineaAntiguedadCategoriaDto> Lineas
        {
            get { return lineas; }
            set
            {
                if (value == lineas)
                    return;

                lineas = value;
                NotifyOfPropertyChange(() => Lineas);
            }
        }

        #endregion


        public override bool AggregatesHasChanges
        {
            get
            {
                // Guarded against a null list. An empty list yields false, and Any stops at the
                // first line whose HasChangesWithAggregates is true.
                return Lineas != null && Lineas.Any(x => x.HasChangesWithAggregates);
            }
        }
    }
}
