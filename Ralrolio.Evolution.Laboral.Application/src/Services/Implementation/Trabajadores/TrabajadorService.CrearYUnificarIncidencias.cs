/*
 * Turns imported incidence records into variation DTOs checked against a Ficha, then merges
 * records that overlap. Each Create method takes an entity and moves the date one month forward
 * when its MesVencido flag is set. It then builds a DTO with the matching variation and, when the
 * Ficha already holds a variation covering that date, stores that variation's id for replacement.
 * UnificarIncidencias takes the created list and merges day-and-hour records that fall on the same
 * day, and concept records that share a grouping key. IT records pass through unchanged and error
 * records are appended. The merge steps change the first record of each set in place and return
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores {
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService {
        /// <summary>
        /// Builds a units-type concept variation for the month of the possibly shifted date, priced
        /// from the worker's own entry for the same concept; with no such entry the reported amount
        /// is 0 and the reduced amount null.
        /// </summary>
        private static IncidenciaImportacionDto CreateIncidenciaImportacionConceptoSalarial(EmpresaListDto empresa, TrabajadorListDto trabajador, DateTime fechaVariacion, decimal unidades, Ficha ficha, Entity entity)
        {
            ConceptoSalarial conceptoSalarial;

            conceptoSalarial = entity as ConceptoSalarial;

            // MesVencido moves the date one month on, so the variation's year and month and the
            // overlap search below all use the later date; for example, 31 January becomes 28 or
            // 29 February, because AddMonths clamps to the month's last day.
            fechaVariacion = conceptoSalarial.MesVencido ? fechaVariacion.AddMonths(1) : fechaVariacion;

            var conceptoDto = conceptoSalarial.ProjectedAs<ConceptoSalarialDto>();

            // The first of the worker's concept entries for this concept supplies the amounts; if
            // there is none, conceptoTrabajador is null.
            var conceptoTrabajador = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador
                                                                   .Where(x => x.ConceptoSalarial == conceptoSalarial)
                                                                   .FirstOrDefault();
            var incidencia = new IncidenciaImportacionDto(empresa, trabajador);

            incidencia.Variacion = new VariacionConceptoSalarialTrabajadorDto(fechaVariacion.Year, fechaVariacion.Month, TipoConceptoSalarialEnum.Unidades,
                                                                              unidades, conceptoTrabajador?.ImporteInformado ?? 0, conceptoTrabajador?.ImporteReducido, conceptoDto,
                                                                              ClaveCalculoConceptoSalarial.Ninguno);

            // Only a concept variation for the same concept that applies on the shifted date is
            // taken, and the first such one wins.
            var variacionAConceptoSalarialTrabajador = ficha.Variaciones.Where(x => x is VariacionConceptoSalarialTrabajador)
                                                                        .ToList()
                                                                        .OfType<VariacionConceptoSalarialTrabajador>()
                                                                        .Where(x => x.AplicarEntreLosDias(fechaVariacion) &&
                                                                                    (x.Concepto == conceptoSalarial))
                                                                        .FirstOrDefault();

            // With a match, the record carries the id of the existing variation to replace instead
            // of adding a second one for the same concept and date.
            if (variacionAConceptoSalarialTrabajador != null)
                incidencia.VariacionIdToReplace = variacionAConceptoSalarialTrabajador.Id;
            return incidencia;
        }
        /// <summary>
        /// Builds an IT period variation starting at the start of the shifted day; Hospitalizacion
        /// is read from the DTO just created, so it carries whatever that constructor set.
        /// </summary>
        private static IncidenciaImportacionDto CreateIncidenciaImportacionIT(EmpresaListDto empresa, TrabajadorListDto trabajador, DateTime fechaVariacion, Ficha ficha, Entity entity)
        {
            IncidenciaImportacionIT incidenciaIT;

            incidenciaIT = entity as IncidenciaImportacionIT;

            fechaVariacion = incidenciaIT.MesVencido ? fechaVariacion.AddMonths(1) : fechaVariacion;

            var incidencia = new IncidenciaImportacionITDto(empresa, trabajador, incidenciaIT.Tipo);

            incidencia.Variacion = new VariacionPeriodoITDto(fechaVariacion.Year, fechaVariacion.Month, incidenciaIT.Tipo, fechaVariacion.StartOfDay(), incidencia.Hospitalizacion, null);

            // para Unificaciones de incidencia
            var variacionIT = ficha.Variaciones.Where(x => x is VariacionPeriodoIT)
                                                    .ToList()
                                                    .OfType<VariacionPeriodoIT>()
                                                    .Where(x => x.AplicarEntreLosDias(fechaVariacion))
                                                    .FirstOrDefault();

            // Any IT period in the Ficha covering the date is marked for replacement, whatever its
            // type.
            if (variacionIT != null)
                incidencia.VariacionIdToReplace = variacionIT.Id;
            return incidencia;
        }
        /// <summary>
        /// Builds a day-and-hour variation for the shifted day with the imported units; its type
        /// comes from the new DTO, which received the entity's Tipo.
        /// </summary>
        private static IncidenciaImportacionDto CreateIncidenciaImportacionDiaYHora(EmpresaListDto empresa, TrabajadorListDto trabajador, DateTime fechaVariacion, decimal unidades, Ficha ficha, Entity entity)
        {
            IncidenciaImportacionDiaYHora incidenciaDiaYHora;

            incidenciaDiaYHora = entity as IncidenciaImportacionDiaYHora;

            fechaVariacion = incidenciaDiaYHora.MesVencido ? fechaVariacion.AddMonths(1) : fechaVariacion;

            var incidencia = new IncidenciaImportacionDiaYHoraDto(empresa, trabajador, incidenciaDiaYHora.Tipo);

            incidencia.Variacion = new VariacionDiaYHoraDto(fechaVariacion.Year, fechaVariacion.Month, incidencia.Tipo,
                                                             fechaVariacion.StartOfDay(), unidades, null);

            // para Unificaciones de incidencia
            var variacionIT = ficha.Variaciones.Where(x => x is VariacionPeriodoIT)
                                                    .ToList()
                                                    .OfType<VariacionPeriodoIT>()
                                                    .Where(x => x.AplicarEntreLosDias(fechaVariacion))
                                                    .FirstOrDefault();

            // The replacement search here looks at IT period variations, not day-and-hour ones, so
            // only an IT period covering the date sets VariacionIdToReplace.
            if (variacionIT != null)
                incidencia.VariacionIdToReplace = variacionIT.Id;
            return incidencia;
        }
        /// <summary>
        /// Resolves an external code by trying, in order, the collective agreement's concepts, the
        /// passed concept list, and the work centre's day-and-hour and IT incidences; a hit in the
        /// passed list ends the search by returning the agreement lookup for the same code, and no
        /// hit anywhere returns null.
        /// </summary>
        private static Entity GetVariacionByCodAppExt(IList<ConceptoSalarial> conceptosSalariales, string codAppExt, Ficha ficha)
        {
            Entity conceptoSalarial = ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.FirstOrDefault(x => x.CodAppExt == codAppExt);
            if (conceptoSalarial != null)
                return conceptoSalarial;

            // si es para id tipo incidencia no viene informado, por eso hay que buscar en distintos sitios en funcion del id que tenga
            conceptoSalarial = conceptosSalariales.FirstOrDefault(x => x.CodAppExt == codAppExt);
            if (conceptoSalarial != null)
                return ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.FirstOrDefault(x => x.CodAppExt == codAppExt);

            var variacionDiaYHora = ficha.DatosIdentificacion.CentroTrabajo.IncidenciasImportacionDiaYHora.FirstOrDefault(x => x.CodAppExt == codAppExt);
            if (variacionDiaYHora != null)
                return variacionDiaYHora;

            var variacionIT = ficha.DatosIdentificacion.CentroTrabajo.IncidenciasImportacionIT.FirstOrDefault(x => x.CodAppExt == codAppExt);
            if (variacionIT != null)
                return variacionIT;

            return null;
        }

        #region Funciones que unifican incidencias
        /// <summary>
        /// incidenciasImportacion Concepto Salarial
        /// </summary>
        private IList<IncidenciaImportacionDto> UnificarIncidencias(IList<IncidenciaImportacionDto> incidencias)
        {
            // Output order is fixed: merged day-and-hour records first, then IT records unchanged,
            // then one merged record per concept group, then the error records.
            List<IncidenciaImportacionDto> incidenciasImportacion = new List<IncidenciaImportacionDto>();
            IList<IncidenciaImportacionDto> incidenciasConceptos;

            incidenciasImportacion.AddRange(UnificarIncidenciasImportacionDiaYHora(incidencias.OfType<IncidenciaImportacionDiaYHoraDto>().ToList()));
            incidenciasImportacion.AddRange(incidencias.OfType<IncidenciaImportacionITDto>().ToList());

            // Concept records are picked by the runtime type of their variation, not of the record
            // itself.
            incidenciasConceptos = incidencias.Where(x => x.Variacion as VariacionConceptoSalarialTrabajadorDto != null).ToList();
            incidenciasImportacion.AddRange(UnificarIncidenciasVariacionConceptoSalarial(incidenciasConceptos));

            // Error records are appended from the input regardless of the filters above.
            incidenciasImportacion.AddRange(incidencias.Where(x => x.IsError));

            return incidenciasImportacion;
        }
        /// <summary>
        /// incidenciasImportacion que duplican dia horas
        /// </summary>
        private IList<IncidenciaImportacionDto> UnificarIncidenciasImportacionDiaYHora(IList<IncidenciaImportacionDiaYHoraDto> incidenciasDiaYHora)
        {
            IList<IncidenciaImportacionDto> incidencias = new List<IncidenciaImportacionDto>();
            IncidenciaImportacionDiaYHoraDto incidenciaDiaYHoraAnterior = null;
            IList<IncidenciaImportacionDiaYHoraDto> incidenciasList;
            foreach (var inc in incidenciasDiaYHora)
            {
                // Only the last merged record is remembered, and the check ignores the date, so
                // after a merge each later record of the same type, company and worker is skipped;
                // for example, one worker's A and B on day 5 and C on day 9 all end in A, holding
                // A's and B's days.
                if (incidenciaDiaYHoraAnterior != null &&
                    incidenciaDiaYHoraAnterior.Tipo == inc.Tipo &&
                    incidenciaDiaYHoraAnterior.Empresa.Id == inc.Empresa.Id &&
                    incidenciaDiaYHoraAnterior.Trabajador.Id == inc.Trabajador.Id)
                {
                    continue;
                }
                // The overlap list is drawn from the whole input, not only this worker or type, so
                // records of other workers on the same day are merged too.
                incidenciasList = incidenciasDiaYHora.Where(x => x.Variacion.AplicarEntreLosDias(inc.Variacion.Fecha)).ToList();

                // A record that overlaps nothing but itself is kept as is and leaves the
                // remembered merge unchanged.
                if (incidenciasList != null && incidenciasList.Count > 1)
                {
                    incidenciaDiaYHoraAnterior = CrearIncidenciaDiaYHoraDuplicada(incidenciasList);
                    incidencias.Add(incidenciaDiaYHoraAnterior);
                }
                else
                    incidencias.Add(inc);
            }
            return incidencias;
        }
        /// <summary>
        /// incidenciasImportacion variaciones concepto salarial
        /// </summary>
        private IList<IncidenciaImportacionDto> UnificarIncidenciasVariacionConceptoSalarial(IList<IncidenciaImportacionDto> incidenciasConceptos)
        {
            IList<IncidenciaImportacionDto> incidencias = new List<IncidenciaImportacionDto>();

            // Records that share AgrupacionIndidenciaConcepto form one group, and every group,
            // even one holding a single record, goes through the merge.
            var diccionario = incidenciasConceptos.GroupBy(x => x.AgrupacionIndidenciaConcepto)
                                                   .ToDictionary(
                                                     x => x.Key,
                                                     x => x.ToList()
                                                  );

            IncidenciaImportacionDto incidenciaConcepto;
            foreach (var incidencia in diccionario)
            {
                incidenciaConcepto = null;
                // For example, units 2 and 3 with amounts 10 and 15 leave the group's first record
                // with 5 units and 25 to pay.
                incidenciaConcepto = CrearIncidenciaConceptoDuplicada(incidencia.Value);
                incidencias.Add(incidenciaConcepto);
            }

            return incidencias;
        }

        /// <summary>
        /// One record for day-and-hour records that cover the same day: the first, carrying the days
        /// and totals of all.
        /// </summary>
        private static IncidenciaImportacionDiaYHoraDto CrearIncidenciaDiaYHoraDuplicada(IList<IncidenciaImportacionDiaYHoraDto> incidencias)
        {
            // The first record and its variation are changed in place; the other records stay in
            // the input list but are not returned from here.
            var incidencia = incidencias.First();
            var variaciones = incidencias.Select(x => (VariacionDiaYHoraDto)x.Variacion).ToList();
            var variacion = variaciones.First();
            // Null day lists are skipped and the first variation's own days are part of the new
            // list; for example, 1 day of 8 hours and 1 day of 4 hours give 2 days and 12 hours.
            variacion.Dias = variaciones.Where(v => v.Dias != null).SelectMany(v => v.Dias).ToList();
            variacion.TotalDias = variaciones.Sum(v => v.TotalDias);
            variacion.TotalHoras = variaciones.Sum(v => v.TotalHoras);
            // The description is rebuilt after the totals so that it reflects the merged values.
            variacion.ActualizarDescripcion();
            return incidencia;
        }

        /// <summary>
        /// One record for a group of concept records: the first, with the units and the amount to pay
        /// of all.
        /// </summary>
        private static IncidenciaImportacionDto CrearIncidenciaConceptoDuplicada(IList<IncidenciaImportacionDto> incidencias)
        {
            var incidencia = incidencias.First();
            // The cast holds because the caller passes only records whose variation is a
            // VariacionConceptoSalarialTrabajadorDto.
            var variaciones = incidencias.Select(x => (VariacionConceptoSalarialTrabajadorDto)x.Variacion).ToList();
            var variacion = variaciones.First();
            variacion.Unidades = variaciones.Sum(v => v.Unidades);
            variacion.ImporteAPagar = variaciones.Sum(v => v.ImporteAPagar);
            // The description is rebuilt after the sums so that it shows the merged units and
            // amount.
            variacion.ActualizarDescripcion();
            return incidencia;
        }
        #endregion
    }
}
