/*
 * Declares one operation that copies calendars from a source year to a target year and reports the
 * outcome as a bool; sobreescribir defaults to false.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas
{
    public interface IActualizarDatosEjercicioService : ITransientDependency
    {
        bool CopiarCalendariosParaAnyo(int anyoOrigen, int anyoDestino, bool sobreescribir = false);
    }
}
