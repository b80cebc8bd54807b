/*
 * Contract for a screen that reads a calculation file and shows its detail.
 */
using System.Xml.XPath;
using Caliburn.Micro;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Siltra
{
    public interface ILecturaFicheroCalculoDetalleViewModel : IScreen
    {
        /// <summary>
        /// Takes an autorizadoSistemaRedId value with the file DTO and returns nothing, so any
        /// result has to surface through the screen's own state.
        /// </summary>
        void LeerFichero(int autorizadoSistemaRedId,FicheroCalculoDto ficheroCalculoDto);
    }
}
