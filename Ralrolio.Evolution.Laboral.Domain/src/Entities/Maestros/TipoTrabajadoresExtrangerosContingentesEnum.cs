using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor de tipo de trabajadores extranjeros contingentes
    /// </summary>
    [DataContract]
    public enum TipoTrabajadoresExtrangerosContingentesEnum
    {
        /// <summary>
        /// No comunitario
        /// </summary>
        [EnumMember]
        TrabajadorNOComunitario=1,

        /// <summary>
        /// Comunitario
        /// </summary>
        [EnumMember]
        TrabajadorComunitario=2,
        ContigenteAnual = 3,
        ExcepcionMayo2011 = 4,
        ExtranjeroNoResidenteAltaIrregular = 5,
        ExtranjeroNoResidenteCotizacionOrdinaria = 6,
    }
    
}
