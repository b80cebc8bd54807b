/*
 * Contract for editing one worker's salary concept alongside a matching ConceptoSalarialCentro
 * concept.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores
{
    public interface IEditConceptoSalarialTrabajadorViewModel
    {
        ConceptoSalarialTrabajadorDto ConceptoSalarialTrabajador { get; set; }
        /// <summary>
        /// Both properties have setters, so callers can replace either object instead of only
        /// reading it.
        /// </summary>
        ConceptoSalarialDto ConceptoSalarialCentro { get; set; }
    }
}
