/*
 * Builds AcumuladoIRPF entities, either empty or keyed by year, month, worker id and ficha id,
 * with the Trabajador reference attached alongside its id.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores
{
    public class AcumuladoIRPFFactory
    {

        public static AcumuladoIRPF CreateAcumuladoIRPF()
        {
            return new AcumuladoIRPF();
        }

        /// <summary>
        /// Both idTrabajador and trabajador are stored as given, and nothing checks that they refer
        /// to the same worker.
        /// </summary>
        public static AcumuladoIRPF CreateAcumuladoIRPF(int anyo, int mes, int idTrabajador,
            int idFicha, Trabajador trabajador)
        {
            return new AcumuladoIRPF
            {
                Anyo = anyo,
                Mes = mes,
                IdTrabajador = idTrabajador,
                Trabajador = trabajador,
                IdFicha = idFicha

            };
        }
    }
}
