using System.Runtime.Serialization;
using DevExpress.Xpf.Editors.Validation;
using GemBox.Spreadsheet;
using Microsoft.Win32;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Remesas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Admin.CuentasCotizacion;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Admin.CuentasCotizacion;
using Ralrolio.Evolution.Presentation.WPF.ProcessWindows;
using Ralrolio.Evolution.Presentation.WPF.Views.Admin.Archivos;
using Ralrolio.Evolution.Presentation.WPF.Views.Maestros.Consultas;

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
