/*
 * Two-value enum whose members are numbered implicitly, so their order fixes their values.
 */
namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    public enum EstadoEmpresaEnlaceContableEnum
    {
        /// <summary>
        /// P equals 0, so an unset field of this type reads as P.
        /// </summary>
        P,
        C,
    }
}
