/*
 * Assigns a contract modality to a contract DTO from a numeric contract code, and builds contract
 * data for one worker record. SetModalidadContrato first picks a branch from a group of related
 * codes. It then sets a base modality and runs independent checks in sequence on the contract
 * clauses, regime and self-employed flag. A later matching check overwrites an earlier one, so
 * statement order sets precedence. A dictionary fallback applies when the modality is still null.
 * GetDatosContrato loads a worker with its company and records, picks the record by id and passes
 * both to a two-argument overload that builds the DTO.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using ModalidadContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.ModalidadContratoEnum;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService: IContratoTrabajoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Metodos Específicos

        /// <summary>
        /// Mutates the passed DTO in place and returns nothing. Codes outside every branch leave
        /// ModalidadContrato as it was, apart from the fallback at the end. Many branches group
        /// codes that differ only in the hundreds digit (100/200/300, 401/501), but some checks
        /// inside a branch are limited to one member of the group.
        /// </summary>
        public void SetModalidadContrato(int codigo, ContratoTrabajoDto contratoTrabajo, Dictionary<ModalidadContratoEnum, string> modalidadesContrato)
        {

            // A null DTO makes the whole method a no-op, including the dictionary fallback.
            if (contratoTrabajo != null)
            {
                // Code 200 only ever gets the ordinary indefinite modality, because the two
                // overrides below test only 100 and 300.
                if (codigo == 100 || codigo == 200 || codigo == 300)
                {
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.ModalidadContratoEnum_Indefinido_IndefinidoOrdinario;

                    // Long-term unemployment of any age turns the base into the
                    // fixed-discontinuous transformation modality; a null clause block or unset
                    // situation keeps the base.
                    if ((codigo == 100 || codigo == 300)
                        && contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.SituacionDesempleado.HasValue
                        && (contratoTrabajo.ClausulasContrato.SituacionDesempleado.Value == TipoSituacionDesempleoContratacion.DesempleadoMayorCualquierEdadLargaDuracion))
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.IndefinidoPorTransformacionUnLlamadoFijoDiscontinuo;

                    // Checked after the unemployment rule, so the fixed-discontinuous regime wins
                    // when both hold. For example, code 300 with a long-term unemployed worker on
                    // that regime ends as
                    // IndefinidoPorTransformacionDeUnContratoTemporalEnUnContratoFijoDiscontinuo.
                    if ((codigo == 100 || codigo == 300)
                        && contratoTrabajo.Regimen != null
                        && contratoTrabajo.Regimen.Value == RegimenEnum.TrabajadorFijoDiscontinuo)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.IndefinidoPorTransformacionDeUnContratoTemporalEnUnContratoFijoDiscontinuo;
                }
                else if (codigo == 130 || codigo == 230 || codigo == 330)
                {
                    // Fixed modality with no clause checks for any of the three codes.
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Circunstancias_Produccion;
                }
                else if (codigo == 150 || codigo == 250 || codigo == 350)
                {
                    // The checks below run in this order, so the effective precedence is
                    // self-employed, then ex-ward, then long-term unemployed (150/350 only), then
                    // disability, then victim. For example, code 250 with a victim type set and
                    // 40% disability ends as the disability modality, and the unemployment check
                    // is skipped for 250.
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.ModalidadContratoEnum_Indefinido_IndefinidoOrdinario;

                    // Any non-null victim or exclusion type qualifies; its specific value is not
                    // inspected.
                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.TipoExclusionSocialVictimas != null)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.VictimaViolenciaGenero;

                    // The threshold is inclusive, so a percentage of exactly 33 qualifies and 32
                    // does not.
                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.PorcentajeMinusvalia >= 33)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.ModalidadContratoEnum_Indefinido_PersonasDiscapacidad;

                    if ((codigo == 150 || codigo == 350)
                        && contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.SituacionDesempleado.HasValue
                        && (contratoTrabajo.ClausulasContrato.SituacionDesempleado.Value == TipoSituacionDesempleoContratacion.DesempleadoMayorCualquierEdadLargaDuracion))
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.IndefinidoPorTransformacionUnLlamadoFijoDiscontinuo;

                    // Unlike the unemployment check above, this applies to all three codes 150,
                    // 250 and 350.
                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.SituacionDesempleado.HasValue
                        && (contratoTrabajo.ClausulasContrato.SituacionDesempleado.Value == TipoSituacionDesempleoContratacion.Extutelado))
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.ContratoIndefinidoExtuteladosEnTransformacion;

                    // Autónomo
                    if(contratoTrabajo.IndicadorEmpleadoAutonomo)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.AutonomoIndefinido;
                }
                else if (codigo == 109 || codigo == 139 || codigo == 289)
                {
                    // Fixed modality for all three codes, with no clause checks.
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.AnualAgentesCategorizacion;
                }
                else if (codigo == 401 || codigo == 501)
                {
                    // Precedence here is disability, then fixed-discontinuous regime, then
                    // long-term unemployed (401 only). For example, code 501 on that regime with
                    // 33% disability ends as TrabajadorDiscapacitadoObraServicio.
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.Obra;

                    if (codigo == 401
                        && contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.SituacionDesempleado.HasValue
                        && (contratoTrabajo.ClausulasContrato.SituacionDesempleado.Value == TipoSituacionDesempleoContratacion.DesempleadoMayorCualquierEdadLargaDuracion))
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.IndefinidoPorTransformacionUnObraFijoDiscontinuo;

                    // Applies to both 401 and 501, whereas the unemployment check above applies
                    // only to 401.
                    if (contratoTrabajo.Regimen != null
                        && contratoTrabajo.Regimen.Value == RegimenEnum.TrabajadorFijoDiscontinuo)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.IndefinidoPorTransformacionDeUnContratoTemporalEnUnContratoFijoDiscontinuoObra;

                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.PorcentajeMinusvalia >= 33)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.TrabajadorDiscapacitadoObraServicio;
                }
                else if (codigo == 402 || codigo == 502)
                {
                    // Same pattern as 401/501 but with no regime check, so only unemployment (402
                    // only) and disability can override the base.
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ObraServicio;

                    if (codigo == 402
                        && contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.SituacionDesempleado.HasValue
                        && (contratoTrabajo.ClausulasContrato.SituacionDesempleado.Value == TipoSituacionDesempleoContratacion.DesempleadoMayorCualquierEdadLargaDuracion))
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.IndefinidoPorTransformacionUnObraFijoDiscontinuo;

                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.PorcentajeMinusvalia >= 33)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.TrabajadorDiscapacitadoObraServicio;
                }

                else if (codigo == 410 || codigo == 510)
                {
                    // Mirrors the 401/501 branch with a different base modality and the same three
                    // overrides in the same order.
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.ObraIndefinitos;

                    if (codigo == 410
                        && contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.SituacionDesempleado.HasValue
                        && (contratoTrabajo.ClausulasContrato.SituacionDesempleado.Value == TipoSituacionDesempleoContratacion.DesempleadoMayorCualquierEdadLargaDuracion))
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.IndefinidoPorTransformacionUnObraFijoDiscontinuo;

                    if (contratoTrabajo.Regimen != null
                        && contratoTrabajo.Regimen.Value == RegimenEnum.TrabajadorFijoDiscontinuo)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.IndefinidoPorTransformacionDeUnContratoTemporalEnUnContratoFijoDiscontinuoObra;

                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.PorcentajeMinusvalia >= 33)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.TrabajadorDiscapacitadoObraServicio;
                }

                else if (codigo == 450 || codigo == 550)
                {
                    // A non-null victim or exclusion type replaces the ministry/communities base
                    // with the ministry project modality.
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.ObraMinisterioComunidades;

                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.TipoExclusionSocialVictimas != null)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.ProyectosMinisteriosUnidadObra;
                }

                else if (codigo == 452 || codigo == 552)
                {
                    // No base value is set. Without a victim or exclusion type, the modality is
                    // left untouched and may be filled by the dictionary fallback.
                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.TipoExclusionSocialVictimas != null)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.ProyectoComunidadAutonomaLocalidadUnidadObra;
                }

                else if (codigo == 990)
                {
                    // Single fixed modality for code 990.
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.IndefinidoPorTransformacionUnObraFijoDiscontinuo;
                }

                else if (codigo == 441 || codigo == 541)
                {
                    // Only disability of 33% or more overrides this base.
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.ObraObraIniciadaConCarenciaEmpleo;

                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.PorcentajeMinusvalia >= 33)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.TrabajadorDiscapacitadoObraServicio;
                }
                else if (codigo == 430 || codigo == 530)
                {
                    // No base value is set. Below 33% disability or with no clauses, the modality
                    // stays as it was.
                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.PorcentajeMinusvalia >= 33)
                    {
                        // ClausulasContrato is known to be non-null inside this block, so the
                        // nested check only needs to test the special relation itself.
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.RealizacionObraPersonaFisicaDiscapacitadaMenos10Trabajadores;

                        if (contratoTrabajo.ClausulasContrato.RelacionLaboralCaracterEspecial != null
                            && contratoTrabajo.ClausulasContrato.RelacionLaboralCaracterEspecial.Value == TipoRelacionLaboralCaracterEspecialEnum.PersonasAdministracionConcursalArtistasAutores)
                            contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.TrabajadorDiscapacitadoObraServicio;
                    }
                }

                else if (codigo == 420 || codigo == 520)
                {
                    // Disability is checked after unemployment, so a long-term unemployed worker
                    // with 33% or more disability gets the public-entities disability modality.
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.RealizacionObraDeterminadaDemasEntidades;

                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.SituacionDesempleado.HasValue
                        && (contratoTrabajo.ClausulasContrato.SituacionDesempleado.Value == TipoSituacionDesempleoContratacion.DesempleadoMayorCualquierEdadLargaDuracion))
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.IndefinidoPorTransformacionUnEntidadesFijoDiscontinuo;

                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.PorcentajeMinusvalia >= 33)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.TrabajadorDiscapacitadoEntidadesPublicasBonificacionIgualCeroLey30_2015;
                }
                else if (codigo == 421)
                {
                    // Code 421 has no counterpart in the 500 range, unlike its neighbouring
                    // branches.
                    contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.RealizacionObraIndefinidoContratistaComunidadesAutonomas;

                    if (contratoTrabajo.ClausulasContrato != null
                        && contratoTrabajo.ClausulasContrato.PorcentajeMinusvalia >= 33)
                        contratoTrabajo.ModalidadContrato = ModalidadContratoEnum.TrabajadorDiscapacitadoEntidadesPublicasMenosDe250AntesLey30_2015;
                }

                // The fallback fires only when the modality is still null. A value already on the
                // DTO before the call survives. The fallback also covers unmatched codes and
                // branches whose conditions assigned nothing, such as 452/552 and 430/530. It
                // takes whichever key the dictionary enumerates first. A null or empty dictionary
                // leaves the modality null.
                if (contratoTrabajo.ModalidadContrato == null && modalidadesContrato != null && modalidadesContrato.Count > 0)
                    contratoTrabajo.ModalidadContrato = modalidadesContrato.First().Key;
            }
        }

        /// <summary>
        /// Returns the DTO produced by the two-argument overload. This method only resolves the
        /// worker and the record from their ids.
        /// </summary>
        public ContratoTrabajoDto GetDatosContrato(int trabajadorId, int fichaId)
        {
            var datosContrato = new ContratoTrabajoDto();

            // The two include expressions ask the repository to load the worker's company and
            // record collection together with the worker, so Fichas can be searched below.
            var trabajador = RepositoryFactory.GetById<Trabajador>(trabajadorId, x => x.Empresa, x => x.Fichas);
            Ficha ficha = null;

            if (trabajador != null)
            {
                // The record stays null if the worker is not found, has no record collection, or
                // has no record with that id. Ids are matched by equality and the first match is
                // taken.
                if (trabajador.Fichas != null)
                    ficha = trabajador.Fichas.Where(a => a.Id == fichaId).FirstOrDefault();
            }

            // The worker and record are passed on even when null, so any handling of a missing
            // worker or record is left to the overload.
            datosContrato = GetDatosContrato(trabajador, ficha);

            return datosContrato;
        }
        #endregion
    }
}
