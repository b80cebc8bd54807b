/*
 * Serializable entity holding only a code and a description; Convenio links to one through
 * ConvenioSeguridadSocial and WithConvenioSeguridadSocial.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    [DataContract]
    public class ConvenioSeguridadSocial : Entity
    {
        [DataMember]
        public string Codigo { get; set; }
        
        [DataMember]
        public string Descripcion { get; set; }
    }
}
