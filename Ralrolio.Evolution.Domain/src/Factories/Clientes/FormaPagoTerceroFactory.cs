using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Factories.Clientes
{
    /// <summary>
    /// Builds payment methods of third parties and their percentage splits.
    /// </summary>
    public static class FormaPagoTerceroFactory
    {
        public static FormaPagoTercero CreateFormaPago()
        {
            return new FormaPagoTercero();
        }

        public static ImportePorcentual CreateImportePorcentual()
        {
            return new ImportePorcentual();
        }
    }
}
