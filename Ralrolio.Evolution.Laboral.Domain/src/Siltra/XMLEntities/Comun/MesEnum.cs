namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun
{
    /// <summary>
    /// Maps a calendar month (1-12) to the <see cref="Mes"/> value the files carry ("01".."12").
    /// </summary>
    public static class MesEnum
    {
        public static Mes GetMes(int mes)
        {
            return (Mes)(mes - 1);
        }
    }
}
