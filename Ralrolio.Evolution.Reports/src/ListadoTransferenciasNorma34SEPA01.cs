namespace Ralrolio.Evolution.Reports
{
    /// <summary>
    /// Transfers of the remittances: one group per date and paying account (ListadoTransferenciaNorma34SEPA01Dto),
    /// its company, bank and totals, with a line per worker paid.
    /// </summary>
    public class ListadoTransferenciasNorma34SEPA01 : ReportBase
    {
        public ListadoTransferenciasNorma34SEPA01(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Empresa", "CifEmpresa", "Entidad", "TituloCuenta", "Expediente", "NumTransferencias", "TotalImporte");
            AddDetailReport("Trabajadores", "CodigoTrabajador", "NombreCompleto", "NifCif", "MetodoPagoCabecera", "MetodoPagoLinea", "Importe");
        }
    }
}
