/*
 * Two queries on withholding declarations. One returns the NIF/CIF of companies with a generated
 * Modelo 111 or 216 for a period, leaving out companies the current user cannot access. The other
 * builds the Modelo 111 listing: it loads IRPF accumulations and professional invoices for the
 * period's months, merges them into one record per person and month in a dictionary, and returns
 * only the records that carry some non-zero amount.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Core.Infraestructure.Data;
using AutoMapper;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion, DeclaracionDto>, Interfaces.Trabajadores.IDeclaracionService
    {
        /// <summary>
        /// Devuelve los niffs de las empresas que tienen declaraciones en base al ejercicio, al tipoPeriodo y al tipo de declaración
        /// (Los ficheros generados relativos al Modelo 111 o el Modelo 216) a la vez, filtrando las empresas sin acceso
        /// </summary>
        /// <returns>Cif de la Empresa</returns>
        public IList<string> GetEmpresasNifCifConFicheroGeneradoModelo111_216(int ejercicio, TipoPeriodoDto tipoPeriodo,
            TipoDeclaracionEnum tipoDeclaracion)
        {
            //Obtenemos la lista de empresas que tienen Modelo 111 o Modelo 216 generados
            var empresasNifCifConFicheroGenerado = new List<string>();

            // If the declaration type is neither Modelo111 nor Modelo216, the list stays empty and
            // the method returns an empty list.
            if (tipoDeclaracion == TipoDeclaracionEnum.Modelo111)
            {
                // A row counts as generated when any of the FT, PT or EC flags is set; Select has
                // no Distinct, so a NIF/CIF with several matching rows appears several times.
                empresasNifCifConFicheroGenerado = RepositoryFactory.GetAll<Modelo111>().Where(x =>
                x.Ejercicio == ejercicio &&
                x.Periodo.Codigo == tipoPeriodo.Codigo &&
                (x.Estado.FT || x.Estado.PT || x.Estado.EC)
                ).Select(x => x.NifCif).ToList();
            }
            else if (tipoDeclaracion == TipoDeclaracionEnum.Modelo216)
            {
                empresasNifCifConFicheroGenerado = RepositoryFactory.GetAll<Modelo216>().Where(x =>
                x.Ejercicio == ejercicio &&
                x.Periodo.Codigo == tipoPeriodo.Codigo &&
                (x.Estado.FT || x.Estado.PT || x.Estado.EC)
                ).Select(x => x.NifCif).ToList();
            }

            // Maps company Id to NIF/CIF for every company whose NIF/CIF is in the generated list,
            // which is the input the authorization check takes.
            var empresasNifCif = RepositoryFactory.GetAll<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>().Where(x => empresasNifCifConFicheroGenerado.Any(y => y == x.NifCif)).ToDictionary(x => x.Id, y => y.NifCif);

            //Filtramos versus las empresas que no tengan acceso
            var empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccessByNifCif(empresasNifCif);

            // Filters the original list rather than the dictionary, so duplicates and NIF/CIFs
            // with no matching company are kept unless the authorization check returns them.
            return empresasNifCifConFicheroGenerado.Where(e => !empresasWithoutAccess.Contains(e)).ToList();
        }

        /// <summary>
        /// Metodo que contiene todo el proceso para elaborar el listado de las Retenciones de Modelo 111.
        /// Cuadre con TC8011/72/73
        /// </summary>
        /// <param name="nifCifEmpresa">NIF/CIF de la empresa seleccionada</param>
        /// <param name="ejercicio">El ejercicio seleccionado</param>
        public IList<RegistroModeloDto> GetListadoModelo111(string nifCifEmpresa, int ejercicio, TipoPeriodoDto tipoPeriodoDto, string modulo, EAgenciaTributariaPresentacionIrpf agencia)
        {
            //Listado que vamos a devolver del método
            IList<RegistroModeloDto> registros = new List<RegistroModeloDto>();
            IList<AcumuladoIRPF> listaAcumulados;
            IList<FacturaProfesional> listaFacturasProfesional;
            EmpresaLaboralDto empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(nifCifEmpresa, ejercicio);

            Type periodoTributario = GetTipoPeriodo(tipoPeriodoDto);

            RegistroModeloDto registro = null;
            IList<IGrouping<int, AcumuladoIRPF>> gruposMensuales = null;
            IList<IGrouping<int, FacturaProfesional>> gruposMensualesFacturas = null;

            Dictionary<string, RegistroModeloDto> diccionario = new Dictionary<string, RegistroModeloDto>();
            // Month bounds of the selected period; they limit which accumulations and invoices the
            // loader below returns.
            int mesDesde = GetMesIniDeTipoPeriodo(tipoPeriodoDto);
            int mesHasta = GetMesFinDeTipoPeriodo(tipoPeriodoDto);

            // Fills both out lists for the agency, company, year and month range; either may come
            // back null or empty, which the checks below handle.
            GetAcumuladosIRPFNominaFacturas(agencia, nifCifEmpresa, ejercicio, out listaAcumulados, out listaFacturasProfesional, mesDesde, mesHasta, false, false);

            if (listaAcumulados != null && listaAcumulados.Count() > 0)
            {
                // Sorting before grouping makes the groups come out in ascending month order,
                // since GroupBy keeps the order in which keys first appear.
                gruposMensuales = listaAcumulados.OrderBy(x => x.Mes).GroupBy(x => x.Mes).ToList();
                string mesCadena;
                string trabajador;

                foreach (var grupo in gruposMensuales)
                {
                    // The month name becomes part of the dictionary key, so records are per person
                    // per month, not per person per period.
                    mesCadena = grupo.Key.GetMonthName();
                    foreach (var acumulado in grupo.ToList())
                    {
                        trabajador = acumulado.Trabajador.GetApellidosNombre();
                        // The helper gets the dictionary and the previous record and returns the
                        // record this accumulation is added to; the worker's code is passed here,
                        // while invoices below pass null.
                        registro = GetModelo111Dictionary(diccionario, registro, acumulado.Trabajador.NifCif, trabajador, mesCadena, acumulado.Trabajador.CodigoTrabajador);
                        // Passing the accumulation and a null invoice tells the calculation which
                        // source to add into the record.
                        CalcularDatosListado111(registro, modulo, acumulado, null);

                        // Key is NIF/CIF plus month name, e.g. NIF "X" in March gives "X" followed
                        // by March's name; a later entry with the same key reuses and overwrites
                        // that record.
                        diccionario[acumulado.Trabajador.NifCif + mesCadena] = registro;
                    }
                }
            }

            if (listaFacturasProfesional != null && listaFacturasProfesional.Count() > 0)
            {
                // Invoices are grouped by the month of their liquidation date, not by an
                // accumulation month field.
                gruposMensualesFacturas = listaFacturasProfesional.OrderBy(x => x.FechaLiquidacion.Month).GroupBy(x =>
x.FechaLiquidacion.Month).ToList();
                string mesCadena;
                string trabajador;

                foreach (var grupo in gruposMensualesFacturas)
                {
                    mesCadena = grupo.Key.GetMonthName();
                    foreach (var factura in grupo.ToList())
                    {
                        trabajador = factura.Profesional.GetApellidosNombre();
                        // A professional whose NIF/CIF and month match a worker record shares that
                        // key, so both sources end up in one record.
                        registro = GetModelo111Dictionary(diccionario, registro, factura.Profesional.NifCif, trabajador, mesCadena, null);
                        // Here the invoice is the source and the accumulation is null.
                        CalcularDatosListado111(registro, modulo, null, factura);

                        diccionario[factura.Profesional.NifCif + mesCadena] = registro;
                    }
                }
            }

            foreach (var item in diccionario)
            {
                // The paired greater-than and less-than tests together mean not zero: a record is
                // kept if any of the four amounts is non-zero, so negative adjustments are listed
                // too.
                if (item.Value.Percepcion > 0 || item.Value.Retenciones > 0 || item.Value.Valoracion > 0 || item.Value.IngresoACuenta > 0
                    || item.Value.Percepcion < 0 || item.Value.Retenciones < 0 || item.Value.Valoracion < 0 || item.Value.IngresoACuenta < 0)
                    registros.Add(item.Value);
            }

            return registros;
        }
    }
}
