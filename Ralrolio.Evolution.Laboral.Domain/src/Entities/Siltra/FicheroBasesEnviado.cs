/*
 * Persisted record of one sent bases file: its reference, name, path, sending authorization id and
 * key, send date, covered period and the per-worker rows sent in it.
 */
using Ralrolio.Core.Domain.Entities;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    public class FicheroBasesEnviado : Entity
    {
        /// <summary>
        /// Protected internal, so only this assembly or subclasses construct it.
        /// </summary>
        protected internal FicheroBasesEnviado()
        {
        }

        public string NumReferencia { get; set; }

        public string NombreFichero { get; set; }
        
        public string Path { get; set; }

        public int IdAutorizadoSistemaRed { get; set; }

        public string ClaveAutorizadoSistemaRed { get; set; }

        public DateTime FechaEnvio { get; set; }

        public DateTime PeriodoInicio { get; set; }

        public DateTime PeriodoFin { get; set; }

        public virtual IList<FicheroBasesTrabajadorEnviado> TrabajadoresEnviados { get; set; }

    }
}
