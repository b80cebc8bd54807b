/*
 * Message categories as a data-contract enum numbered 0 to 7, split between entity kinds such as
 * worker, company, centre, agreement and concept, and document or variable-concept kinds.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    [DataContract]
    public enum TipoMensajeEnum
    {
        [EnumMember]
        Trabajador = 0,

        [EnumMember]
        Empresa = 1,

        [EnumMember]
        Centro = 2,

        [EnumMember]
        Convenio = 3,

        [EnumMember]
        Concepto = 4,

        [EnumMember]
        DocumentoTrabajador = 5,

        [EnumMember]
        DocumentoEmpresa = 6,

        [EnumMember]
        ConceptosVariables = 7
    }
}
