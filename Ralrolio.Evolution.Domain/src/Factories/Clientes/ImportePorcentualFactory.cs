using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Factories.Clientes
{
    /// <summary>
    /// Builds the percentage splits of a payment method.
    /// </summary>
    public static class ImportePorcentualFactory
    {
        public static ImportePorcentual CreateImportePorcentual()
        {
            return new ImportePorcentual();
        }
    }
}
