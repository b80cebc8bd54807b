namespace Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas
{
    using System;

    [Serializable]
    public class CnaeSinPorcentajeException : Exception
    {
        public CnaeSinPorcentajeException()
        {
        }

        /// <summary>
        /// The year and the CNAE code without a contribution percentage, for the message.
        /// </summary>
        public int Anyo { get; set; }

        public string CodigoCnae { get; set; }
    }
}
