/*
 * Pairs a salary concept with another concept it relates to, as a bindable row with an origin and
 * a related side. Each setter stores the value and raises change notification only when it differs
 * from the current one, so assigning the same value twice raises nothing.
 */
using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios {
    public class ConceptoSalarialConvenioRelacionDto: BaseDto {
        private ConceptoSalarialListDto conceptoOrigen;
        private ConceptoSalarialListDto conceptoRelacion;

        public ConceptoSalarialListDto ConceptoOrigen {
            get { return conceptoOrigen; }
            set {
                if (value != conceptoOrigen) {
                    conceptoOrigen = value;
                    NotifyOfPropertyChange("ConceptoOrigen");
                }
            }
        }

        public ConceptoSalarialListDto ConceptoRelacion {
            get { return conceptoRelacion; }
            set {
                if (value != conceptoRelacion) {
                    conceptoRelacion  = value;
                    NotifyOfPropertyChange("ConceptoRelacion");
                }
            }
        }
    }
}
