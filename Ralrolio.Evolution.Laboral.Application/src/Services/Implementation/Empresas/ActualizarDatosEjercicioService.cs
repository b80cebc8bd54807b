/*
 * Copies each centre's calendar data from a source year into a target year. For every centre,
 * entries whose calendar and exercise both equal the source year are cloned, but only when the
 * centre has no entry for the same calendar code in the target year. Each clone is linked to the
 * target-year calendar with that code, and its holidays are moved forward by the year difference.
 * Each centre is saved in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public class ActualizarDatosEjercicioService : IActualizarDatosEjercicioService, ITransientDependency {
            public ActualizarDatosEjercicioService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IBloqueoDeProcesosService bloqueoDeProcesosService) {
                RepositoryFactory = repositoryFactory;
                TypeAdapter = typeAdapter;
                BloqueoDeProcesosService = bloqueoDeProcesosService;
            }

            public IBloqueoDeProcesosService BloqueoDeProcesosService { get; set; }

            #region IActualizarDatosEjercicioService Members

            #region Properties

            public IRepositoryFactory RepositoryFactory { get; set; }

            public ITypeAdapter TypeAdapter { get; set; }

            #endregion

            #region Methods

            /// <summary>
            /// Returns true once every centre is handled. If a target-year calendar is missing it
            /// throws, and centres processed before that point stay saved.
            /// </summary>
            public bool CopiarCalendariosParaAnyo(int anyoOrigen, int anyoDestino, bool sobreescribir = false) {
                var centros = RepositoryFactory.GetAll<Centro>().ToList();
                foreach (var centro in centros) {                    
                    List<DatosCalendario> dcs = new List<DatosCalendario>();
                    var datosOrigen = centro.DatosCalendarios.Where(c => (c.Calendario != null && c.Calendario.Anyo == anyoOrigen && c.Ejercicio == anyoOrigen)).ToList();
                    if (datosOrigen != null) {
                        foreach (var dc in datosOrigen) {
                            // The match on calendar code and target exercise makes reruns skip
                            // existing entries instead of duplicating them.
                            var dcDestino = centro.DatosCalendarios.Where(cal => (cal.Calendario != null && cal.Calendario.Anyo == anyoDestino && cal.Calendario.Codigo.Equals(dc.Calendario.Codigo) && cal.Ejercicio == anyoDestino)).FirstOrDefault();
                            if (dcDestino == null) {
                                // The offset is the year gap, so copying from 2023 to 2024 passes
                                // 1 and a holiday on 2023-12-25 becomes 2024-12-25.
                                dcDestino = CopiarDatosCalendario(dc, anyoDestino - anyoOrigen);
                                dcDestino.Ejercicio = anyoDestino;
                                if(dc.Calendario != null) {
                                    // The lookup runs over every stored calendar and takes the
                                    // first one with the target year and the source code.
                                    var calendario = RepositoryFactory.GetAll<Calendario>().Where(cal => cal != null && cal.Anyo == anyoDestino && cal.Codigo.Equals(dc.Calendario.Codigo)).FirstOrDefault();
                                    if (calendario == null)
                                        throw new Exception("No existe el calendario de " + dc.Calendario.Descripcion + " para el ejercicio " + anyoDestino);
                                    dcDestino.WithCalendario(calendario);
                                    // The cloned holidays carry no calendar of their own, so each
                                    // is pointed at the target-year calendar here.
                                    foreach (var festivo in dcDestino.Festivos)
                                        festivo.Calendario = calendario;
                                }
                                dcs.Add(dcDestino);
                            }
                        }
                    }
                    // New entries are added only after the source entries have been scanned, so
                    // they never appear in the destination lookups for that centre.
                    foreach(var dci in dcs) {
                        centro.DatosCalendarios.Add(dci);
                    }
                    RepositoryFactory.SaveOrUpdate(centro);
                }
                return true;
            }

            /// <summary>
            /// Builds the copy through the replicator, then rebuilds each holiday as a new object
            /// holding the description, the date shifted by the given number of years, and the
            /// type. AddYears turns 29 February into 28 February in a non-leap year.
            /// </summary>
            private DatosCalendario CopiarDatosCalendario(DatosCalendario origen, int anyos) {
                DatosCalendario destino = CentroFactory.CreateDatosCalendario();
                destino = (DatosCalendario)DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(destino, origen, true);
                if (origen.Festivos != null) {
                    foreach(Festivo festivo in origen.Festivos) {
                        Festivo festi = Ralrolio.Evolution.Domain.Factories.Maestros.CalendarioFactory.CreateFestivoCentro();
                        festi.Descripcion = festivo.Descripcion;
                        festi.Fecha = festivo.Fecha.AddYears(anyos);
                        festi.SetTipoFestivo(festivo.TipoFestivo);
                        destino.Festivos.Add(festi);
                    }
                }
                return destino;
            }

            #endregion

            #endregion
        }
}
