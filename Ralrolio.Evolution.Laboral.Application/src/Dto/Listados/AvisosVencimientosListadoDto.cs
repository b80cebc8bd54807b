/*
 * Represents one row of the expiry notices listing as nine text fields, each behind a plain
 * get/set property with no change notification or validation. Dates are also stored as strings, so
 * whoever fills the row decides their format. The constructor only sets the grouping name and
 * leaves every other field null until it is assigned.
 */
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Dto que representa la fila del tabla del listado de avisos de vencimiento
    /// </summary>
    public class AvisosVencimientosListadoDto : BaseDto
    {
        private string nombreAgrupacion;
        private string trabajador;
        private string ficha;
        private string centro;
        private string empresa;
        /// <summary>
        /// The three date fields are plain text and are never parsed here, so ordering by them is
        /// alphabetical, not chronological.
        /// </summary>
        private string fechaAlta;
        private string fechaBaja;
        private string fechaAvisoVencimiento;
        private string avisoVencimiento;

        /// <summary>
        /// Constructor de clases
        /// </summary>
        public AvisosVencimientosListadoDto(string nombreAgrupacion = "")
        {

            // Null and "" both fall back to "Trabajador": new AvisosVencimientosListadoDto() gives
            // "Trabajador", and "Centro" is kept. A whitespace-only name such as " " is not
            // treated as empty and is kept as is.
            if (!string.IsNullOrEmpty(nombreAgrupacion))
                this.NombreAgrupacion = nombreAgrupacion;
            else
                this.NombreAgrupacion = "Trabajador";
        }

        /// <summary>
        /// The setter accepts any value, including null, so the default set in the constructor can
        /// be overwritten afterwards.
        /// </summary>
        public string NombreAgrupacion
        {
            get { return nombreAgrupacion; }
            set { nombreAgrupacion = value; }
        }

        public string Trabajador
        {
            get { return trabajador; }
            set { trabajador = value; }
        }

        public string Ficha
        {
            get { return ficha; }
            set { ficha = value; }
        }

        public string Centro
        {
            get { return centro; }
            set { centro = value; }
        }

        public string Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }

        public string FechaAlta
        {
            get { return fechaAlta; }
            set { fechaAlta = value; }
        }

        public string FechaBaja
        {
            get { return fechaBaja; }
            set { fechaBaja = value; }
        }

        public string FechaAvisoVencimiento
        {
            get { return fechaAvisoVencimiento; }
            set { fechaAvisoVencimiento = value; }
        }

        public string AvisoVencimiento
        {
            get { return avisoVencimiento; }
            set { avisoVencimiento = value; }
        }
    }
}
