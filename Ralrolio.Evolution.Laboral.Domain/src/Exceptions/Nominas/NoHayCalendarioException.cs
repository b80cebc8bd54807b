namespace Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas
{
    using System;

    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

    /// <summary>
    /// The centre has no working calendar for the year of the calculation.
    /// </summary>
    [Serializable]
    public class NoHayCalendarioException : Exception
    {
        public int Anyo { get; set; }

        public NoHayCalendarioException(int anyo)
        {
            this.Anyo = anyo;
        }

        public override string Message
        {
            get { return ResourceProviderFactory.TranslateLabel("NoHayCalendario") + " " + this.Anyo; }
        }
    }
}
