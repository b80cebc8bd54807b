/*
 * Builds a per-company forecast of what selected workers are owed for a period, and writes a
 * yearly text file from records fetched for a calendar year. The forecast queries the payrolls of
 * the period's year and groups them by company. Each payroll, its extra pays marked for payment in
 * their own period, and any settlement receipt are passed to AnyadirPrevisionPago, which
 * accumulates amounts in a dictionary created fresh for each company. A company reaches the result
 * only if it keeps at least one worker entry with a positive amount or cost. The file export takes
 * its rows from GetGestionDespachos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Infraestructure.Utils;


using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.AplicacionesRalrolio;
using Ralrolio.Core.Application.Helpers;


using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public IList<ListadoPrevisionPagosDto> GeListadoPrevisionPagos(IEnumerable<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoImportePagasEnum tipoImporte)
        {
            // Moving the period to the last day of its month makes the FechaFin <= periodo test
            // accept every payroll that ends within that month. For 15 March, payrolls of that
            // year from January through 31 March qualify.
            periodo = periodo.EndOfMonth();
            
            IList<ListadoPrevisionPagosDto> listadoPrevisionPagos = new List<ListadoPrevisionPagosDto>();
            // An empty selection matches no payroll, so the method returns an empty list.
            var trabajadoresId = trabajadores.Select(x => x.Id).ToList();
            // Sorting before grouping means each company's payrolls are visited in start-date
            // order. ToDictionary gives one entry per company id.
            var result = RepositoryFactory.GetAll<Nomina>().Where(
                x => x.FechaInicio.Year == periodo.Year && x.FechaFin <= periodo
                    && trabajadoresId.Any(y => y == x.Trabajador.Id)          // Filtrar para mostrar exclusivamente los informes de los trabajadores seleccionados.
            ).OrderBy(x => x.FechaInicio)
            .GroupBy(x => x.Empresa.Id)
                                .ToDictionary(x => x.Key, x => x.ToList());

            foreach(var itemKey in result)
            {
                // The dictionary is created per company, so a worker paid by two companies appears
                // in both companies' blocks. Keys join the worker id and the payment name, so
                // repeated payrolls of one worker merge into one line.
                var dictionaryPrevision = new Dictionary<string, TrabajadorPrevisionPagaExtraDto>();
                var nombreEmpresa = String.Empty;
                foreach (var item in itemKey.Value)
                {
                    // The name comes from the first payroll whose company has a non-empty name. If
                    // every name is empty, it stays empty.
                    if(String.IsNullOrEmpty(nombreEmpresa))
                        nombreEmpresa = item.Empresa.NombreEmpresa;
                    // Comprobamos la nomina
                    if (tipoImporte == TipoImportePagasEnum.TipoImportePagasEnum_PagasExtraNominasFiniquitos
                        || tipoImporte == TipoImportePagasEnum.TipoImportePagasEnum_Nominas)
                    {
                        // Every payroll of a worker uses the name "Nómina", so net amounts and
                        // costs add up. Two payrolls of worker 7 with net 1000 and 1200 give one
                        // 7_Nómina entry with Importe 2200.
                        AnyadirPrevisionPago(dictionaryPrevision,item, "Nómina", null);
                    }

                    // Comprobamos la pagas extras
                    if (tipoImporte == TipoImportePagasEnum.TipoImportePagasEnum_PagasExtraNominasFiniquitos
                        || tipoImporte == TipoImportePagasEnum.TipoImportePagasEnum_PagasExtra)
                    {
                        // Only extra pays marked AbonarEnSuPeriodo are forecast as separate payments;
                        // the other extra-pay entries are skipped here.
                        var datosCalculoPagasExtra = item.DatosCalculoNomina.ImportesPagaExtra.Where(x => x.TipoDistribucion == Domain.Entities.Empresas.Convenios.DistribucionPagasExtra.AbonarEnSuPeriodo).ToList();

                        foreach (var itemPaga in datosCalculoPagasExtra)
                        {
                            // Each extra pay is keyed by its own name. Different extra pays stay
                            // on separate lines, while the same extra pay accumulates its prorated
                            // amount across months.
                            AnyadirPrevisionPago(dictionaryPrevision,item, itemPaga.Nombre, itemPaga);
                        }                        
                    }

                    // Comprobamos los finiquitos
                    if (tipoImporte == TipoImportePagasEnum.TipoImportePagasEnum_PagasExtraNominasFiniquitos
                        || tipoImporte == TipoImportePagasEnum.TipoImportePagasEnum_Finiquitos)
                    {
                        if (item.ReciboFiniquito != null)
                            AnyadirPrevisionPago(dictionaryPrevision,item.ReciboFiniquito, "Finiquito", null);
                    }
                }

                if (dictionaryPrevision.Count > 0)
                {
                    var previsionPago = new ListadoPrevisionPagosDto(nombreEmpresa, periodo.ToShortDateString());
                    // Extra-pay entries never receive a cost, so they survive only when their
                    // summed prorated amount is above zero.
                    previsionPago.ListaTrabajadoresPagas = dictionaryPrevision.Values.Where(x => x.Importe > 0 || x.CosteTC1 > 0).ToList();

                    // Añadimos si hay pagas
                    if (previsionPago.ListaTrabajadoresPagas.Count > 0)
                    {
                        listadoPrevisionPagos.Add(previsionPago);
                    }
                }

            }

            return listadoPrevisionPagos;
        }

        /// <summary>
        /// Creates or updates the entry for a worker and payment name. The identifying fields are
        /// overwritten on every call, while Importe and CosteTC1 accumulate. With datosPaga set,
        /// only its prorated amount is added and no cost. Otherwise the net amount is added, and
        /// the TC1 cost is computed for the single payroll or settlement receipt, wrapped in a
        /// one-element list for the generic helper. A Sueldo of any other type adds the net amount
        /// but no cost.
        /// </summary>
        private void AnyadirPrevisionPago(Dictionary<string, TrabajadorPrevisionPagaExtraDto> dictionaryPrevision, Sueldo sueldo, string nombre, DatosCalculoPagaExtra datosPaga)
        {
            string key = sueldo.Trabajador.Id + "_" + nombre; 
            // Añadimos importe
            var trabajadorPrevisionPagaExtra = new TrabajadorPrevisionPagaExtraDto();
            if (dictionaryPrevision.ContainsKey(key))
            {
                trabajadorPrevisionPagaExtra = dictionaryPrevision[key];
            }
            trabajadorPrevisionPagaExtra.NombreTrabajador = sueldo.Trabajador.CodigoTrabajador + " - " + sueldo.Trabajador.NombreCompleto + " - " + sueldo.Trabajador.NifCif;
            trabajadorPrevisionPagaExtra.CodigoTrabajador = sueldo.Trabajador.CodigoTrabajador;
            trabajadorPrevisionPagaExtra.NIFTrabajador = sueldo.Trabajador.NifCif;
            trabajadorPrevisionPagaExtra.TipoPaga = nombre;

            if (datosPaga != null)
            {
                trabajadorPrevisionPagaExtra.Importe += datosPaga.ImporteProrrateado;
            }else
            {
                trabajadorPrevisionPagaExtra.Importe += sueldo.LiquidoPercibir;

                // Añadimos coste
                if (sueldo is Nomina)
                {
                    IList<Nomina> nominas = new List<Nomina>(); 
                    nominas.Add(sueldo as Nomina);
                    trabajadorPrevisionPagaExtra.CosteTC1 += CalculoImportesCostesNominaHelper.GetCosteTC1<Nomina>(nominas, RepositoryFactory, false);
                }else if (sueldo is ReciboFiniquito)
                {
                    IList<ReciboFiniquito> recibosFiniquitos = new List<ReciboFiniquito>();
                    recibosFiniquitos.Add(sueldo as ReciboFiniquito);
                    trabajadorPrevisionPagaExtra.CosteTC1 += CalculoImportesCostesNominaHelper.GetCosteTC1<ReciboFiniquito>(recibosFiniquitos, RepositoryFactory, false);
                }
            }

            // This stores new entries. For an existing key it writes back the same object.
            dictionaryPrevision[key] = trabajadorPrevisionPagaExtra;
        }

        /// <summary>
        /// Writes one line per record for the calendar year ejercicio, replacing any file at
        /// rutaFichero. It returns true once the write call returns. Exceptions from the query or
        /// the file calls propagate rather than producing false.
        /// </summary>
        public bool GenerarFicheroGestionDespacho(int ejercicio, string rutaFichero)
        {
            bool result = false;

            DateTime periodo = new DateTime(ejercicio, 1, 1);
            // The range runs from 1 January to the end of the same year.
            DateTime fechaFin = periodo.EndOfYear();

            IList<GestionDespachoDto> gestionDespachoDtos = new List<GestionDespachoDto>();
            gestionDespachoDtos = GetGestionDespachos(periodo, fechaFin);

            string fileContent = string.Empty;
            foreach (GestionDespachoDto itemGestionDespachoDto in gestionDespachoDtos)
            {
                // Every line, including the last, is followed by a newline.
                fileContent += itemGestionDespachoDto.ToString();
                fileContent += Environment.NewLine;
            }

            // The old file is deleted before writing, so none of its previous content is kept.
            if (System.IO.File.Exists(rutaFichero))
                System.IO.File.Delete(rutaFichero);
            FileHelper.WriteAllLines(rutaFichero, fileContent);

            result = true;

            return result;
        }
    }
}
