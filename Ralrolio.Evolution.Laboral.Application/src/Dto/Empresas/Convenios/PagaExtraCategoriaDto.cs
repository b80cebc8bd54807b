/*
 * Bindable DTO mapped from PagaExtraCategoria: which PagaExtra applies, its ClaveCalculo, and the
 * Importe and ImporteProrrata amounts. The ClaveCalculo setter keeps the amounts in step with the
 * chosen key, and Importe's validation attribute refers back to ClaveCalculo.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
	[MapFrom(typeof(PagaExtraCategoria))]
	public class PagaExtraCategoriaDto : BaseDto
    {
		#region Campos

		private PagaExtraDto pagaExtra;
		private ClaveCalculo? claveCalculo;
		private decimal? importe;
		private decimal? importeProrrata;

		#endregion


		#region Construcción

        public PagaExtraCategoriaDto()
			: base()
		{
		}

		#endregion

		#region Propiedades


        [IsRequired]
		public PagaExtraDto PagaExtra
		{
			get { return pagaExtra; }
			set
			{
				// The static object.Equals copes with null on either side and defers to the type's
				// Equals, so assigning an equal instance raises no notification.
				if (Equals(value, pagaExtra))
					return;

				pagaExtra = value;
				NotifyOfPropertyChange(() => PagaExtra);
			}
		}
        
		public ClaveCalculo? ClaveCalculo
		{
			get { return claveCalculo; }
			set
			{
				if (value == claveCalculo)
					return;

				claveCalculo = value;
				NotifyOfPropertyChange(() => ClaveCalculo);

				//Prorrato
				if (ClaveCalculo == Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra.ClaveCalculo.SumaMensualProrrata)
				{
					// This runs after ClaveCalculo is stored and notified. The 0 goes through the
					// Importe setter, so it notifies only if Importe was not already 0.
					Importe = 0;
				}

                if (!ClaveCalculo.HasValue)
                {
                    // Clearing the key also clears both amounts through their setters, and each
                    // notifies only if it held a value.
                    Importe = null;
                    ImporteProrrata = null;
                }
			}
		}
		[RequiredIfPropertyNotNull("ClaveCalculo", "DebeIndicarImportePagaExtra")]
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
		public decimal? ImporteProrrata
		{
			get { return importeProrrata; }
			set
			{
				if (value == importeProrrata)
					return;

				importeProrrata = value;
				NotifyOfPropertyChange(() => ImporteProrrata);
			}
		}
		#endregion
		

		public override string ToString()
		{
			// Falls back to an empty string when no PagaExtra is set.
			return PagaExtra != null ? PagaExtra.ToString() : string.Empty;
		}
    }
}
