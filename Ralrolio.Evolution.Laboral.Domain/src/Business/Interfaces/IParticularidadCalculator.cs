/*
 * Internal contract whose single Aplica method returns yes or no for a given worker Ficha and
 * Centro.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    internal interface IParticularidadCalculator
    {
        bool Aplica(Ficha ficha, Centro centro);
    }
}
