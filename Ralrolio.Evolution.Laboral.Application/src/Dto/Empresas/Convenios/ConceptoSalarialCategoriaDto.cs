/*
 * Represents one salary concept assigned to a category, with its calculation key, amount, optional
 * formula and a collection of further concepts of this same type, which lets concepts nest. The
 * constructor guarantees a non-null concept and an empty associated list. The derived properties
 * CodigoConceptoSalarial, DescripcionConceptoSalarial, IsFormula and
 * ConceptosSalarialesAsociadosEnabled read from ConceptoSalarial or ClaveCalculo, so the setters
 * of those two raise the notifications for the derived names.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    [MapFrom(typeof(ConceptoSalarialCategoria))]
    public class ConceptoSalarialCategoriaDto : BaseDto, IConceptoSalarialWithConceptosAsociados<ConceptoSalarialCategoriaDto>
    {
        private ConceptoSalarialDto conceptoSalarial;
        private ClaveCalculoConceptoSalarial claveCalculo;
        private decimal importe;
        private FormulaDto formula;
        private ObservableCollection<ConceptoSalarialCategoriaDto> conceptosAsociados;

        public ConceptoSalarialCategoriaDto()
        {
            ConceptoSalarial = new ConceptoSalarialDto();
            ConceptosAsociados = new ObservableCollection<ConceptoSalarialCategoriaDto>();
        }

        public ConceptoSalarialDto ConceptoSalarial
        {
            get { return conceptoSalarial; }
            set
            {
                // A null assignment is ignored, so the previous concept, initially the empty one
                // from the constructor, stays in place; the notifications go to the code and
                // description properties derived from it.
                if (Equals(value, conceptoSalarial) || value == null) return;
                conceptoSalarial = value;
                NotifyOfPropertyChange(() => CodigoConceptoSalarial);
                NotifyOfPropertyChange(() => DescripcionConceptoSalarial);
            }
        }

        public string CodigoConceptoSalarial
        {
            get
            {
                if (ConceptoSalarial == null)
                {
                    return string.Empty;
                }
                return ConceptoSalarial.Codigo.ToString();
            }
        }

        public string DescripcionConceptoSalarial
        {
            get
            {
                if (ConceptoSalarial == null)
                {
                    return string.Empty;
                }
                return ConceptoSalarial.Descripcion;
            }
        }

        public ClaveCalculoConceptoSalarial ClaveCalculo
        {
            get { return claveCalculo; }
            set
            {
                if (value == claveCalculo) return;
                claveCalculo = value;
                NotifyOfPropertyChange(() => ClaveCalculo);
                NotifyOfPropertyChange(() => ConceptosSalarialesAsociadosEnabled);
                NotifyOfPropertyChange(() => IsFormula);
            }
        }

        /// <summary>
        /// The attribute names IsFormula, which is true only when ClaveCalculo is Formula, and
        /// takes its message from the FormulaRequired resource.
        /// </summary>
        [RequiredIfPropertyEqualsTo("IsFormula", true, ErrorMessageResourceName = "FormulaRequired")]
        public FormulaDto Formula
        {
            get
            {
                return formula;
            }
            set
            {
                if (value != formula)
                {
                    formula = value;
                    NotifyOfPropertyChange(() => Formula);
                }
            }
        }

        public bool IsFormula
        {
            get
            {
                return ClaveCalculo == ClaveCalculoConceptoSalarial.Formula;
            }
        }

        public decimal Importe
        {
            get { return importe; }
            set
            {
                if (value == importe) return;
                importe = value;
                NotifyOfPropertyChange(() => Importe);
            }
        }

        public decimal? ImporteNullable
        {
            // The implicit decimal to decimal? conversion means this never returns null: after
            // assigning null, Importe becomes 0 and reading back gives 0.
            get { return Importe; }
            set
            {
                if (value == null)
                {
                    Importe = 0;
                }
                else
                {
                    Importe = value.Value;
                }
                // This notification fires on every assignment, even an unchanged one, while
                // Importe notifies only when the amount actually changes.
                NotifyOfPropertyChange(() => ImporteNullable);
            }
        }

        public ObservableCollection<ConceptoSalarialCategoriaDto> ConceptosAsociados
        {
            get => conceptosAsociados;
            set => conceptosAsociados = value;
        }

        public bool ConceptosSalarialesAsociadosEnabled
        {
            get
            {
                // True only for Media and Suma; Formula or any other key gives false.
                return ClaveCalculo == ClaveCalculoConceptoSalarial.Media
                       || ClaveCalculo == ClaveCalculoConceptoSalarial.Suma;
            }
        }

        public override string ToString()
        {
            // Delegates to ConceptoSalarial's ToString, with an empty string if no concept is set.
            if (ConceptoSalarial == null)
            {
                return string.Empty;
            }
            return ConceptoSalarial.ToString();
        }
    }
}
