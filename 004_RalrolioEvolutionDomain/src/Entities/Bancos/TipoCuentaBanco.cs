namespace Ralrolio.Evolution.Domain.Entities.Bancos
{
    /// <summary>
    /// Todas is a catch-all kept last; reordering changes stored values.
    /// </summary>
    public enum TipoCuentaBanco
    {
        Irpf,
        SegurosSociales,
        PagoNominas,
        Todas,

        /// <summary>
        /// The account for every use (work and payroll): the same as Todas.
        /// </summary>
        TrabajoYNomina = Todas,
        /// <summary>
        /// The account remittances pay from: the payroll one.
        /// </summary>
        Pagos = PagoNominas
    }
}
