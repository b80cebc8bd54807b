using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Authentication;

namespace Ralrolio.Evolution.Domain.Entities.Notificaciones
{
    /// <summary>
    /// Representa una notificación para mostrar a usuarios de tipo corporativo
    /// </summary>
    public class Notificacion : Entity
    {
        #region Properties 
         /// <summary>
        /// Descripción del aviso.
        /// </summary>
        public string Descripcion { get; set; }
        /// <summary>
        /// Tipo de notificación.
        /// </summary>
        public TipoNotificacionEnum TipoNotificacion { get; set; }
        /// <summary>
        /// Usuario al que va dirigida la notificación.
        /// </summary>
        public virtual RalrolioUser RalrolioUser { get; set; }
        /// <summary>
        /// Estado de la notificacion en cuanto a su lectura.
        /// </summary>
        public bool Leido { get; set; }
        /// <summary>
        /// Fecha alta notificacion.
        /// </summary>
        public System.DateTime Fecha { get; set; }
        /// <summary>
        /// Acción del link.
        /// </summary>
        public string Accion { get; set; }
        #endregion

        /// <summary>
        /// Until set, Leido is false and TipoNotificacion is Convenio, its only value. Fecha is
        /// DateTime.MinValue and RalrolioUser is null.
        /// </summary>
        public Notificacion() { }
    }
}
