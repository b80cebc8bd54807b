/*
 * Module identifiers with explicit values 8 and 12. default(ModuloEnum) is 0, which matches
 * neither member.
 */
namespace Ralrolio.Evolution.Application.Services.Implementation.WebServices
{
    public enum ModuloEnum
    {
        IberLey = 8,
        SuscripcionConvenios = 12
    }
}
