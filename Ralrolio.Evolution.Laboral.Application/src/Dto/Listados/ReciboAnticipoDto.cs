using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Data printed on a receipt for a worker's salary advance; it only carries values and performs
    /// no calculation.
    /// </summary>
    public class ReciboAnticipoDto : BaseDto
    {
        #region Atributos

        /// <summary>
        /// Nombre del trabajador dueño del anticipo
        /// </summary>
        private string nombreTrabajador;
        public string NombreTrabajador
        {
            get { return nombreTrabajador; }
            set { nombreTrabajador = value; }
        }

        /// <summary>
        /// Dni del trabajador dueño del anticipo.
        /// </summary>
        private string dniTrabajador;
        public string DniTrabajador
        {
            get { return dniTrabajador; }
            set { dniTrabajador = value; }
        }

        /// <summary>
        /// Nombre de la empresa del anticipo.
        /// </summary>
        private string nombreEmpresa;
        public string NombreEmpresa
        {
            get { return nombreEmpresa; }
            set { nombreEmpresa = value; }
        }

        /// <summary>
        /// Cif de la empresa dueña del anticipo.
        /// </summary>
        private string cifEmpresa;
        public string CifEmpresa
        {
            get { return cifEmpresa; }
            set { cifEmpresa = value; }
        }

        /// <summary>
        /// Importe del anticipo del trabajador
        /// </summary>
        private string importeAnticipo;
        /// <summary>
        /// The amount is held as text, so it is shown as it was set and is not summed or formatted
        /// here.
        /// </summary>
        public string ImporteAnticipo
        {
            get { return importeAnticipo; }
            set { importeAnticipo = value; }
        }

        #endregion

        #region Constructores

        public ReciboAnticipoDto()
        {
            
        }

        #endregion
    }
}
