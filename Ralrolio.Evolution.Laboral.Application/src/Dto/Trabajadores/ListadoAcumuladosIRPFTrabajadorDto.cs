/*
 * Holds one row of a monthly table: a description, twelve nullable month amounts and a total.
 * GetImporte and SetImporte reach the months by number, 1 for Enero through 12 for Diciembre, so
 * code that walks a period can read and write a row without naming each property. EstaVacia looks
 * at the twelve months only. Total is a plain property that neither method reads or updates, so
 * whoever fills the row keeps it in step.
 */
using Ralrolio.Core.Application.Dto.Base;
using System.Linq;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Línea del listado de acumulados del IRPF de un trabajador: un concepto con su importe de cada mes.
    /// </summary>
    public class ListadoAcumuladosIRPFTrabajadorDto : BaseDto
    {
        public string Descripcion { get; set; }

        public decimal? Enero { get; set; }

        public decimal? Febrero { get; set; }

        public decimal? Marzo { get; set; }

        public decimal? Abril { get; set; }

        public decimal? Mayo { get; set; }

        public decimal? Junio { get; set; }

        public decimal? Julio { get; set; }

        public decimal? Agosto { get; set; }

        public decimal? Septiembre { get; set; }

        public decimal? Octubre { get; set; }

        public decimal? Noviembre { get; set; }

        public decimal? Diciembre { get; set; }

        /// <summary>
        /// Suma de los meses del periodo del listado.
        /// </summary>
        public decimal? Total { get; set; }

        /// <summary>
        /// Builds a twelve-element array of the months in calendar order and indexes it with mes -
        /// 1, so GetImporte(3) reads index 2, Marzo; a mes below 1 or above 12 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public decimal? GetImporte(int mes)
        {
            return new[] { Enero, Febrero, Marzo, Abril, Mayo, Junio, Julio, Agosto, Septiembre, Octubre, Noviembre, Diciembre }[mes - 1];
        }

        public void SetImporte(int mes, decimal? importe)
        {
            // There is no default case, so a mes outside 1..12 changes nothing and raises no
            // error, unlike GetImporte.
            switch (mes)
            {
                case 1: Enero = importe; break;
                case 2: Febrero = importe; break;
                case 3: Marzo = importe; break;
                case 4: Abril = importe; break;
                case 5: Mayo = importe; break;
                case 6: Junio = importe; break;
                case 7: Julio = importe; break;
                case 8: Agosto = importe; break;
                case 9: Septiembre = importe; break;
                case 10: Octubre = importe; break;
                case 11: Noviembre = importe; break;
                case 12: Diciembre = importe; break;
            }
        }

        /// <summary>
        /// Si la línea no tiene importe en ningún mes.
        /// </summary>
        public bool EstaVacia
        {
            get
            {
                // GetValueOrDefault turns null into 0, so a row whose months are all null or 0
                // counts as empty; with every month null except Mayo = 0 the result is true, and
                // Total is never looked at.
                return new[] { Enero, Febrero, Marzo, Abril, Mayo, Junio, Julio, Agosto, Septiembre, Octubre, Noviembre, Diciembre }
                    .All(importe => importe.GetValueOrDefault() == 0);
            }
        }
    }
}
