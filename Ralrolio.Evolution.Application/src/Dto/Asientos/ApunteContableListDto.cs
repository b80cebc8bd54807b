/*
 * Flat row that lists an entry line together with its entry header: description, number, date,
 * user and journal type. Its plain properties raise no change notification, even though the class
 * derives from BaseDto. Entry and line numbers are ulong, amounts are nullable decimals, and the
 * cost centre is plain text instead of a DTO. FechaString is the only derived member.
 */
using Ralrolio.Core.Application.Dto.Base;
using System;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    public class ApunteContableListDto : BaseDto
    {
        private string descripcionAsiento;
        private ulong numeroAsiento;
        private DateTime? fecha;
        private string usuario;
        private DateTime? fechaGrabacion;
        private string tipoDiario;
        private ulong apunte;
        private string factura;
        private string documento;
        private string subcuenta;
        private string contrapartida;
        private string concepto;
        private decimal? debe;
        private decimal? haber;
        private string referencia;
        private string centroDeCoste;
        private string auxiliar1;
        private string auxiliar2;

        public string DescripcionAsiento
        {
            get => descripcionAsiento;
            set => descripcionAsiento = value;
        }

        public ulong NumeroAsiento
        {
            get => numeroAsiento;
            set => numeroAsiento = value;
        }

        public DateTime? Fecha
        {
            get => fecha;
            set => fecha = value;
        }

        public string FechaString
        {
            get
            {
                // With no date, this yields an empty string rather than null.
                if (!Fecha.HasValue)
                    return string.Empty;
                // Gives the day and month padded to two digits and a four-digit year. The '/' in a
                // custom format is replaced by the current culture's date separator, so the output
                // differs by culture.
                return Fecha.Value.ToString("dd/MM/yyyy");
            }
            // Assignments are ignored; the text always follows Fecha.
            set { }
        }

        public string Usuario
        {
            get => usuario;
            set => usuario = value;
        }

        /// <summary>
        /// Kept apart from Fecha; FechaString formats Fecha only.
        /// </summary>
        public DateTime? FechaGrabacion
        {
            get => fechaGrabacion;
            set => fechaGrabacion = value;
        }

        public string TipoDiario
        {
            get => tipoDiario;
            set => tipoDiario = value;
        }

        /// <summary>
        /// ulong like NumeroAsiento, so it cannot hold a negative value.
        /// </summary>
        public ulong Apunte
        {
            get => apunte;
            set => apunte = value;
        }

        public string Factura
        {
            get => factura;
            set => factura = value;
        }

        public string Documento
        {
            get => documento;
            set => documento = value;
        }

        public string Subcuenta
        {
            get => subcuenta;
            set => subcuenta = value;
        }

        public string Contrapartida
        {
            get => contrapartida;
            set => contrapartida = value;
        }

        public string Concepto
        {
            get => concepto;
            set => concepto = value;
        }

        /// <summary>
        /// Null and zero are distinct values here; nothing converts one to the other.
        /// </summary>
        public decimal? Debe
        {
            get => debe;
            set => debe = value;
        }

        public decimal? Haber
        {
            get => haber;
            set => haber = value;
        }

        public string Referencia
        {
            get => referencia;
            set => referencia = value;
        }

        public string CentroDeCoste
        {
            get => centroDeCoste;
            set => centroDeCoste = value;
        }

        public string Auxiliar1
        {
            get => auxiliar1;
            set => auxiliar1 = value;
        }

        public string Auxiliar2
        {
            get => auxiliar2;
            set => auxiliar2 = value;
        }
    }
}
