namespace Ralrolio.Evolution.Laboral.DomainCrossed
{
    /// <summary>
    /// Codes of the special tax on fuels that a payroll bonification may carry (its Codigo is the
    /// member's number).
    /// </summary>
    public enum CodigoImpuestoEspecialCarburantesEnum
    {
        Importe41 = 41
    }
}
