namespace Ralrolio.Evolution.Laboral.Domain.Enums
{
    /// <summary>
    /// The months by their calendar number (Enero = 1).
    /// </summary>
    public enum Meses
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
