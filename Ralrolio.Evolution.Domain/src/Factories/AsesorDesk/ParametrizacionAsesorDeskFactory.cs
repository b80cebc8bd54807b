using Ralrolio.Evolution.Domain.Entities.AsesorDesk;

namespace Ralrolio.Evolution.Domain.Factories.AsesorDesk
{
    /// <summary>
    /// Builds AsesorDesk settings, generic ones or for one company.
    /// </summary>
    public static class ParametrizacionAsesorDeskFactory
    {
        public static ParametrizacionAsesorDesk CreateParametrizacionAsesorDesk(bool isGenerica)
        {
            return new ParametrizacionAsesorDesk { IsGenerica = isGenerica };
        }
    }
}
