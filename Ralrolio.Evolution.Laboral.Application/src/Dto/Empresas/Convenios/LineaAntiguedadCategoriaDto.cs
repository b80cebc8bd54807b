/*
 * Bindable DTO for one LineaAntiguedadCategoria line: a period count and type, a calculation key,
 * an amount, category application settings and a list of included salary concepts. ClaveCalculo
 * drives two computed flags, so its setter also notifies them. The included concepts feed
 * AggregatesHasChanges.
 */
using System.Linq;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
	[MapFrom(typeof(LineaAntiguedadCategoria))]
	public class LineaAntiguedadCategoriaDto : BaseDto
	{
		#region Campos

        /// <summary>
        /// This field is non-nullable, so a new line starts at 0 periods, unlike the nullable
        /// fields below, which start unset.
        /// </summary>
        private int numeroPeriodos;
        private TipoPeriodoAntiguedad? tipoPeriodoAntiguedad;	
		private ClaveCalculoConceptoSalarial? claveCalculo;	
		private decimal? importe;
		private AplicarCategoria? aplicar;	
		private TipoCambioCategoria? tipoCambio;	        
		private ObservableCollection<ConceptoSalarialConvenioDto> conceptosIncluidos;

		#endregion


		#region Construcción

		public LineaAntiguedadCategoriaDto()
			: base()
		{
		    ConceptosIncluidos = new ObservableCollection<ConceptoSalarialConvenioDto>();
            // The handler is attached after the collection is created, so additions and removals
            // of included concepts reach the base class's NotifyCollectionChanged handler.
            ConceptosIncluidos.CollectionChanged += this.NotifyCollectionChanged;
		}

		#endregion

		#region Propiedades

        
        public int NumeroPeriodos
        {
            get { return numeroPeriodos; }
            set
            {
                if (value == numeroPeriodos)
                    return;

                numeroPeriodos = value;
                NotifyOfPropertyChange(() => NumeroPeriodos);
            }
        }
        public TipoPeriodoAntiguedad? TipoPeriodoAntiguedad
        {
            get { return tipoPeriodoAntiguedad; }
            set
            {
                if (value == tipoPeriodoAntiguedad)
                    return;

                tipoPeriodoAntiguedad = value;
                NotifyOfPropertyChange(() => TipoPeriodoAntiguedad);
            }
        }
		public ClaveCalculoConceptoSalarial? ClaveCalculo
		{
			get { return claveCalculo; }
			set
			{
				if (value == claveCalculo)
					return;

				claveCalculo = value;
				NotifyOfPropertyChange(() => ClaveCalculo);
                // Both computed properties read ClaveCalculo and have no setters, so bound views
                // refresh them only through these extra notifications. Without them the enabled
                // and percentage state would go stale.
                NotifyOfPropertyChange(() => ConceptosSalarialesIncluidosEnabled);
                NotifyOfPropertyChange(() => ImporteIsPorcentaje);
			}
		}
        public ObservableCollection<ConceptoSalarialConvenioDto> ConceptosIncluidos
		{
            get { return conceptosIncluidos; }
			set
			{
                if (value == conceptosIncluidos)
                    return;

                conceptosIncluidos = value;
                NotifyOfPropertyChange(() => ConceptosIncluidos);
			}
		}
        public decimal? Importe
		{
			get { return importe; }
			set
			{
				if (value == importe)
					return;

				importe = value;
				NotifyOfPropertyChange(() => Importe);
			}
		}
        public AplicarCategoria? Aplicar
		{
			get { return aplicar; }
			set
			{
				if (value == aplicar)
					return;

				aplicar = value;
				NotifyOfPropertyChange(() => Aplicar);
			}
		}
		public TipoCambioCategoria? TipoCambio
		{
			get { return tipoCambio; }
			set
			{
				if (value == tipoCambio)
					return;

				tipoCambio = value;
				NotifyOfPropertyChange(() => TipoCambio);
			}
		}
        
        #endregion

        #region Calculada

		public bool ConceptosSalarialesIncluidosEnabled
		{
            // True for PorcentajeSumaConceptos or SumaConceptos; with ClaveCalculo null, both
            // comparisons are false. Example: SumaConceptos gives true here but false for
            // ImporteIsPorcentaje.
            get { return ClaveCalculo == ClaveCalculoConceptoSalarial.PorcentajeSumaConceptos || ClaveCalculo == ClaveCalculoConceptoSalarial.SumaConceptos; }
		}
		public bool ImporteIsPorcentaje
		{
            // A subset of the previous flag: only PorcentajeSumaConceptos marks Importe as a
            // percentage.
            get { return ClaveCalculo == ClaveCalculoConceptoSalarial.PorcentajeSumaConceptos; }
		}
        #endregion


		public override string ToString()
		{
            // Makes three TranslateLabel calls: two fixed label keys, plus the period type's enum
            // name used as a key. For example, NumeroPeriodos 3 renders as the translated
            // NumeroPeriodos label, then ": 3 - ", then the translated TipoPeriodoAntiguedad label
            // and the translated type value.
            return string.Format("{0}: {1} - {2}: {3}", Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NumeroPeriodos"), NumeroPeriodos, Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("TipoPeriodoAntiguedad"), Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel(TipoPeriodoAntiguedad.ToString()));
		}

        public override bool AggregatesHasChanges
        {
            get
            {
                // Any stops at the first included concept that reports HasChangesWithAggregates;
                // an empty list yields false.
                return ConceptosIncluidos.Any(x => x.HasChangesWithAggregates);
            }
        }
	}
}
