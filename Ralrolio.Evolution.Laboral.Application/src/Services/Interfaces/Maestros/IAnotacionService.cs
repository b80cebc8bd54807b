/*
 * Declares the annotation service: the base service operations over AnotacionDto plus one method
 * that takes a whole list of annotations and returns nothing.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Core.Application.Interfaces;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IAnotacionService : IBaseService<AnotacionDto>
    {
        void LimpiarLineasVacias(IList<AnotacionDto> anotaciones);
    }
}
