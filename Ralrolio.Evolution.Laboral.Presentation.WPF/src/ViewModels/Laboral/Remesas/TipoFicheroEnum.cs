using System.Runtime.Serialization;
using Microsoft.Win32;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Remesas
{
    /// <summary>
    /// Define el tipo de fichero a generar, ya sea el XLS o el XML
    /// </summary>
    [DataContract]
    public enum TipoFicheroEnum
    {
        /// <summary>
        /// Marked for data contract serialization, which writes members by name. Renaming a member
        /// breaks stored or exchanged values, and the explicit numbers keep integer casts stable if
        /// members are reordered.
        /// </summary>
        [EnumMember]
        TipoFichero_ListadoTransferencia = 0,
        [EnumMember]
        TipoFichero_FicheroXMLTransferencia = 1,
    }
    
}
