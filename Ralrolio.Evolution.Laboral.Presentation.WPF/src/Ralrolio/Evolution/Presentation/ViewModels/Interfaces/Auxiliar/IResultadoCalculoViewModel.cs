/*
 * An empty interface; implementers gain only this type, no members.
 */
namespace Ralrolio.Evolution.Presentation.ViewModels.Interfaces.Auxiliar
{
    public interface IResultadoCalculoViewModel
    {
    }
}
