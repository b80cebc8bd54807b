using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Listados
{
    /// <summary>
    /// Representa solo un información basica del fichero de RNT Borrador
    /// </summary>
    public class FicheroRNTBorrador : Entity
    {
        /// <summary>
        /// Instances are created only inside this assembly or by subclasses.
        /// </summary>
        protected internal FicheroRNTBorrador() { }

        public string FicheroRespuesta { get; set; }

        /// <summary>
        /// This flag records whether the draft response file was confirmed.
        /// </summary>
        public bool Confirmado { get; set; }
    }
}
