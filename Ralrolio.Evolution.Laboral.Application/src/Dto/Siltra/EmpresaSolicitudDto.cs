/*
 * Base row for one company in a SILTRA request, inherited by each request-specific company class.
 * It holds selection, name, code, contribution account code and regime description. Every setter
 * raises a notification named after its property, and only when the assigned value differs from
 * the stored one.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Caliburn.Micro;

    public class EmpresaSolicitudDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        private bool seleccionado;
        public bool Seleccionado { get => seleccionado; set { if (value != seleccionado) { seleccionado = value; NotifyOfPropertyChange("Seleccionado"); } } }

        private string nombreEmpresa;
        public string NombreEmpresa { get => nombreEmpresa; set { if (value != nombreEmpresa) { nombreEmpresa = value; NotifyOfPropertyChange("NombreEmpresa"); } } }

        /// <summary>
        /// Read-only sort key that left-pads the code with spaces to width five. For example, "12"
        /// becomes "   12" and "9" becomes "    9", so ordinal ordering puts 9 before 12. Longer
        /// codes come back unchanged. Reading it while the code is null throws. Setting
        /// CodigoEmpresa raises no notification for this key.
        /// </summary>
        public string CodigoEmpresaSorted => codigoEmpresa.PadLeft(5, ' ');

        private string codigoEmpresa;
        public string CodigoEmpresa { get => codigoEmpresa; set { if (value != codigoEmpresa) { codigoEmpresa = value; NotifyOfPropertyChange("CodigoEmpresa"); } } }

        private string codigoCuentaCotizacion;
        public string CodigoCuentaCotizacion
        {
            get => codigoCuentaCotizacion;
            set
            {
                if (value != codigoCuentaCotizacion)
                {
                    codigoCuentaCotizacion = value;
                    NotifyOfPropertyChange("CodigoCuentaCotizacion");
                }
            }
        }

        private string regimenDescripcion;
        public string RegimenDescripcion
        {
            get => regimenDescripcion;
            set
            {
                if (value != regimenDescripcion)
                {
                    regimenDescripcion = value;
                    NotifyOfPropertyChange("RegimenDescripcion");
                }
            }
        }
    }
}
