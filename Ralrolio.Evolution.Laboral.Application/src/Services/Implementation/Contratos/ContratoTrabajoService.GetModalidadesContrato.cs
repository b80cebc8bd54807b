/*
 * Narrows a caller-supplied map of contract modalities to the entries allowed for a contract's
 * type, through one method on the partial ContratoTrabajoService. The contract's TipoContrato
 * picks one of four fixed key lists, and the map is filtered against that list into a new
 * dictionary, so the caller's map is not changed. When no list applies, every entry is copied
 * through unfiltered. The method reads no service state, so it does not depend on the order in
 * which other members of the class are called.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Returns a fresh dictionary whose keys are always a subset of modalidadesContrato's keys.
        /// A modality listed for the type but absent from the input does not appear, and the
        /// display strings are carried over unchanged. Every path calls Where or ToDictionary on
        /// modalidadesContrato, so a null map throws ArgumentNullException whatever the contract
        /// holds.
        /// </summary>
        public Dictionary<ModalidadContratoEnum, string> GetModalidadesContrato(ContratoTrabajoDto contratoTrabajo,
            Dictionary<ModalidadContratoEnum, string> modalidadesContrato)
        {
            // A null contract skips all filtering and falls through to the full copy at the end,
            // so the caller gets every modality rather than an empty result.
            if (contratoTrabajo != null )
            {
                // A contract with no type set is handled like a null contract, and all modalities
                // are returned.
                if (contratoTrabajo.TipoContrato.HasValue)
                {
                    // The four type checks compare against distinct enum values, so at most one
                    // branch can match and their order does not matter. Each branch returns at
                    // once.
                    if (contratoTrabajo.TipoContrato.Value == TipoContratoEnum.ObraLaboral)
                    {
                        // Keeps only the keys in this list. For example, with input keys
                        // Adolescente, Eventual and Pasantia, the result holds only Adolescente,
                        // paired with its original text.
                        return modalidadesContrato.Where(x => x.Key == ModalidadContratoEnum.TeporadaObraLaboral || 
                                                              x.Key == ModalidadContratoEnum.TeporadaObraLaboralCapital ||
                                                              x.Key == ModalidadContratoEnum.Adolescente || 
                                                              x.Key == ModalidadContratoEnum.Aprendizaje ||
                                                              x.Key == ModalidadContratoEnum.DiscapacitadoAdultoEmpleo ||
                                                              x.Key == ModalidadContratoEnum.DiscapacitadoJovenEmpleo ||
                                                              x.Key == ModalidadContratoEnum.FomentoContrata ||
                                                              x.Key == ModalidadContratoEnum.FomentoEmpleoPermanente ||
                                                              x.Key == ModalidadContratoEnum.FomentoEmpleoPermanente45 ||
                                                              x.Key == ModalidadContratoEnum.FomentoEmpleoTemporal || 
                                                              x.Key == ModalidadContratoEnum.FomentoEmpleoTemporal6Meses ||
                                                              x.Key == ModalidadContratoEnum.FomentoObraLaboral ||
                                                              x.Key == ModalidadContratoEnum.InternosProduccion ||
                                                              x.Key == ModalidadContratoEnum.LeyAmbre ||
                                                              x.Key == ModalidadContratoEnum.LeyAmbreIndefinido ||
                                                              x.Key == ModalidadContratoEnum.Tecnico ||
                                                              x.Key == ModalidadContratoEnum.Tirocinantes ||
                                                              x.Key == ModalidadContratoEnum.ObraLaboralOtros ||
                                                              x.Key == ModalidadContratoEnum.FomentoEmpleoOtros ||
                                                              x.Key == ModalidadContratoEnum.DiscapacitadoOtros).ToDictionary(t => t.Key, t => t.Value);
                    }
                    

                    // This check is reached only when the type is not ObraLaboral.
                    if (contratoTrabajo.TipoContrato.Value == TipoContratoEnum.Laboral)
                    {
                        // Uses the same filtering pattern with the Laboral list.
                        // ModalidadContratoEnum_Temporal_ObraServicio is in this list and not in
                        // the ObraLaboral one. With input keys Adolescente, Eventual and Pasantia,
                        // the result holds only Eventual.
                        return modalidadesContrato.Where(x => x.Key == ModalidadContratoEnum.Eventual ||
                                                              x.Key == ModalidadContratoEnum.FomentoIndefinido ||
                                                              x.Key == ModalidadContratoEnum.FomentoTemporal ||
                                                              x.Key == ModalidadContratoEnum.ModalidadContratoEnum_Indefinido_IndefinidoOrdinario ||
                                                              x.Key == ModalidadContratoEnum.IndefinidoSinEquivalente ||
                                                              x.Key == ModalidadContratoEnum.IndefinidoOtros ||
                                                              x.Key == ModalidadContratoEnum.RelevoJubilacion ||
                                                              x.Key == ModalidadContratoEnum.TemporadaPeriodica ||
                                                              x.Key == ModalidadContratoEnum.Temporal ||
                                                              x.Key == ModalidadContratoEnum.TemporalOtros ||
                                                              x.Key == ModalidadContratoEnum.TemporalSinEquivalente ||
                                                              x.Key == ModalidadContratoEnum.OrdinarioEventual ||
                                                              x.Key == ModalidadContratoEnum.OrdinarioTemporal ||
                                                              x.Key == ModalidadContratoEnum.PracticaDeculiares ||
                                                              x.Key == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_SustitucionPersonaTrabajadora ||
                                                              x.Key == ModalidadContratoEnum.ModalidadContratoEnum_Practicas_Ordinario ||
                                                              x.Key == ModalidadContratoEnum.TiempoParcial ||
                                                              x.Key == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ObraServicio).ToDictionary(t => t.Key, t => t.Value);
                    }

                    // Investigacion keeps only the five keys whose names begin with IT, as listed
                    // below.
                    if (contratoTrabajo.TipoContrato.Value == TipoContratoEnum.Investigacion)
                    {
                        // For example, input keys ITOtros, ITPredoctoral and Temporal yield a
                        // two-entry dictionary without Temporal.
                        return modalidadesContrato.Where(x => x.Key == ModalidadContratoEnum.ITEduardoTorroja ||
                                                              x.Key == ModalidadContratoEnum.ITSaludMental ||
                                                              x.Key == ModalidadContratoEnum.ITOtros || 
                                                              x.Key == ModalidadContratoEnum.ITPostdoctoral ||
                                                              x.Key == ModalidadContratoEnum.ITPredoctoral).ToDictionary(t => t.Key, t => t.Value);
                    }

                    // Derecho is the last recognised type. Any other TipoContrato value leaves all
                    // four branches unmatched and reaches the unfiltered copy below.
                    if (contratoTrabajo.TipoContrato.Value == TipoContratoEnum.Derecho)
                    {
                        // For example, input keys Pasantia, Adolescente and Eventual yield a
                        // one-entry dictionary holding only Pasantia.
                        return modalidadesContrato.Where(x => x.Key == ModalidadContratoEnum.Pasantia ||
                                                              x.Key == ModalidadContratoEnum.Formacion ||
                                                              x.Key == ModalidadContratoEnum.FormacionCapacitacion || 
                                                              x.Key == ModalidadContratoEnum.FormacionPreprofesional || 
                                                              x.Key == ModalidadContratoEnum.FormacionProfesional ||
                                                              x.Key == ModalidadContratoEnum.FormacionDual).ToDictionary(t => t.Key, t => t.Value);
                    }
                }   
            }

            // This is the fallback for a null contract, a missing type, or a type outside the four
            // handled ones. ToDictionary builds a new dictionary with the same pairs, so the
            // result can be changed without touching the caller's map. It uses the default key
            // comparer rather than any comparer the input dictionary was built with.
            return modalidadesContrato.ToDictionary(t => t.Key, t => t.Value);
        }

    }
}
