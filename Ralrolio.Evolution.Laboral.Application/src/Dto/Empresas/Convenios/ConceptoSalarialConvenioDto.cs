/*
 * Adds a nullable external web code to the salary-concept DTO. Clone builds an empty instance,
 * passes it and this one to DtoEntityPropertyReplicator.CopyPropertyValuesFromDto, keeps the
 * returned object and then assigns the L-key sub-key.
 */
#region

using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    #region Using Directives

    using Core.Domain.Entities;

    #endregion

    [MapFrom(typeof(ConceptoSalarialConvenio))]
    public class ConceptoSalarialConvenioDto : ConceptoSalarialDto
    {
        #region Constructors

        public ConceptoSalarialConvenioDto()
        {
        }

        #endregion

        #region Properties
        public int? CodigoWebExterno { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Clonador de conceptos salariales
        /// </summary>
        /// <returns></returns>
        public ConceptoSalarialConvenioDto Clone()
        {
            var clon = new ConceptoSalarialConvenioDto();
            clon = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(clon, this, true);
            // The clone receives the same sub-key object reference, not a copy. Assigning through
            // the property setter also sets TributaIRPFEnEspecie to false on the clone whenever
            // the sub-key is non-null.
            clon.OtrasRetribucionesClaveL = OtrasRetribucionesClaveL;
            return clon;
        }

        #endregion
    }
}
