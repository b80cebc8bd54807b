/*
 * Report header for one professional's invoices, filled with the company and professional details
 * taken from a sample invoice; the invoices themselves are added to Facturas afterwards.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ListadoDetalleActividadesEconomicasDto : ReportHeaderDto
    {
        /// <summary>
        /// A null invoice, company or professional leaves the matching header fields as empty
        /// strings. Periodo is the exercise number alone, or the exercise number, " - " and the
        /// period description when a period is given.
        /// </summary>
        public ListadoDetalleActividadesEconomicasDto(FacturaProfesionalDto factura, int ejercicio, TipoPeriodoDto SelectedPeriodo)
        {
            NombreEmpresa = factura != null && factura.Empresa != null ? factura.Empresa.NombreEmpresa : string.Empty;
            CodigoEmpresa = factura != null && factura.Empresa != null ? factura.Empresa.Codigo : string.Empty;
            Ejercicio = ejercicio;
            Periodo = ejercicio.ToString() + (SelectedPeriodo != null ? " - " + SelectedPeriodo.Descripcion : string.Empty);
            NifEmpresa = factura != null && factura.Empresa != null ? factura.Empresa.NifCif : string.Empty;
            // The professional whose invoices the row lists: a professional has no code, so its name stands beside its NIF.
            NifTrabajador = factura != null && factura.Profesional != null ? factura.Profesional.NifCif : string.Empty;
            // Joins first name and both surnames with spaces; Trim removes only the leading and
            // trailing spaces, so an empty middle part still leaves a double space inside.
            NombreTrabajador = factura != null && factura.Profesional != null ? string.Format("{0} {1} {2}", factura.Profesional.Nombre, factura.Profesional.Apellido, factura.Profesional.SegundoApellido).Trim() : string.Empty;
            // The invoice passed in only supplies header data; it is not added to this list.
            Facturas = new List<FacturaProfesionalDto>();
        }

        public ListadoDetalleActividadesEconomicasDto()
        {
            Facturas = new List<FacturaProfesionalDto>();
        }

        public IList<FacturaProfesionalDto> Facturas { get; set; }
    }
}
