/*
 * Backs the extra-pay and holidays tab of a worker's record. It holds the record and the currently
 * selected extra payment, which starts at the record's first one. It also builds the dictionaries
 * the view's selectors bind to. ClavesCalculoConceptoSalarial is supplied by the caller and also
 * serves as the label source for the holiday variant. The other dictionaries are built anew on
 * every read from translated enum values.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using System.Linq;
using Ralrolio.Core.Presentation.BaseViewModel;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public class EditTrabajadorPagasExtraVacacionesViewModel : ToolbarEmptyViewModel, IEditTrabajadorPagasExtraVacacionesViewModel
    {
        private PagaExtraTrabajadorDto selectedPagaExtra;
        private readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();

        /// <summary>
        /// The supplied dictionary must contain Ninguno and Importe, since
        /// ClavesCalculoConceptoSalarialVacaciones indexes both.
        /// </summary>
        public EditTrabajadorPagasExtraVacacionesViewModel(FichaDto selectedFicha,
            Dictionary<ClaveCalculoConceptoSalarial, string> clavesCalculoConceptoSalarial)
        {
            DisplayName = Labels.PagasExtraVacaciones;

            SelectedFicha = selectedFicha;
            ClavesCalculoConceptoSalarial = clavesCalculoConceptoSalarial;

            // The first extra payment is selected, or null if the record has none; a null ficha
            // leaves nothing selected, and PagasExtra is expected to be non-null.
            if (SelectedFicha != null)
                SelectedPagaExtra = SelectedFicha.PagasExtra.FirstOrDefault();
        }

        public FichaDto SelectedFicha { get; set; }

        public PagaExtraTrabajadorDto SelectedPagaExtra
        {
            get { return selectedPagaExtra; }
            // Notifies on every assignment, even of the same payment.
            set
            {
                selectedPagaExtra = value;
                NotifyOfPropertyChange(() => SelectedPagaExtra);
            }
        }

        public Dictionary<ClaveCalculo, string> ClavesCalculo
        {
            // Built anew from the translated ClaveCalculo values on every read.
            get { return EnumExtensions.GetTranslatedValues<ClaveCalculo>("ClaveCalculo", false); }
        }

        public Dictionary<ClaveCalculoConceptoSalarial, string> ClavesCalculoConceptoSalarial { get; set; }

        /// <summary>
        /// A holiday-only subset holding just Ninguno and Importe, each with the label from
        /// ClavesCalculoConceptoSalarial. A missing key throws KeyNotFoundException.
        /// </summary>
        public Dictionary<ClaveCalculoConceptoSalarial, string> ClavesCalculoConceptoSalarialVacaciones
        {
            get
            {
                var returnValue = new Dictionary<ClaveCalculoConceptoSalarial, string>();

                var clavesCalculoConceptoSalarial = ClavesCalculoConceptoSalarial;
                returnValue.Add(ClaveCalculoConceptoSalarial.Ninguno, clavesCalculoConceptoSalarial[ClaveCalculoConceptoSalarial.Ninguno]);
                returnValue.Add(ClaveCalculoConceptoSalarial.Importe, clavesCalculoConceptoSalarial[ClaveCalculoConceptoSalarial.Importe]);

                return returnValue;
            }
        }
        /// <summary>
        /// Inverts the enum map so the translated label is the key and the value is a nullable
        /// enum. The first entry, labelled ValorCentro, maps to null. With two enum members the
        /// result has three entries, and two members sharing a label would make Add throw.
        /// </summary>
        public Dictionary<string, DistribucionPagasExtra?> DistribucionesPagasExtra
        {
            get
            {
                var values = EnumExtensions.GetTranslatedValues<DistribucionPagasExtra>(false);

                var returnData = new Dictionary<string, DistribucionPagasExtra?>()
                {
                    { Labels.ValorCentro, null }
                };

                foreach (var value in values)
                {
                    returnData.Add(value.Value, value.Key);
                }

                return returnData;
            }
        }
    }
}
