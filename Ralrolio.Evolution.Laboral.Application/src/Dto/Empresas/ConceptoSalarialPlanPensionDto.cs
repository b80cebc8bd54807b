/*
 * Describes one salary concept within a pension plan. It holds which concept, how it is calculated
 * (ClaveCalculo), a fixed amount or a formula, the contribution type, and a nested list of further
 * plan concepts of the same type. Changing ClaveCalculo re-announces the flags derived from it
 * (IsFormula, IsFormulaOClaveJ and ConceptosSalarialesAsociadosEnabled) and clears Importe when
 * the key becomes Formula. Validation attributes require a concept and tie Formula to the formula
 * key. ImporteNullable adapts the non-nullable Importe for callers that work with nullable
 * decimals.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [MapFrom(typeof(ConceptoSalarialPlanPension))]
    public class ConceptoSalarialPlanPensionDto : BaseDto
    {
        #region CAMPOS
        [DataMember]
        private ConceptoSalarialDto conceptoSalarial;
        [DataMember]
        private ClaveCalculoConceptoSalarial claveCalculo;
        [DataMember]
        private decimal importe;
        [DataMember]
        private FormulaDto formula;
        [DataMember]
        private TipoAportacionPlanPensionEnum tipoAportacion;

        [DataMember]
        private ObservableCollection<ConceptoSalarialPlanPensionDto> conceptosAsociados;
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Starts with a fresh ConceptoSalarialDto and an empty associated list, so neither is null
        /// after construction.
        /// </summary>
        public ConceptoSalarialPlanPensionDto()
        {
            conceptoSalarial = new ConceptoSalarialDto();
            conceptosAsociados = new ObservableCollection<ConceptoSalarialPlanPensionDto>();
        }

        #endregion

        #region PROPIEDADES
        public TipoAportacionPlanPensionEnum TipoAportacion
        {
            get { return tipoAportacion; }
            set
            {
                if (tipoAportacion != value)
                {
                    tipoAportacion = value;
                    NotifyOfPropertyChange("TipoAportacion");
                }
            }
        }

        [IsRequired]
        public ConceptoSalarialDto ConceptoSalarial
        {
            get { return conceptoSalarial; }
            set
            {
                // Null and equal values are ignored, so this setter can never make the concept
                // null. On a change, the code and description read from the concept are
                // re-announced.
                if (Equals(value, conceptoSalarial) || value == null)
                    return;

                conceptoSalarial = value;
                NotifyOfPropertyChange(() => CodigoConceptoSalarial);
                NotifyOfPropertyChange(() => DescripcionConceptoSalarial);
            }
        }

        public string CodigoConceptoSalarial
        {
            // Gives an empty string when there is no concept, and otherwise the concept's code
            // converted with ToString.
            get { return ConceptoSalarial == null ? string.Empty : ConceptoSalarial.Codigo.ToString(); }
        }

        public string DescripcionConceptoSalarial
        {
            get { return ConceptoSalarial == null ? string.Empty : ConceptoSalarial.Descripcion; }
        }

        public ClaveCalculoConceptoSalarial ClaveCalculo
        {
            get { return claveCalculo; }
            set
            {
                if (value == claveCalculo)
                    return;

                claveCalculo = value;
                NotifyOfPropertyChange("ClaveCalculo");
                // The three flags are computed from ClaveCalculo, so they must be announced here
                // or bound views keep stale values.
                NotifyOfPropertyChange(() => ConceptosSalarialesAsociadosEnabled);
                NotifyOfPropertyChange(() => IsFormula);
                NotifyOfPropertyChange(() => IsFormulaOClaveJ);
                // Switching to Formula drops any fixed amount. Going through the Importe property
                // sets it to 0 and notifies only if it was not already 0.
                if (IsFormula)
                {
                    Importe = 0;
                }
            }
        }

        /// <summary>
        /// Required only while IsFormula is true, so with any other key a missing formula passes
        /// validation.
        /// </summary>
        [RequiredIfPropertyEqualsTo("IsFormula", true, ErrorMessageResourceName = "FormulaRequired")]
        public FormulaDto Formula
        {
            get { return formula; }
            set
            {
                if (value != formula)
                {
                    formula = value;
                    NotifyOfPropertyChange("Formula");
                }
            }
        }

        public bool IsFormula
        {
            get { return ClaveCalculo == ClaveCalculoConceptoSalarial.Formula; }
        }

        public bool IsFormulaOClaveJ
        {
            get { return ClaveCalculo == ClaveCalculoConceptoSalarial.Formula || ClaveCalculo == ClaveCalculoConceptoSalarial.J; }
        }

        public decimal Importe
        {
            get { return importe; }
            set
            {
                if (value == importe)
                    return;

                importe = value;
                NotifyOfPropertyChange("Importe");
            }
        }

        public decimal? ImporteNullable
        {
            get { return Importe; }
            set
            {
                // Null is stored as 0, so the getter never returns null. ImporteNullable is
                // notified on every set, even when Importe itself did not change.
                if (value is null)
                {
                    Importe = 0;
                }
                else
                {
                    Importe = (decimal)value;
                }
                NotifyOfPropertyChange("ImporteNullable");
            }
        }

        public ObservableCollection<ConceptoSalarialPlanPensionDto> ConceptosAsociados
        {
            get { return conceptosAsociados; }
            set
            {
                if (value != conceptosAsociados)
                {
                    conceptosAsociados = value;
                    NotifyOfPropertyChange("ConceptosAsociados");
                }
            }
        }

        /// <summary>
        /// True only for keys P and S; with any other key the associated concepts are reported as
        /// not enabled.
        /// </summary>
        public bool ConceptosSalarialesAsociadosEnabled
        {
            get { return ClaveCalculo == ClaveCalculoConceptoSalarial.P || ClaveCalculo == ClaveCalculoConceptoSalarial.S;  }
        }

        #endregion

        /// <summary>
        /// Falls back to an empty string when no concept is held.
        /// </summary>
        public override string ToString()
        {
            return ConceptoSalarial == null ? string.Empty : ConceptoSalarial.ToString();
        }
    }
}
