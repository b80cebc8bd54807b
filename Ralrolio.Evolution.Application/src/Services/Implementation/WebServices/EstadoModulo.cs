/*
 * Module subscription states. Because SinSuscripcion is -1, the other two take 0 and 1, so
 * default(EstadoModulo) is ConSuscripcionNoActivo, not SinSuscripcion.
 */
namespace Ralrolio.Evolution.Application.Services.Implementation.WebServices
{
    public enum EstadoModulo
    {
        SinSuscripcion = -1,
        ConSuscripcionNoActivo,
        ConSuscripcionActivo
    }
}
