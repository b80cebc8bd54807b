/*
 * Models one salary concept row in an agreement comparison: its code, description, calculation
 * key, amount, formula and a nested list of associated rows of the same type. ClaveCalculo,
 * Importe and Formula notify bound views only when their value changes, while code, description
 * and the list are plain properties. Setting ClaveCalculo also notifies the two flags computed
 * from it, which decide whether associated concepts apply and whether a formula is required.
 */
using System;
using System.Collections.ObjectModel;
using Ralrolio.Core.Infraestructure.Utils;
using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;


namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios {
    public class ConceptoSalarialCategoriaComparableListDto: BaseDto {
        private int codigoConcepto;
        private string descripcionConcepto;
        private ClaveCalculoConceptoSalarial? claveCalculo;
        private decimal? importe;
        private FormulaDto formula;
        private ObservableCollection<ConceptoSalarialCategoriaComparableListDto> conceptosAsociados;

        /// <summary>
        /// The associated list is hooked to the inherited NotifyCollectionChanged handler here, and
        /// a collection assigned later through the setter gets no such hook.
        /// </summary>
        public ConceptoSalarialCategoriaComparableListDto() {
            ConceptosAsociados = new ObservableCollection<ConceptoSalarialCategoriaComparableListDto>();
            ConceptosAsociados.CollectionChanged += NotifyCollectionChanged;
        }

        public Int32 CodigoConcepto {
            get { return codigoConcepto; }
            set { codigoConcepto = value; }
        }

        public string DescripcionConcepto {
            get { return descripcionConcepto; }
            set { descripcionConcepto = value; }
        }

        /// <summary>
        /// With code 12 and description Plus this gives "12 - Plus", the same text ToString
        /// returns, while a null description leaves "12 - ".
        /// </summary>
        public string CodigoDescripcionConcepto {
            get { return String.Format("{0} - {1}",CodigoConcepto,DescripcionConcepto); }
        }

        /// <summary>
        /// The row names a salary concept, so the agreement being made has it.
        /// </summary>
        public bool ExisteEnConvenio {
            get { return CodigoConcepto != 0; }
        }

        public ClaveCalculoConceptoSalarial? ClaveCalculo {
            get {
                return claveCalculo;
            }
            set {
                if (value != claveCalculo) {
                    claveCalculo = value;
                    NotifyOfPropertyChange("ClaveCalculo");
                    // These flags have no setters of their own, so without these calls a view
                    // bound to them would keep the old key's state.
                    NotifyOfPropertyChange(() => ConceptosSalarialesAsociadosEnabled);
                    NotifyOfPropertyChange(() => IsFormula);

                }
            }
        }

        public decimal? Importe {
            get {
                return importe.ValueOrNull();
            }
            set {
                // Nullable comparison: going from null to 0 counts as a change and notifies, while
                // setting the same amount again does nothing.
                if (value != importe) {
                    importe = value;
                    NotifyOfPropertyChange("Importe");

                }
            }
        }


        public ObservableCollection<ConceptoSalarialCategoriaComparableListDto> ConceptosAsociados {
            get { return conceptosAsociados; }
            set { conceptosAsociados = value; }
        }

        public override string ToString() {
            return String.Format("{0} - {1}", CodigoConcepto, DescripcionConcepto);
        }


        /// <summary>
        /// Linked items apply only to the Media and Suma keys, as on the category line. A null key gives false.
        /// </summary>
        public bool ConceptosSalarialesAsociadosEnabled {
            get { 
                return ClaveCalculo == ClaveCalculoConceptoSalarial.Media || ClaveCalculo == ClaveCalculoConceptoSalarial.Suma ;
            }
        }

        /// <summary>
        /// The formula is required only while IsFormula is true, so moving the key away from
        /// Formula lifts the requirement.
        /// </summary>
        [RequiredIfPropertyEqualsTo("IsFormula",true,ErrorMessageResourceName="FormulaRequired")]
        public FormulaDto Formula {
            get {
                return formula;
            }
            set {
                if (value != formula) {
                    formula = value;
                    NotifyOfPropertyChange("Formula");
                }
            }
        }

        public bool IsFormula {
            get {
                // A null key compares unequal to Formula, so it gives false.
                return ClaveCalculo != null && ClaveCalculo == ClaveCalculoConceptoSalarial.Formula;
            }

        }

    }

}
