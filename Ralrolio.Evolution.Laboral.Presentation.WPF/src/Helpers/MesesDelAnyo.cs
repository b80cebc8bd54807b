namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    /// <summary>
    /// The months of the year; each value is the month number (cast to int where a date or a
    /// variation's month is needed).
    /// </summary>
    public enum MesesDelAnyo
    {
        Enero = 1,
        Febrero = 2,
        Marzo = 3,
        Abril = 4,
        Mayo = 5,
        Junio = 6,
        Julio = 7,
        Agosto = 8,
        Septiembre = 9,
        Octubre = 10,
        Noviembre = 11,
        Diciembre = 12
    }
}
