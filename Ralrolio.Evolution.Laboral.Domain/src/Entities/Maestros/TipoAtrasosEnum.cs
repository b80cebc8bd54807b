using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor del tipo de atrasos que se desean eliminar
    /// </summary>
    [DataContract]
    public enum TipoAtrasosEnum
    {
        /// <summary>
        /// Kind of arrears to remove; 0 is also the default value.
        /// </summary>
        [EnumMember]
        AtrasosConvenio =0,
      
        [EnumMember]
        AtrasosIPC =1,

        /// <summary>
        /// Numbers 0 to 2 are persisted and must not be reordered.
        /// </summary>
        [EnumMember]
        AtrasosEmpresa=2

    }
}
