/*
 * Data-contract enum, values 0 to 6, choosing how an IT period is discounted: not at all, by
 * percentage, in full, by whole days, two day variants tagged 60 and 75, or by an informed
 * percentage.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    [DataContract]
    public enum TipoDescuentoIt
    {
        [EnumMember]
        NoDescuenta = 0,
        
        [EnumMember]
        DescuentaSegunPorcentaje = 1,
        
        [EnumMember]
        DescuentaCompleto = 2,
        
        [EnumMember]
        DescuentaDiasCompletos = 3,
        
        [EnumMember]
        DescuentaDias60 = 4,
        
        [EnumMember]
        DescuentaDias75 = 5,

        [EnumMember]
        DescuentaPorPorcentajeInformado = 6
    }
}
