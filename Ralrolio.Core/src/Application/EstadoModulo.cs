namespace Ralrolio.Core.Application
{
    /// <summary>
    /// The state of a subscription (e.g. to a collective agreement) as the licence web service
    /// answers it: -1 not subscribed, 0 subscribed but not active, 1 active.
    /// </summary>
    public enum EstadoModulo
    {
        NoSuscrito = -1,
        Suscrito,
        Activo
    }
}
