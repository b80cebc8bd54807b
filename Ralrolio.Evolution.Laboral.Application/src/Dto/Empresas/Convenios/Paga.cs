namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    /// <summary>
    /// Master salary concepts that a downloaded agreement pays as a bonus (or as untaken holidays),
    /// compared by their concept code. The first commit does not give the codes, so the members keep
    /// their declaration order; nothing reads IsPaga or IsVacacionesNoDisfrutadas yet.
    /// </summary>
    public enum Paga
    {
        PagaHidenEnTablaRetributivaDirectaONoDirecta,
        IncentivoPorProduccion,
        IndemnizacionPorJubilacion,
        JubilacionAnticipada,
        JubilacionSinAnticipar,
        JubilacionParcialOPrejubilacion,
        PlusRiesgoYConsecuAccidentesIT,
        VacacionesNoDisfrutadasAnioNatural
    }
}
