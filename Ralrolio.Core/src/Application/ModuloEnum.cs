namespace Ralrolio.Core.Application
{
    /// <summary>
    /// The modules of the product licence, by the number the licence web service knows them by.
    /// </summary>
    public enum ModuloEnum
    {
        IberLey = 8,
        SuscripcionConvenios = 12,
        EvolutionLaboral_RRO,
        EvolutionLaboral_Presupuesto,
        Laboral,
        LOPD
    }
}
