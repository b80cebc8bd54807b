/*
 * Builds the column layout of a payroll detail listing and fills one worker row from it.
 * RellenarListaConceptosPadre creates the centre-level ListadoDetalleNominaDto: its ListaCSEmpresa
 * holds zero-valued entries in a fixed order, and the method also returns the earning and
 * deduction code arrays. AddTrabajadorDetalleIncluirNomina copies that list entry by entry into a
 * new worker row. It then passes the row and the worker's payslips to
 * CalcularDatosDetalleNominaTrabajador, CalcularDiasHorasDetalleNomina or both, depending on the
 * selected mode. The centre list must therefore be built before any worker row, and each row's
 * entries follow the centre list's order.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ConceptoDetalleNomina = Ralrolio.Evolution.Laboral.Application.Dto.Listados.ConceptoDetalleNomina;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService
    {
        /// <summary>
        /// Builds the centre template and returns the earning and deduction codes through the out
        /// parameters. centro is read in every case, while empresa may be null, in which case the
        /// company data comes from the centre. For example, with 3 earning codes, 2 deduction codes
        /// and soloAtrasos false, ListaCSEmpresa ends with 33 entries: 3 earnings, Atrasos, TOTAL
        /// BRUTO, 2 deductions and 26 fixed rows. With soloAtrasos true it ends with 32.
        /// </summary>
        private void RellenarListaConceptosPadre(IEnumerable<TrabajadorListadoDto> trabajadores,
             bool IncluirNomina, bool IncluirPagaExtra,
             bool IncluirFiniquito, bool IncluirAtrasoDevengado,
             bool IncluirAtrasoCalculado, DateTime PeriodoInicial,
             DateTime PeriodoFinal, EmpresaLaboralListadoDto empresa, CentroListadoDto centro, out ListadoDetalleNominaDto listadoDetalleNominaCentro,
            out string[] codigosConceptosDevengos, out string[] codigosConceptosDescuentos, bool incluirBonusCalculado, bool incluirBonusDevengado, bool incluirLiquidacionCalculada, bool incluirLiquidacionDevengada, bool soloAtrasos)
        {

            listadoDetalleNominaCentro = new ListadoDetalleNominaDto();
            // The label is the start and end month-year, each formatted as MM-yyyy and joined by "
            // a ".
            listadoDetalleNominaCentro.Periodo = PeriodoInicial.ToString("MM-yyyy") + " a " + PeriodoFinal.ToString("MM-yyyy");
            listadoDetalleNominaCentro.Centro_Id = centro.Id;
            // A non-null empresa supplies the company id and name, and the centre gives only its
            // own name. Without one, both come from the centre's IdEmpresa and NombreEmpresa.
            if (empresa != null)
            {
                listadoDetalleNominaCentro.Empresa_Id = empresa.Id;
                listadoDetalleNominaCentro.NombreCentro = centro.ToString();
                listadoDetalleNominaCentro.NombreEmpresa = empresa.ToString();
            }
            else
            {
                listadoDetalleNominaCentro.Empresa_Id = centro.IdEmpresa;
                listadoDetalleNominaCentro.NombreCentro = centro.ToString();
                listadoDetalleNominaCentro.NombreEmpresa = centro.NombreEmpresa;
            }
            // Uses the same rule as above, so the worker filter uses the same company id that was
            // stored on the listing.
            var idEmpresa = empresa !=null ? empresa.Id : centro.IdEmpresa;

            // Keeps only workers of that company and removes duplicates by Id, keeping the first
            // occurrence. For example, two entries with Id 7 become one, so the code and
            // description helpers see each worker once.
            var listaTrabajadoresAux = trabajadores.Where(t => t.IdEmpresa == idEmpresa).GroupBy(t => t.Id).Select(t => t.First()).ToList();

            // Both code lookups receive the same filtered workers, period and inclusion flags, so
            // the codes cover exactly the payroll types selected for this listing.
            codigosConceptosDevengos = GetCodigosConceptosDevengosDetalleNomina(listaTrabajadoresAux, IncluirNomina,
                IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial,
                PeriodoFinal, incluirBonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);
            codigosConceptosDescuentos = GetCodigosConceptosDescuentosDetalleNomina(listaTrabajadoresAux, IncluirNomina,
                IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial,
                PeriodoFinal, incluirBonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);
            #region nombre conceptos
            // The description lists are fetched with the same arguments as the code lists and are
            // read by position below. Each description list must line up one-to-one, in order,
            // with its code list.
            var DescripcionesConceptosDevengos = DescripcionesConceptosDevengosDetalleNomina(listaTrabajadoresAux,
                IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado,
                PeriodoInicial, PeriodoFinal, incluirBonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);
            var DescripcionesConceptosDescuentos = DescripcionConceptosDescuentosDetalleNomina(listaTrabajadoresAux, IncluirNomina,
                IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial,
                PeriodoFinal, incluirBonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);

            // contador pairs each code with the description at the same position. For example, the
            // first code takes the first description.
            int contador = 0;
            foreach (var codigo in codigosConceptosDevengos)
            {
                // Every entry starts with an amount of 0. Worker values are filled into the copies
                // made for each worker row, not into this template.
                ConceptoDetalleNomina conceptoListaDevengos = new ConceptoDetalleNomina(DescripcionesConceptosDevengos[contador], 0, codigo);
                listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoListaDevengos);
                contador++;
            }
            // The Atrasos entry, with the fixed code "123456789", is added only when soloAtrasos
            // is false. It sits after the earning codes and before TOTAL BRUTO.
            if(!soloAtrasos)
            {
                ConceptoDetalleNomina conceptoListaDevengosAtrasos = new ConceptoDetalleNomina("Atrasos", 0, "123456789");
                listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoListaDevengosAtrasos);
            }
            // TOTAL BRUTO and every fixed row after it carry an empty code. Only earning,
            // deduction and Atrasos entries have a code.
            ConceptoDetalleNomina conceptoTotalDevengos = new ConceptoDetalleNomina("TOTAL BRUTO", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoTotalDevengos);

            // Resets the counter so deduction descriptions are read from position 0 of their own
            // list.
            contador = 0;
            foreach (var codigo in codigosConceptosDescuentos)
            {
                ConceptoDetalleNomina conceptoListaDeducciones = new ConceptoDetalleNomina(DescripcionesConceptosDescuentos[contador], 0, codigo);
                listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoListaDeducciones);
                contador++;
            }

            // After the deductions come, in this order: the S.S. deduction total, the total of all
            // deductions and the net total.
            ConceptoDetalleNomina conceptoTotalDescuentos = new ConceptoDetalleNomina("TOTAL DESCUENTO S.S.", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoTotalDescuentos);

            ConceptoDetalleNomina conceptoTotalDescuentosTodos = new ConceptoDetalleNomina("TOTAL DESCUENTO", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoTotalDescuentosTodos);


            ConceptoDetalleNomina conceptoTotalNeto = new ConceptoDetalleNomina("TOTAL NETO", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoTotalNeto);

            // The base and IRPF rows follow the totals. Their position in this list is the
            // position of the same entries in every worker row, because the rows are copied in
            // order.
            ConceptoDetalleNomina conceptoBaseSSN = new ConceptoDetalleNomina("BASE S.S. NORMALIZADA", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoBaseSSN);

            ConceptoDetalleNomina conceptoBaseATN = new ConceptoDetalleNomina("BASE A.T. NORMALIZADA", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoBaseATN);

            ConceptoDetalleNomina conceptoBaseHorasExtra = new ConceptoDetalleNomina("BASE HORAS EXTRA", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoBaseHorasExtra);

            ConceptoDetalleNomina conceptoBaseHorasExtraExtra = new ConceptoDetalleNomina("BASE HORAS EXTRA EXTR", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoBaseHorasExtraExtra);

            ConceptoDetalleNomina conceptoBaseProrrataPagasExtras = new ConceptoDetalleNomina("PRORRATA PAGAS EXTRAS   ", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoBaseProrrataPagasExtras);

            ConceptoDetalleNomina conceptoBaseIRPF = new ConceptoDetalleNomina("BASE I.R.P.F.", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoBaseIRPF);

            ConceptoDetalleNomina conceptoPorcentajeIRPF = new ConceptoDetalleNomina("PORCENTAJE I.R.P.F.", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoPorcentajeIRPF);

            // The employer cost block runs from Social Security cost through bonuses, reductions,
            // ERE and training to TC1, surcharge, total cost, daily cost and hourly cost. It
            // closes the template, so any new row added here also appears last in every worker
            // row.
            ConceptoDetalleNomina conceptoCosteSSEmpresa = new ConceptoDetalleNomina("Seg. Social Empresa", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoCosteSSEmpresa);

            ConceptoDetalleNomina conceptoCosteFLCC = new ConceptoDetalleNomina("Coste FLC Construcción", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoCosteFLCC);

            ConceptoDetalleNomina conceptoBonifSS = new ConceptoDetalleNomina("Bonif. y Reducc. de la Seg. Social", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoBonifSS);

            ConceptoDetalleNomina conceptoBonifGJ = new ConceptoDetalleNomina("Bonif. Garantía Juvenil", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoBonifGJ);

            ConceptoDetalleNomina conceptoReduccionSEA = new ConceptoDetalleNomina("Reduccion SEA", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoReduccionSEA);

            ConceptoDetalleNomina conceptoBaseERE = new ConceptoDetalleNomina("Base ERE", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoBaseERE);

            ConceptoDetalleNomina conceptoExoneraERE = new ConceptoDetalleNomina("Exoneración ERE", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoExoneraERE);


            ConceptoDetalleNomina conceptoFormacionPresencial = new ConceptoDetalleNomina("Formación Presencial", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoFormacionPresencial);

            ConceptoDetalleNomina conceptoFormacionDistancia = new ConceptoDetalleNomina("Formación a Distancia", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoFormacionDistancia);

            ConceptoDetalleNomina conceptoFormacionTutoria = new ConceptoDetalleNomina("Formación Tutoría", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoFormacionTutoria);

            ConceptoDetalleNomina conceptoFormacionContinua = new ConceptoDetalleNomina("Formación Continua", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoFormacionContinua);


            ConceptoDetalleNomina conceptoCosteTC1 = new ConceptoDetalleNomina("Coste TC1", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoCosteTC1);

            ConceptoDetalleNomina conceptoRecargo = new ConceptoDetalleNomina("Recargo", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoRecargo);

            ConceptoDetalleNomina conceptoTotalCosteEmpresa = new ConceptoDetalleNomina("TOTAL COSTE EMPRESA", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoTotalCosteEmpresa);

            ConceptoDetalleNomina conceptoCosteDiario = new ConceptoDetalleNomina("Coste Diario", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoCosteDiario);

            ConceptoDetalleNomina conceptoCosteHoraDevengada = new ConceptoDetalleNomina("Coste Hora Devengada", 0, string.Empty);
            listadoDetalleNominaCentro.ListaCSEmpresa.Add(conceptoCosteHoraDevengada);
            #endregion
        }

        /// <summary>
        /// Creates one worker row of the listing from the centre template and one group of
        /// payslips. The group's value must contain at least one payslip, and that payslip's worker
        /// must appear in trabajadores, because the label and the row are built from that worker.
        /// The group's key is used only when listing per record.
        /// </summary>
        private ListadoTrabajadoresDetalleNominaDto AddTrabajadorDetalleIncluirNomina(IEnumerable<TrabajadorListadoDto> trabajadores, TipoImportesDiasEnum? SelectedImportesDiasHoras, TipoSecuencia1Enum? SelectedTipoSecuencia, DateTime fechaInicio, DateTime fechaFin, ListadoDetalleNominaDto listado, KeyValuePair<int, List<Nomina>> nominasByFicha, bool listadoPorFichas, IList<string> codigosDevengos, IList<string> codigosDeducciones)
        {
            #region AddTrabajadorDetalleIncluirNomina
            TrabajadorListadoDto trabajador;
            int? idTrabajador = null;
            string nombreTrabajador;
            if (listadoPorFichas)
            {
                // The worker is found through the first payslip's Trabajador.Id. With no payslip
                // the comparison is against null and no worker matches.
                trabajador = trabajadores.Where(t => t.Id == nominasByFicha.Value.FirstOrDefault()?.Trabajador.Id).FirstOrDefault();
                // The record number comes from the first payslip read as Sueldo, and is 0 when
                // there is no payslip or it has no Ficha. The cast requires that payslip to be a
                // Sueldo.
                var numeroFicha = nominasByFicha.Value.FirstOrDefault() != null && ((Sueldo)nominasByFicha.Value.FirstOrDefault()).Ficha != null ? ((Sueldo)nominasByFicha.Value.FirstOrDefault()).Ficha.Numero : 0;

                // Label by sort order. For example, with code 12 and record 3: NombreTrabajador gives
                // only the name, NifNombreTrabajador gives "NIF-name", and any other order gives "12.3-name".
                nombreTrabajador = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto :
                             (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "." + numeroFicha + "-" + trabajador.NombreCompleto);
                // CodigoTrabajador_NifTrabajador overrides the label above with code, record and NIF, for example
                // "12.3-NIF-name".
                nombreTrabajador = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "." + numeroFicha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTrabajador;

                // In per-record mode the group key becomes the row's IdTrabajador. Otherwise
                // idTrabajador stays null and the row keeps the worker Id passed to its
                // constructor.
                idTrabajador = nominasByFicha.Key;
            }
            else
            {
                // Uses the same label rules without the record number. For example, code 12 gives
                // "12-name", or "12-NIF-name" for CodigoTrabajador_NifTrabajador.
                trabajador = trabajadores.Where(t => t.Id == nominasByFicha.Value.FirstOrDefault()?.Trabajador.Id).FirstOrDefault();
                nombreTrabajador = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto : (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto);
                nombreTrabajador = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTrabajador;
            }
             

            // The row starts with an amount of 0 and the worker's Id, code and NIF. Its concept
            // list is filled below according to the mode.
            ListadoTrabajadoresDetalleNominaDto trabajadorDetalleNomina = new ListadoTrabajadoresDetalleNominaDto(nombreTrabajador, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);
            // Overrides the Id only when the per-record branch set a value.
            if (idTrabajador is int id)
            {
                trabajadorDetalleNomina.IdTrabajador = id;
            }

            // Each mode first copies every template entry as a new ConceptoDetalleNomina with the
            // same name, amount and code, so later writes to the row do not alter the shared
            // centre list. Any other mode value, including null, returns the row with no concepts.
            if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                foreach (var concepto in listado.ListaCSEmpresa)
                {
                    var cs = concepto;
                    ConceptoDetalleNomina conceptoListaTrabajador = new ConceptoDetalleNomina(cs.NombreCS, cs.Importe, cs.CodigoCS);
                    trabajadorDetalleNomina.ListaCSTrabajador.Add(conceptoListaTrabajador);
                }
                // In amounts mode the payslips and both code lists are used to fill the copied
                // entries.
                CalcularDatosDetalleNominaTrabajador(trabajadorDetalleNomina, nominasByFicha.Value.ToList(),
                    codigosDevengos, codigosDeducciones);
            }
            else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
            {
                foreach (var concepto in listado.ListaCSEmpresa)
                {
                    var cs = concepto;
                    ConceptoDetalleNomina conceptoListaTrabajador = new ConceptoDetalleNomina(cs.NombreCS, cs.Importe, cs.CodigoCS);
                    trabajadorDetalleNomina.ListaCSTrabajador.Add(conceptoListaTrabajador);
                }
                // In days/hours mode the calculation also receives the template, the worker, the
                // period bounds and whether the listing is per record.
                CalcularDiasHorasDetalleNomina(listado, trabajadorDetalleNomina, trabajador,
                    nominasByFicha.Value.ToList(), fechaInicio, fechaFin, listadoPorFichas);
            }
            else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
            {

                foreach (var concepto in listado.ListaCSEmpresa)
                {
                    var cs = concepto;
                    ConceptoDetalleNomina conceptoListaTrabajador = new ConceptoDetalleNomina(cs.NombreCS, cs.Importe, cs.CodigoCS);
                    trabajadorDetalleNomina.ListaCSTrabajador.Add(conceptoListaTrabajador);
                }

                // The combined mode runs the amount calculation first and then the days/hours
                // calculation on the same copied entries.
                CalcularDatosDetalleNominaTrabajador(trabajadorDetalleNomina, nominasByFicha.Value.ToList(),
                    codigosDevengos, codigosDeducciones);

                CalcularDiasHorasDetalleNomina(listado, trabajadorDetalleNomina, trabajador,
                    nominasByFicha.Value.ToList(), fechaInicio, fechaFin, listadoPorFichas);

            }
            #endregion

            // The caller receives a new row. The centre template passed in as listado is not
            // modified by the copying above.
            return trabajadorDetalleNomina;
        }
        
    }
}
