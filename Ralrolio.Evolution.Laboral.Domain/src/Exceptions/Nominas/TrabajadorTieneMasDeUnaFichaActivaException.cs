namespace Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas
{
    using System;
    using System.Collections.Generic;

    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

    /// <summary>
    /// Several records of the worker are active in the period; they travel with the exception so
    /// that the caller can compute the period record by record.
    /// </summary>
    [Serializable]
    public class TrabajadorTieneMasDeUnaFichaActivaException : Exception
    {
        public DateTime FechaInicio { get; set; }

        public DateTime FechaFin { get; set; }

        public IList<Ficha> Fichas { get; set; }

        public string NombreTrabajador { get; set; }

        public TrabajadorTieneMasDeUnaFichaActivaException(DateTime fechaInicio, DateTime fechaFin, IList<Ficha> fichas, string nombreTrabajador)
        {
            this.FechaInicio = fechaInicio;
            this.FechaFin = fechaFin;
            this.Fichas = fichas;
            this.NombreTrabajador = nombreTrabajador;
        }

        public override string Message
        {
            get
            {
                return string.Format("{0}: {1} ({2:dd/MM/yyyy} - {3:dd/MM/yyyy})",
                    ResourceProviderFactory.TranslateLabel("TrabajadorTieneMasDeUnaFichaActiva"), this.NombreTrabajador, this.FechaInicio, this.FechaFin);
            }
        }
    }
}
