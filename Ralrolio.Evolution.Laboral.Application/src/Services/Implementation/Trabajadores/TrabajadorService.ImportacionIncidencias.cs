/*
 * Reads a semicolon-separated incidence file into preview rows, then applies the rows a user picks
 * to each worker's latest ficha. GetDataFileImportacionIncidencias skips the first line and reads
 * five fields per line. It resolves company, worker and code translation, builds a salary-concept,
 * sick-leave or day/hour row, and records an error row for any line it cannot resolve, before
 * unifying the list. ImportFileImportacionIncidencias loads the chosen rows' workers in one query,
 * removes any existing variation the row replaces, adds the new one and saves the ficha once per
 * row. The import relies on each row's Trabajador, Variacion and VariacionIdToReplace.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Core.Infraestructure.Validation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using DevExpress.XtraReports.UI;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {

        /// <summary>
        /// Produces one row per data line, either a built incidence or an error row, then returns
        /// the list after UnificarIncidencias.
        /// </summary>
        public IList<IncidenciaImportacionDto> GetDataFileImportacionIncidencias(ref List<string> lines)
        {
            IList<IncidenciaImportacionDto> incidenciasPostUnificacion = new List<IncidenciaImportacionDto>();
            IList<IncidenciaImportacionDto> incidencias = new List<IncidenciaImportacionDto>();
            // The companies, the worker queryable and the salary-concept master are fetched once
            // before the loop and reused for every line.
            IList<Ralrolio.Evolution.Application.Dto.Empresas.EmpresaListDto> empresas = EmpresaLaboralService.GetAllEmpresas();
            IQueryable<Trabajador> trabajadoresIQueryable = RepositoryFactory.GetAll<Trabajador>();
            IList<ConceptoSalarial> conceptos = GetConceptosSalarialesMaestro();
            // isFirst turns true once the first line has been skipped, so the first line is always
            // treated as a header and never parsed.
            bool isFirst = false;
            foreach (string cadenaLine in lines)
            {
                if (!isFirst)
                {
                    isFirst = true;
                    continue;
                }

                string[] obj = cadenaLine.Split(';');

                if (obj != null && obj.Count() > 0)
                {
                    var codigoEmpresa = string.Empty;
                    var nifCifEmpleado = string.Empty;
                    DateTime fechaEvento;
                    var codigoIncidencia = "";
                    var cantidad = 0m;
                    // i is the field position and advances by one on each read, so the fields come
                    // in the order 0 company code, 1 NIF/CIF, 2 date, 3 incidence code, 4
                    // quantity.
                    var i = 0;
                    codigoEmpresa = FileHelper.GetDatoLineaFichero(obj, i++);//0
                    nifCifEmpleado = FileHelper.GetDatoLineaFichero(obj, i++);//1
                    // The date is parsed with the current culture; a malformed date yields an
                    // error row for that line.
                    if (!DateTime.TryParse(FileHelper.GetDatoLineaFichero(obj, i++), out fechaEvento))// 2
                    {
                        // A date error row carries only the message and the error flag, with no
                        // company or worker attached.
                        incidencias.Add(new IncidenciaImportacionDto { Observacion = "Error: Fecha no válida en la línea: " + cadenaLine, IsError = true });
                        continue;
                    }
                    codigoIncidencia = FileHelper.GetDatoLineaFichero(obj, i++);//3
                    // Dots become commas before conversion with the current culture. Under a
                    // culture whose decimal separator is a comma, "7.5" becomes "7,5" and reads as
                    // 7.5. Unlike the date, the quantity is not tried first, so a value
                    // Convert.ToDecimal cannot read raises an exception out of the whole method.
                    cantidad = Convert.ToDecimal(StringExtensions.Safe(FileHelper.GetDatoLineaFichero(obj, i++)).Replace('.', ','));//4

                    // The worker must match both the company code and the NIF/CIF, so the same
                    // NIF/CIF in two companies counts as two different workers. If several match,
                    // the first one is used.
                    var trabajadorFull = trabajadoresIQueryable.Where(x => x.Empresa.Empresa.Codigo == codigoEmpresa).Where(x => x.NifCif == nifCifEmpleado).FirstOrDefault();
                    // The company is looked up in the preloaded list rather than through a query.
                    var empresa = empresas.Where(x => x.Codigo == codigoEmpresa).FirstOrDefault();
                    IncidenciaImportacionDto obj2 = null;
                    if (empresa != null)
                    {
                        // The checks are nested company first, then worker, then translation. A
                        // line with an unknown company therefore reports only the company error,
                        // even if the worker is also missing.
                        if (trabajadorFull != null)
                        {
                            // Only the worker's last ficha is used. Last() throws if the worker
                            // has no fichas.
                            var lastFicha = trabajadorFull.Fichas.Last();
                            // The incidence code is translated against the concept master and the
                            // last ficha. The runtime type of the result decides which builder
                            // below makes the row.
                            var variacionOrigen = GetVariacionByCodAppExt(conceptos, codigoIncidencia, lastFicha);
                            var trabajadorDto = trabajadorFull.ProjectedAs<TrabajadorListDto>();

                            if (variacionOrigen != null)
                            {
                                if (variacionOrigen is ConceptoSalarial)
                                {
                                    obj2 = CreateIncidenciaImportacionConceptoSalarial(empresa, trabajadorDto, fechaEvento, cantidad, lastFicha, variacionOrigen);
                                }
                                else if (variacionOrigen is IncidenciaImportacionIT)
                                {
                                    obj2 = CreateIncidenciaImportacionIT(empresa, trabajadorDto, fechaEvento, lastFicha, variacionOrigen);
                                }
                                else if (variacionOrigen is IncidenciaImportacionDiaYHora)
                                {
                                    obj2 = CreateIncidenciaImportacionDiaYHora(empresa, trabajadorDto, fechaEvento, cantidad, lastFicha, variacionOrigen);
                                }

                                // A positive id of an existing variation turns the row's
                                // observation into a replace warning, overwriting any observation
                                // the builder set.
                                if (obj2.VariacionIdToReplace.HasValue && obj2.VariacionIdToReplace.Value > 0)
                                {
                                    obj2.Observacion = "Aviso: se va a reemplazar la incidencia de la ficha por la del fichero";
                                }
                            }
                            else
                            {
                                //Incidencia anadida artificialmente porque no existe en Evolution
                                if (obj2 == null) obj2 = new IncidenciaImportacionDto();
                                // No translation for the code gives an error row that names both
                                // the code and the NIF/CIF.
                                obj2.Observacion = "Error: No se ha encontrado una traducción disponible para el código " + codigoIncidencia + " y trabajador con NIF/CIF: " + nifCifEmpleado;
                                obj2.IsError = true;
                            }

                        }
                        else
                        {
                            //Incidencia anadida artificialmente porque no existe el trabajador en Evolution
                            if(obj2 == null) obj2 = new IncidenciaImportacionDto();
                            obj2.Observacion = "Error: No se ha encontrado el trabajador con NIF/CIF: " + nifCifEmpleado;
                            obj2.IsError = true;
                        }
                    }
                    else
                    {
                        //Incidencia anadida artificialmente porque no existe la empresa en Evolution
                        if (obj2 == null) obj2 = new IncidenciaImportacionDto();
                        obj2.Observacion = "Error: No se ha encontrado la empresa con codigo " + codigoEmpresa;
                        obj2.IsError = true;
                    }
                    // Every data line that reaches this point adds exactly one row, whether it is
                    // an error or not.
                    incidencias.Add(obj2);
                }

            }
            incidenciasPostUnificacion = UnificarIncidencias(incidencias);
            return incidenciasPostUnificacion;
        }

        /// <summary>
        /// Every selected row needs a non-null Trabajador, because its Id is read before any other
        /// check.
        /// </summary>
        public void ImportFileImportacionIncidencias(List<IncidenciaImportacionDto> incidenciasSelected)
        {

            // Distinct ids let all affected workers be loaded in a single query instead of one per
            // row.
            var trabajadoresIds = incidenciasSelected.Select(x => x.Trabajador.Id).Distinct().ToList();

            IQueryable<Trabajador> trabajadoresQueryable = RepositoryFactory.GetAll<Trabajador>().Where(x => trabajadoresIds.Any(y => y == x.Id));
            // The query runs once here. The loop below searches the loaded list in memory.
            var trabajadores = trabajadoresQueryable.ToList();
            foreach (var incidencia in incidenciasSelected)
            {
                // A row whose worker is not among the loaded ones is skipped without any error.
                Trabajador trabajador = trabajadores.FirstOrDefault(x => x.Id == incidencia.Trabajador.Id);

                if (trabajador != null)
                {
                    // The latest ficha gets the change. Last() throws on a worker without fichas.
                    Ficha ficha = trabajador.Fichas.Last();

                    if (ficha != null)
                    {
                        VariacionBase variacionToDelete = null;

                        if (incidencia.Variacion is VariacionConceptoSalarialTrabajadorDto)
                        {
                            // HasValue alone selects the lookup by id, even for zero. An id that
                            // matches no concept variation of this ficha deletes nothing, and the
                            // new variation is still added.
                            if (incidencia.VariacionIdToReplace.HasValue)//Con Id -> variacionToReplace
                            {
                                variacionToDelete = ficha.Variaciones.OfType<VariacionConceptoSalarialTrabajador>().Where(x => x.Id == incidencia.VariacionIdToReplace.Value).FirstOrDefault();
                            }
                            else//Sin Id -> nueva
                            {
                                // A new salary-concept row replaces the variation with the same
                                // concept, month and year. With no Concepto set, nothing is
                                // removed.
                                var variacionConcepto = incidencia.Variacion as VariacionConceptoSalarialTrabajadorDto;
                                // The same concept in the same month and year is the change replaced.
                                if(variacionConcepto.Concepto != null)
                                    variacionToDelete = ficha.Variaciones.OfType<VariacionConceptoSalarialTrabajador>().Where(x => x.Concepto.Id == variacionConcepto.Concepto.Id && x.Mes == variacionConcepto.Mes && x.Anyo == variacionConcepto.Anyo).FirstOrDefault();  
                            }
                        }
                        else if (incidencia.Variacion is VariacionPeriodoITDto)
                        {
                            if (incidencia.VariacionIdToReplace.HasValue)
                            {
                                // Sick-leave rows with an id remove that exact period from this
                                // ficha.
                                variacionToDelete = ficha.Variaciones.OfType<VariacionPeriodoIT>().Where(x => x.Id == incidencia.VariacionIdToReplace.Value).FirstOrDefault();
                            }
                            else
                            {
                                var variacionPeriodo = incidencia.Variacion as VariacionPeriodoITDto;
                                // Sick-leave periods are matched on the exact leave and return
                                // dates. An overlapping but different range is not treated as the
                                // same period.
                                variacionToDelete = ficha.Variaciones.OfType<VariacionPeriodoIT>().Where(x => x.FechaBaja == variacionPeriodo.FechaBaja && x.FechaAlta == variacionPeriodo.FechaAlta).FirstOrDefault();
                            }
                        }
                        else if (incidencia.Variacion is VariacionDiaYHoraDto)
                        {
                            if (incidencia.VariacionIdToReplace.HasValue)
                            {
                                variacionToDelete = ficha.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Id == incidencia.VariacionIdToReplace.Value).FirstOrDefault();
                                // The day rows of a day/hour absence are deleted explicitly before
                                // the parent is removed, when the id was found.
                                if (variacionToDelete != null) RepositoryFactory.DeleteRange((variacionToDelete as VariacionDiaYHora).Dias);
                            }
                            else
                            {
                                var variacionPeriodo = incidencia.Variacion as VariacionDiaYHoraDto;
                                // A day/hour absence is matched on type, month and year. When
                                // found, its day rows are deleted first, just as in the by-id
                                // branch.
                                variacionToDelete = ficha.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Tipo == variacionPeriodo.Tipo && x.Mes == variacionPeriodo.Mes && x.Anyo == variacionPeriodo.Anyo).FirstOrDefault();
                                if(variacionToDelete != null)RepositoryFactory.DeleteRange((variacionToDelete as VariacionDiaYHora).Dias);
                            }
                        }

                        // The old variation is taken out of the ficha's collection and also
                        // deleted by id from the repository, through the delete that matches its
                        // concrete type.
                        if (variacionToDelete != null)
                        {
                            ficha.RemoveVariacion(variacionToDelete);
                            if (incidencia.Variacion is VariacionConceptoSalarialTrabajadorDto)
                                RepositoryFactory.Delete<VariacionConceptoSalarialTrabajador>((variacionToDelete as VariacionConceptoSalarialTrabajador).Id);
                            else if (incidencia.Variacion is VariacionPeriodoITDto)
                                RepositoryFactory.Delete<VariacionPeriodoIT>((variacionToDelete as VariacionPeriodoIT).Id);
                            else if (incidencia.Variacion is VariacionDiaYHoraDto)
                                RepositoryFactory.Delete<VariacionDiaYHora>((variacionToDelete as VariacionDiaYHora).Id);
                        }
                        // The binder must be the concrete VariacionesBinder; any other
                        // implementation makes this cast throw. The DTO is converted into a domain
                        // variation here.
                        var nuevaVariacion = ((Ralrolio.Evolution.Laboral.Application.Binders.Implementation.VariacionesBinder)VariacionesBinder).GetVariacionFromDto(incidencia.Variacion);
                        ficha.Variaciones.Add(nuevaVariacion);

                        // The ficha is saved once per row. Several rows for the same worker
                        // therefore save the same ficha several times, each time with the changes
                        // made so far.
                        RepositoryFactory.SaveOrUpdate<Ficha>(ficha);
                    }
                }
            }
        }
    }
}
