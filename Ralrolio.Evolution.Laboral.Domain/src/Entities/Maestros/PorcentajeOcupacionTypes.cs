/*
 * Two const string keys, which the compiler inlines wherever they are used.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public static class PorcentajeOcupacionTypes
    {
        public const string IMS = "IMS";

        public const string IT = "IT";
    }
}
