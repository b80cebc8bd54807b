/*
 * Extends the agreement list entry with the company agreement detail, an optional centre id, the
 * Social Security agreement and an optional master agreement id. The With methods set fields
 * directly and return the instance for chaining. AggregatesHasChanges reports pending changes held
 * in the company agreement.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    [MapFrom(typeof(Convenio))]
    public class ConvenioEmpresaListDto : ConvenioListDto
    {
        [DataMember]
        private ConvenioEmpresaDto convenioEmpresa;
        private int? convenioMaestroId;

        public ConvenioEmpresaListDto()
        {
        }

        public ConvenioEmpresaDto ConvenioEmpresa
        {
            get { return convenioEmpresa; }
            set
            {
                if (value != convenioEmpresa)
                {
                    convenioEmpresa = value;
                    NotifyOfPropertyChange(() => ConvenioEmpresa);
                }
            }
        }

        [DataMember]
        public int? CentroId { get; set; }

        /// <summary>
        /// The Social Security agreement code the company agreement stands for.
        /// </summary>
        [DataMember]
        public ConvenioSeguridadSocialDto ConvenioSeguridadSocial { get; set; }

        [DataMember]
        public int? ConvenioMaestroId
        {
            get { return convenioMaestroId; }
            set { convenioMaestroId = value; }
        }

        /// <summary>
        /// Writes the field directly and returns this typed as ConvenioListDto, so chained calls
        /// see the base type and no change notification is raised.
        /// </summary>
        public ConvenioListDto WithConvenioMaestroId(int cmId)
        {
            convenioMaestroId = cmId;
            return this;
        }

        public ConvenioListDto WithConvenioEmpresa(ConvenioEmpresaDto ce)
        {
            convenioEmpresa = ce;
            return this;
        }

        /// <summary>
        /// True only when a company agreement is attached and reports changes including its
        /// aggregates; with none attached it is false.
        /// </summary>
        public override bool AggregatesHasChanges
        {
            get
            {
                return (ConvenioEmpresa != null && ConvenioEmpresa.HasChangesWithAggregates);
            }
        }
    }
}
