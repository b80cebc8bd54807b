namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros
{
    using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
    using System;
    using Ralrolio.Core.Application.Dto.Base;
    using System.Runtime.Serialization;

    /// <summary>
    /// DTO del fichero de lectura siltra.
    /// </summary>
    public class FicheroSiltraLecturaDto : BaseDto
    {
        /// <summary>
        /// Obtiene o establece el nombre del fichero.
        /// </summary>        
        [DataMember]
        public string Fichero { get; set; }

        /// <summary>
        /// Indica el momento en que el fichero fue leído por la intergración.
        /// </summary>
        [DataMember]
        public DateTime? Leido { get; set; }
    }
}
