/*
 * Declares callback signatures reporting a payroll or IRPF calculation's message and success flag.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Delegates.Nominas
{
    public class NominasServiceDelegates
    {
        public delegate void NominaCalculada(string mensaje, bool resultado);

        public delegate void IRPFCalculado(string mensaje, bool resultado);
    }
}
