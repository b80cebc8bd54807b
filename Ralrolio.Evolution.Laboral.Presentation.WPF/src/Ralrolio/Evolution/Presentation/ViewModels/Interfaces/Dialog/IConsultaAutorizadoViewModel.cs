using System.Windows.Forms;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Presentation.ViewModels.Interfaces.Dialog
{
    /// <summary>
    /// The dialog asking the data of an authorised party's query: the company's account code,
    /// the worker's affiliation number and document type.
    /// </summary>
    public interface IConsultaAutorizadoViewModel
    {
        DialogResult DialogResult { get; }

        string CCCEmpresa { get; }

        string NAFTrabajador { get; }

        TipoDocumentoNifEnum? TipoDocumento { get; }
    }
}
