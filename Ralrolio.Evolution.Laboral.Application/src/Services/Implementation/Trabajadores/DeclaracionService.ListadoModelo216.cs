/*
 * Builds listing and status data for tax withholding returns and uploads printed returns to the
 * document portal. GetListadoModelo216 reads accumulated payroll IRPF entries and professional
 * invoices for one company, year and month range, groups each by month, and folds them into one
 * record per person, id and month held in a dictionary; only records with a non-zero amount are
 * returned. GetEstadoLiquidacionesFiscales loads the stored returns for the year, groups them by
 * NIF/CIF, and attaches one projected return per family to each company row. The upload method
 * reads its parameters from a return file name and sends the matching PDF.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using EmpresaLaboralDto = Ralrolio.Evolution.Laboral.Application.Dto.Empresas.EmpresaLaboralDto;
using ralrolio = Ralrolio.Evolution.Domain;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<ralrolio.Entities.Declaraciones.Declaracion, DeclaracionDto>, IDeclaracionService
    {
        /// <summary>
        /// Returns one row per person, source id and month. Both input lists feed the same
        /// dictionary, whose key is NifCif, then the ficha or invoice id, then the month name, so
        /// repeated entries for the same key accumulate into one record instead of producing
        /// duplicates.
        /// </summary>
        public IList<RegistroModeloDto> GetListadoModelo216(string nifCifEmpresa, int ejercicio, TipoPeriodoDto tipoPeriodoDto, string modulo, EAgenciaTributariaPresentacionIrpf agencia)
        {
            IList<RegistroModeloDto> list = new List<RegistroModeloDto>();
            IList<Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF> listAcumulados;
            IList<Evolution.Laboral.Domain.Entities.Profesionales.FacturaProfesional> listFacturas;

            EmpresaLaboralDto empresaLaboral = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(nifCifEmpresa, ejercicio);
            var tipoPeriodo = GetTipoPeriodo(tipoPeriodoDto);

            RegistroModeloDto modelo = null;
            IList<IGrouping<int, Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>> list2 = null;
            IList<IGrouping<int, Evolution.Laboral.Domain.Entities.Profesionales.FacturaProfesional>> list3 = null;

            var dict = new Dictionary<string, RegistroModeloDto>();
            // The period gives the month range used to fetch the data, so a quarterly period
            // limits both sources to its months.
            int mesDesde = GetMesIniDeTipoPeriodo(tipoPeriodoDto);
            int mesHasta = GetMesFinDeTipoPeriodo(tipoPeriodoDto);
            GetAcumuladosIRPFNominaFacturas(agencia, nifCifEmpresa, ejercicio, out listAcumulados, out listFacturas, mesDesde, mesHasta, true, false);

            if (listAcumulados != null && listAcumulados.Count() > 0)
            {
                // Sorting before grouping matters because LINQ GroupBy yields groups in the order
                // their keys first appear, so the months are processed in ascending order.
                list2 = (from x in listAcumulados
                         orderby x.Mes
                         group x by x.Mes).ToList();
                foreach (IGrouping<int, Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF> item2 in list2)
                {
                    string mesName = item2.Key.GetMonthName();
                    foreach (Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF item3 in item2.ToList())
                    {
                        string apellidoNombre = item3.Trabajador.GetApellidosNombre();
                        // GetModelo216Dictionary returns the record to fill for this person and
                        // month, and CalcularDatosListado216 adds this entry's amounts to it; the
                        // record is then stored back under the same key.
                        modelo = GetModelo216Dictionary(dict, modelo, item3.Trabajador.NifCif, item3.IdFicha, apellidoNombre, mesName, item3.Trabajador.CodigoTrabajador);
                        CalcularDatosListado216(modelo, modulo, item3, null);

                        dict[item3.Trabajador.NifCif + item3.IdFicha + mesName] = modelo;
                    }
                }
            }
            if (listFacturas != null && listFacturas.Count() > 0)
            {
                // Invoices are grouped by the month of their settlement date, not their issue
                // date, so they fall into the same monthly keys as the payroll entries.
                list3 = (from x in listFacturas
                         orderby x.FechaLiquidacion.Month
                         group x by x.FechaLiquidacion.Month).ToList();
                foreach (IGrouping<int, Evolution.Laboral.Domain.Entities.Profesionales.FacturaProfesional> item4 in list3)
                {
                    string mesName = item4.Key.GetMonthName();
                    foreach (Evolution.Laboral.Domain.Entities.Profesionales.FacturaProfesional item5 in item4.ToList())
                    {
                        string apellidoNombre = item5.Profesional.GetApellidosNombre();
                        // Professionals pass the invoice id where workers pass their ficha, and no
                        // worker code, so each invoice gets its own row per month.
                        modelo = GetModelo216Dictionary(dict, modelo, item5.Profesional.NifCif, item5.Id, apellidoNombre, mesName, null);
                        CalcularDatosListado216(modelo, modulo, null, item5);
                        dict[item5.Profesional.NifCif + item5.Id + mesName] = modelo;
                    }
                }

            }

            foreach (var item in dict)
            {
                // A record is dropped only when all four amounts are exactly zero; negative
                // amounts from corrections are kept.
                if (item.Value.Percepcion > 0 ||
                    item.Value.Retenciones > 0 ||
                    item.Value.Valoracion > 0 ||
                    item.Value.IngresoACuenta > 0 ||
                    item.Value.Percepcion < 0 ||
                    item.Value.Retenciones < 0 ||
                    item.Value.Valoracion < 0 ||
                    item.Value.IngresoACuenta < 0)
                    list.Add(item.Value);

            }
            IList<RegistroModeloDto> result = list;
            return result;
        }

        public IList<Evolution.Laboral.Application.Dto.Irpf.ListadoEstadoLiquidacionesFiscalesDto> GetEstadoLiquidacionesFiscales(IList<EmpresaLaboralListadoDto> empresas, int ejercicio, TipoPeriodoDto periodo)
        {
            var list = new List<Evolution.Laboral.Application.Dto.Irpf.ListadoEstadoLiquidacionesFiscalesDto>();
            // For the period code "OA" the period filter is skipped and every return of the year
            // is taken, whatever its period. Otherwise only returns whose period code matches are
            // kept.
            var dicDeclaraciones = periodo.Codigo != "OA" ? RepositoryFactory.GetAll<ralrolio.Entities.Declaraciones.Declaracion>().Where(x => x.Ejercicio == ejercicio && x.Periodo.Codigo == periodo.Codigo).GroupBy(x => x.NifCif).ToDictionary(x => x.Key, x => x.ToList())
                : RepositoryFactory.GetAll<ralrolio.Entities.Declaraciones.Declaracion>().Where(x => x.Ejercicio == ejercicio).GroupBy(x => x.NifCif).ToDictionary(x => x.Key, x => x.ToList());
            foreach (var empresa in empresas)
            {
                var dto = new Evolution.Laboral.Application.Dto.Irpf.ListadoEstadoLiquidacionesFiscalesDto();
                dto.EmpresaLaboral = empresa;
                // A company with no stored returns still gets a row, with only EmpresaLaboral set
                // and all four return properties left empty.
                if (dicDeclaraciones.ContainsKey(empresa.NifCif))
                {
                    var list1 = dicDeclaraciones[empresa.NifCif];
                    // When a company has several returns of the same family, each one overwrites
                    // the previous, so the row keeps the last one in the list.
                    foreach (var item in list1)
                    {
                        if (item is ralrolio.Entities.Declaraciones.Modelo111AEAT || item is ralrolio.Entities.Declaraciones.Modelo111Navarra || item is ralrolio.Entities.Declaraciones.Modelo111Guipuzcoa
                            || item is ralrolio.Entities.Declaraciones.Modelo111Vizcaya || item is ralrolio.Entities.Declaraciones.Modelo111Alava)
                        {
                            // ProjectedAs maps the entity to its DTO; the "as" cast leaves null
                            // when the projection is not of the expected type, and that null is
                            // assigned.
                            var modelo111 = ProjectedAs(item) as Modelo111Dto;
                            dto.Modelo111 = modelo111;
                        }
                        else if (item is ralrolio.Entities.Declaraciones.Modelo216AEAT || item is ralrolio.Entities.Declaraciones.Modelo216Navarra)
                        {
                            var modelo216 = ProjectedAs(item) as Modelo216Dto;
                            dto.Modelo216 = modelo216;
                        }
                        else if (item is ralrolio.Entities.Declaraciones.Modelo190AEAT || item is ralrolio.Entities.Declaraciones.Modelo190Navarra || item is ralrolio.Entities.Declaraciones.Modelo190Guipuzcoa
                            || item is ralrolio.Entities.Declaraciones.Modelo190Vizcaya || item is ralrolio.Entities.Declaraciones.Modelo190Alava)
                        {
                            var modelo190 = ProjectedAs(item) as Modelo190Dto;
                            dto.Modelo190 = modelo190;
                        }
                        else if (item is ralrolio.Entities.Declaraciones.Modelo296AEAT || item is ralrolio.Entities.Declaraciones.Modelo296Navarra)
                        {
                            var modelo296 = ProjectedAs(item) as Modelo296Dto;
                            dto.Modelo296 = modelo296;
                        }
                    }
                }

                list.Add(dto);
            }
            IList<Evolution.Laboral.Application.Dto.Irpf.ListadoEstadoLiquidacionesFiscalesDto> result = list;
            return result;
        }
        /// <summary>
        /// Uploads a return file to the document portal. The company, year and period are read from
        /// the file name and the return type from its extension; the return printed as PDF in the
        /// same folder is uploaded, and nothing is unless the file exists and that PDF is printed.
        /// </summary>
        public void UpDocumentoLaboralDeclaracionAsesorDesk(string filePath)
        {
            // When the path does not exist the method does nothing and reports nothing.
            if (File.Exists(filePath))
            {
                string fileName = Path.GetFileNameWithoutExtension(filePath);
                // The extension without its dot identifies the return type, for example "file.216"
                // gives "216", which GetNombreDeclaracion turns into the return's name.
                string extension = Path.GetExtension(filePath).Replace(".", "");
                string name = GetNombreDeclaracion(extension);

                string cif = GetCifEmpresa(fileName);
                int ejercicio = GetEjercicio(fileName);
                string period = GetCodigoPeriodo(fileName);

                string periodName = GetPeriodo(period);

                // When the period has no name, the year is shown in its place, so annual returns
                // read as the period of the year.
                string descripcion = string.Format("{0} del periodo {1} con NIF/CIF {2}", name, string.IsNullOrEmpty(periodName) ? ejercicio.ToString() : periodName, cif);

                // The PDF is looked up in the folder of the source file, using the same company,
                // year, period and return type.
                var pdfFilePath = GetDeclaracionPdf(extension, cif, ejercicio, period, Path.GetDirectoryName(filePath));
                // The document is dated on the first of January of the year, labelled "Anual" when
                // the period has no name, and filed under the retenciones document type; it is
                // only uploaded if the PDF path is set and the file exists.
                if (!string.IsNullOrEmpty(pdfFilePath) && File.Exists(pdfFilePath))
                    AsesorDeskService.UpDocumentoLaboral(cif, descripcion, new DateTime(ejercicio, 1, 1), pdfFilePath, Domain.Entities.AsesorDesk.TipoDocumentoAsesorDeskEnum.Retenciones, string.IsNullOrEmpty(periodName) ? "Anual" : periodName, null, null, true);

            }
        }
    }
}
