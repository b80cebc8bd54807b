namespace Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas
{
    using System;

    [Serializable]
    public class CnaeSinPorcentajeException : Exception
    {
        public CnaeSinPorcentajeException()
        {
        }
    }
}
