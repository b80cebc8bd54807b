/*
 * Holds, for one category identified by year, code and description (passed to the base class),
 * three salary concept rows to compare side by side: the master agreement's, the centre
 * agreement's and the new agreement's. The three row properties are plain fields that raise no
 * change notification, and any of them may be null.
 */
using System;
using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios{
    public class ConceptoSalarialCategoriaComparableDto: CategoriaComparableListDto {
        private ConceptoSalarialCategoriaComparableListDto conceptoSalarialCategoriaConvenioMaestro;
        private ConceptoSalarialCategoriaComparableListDto conceptoSalarialCategoriaConvenioCentro;
        private ConceptoSalarialCategoriaComparableListDto conceptoSalarialCategoriaConvenioNuevo;

        /// <summary>
        /// The constructor only forwards its arguments to the base, so all three rows stay null
        /// until assigned.
        /// </summary>
        public ConceptoSalarialCategoriaComparableDto(Int32 anyo, Int32 codigo, string descripcion) : base(anyo, codigo, descripcion) {
        }

        public ConceptoSalarialCategoriaComparableListDto ConceptoSalarialCategoriaConvenioMaestro {
            get { return conceptoSalarialCategoriaConvenioMaestro; }
            set { conceptoSalarialCategoriaConvenioMaestro = value; }
        }

        public ConceptoSalarialCategoriaComparableListDto ConceptoSalarialCategoriaConvenioCentro {
            get { return conceptoSalarialCategoriaConvenioCentro; }
            set { conceptoSalarialCategoriaConvenioCentro = value; }
        }

        public ConceptoSalarialCategoriaComparableListDto ConceptoSalarialCategoriaConvenioNuevo {
            get { return conceptoSalarialCategoriaConvenioNuevo; }
            set { conceptoSalarialCategoriaConvenioNuevo = value; }
        }
    }

}
