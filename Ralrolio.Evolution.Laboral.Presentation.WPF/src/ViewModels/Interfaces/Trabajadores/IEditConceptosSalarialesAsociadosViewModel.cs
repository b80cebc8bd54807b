/*
 * Contract for editing the salary concepts linked to a worker, exposing the item being edited and
 * the worker's concept data.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores
{
    public interface IEditConceptosSalarialesAsociadosViewModel
    {
        ConceptoSalarialTrabajadorDto ConceptoSalarialTrabajador { get; }
        /// <summary>
        /// Both getters only.
        /// </summary>
        DatosConceptosSalarialesTrabajadorDto DatosConceptosSalarialesTrabajador { get; }
    }
}
