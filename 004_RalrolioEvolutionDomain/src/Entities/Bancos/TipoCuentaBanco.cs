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
        Todas
    }
}
