/*
 * Flat row for listing entries. It carries an entry's header data (NumeroAsiento, Fecha, Usuario,
 * FechaGrabacion and DescripcionAsiento) alongside the fields of a single line. TipoDiario,
 * Subcuenta and the amounts Debe and Haber are held as text rather than as objects or numbers.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    public class AsientoContableListDto : BaseDto
    {
        public IList<ApunteContableDto> Apuntes { get; set; }

        public string DescripcionAsiento { get; set; }
        public int NumeroAsiento { get; set; }
        public DateTime? Fecha { get; set; }
        public string Usuario { get; set; }
        public DateTime? FechaGrabacion { get; set; }

        public string TipoDiario { get; set; }

        /// <summary>
        /// Apunte is an unsigned 64-bit number, unlike the int NumeroAsiento.
        /// </summary>
        public ulong Apunte { get; set; }

        public string Factura { get; set; }
        public string Documento { get; set; }
        public string Subcuenta { get; set; }
        public string Contrapartida { get; set; }

        public string Concepto { get; set; }

        public string Debe { get; set; }
        public string Haber { get; set; }
        public string Referencia { get; set; }

        public string CentroDeCoste { get; set; }

        public string Auxiliar1 { get; set; }
        public string Auxiliar2 { get; set; }

        public AsientoContableListDto()
        {

        }
    }
}
