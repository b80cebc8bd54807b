/*
 * Applies a company collective agreement, and optionally a new category, to a batch of worker
 * records. AsignarConvenioCategoriaSinDuplicarFicha loads the records named by the DTOs and passes
 * each one to ActualizarFicha. ActualizarFicha sets the agreement, swaps the category when asked,
 * clears a category the agreement does not contain, and saves the record. When the category
 * belongs to the agreement, ActualizarCategoriaFicha copies its data into the record in a fixed
 * order: category data, extra pays, contract data, seniority and usual working hours. The three
 * boolean flags pass unchanged down this chain and decide which record fields are kept and which
 * are overwritten.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    /// <summary>
    /// Servicio ConvenioService.
    /// </summary>
    public partial class ConvenioService : BaseService<ConvenioMaestro, Dto.Empresas.Convenios.ConvenioMaestroDto, Dto.Empresas.Convenios.ConvenioListDto>
                                   , Interfaces.Empresas.IConvenioService
    {        
        /// <summary>
        /// Updates stored records in place rather than creating new ones. Each record is matched to
        /// its DTO through IdFicha, and the flags are passed through to ActualizarFicha untouched.
        /// </summary>
        private void AsignarConvenioCategoriaSinDuplicarFicha(IList<TrabajadorListDto> trabajadores,
                                                              ConvenioEmpresa convenioEmpresa,
                                                              bool mantenerImportesMayorCuantia,
                                                              bool mantenerDatosTrabajadoresNoInformadosCategoria,
                                                              bool actualizarDatosNoInformadosTrabajador)
        {
            IList<Ficha> datosTrabajadores = null;
            TrabajadorListDto trabajador = null;

            // These ids come from the DTOs, so a DTO whose IdFicha has no stored record is simply
            // not processed.
            var idsFichas = trabajadores.Select(x => x.IdFicha).ToList();
            
            datosTrabajadores = RepositoryFactory.GetAll<Ficha>(x => x.DatosIdentificacion.CategoriaConvenio).Where(x => idsFichas.Any(y => y == x.Id)).ToList();
            
            foreach (var ficha in datosTrabajadores)
            {
                    // If several DTOs share one IdFicha, only the first of them is applied to the
                    // record.
                    trabajador = trabajadores.Where(x => x.IdFicha.Equals(ficha.Id)).FirstOrDefault();

                if (trabajador != null)
                {
                    ActualizarFicha(convenioEmpresa, ficha, trabajador, mantenerImportesMayorCuantia, mantenerDatosTrabajadoresNoInformadosCategoria, actualizarDatosNoInformadosTrabajador);
                }
            }
        }

        /// <summary>
        /// Sets the agreement on one record and reconciles its category against the agreement's
        /// category list. It copies category data when the category is valid and always ends by
        /// saving the record.
        /// </summary>
        private void ActualizarFicha(
            ConvenioEmpresa convenioEmpresa,
            Ficha ficha,
            TrabajadorListDto t,
            bool mantenerImportesMayorCuantia,
            bool mantenerDatosTrabajadoresNoInformadosCategoria,
            bool actualizarDatosNoInformadosTrabajador)
        {
            if (ficha.DatosIdentificacion.ConvenioColectivo != convenioEmpresa)
            {
                ficha.DatosIdentificacion.ConvenioColectivo = convenioEmpresa;
            }

            // ActualizarConvenioFicha runs for any non-null agreement, even one the record already
            // had.
            if (ficha.DatosIdentificacion.ConvenioColectivo != null)
                ActualizarConvenioFicha(ficha, convenioEmpresa);

            
            // The category is reloaded only when a target is given and its Id differs from the
            // current one. Example: a current category with Id 5 and a target with Id 5 leave the
            // record untouched. A target with Id 7 loads category 7 and rewrites both the
            // reference and the Categoria text from its ToString.
            if (t.CategoriaAAsignar != null && (t.CategoriaTrabajador == null || t.CategoriaTrabajador.Id != t.CategoriaAAsignar.Id))
            {
                var categoriaConvenio = RepositoryFactory.GetById<Categoria>(t.CategoriaAAsignar.Id);
                ficha.DatosIdentificacion.CategoriaConvenio = categoriaConvenio;
                ficha.Categoria = categoriaConvenio.ToString();
            }

            // Membership is checked by Id, so a category loaded separately still matches an
            // agreement category with the same Id.
            if (ficha.DatosIdentificacion.CategoriaConvenio != null &&
                convenioEmpresa.Categorias.Select(x => x.Id).Contains(ficha.DatosIdentificacion.CategoriaConvenio.Id))
            {                
                ActualizarCategoriaFicha(ficha, mantenerImportesMayorCuantia, mantenerDatosTrabajadoresNoInformadosCategoria, actualizarDatosNoInformadosTrabajador);
            }

           
            // A category outside the agreement was not copied above and is dropped from the
            // record here.
            if (ficha.DatosIdentificacion.CategoriaConvenio != null &&
                !convenioEmpresa.Categorias.Select(x => x.Id).Contains(ficha.DatosIdentificacion.CategoriaConvenio.Id))
            {
                ficha.DatosIdentificacion.CategoriaConvenio = null;
                ficha.Categoria = string.Empty;
            }

            // The record is saved for every matched DTO, even when no field changed.
            RepositoryFactory.SaveOrUpdate<Ficha>(ficha);
            
        }

        /// <summary>
        /// Order matters here. Contract data and seniority read the category already set on the
        /// record, and working hours run last with that same category.
        /// </summary>
        private void ActualizarCategoriaFicha(Ficha ficha, bool mantenerImportesMayorCuantia, bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador)
        {
            if (ficha != null &&
                ficha.DatosIdentificacion != null)
            {
                if (ficha.DatosIdentificacion.CategoriaConvenio != null)
                    CopiarDatosCSCategoriaConvenio(ficha, ficha.DatosIdentificacion.CategoriaConvenio, mantenerImportesMayorCuantia, mantenerDatosTrabajadoresNoInformadosCategoria, actualizarDatosNoInformadosTrabajador);

                // A non-empty list of extra pays on the category takes precedence. An empty or
                // missing list falls through to the agreement-level branch.
                if (ficha.DatosIdentificacion.CategoriaConvenio != null && ficha.DatosIdentificacion.CategoriaConvenio.PagasExtra != null && ficha.DatosIdentificacion.CategoriaConvenio.PagasExtra.Count > 0)
                {
                    CopiarPagasExtraCategoriaDelConvenio(ficha, ficha.DatosIdentificacion.CategoriaConvenio, mantenerImportesMayorCuantia, mantenerDatosTrabajadoresNoInformadosCategoria, actualizarDatosNoInformadosTrabajador);
                }
                else if (ficha.DatosIdentificacion.CategoriaConvenio != null && ficha.DatosIdentificacion.ConvenioColectivo.PagasExtra != null)
                {
                    CopiarPagasExtraDelConvenio(ficha, ficha.PagasExtra);
                }

                if (ficha.DatosContrato != null && ficha.DatosIdentificacion.CategoriaConvenio != null )
                {
                    CopiarDatosContratoDeLaCategoriaDelConvenio(ficha, mantenerImportesMayorCuantia, mantenerDatosTrabajadoresNoInformadosCategoria, actualizarDatosNoInformadosTrabajador);
                }

                // Called regardless of the category, because
                // CopiarDatosAntiguedadCategoriaConvenio handles a missing category itself.
                CopiarDatosAntiguedadCategoriaConvenio(ficha);

                ActualizarDatosJornadaHabitualTrabajador(ficha.DatosIdentificacion.CategoriaConvenio, ficha, true, mantenerDatosTrabajadoresNoInformadosCategoria);
            }
        }


        /// <summary>
        /// Copiar datos de antigüedad de la categoria a la ficha trabajador
        /// </summary>
        /// <param name="ficha"></param>
        public void CopiarDatosAntiguedadCategoriaConvenio(Ficha ficha)
        {            
            // Replaces the record's seniority data unconditionally, so whatever the record held
            // before is discarded. Without category seniority data, it falls back to a newly
            // created factory default passed through CloneAntiguedad.
            ficha.DatosAntiguedad = ficha.DatosIdentificacion.CategoriaConvenio != null && ficha.DatosIdentificacion.CategoriaConvenio.DatosAntiguedad != null
                                                              ? TrabajadorService.CloneAntiguedad(ficha.DatosIdentificacion.CategoriaConvenio.DatosAntiguedad)
                                                              : TrabajadorService.CloneAntiguedad(TrabajadorFactory.CreateDatosAntiguedad());                                                 
        }

        /// <summary>
        /// The flags select one of three modes. With actualizarDatosNoInformadosTrabajador, only
        /// empty record fields are filled. With mantenerDatosTrabajadoresNoInformadosCategoria,
        /// only fields the category informs are copied. With neither flag, every field is
        /// overwritten. Example: the record has 22 vacation days and the category has 30. The first
        /// mode keeps 22, while the second and third give 30. If the category has no value, the
        /// second mode keeps 22 and the third sets null. With both flags set, the first block runs
        /// and the second may then overwrite what it filled.
        /// </summary>
        private void CopiarDatosContratoDeLaCategoriaDelConvenio(Ficha ficha, bool mantenerImportesMayorCuantia, bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador)
        {
            if (actualizarDatosNoInformadosTrabajador)
            {
                if (ficha.ClaveCalculoVacaciones == null)
                    ficha.ClaveCalculoVacaciones = ficha.DatosIdentificacion.CategoriaConvenio.ClaveCalculoVacaciones;

                if (ficha.ImporteFijoVacaciones == null)
                    ficha.ImporteFijoVacaciones = ficha.DatosIdentificacion.CategoriaConvenio.ImporteFijoVacaciones;

                if (ficha.DatosContrato.DiasVacacionesAnuales == null)
                    ficha.DatosContrato.DiasVacacionesAnuales = ficha.DatosIdentificacion.CategoriaConvenio.DiasVacaciones;

                // Trial days are a plain number here, so 0 is treated as not informed. A missing
                // category value leaves the field at 0.
                if (ficha.DatosContrato.DiasPeriodoPrueba.Equals(0))
                    ficha.DatosContrato.DiasPeriodoPrueba = ficha.DatosIdentificacion.CategoriaConvenio.DiasPeriodoPrueba == null ? 0 : (int)ficha.DatosIdentificacion.CategoriaConvenio.DiasPeriodoPrueba;

                if (ficha.DatosContrato.Tarifa == null)
                    ficha.DatosContrato.Tarifa = ficha.DatosIdentificacion.CategoriaConvenio.GrupoTarifa;

                // 17/03/2016 Por el artículo 258 LGSS, el grupo tarifa se informa siempre a 0 
                if (ficha != null && ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.CentroTrabajo != null && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.Agrario)
                {
                    ficha.DatosContrato.Tarifa = 0;
                }
            }

            // The conditions test the category, not the record. A field is copied only when the
            // category informs it; otherwise the record keeps its own value.
            if (mantenerDatosTrabajadoresNoInformadosCategoria)
            {
                if (ficha.DatosIdentificacion.CategoriaConvenio.ClaveCalculoVacaciones != null)
                    ficha.ClaveCalculoVacaciones = ficha.DatosIdentificacion.CategoriaConvenio.ClaveCalculoVacaciones;

                if (ficha.DatosIdentificacion.CategoriaConvenio.ImporteFijoVacaciones != null)
                    ficha.ImporteFijoVacaciones = ficha.DatosIdentificacion.CategoriaConvenio.ImporteFijoVacaciones;

                if (ficha.DatosIdentificacion.CategoriaConvenio.DiasVacaciones != null)
                    ficha.DatosContrato.DiasVacacionesAnuales = ficha.DatosIdentificacion.CategoriaConvenio.DiasVacaciones;

                // A category value of 0 counts as not informed, so the record keeps its own trial
                // days.
                if (ficha.DatosIdentificacion.CategoriaConvenio.DiasPeriodoPrueba != null && ficha.DatosIdentificacion.CategoriaConvenio.DiasPeriodoPrueba != 0)
                    ficha.DatosContrato.DiasPeriodoPrueba = ficha.DatosIdentificacion.CategoriaConvenio.DiasPeriodoPrueba == null ? 0 : (int)ficha.DatosIdentificacion.CategoriaConvenio.DiasPeriodoPrueba;

                if (ficha.DatosIdentificacion.CategoriaConvenio.GrupoTarifa != null)
                    ficha.DatosContrato.Tarifa = ficha.DatosIdentificacion.CategoriaConvenio.GrupoTarifa;

                // 17/03/2016 Por el artículo 258 LGSS, el grupo tarifa se informa siempre a 0 
                if (ficha != null && ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.CentroTrabajo != null && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.Agrario)
                {
                    ficha.DatosContrato.Tarifa =  0;
                }
            }
                                   
            // Only when neither flag is set is the record made to mirror the category outright,
            // nulls included. The tariff is the exception: it is left alone when the category has
            // no tariff group.
            if (!actualizarDatosNoInformadosTrabajador && !mantenerDatosTrabajadoresNoInformadosCategoria)
            {
                ficha.ClaveCalculoVacaciones = ficha.DatosIdentificacion.CategoriaConvenio.ClaveCalculoVacaciones;
                ficha.ImporteFijoVacaciones = ficha.DatosIdentificacion.CategoriaConvenio.ImporteFijoVacaciones;
                ficha.DatosContrato.DiasVacacionesAnuales = ficha.DatosIdentificacion.CategoriaConvenio.DiasVacaciones;
                // Missing trial days on the category become 0 on the record.
                ficha.DatosContrato.DiasPeriodoPrueba = ficha.DatosIdentificacion.CategoriaConvenio.DiasPeriodoPrueba == null ? 0 : (int)ficha.DatosIdentificacion.CategoriaConvenio.DiasPeriodoPrueba;

                if (ficha.DatosIdentificacion.CategoriaConvenio.GrupoTarifa != null)
                {
                    ficha.DatosContrato.Tarifa = ficha.DatosIdentificacion.CategoriaConvenio.GrupoTarifa;
                }

                // 17/03/2016 Por el artículo 258 LGSS, el grupo tarifa se informa siempre a 0 
                if (ficha != null && ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.CentroTrabajo != null && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.Agrario)
                {
                    ficha.DatosContrato.Tarifa = 0;
                }
            }

        }
    }
}
