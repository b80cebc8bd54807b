namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Lee la parte decimal de un importe de los ficheros FIE: sus cifras, como número entero,
    /// igual que la parte entera.
    /// </summary>
    public class ParteDecimalFileConverter : ParteEnteraFileConverter
    {
    }
}
