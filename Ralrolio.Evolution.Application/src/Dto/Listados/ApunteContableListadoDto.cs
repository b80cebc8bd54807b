using System;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Application.Dto.Listados
{
    /// <summary>
    /// DTO para obtener información de un apunte en un listado de Informes de Contabilidad.
    /// </summary>
    public class ApunteContableListadoDto : BaseDto
    {
        /// <summary>
        /// Fecha.
        /// </summary>
        private DateTime? fecha;

        /// <summary>
        /// Fecha.
        /// </summary>
        public DateTime? Fecha { get => fecha; set => fecha = value; }

        /// <summary>
        /// Asiento.
        /// </summary>
        private int asiento;

        /// <summary>
        /// Asiento.
        /// </summary>
        public int Asiento { get => asiento; set => asiento = value; }

        /// <summary>
        /// Apunte.
        /// </summary>
        private int apunte;

        /// <summary>
        /// Apunte.
        /// </summary>
        public int Apunte { get => apunte; set => apunte = value; }

        /// <summary>
        /// Factura.
        /// </summary>
        private string factura;

        /// <summary>
        /// Factura.
        /// </summary>
        public string Factura { get => factura; set => factura = value; }

        /// <summary>
        /// Documento.
        /// </summary>
        private string documento;

        /// <summary>
        /// Documento.
        /// </summary>
        public string Documento { get => documento; set => documento = value; }

        /// <summary>
        /// Contrapartida.
        /// </summary>
        private string contrapartida;

        /// <summary>
        /// Contrapartida.
        /// </summary>
        public string Contrapartida { get => contrapartida; set => contrapartida = value; }

        /// <summary>
        /// Concepto.
        /// </summary>
        private string concepto;

        /// <summary>
        /// Concepto.
        /// </summary>
        public string Concepto { get => concepto; set => concepto = value; }

        /// <summary>
        /// Debe.
        /// </summary>
        private decimal? debe;

        /// <summary>
        /// Debe.
        /// </summary>
        public decimal? Debe { get => debe; set => debe = value; }

        /// <summary>
        /// Haber.
        /// </summary>
        private decimal? haber;

        /// <summary>
        /// Haber.
        /// </summary>
        public decimal? Haber { get => haber; set => haber = value; }
    }
}
