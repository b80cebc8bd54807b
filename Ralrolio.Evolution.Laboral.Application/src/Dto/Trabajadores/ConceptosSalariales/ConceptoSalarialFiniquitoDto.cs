/*
 * Holds one salary concept line, mapped from ConceptoSalarialTrabajador, and notifies on change
 * for binding. The master concept is the source of two read-only texts, a code and a description.
 * Its setter notifies all three names, so bound views of the derived texts refresh together.
 * ClaveCalculo also feeds a translated description, built from a resource key that combines a
 * fixed prefix with the enum value's name. Every setter returns early when the value is unchanged,
 * so assigning the same value raises nothing.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales
{
    [MapFrom(typeof(ConceptoSalarialTrabajador))]
    public class ConceptoSalarialFiniquitoDto : BaseDto
    {
        #region Properties

        private ConceptoSalarialDto conceptoSalarialMaestro;
        public ConceptoSalarialDto ConceptoSalarialMaestro
        {
            get { return conceptoSalarialMaestro; }
            set
            {
                // Uses the static object.Equals, which handles null on either side and otherwise
                // calls the type's Equals. Only a real change reaches the notifications below.
                if (Equals(value, conceptoSalarialMaestro)) return;
                conceptoSalarialMaestro = value;
                NotifyOfPropertyChange(() => ConceptoSalarialMaestro);
                NotifyOfPropertyChange(() => CodigoConceptoSalarial);
                NotifyOfPropertyChange(() => DescripcionConceptoSalarial);
            }
        }

        /// <summary>
        /// Empty string when there is no master concept. Otherwise the master's Codigo is converted
        /// with ToString.
        /// </summary>
        public string CodigoConceptoSalarial
        {
            get
            {
                if (ConceptoSalarialMaestro == null)
                {
                    return string.Empty;
                }
                return ConceptoSalarialMaestro.Codigo.ToString();
            }
        }

        public string DescripcionConceptoSalarial
        {
            get
            {
                if (ConceptoSalarialMaestro == null)
                {
                    return string.Empty;
                }
                return ConceptoSalarialMaestro.Descripcion;
            }
        }

        /// <summary>
        /// Null means no calculation key has been chosen, and ClaveCalculoDescripcion then returns
        /// an empty string.
        /// </summary>
        private ClaveCalculoConceptoSalarial? claveCalculo;
        public ClaveCalculoConceptoSalarial? ClaveCalculo
        {
            get { return claveCalculo; }
            set
            {
                // Lifted == on the nullable enum: null equals null, and null never equals a value.
                if (value == claveCalculo) return;
                claveCalculo = value;
                NotifyOfPropertyChange(() => ClaveCalculo);
                // ClaveCalculoDescripcion depends on this value, so it is notified along with it.
                NotifyOfPropertyChange(() => ClaveCalculoDescripcion);

            }
        }

        public string ClaveCalculoDescripcion
        {
            get
            {
                if (ClaveCalculo.HasValue)
                {
                    // Concatenating the nullable enum appends its ToString(), normally the member
                    // name. A member named Fijo would look up the key
                    // "ClaveCalculoConceptoSalarialFijo". A value with no named member appends its
                    // number instead.
                    return ResourceProviderFactory.TranslateLabel("ClaveCalculoConceptoSalarial" + ClaveCalculo);
                }
                return string.Empty;
            }
        }

        private decimal importe;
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

        private decimal? importeReducido;
        public decimal? ImporteReducido
        {
            // Yields the same value as the field, and null stays null. The conditional just builds
            // an equal nullable.
            get { return importeReducido.HasValue ? new decimal?(importeReducido.Value) : new decimal?(); }
            set
            {
                if (value == importeReducido) return;
                importeReducido = value;
                NotifyOfPropertyChange(() => ImporteReducido);
            }
        }

        /// <summary>
        /// Nullable, so an amount that is absent (null) stays distinct from 0.
        /// </summary>
        private decimal? importeAnual;
        public decimal? ImporteAnual
        {
            get { return importeAnual; }
            set
            {
                if (value == importeAnual) return;
                importeAnual = value;
                NotifyOfPropertyChange(() => ImporteAnual);
            }
        }

        #endregion
    }
}
