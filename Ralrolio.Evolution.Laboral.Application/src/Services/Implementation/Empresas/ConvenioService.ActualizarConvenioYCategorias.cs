/*
 * Pushes a master collective agreement (Convenio) out to the company centres and worker records
 * the user picked. For each selected centre, every ConvenioEmpresa with the same Codigo and Anyo
 * is updated through the section updaters, and the centre is saved. Categories are then refreshed
 * when that flag is set. After the centres, each selected worker's Ficha is updated and saved. The
 * many boolean flags choose which sections are copied. The "mantener" flags are passed to the
 * helpers to control whether existing values are kept.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        public void  ActualizarConvenioYCategorias(ConvenioListDto convenioSeleccionado, IList<CategoriaDto> categoriasSeleccionadas, IEnumerable<EmpresaLaboralListadoDto> empresasSeleccionadas, IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados,
            bool actualizarDatosGeneralesEmpresa, bool actualizarDatosGarantiasITEmpresa, bool actualizarDatosPagasExtrasEmpresa, bool actualizarDatosConceptosSalarialesEmpresa, bool actualizarDatosCategoriasEmpresa, bool mantenerDatosNoInformadosConvenioEmpresa, bool mantenerImportesMayorCuantiaCategoriaEmpresa, bool mantenerDatosJornadaHabitualCategoriaEmpresa,
            bool actualizarDatosPagasExtrasTrabajador, bool actualizarDatosConceptosSalarialesTrabajador, bool actualizarDatosNoInformadosTrabajador, bool mantenerDatosTrabajadorNoInformadosCategoriaTrabajador, bool mantenerImportesMayorCuantiaCategoriaTrabajador, bool actualizarTrabajadoresBajaTrabajador, bool actualizarDatosAntiguedadTrabajador, bool actualizarDatosJornadaHabitualTrabajador)
        {
            // The master agreement is loaded once and used as the source for every centre and
            // company copy below.
            Convenio convenio = RepositoryFactory.GetAll<Convenio>().Where(c => c.Id == convenioSeleccionado.Id).FirstOrDefault();

            // Actualiza convenio en empresas
            List<CentroListadoDto> centrosSeleccionados = empresasSeleccionadas.SelectMany(x => x.Centros).Where(y => y.IsSelected).ToList();

            // Only centres marked IsSelected are processed, whichever company they belong to. A
            // selected company whose centres are all unselected contributes nothing.
            foreach (CentroListadoDto centroSeleccionado in centrosSeleccionados)
            {
                // Finds the company DTO whose centre list contains this centre's Id, taking the
                // first match. The company DTO is passed on only to the salary-concepts updater.
                EmpresaLaboralListadoDto empresaSeleccionada = empresasSeleccionadas.Where(x => x.Centros.Any(y => y.Id == centroSeleccionado.Id)).FirstOrDefault();

                // Reloads the centre entity by Id so that the changes are made on the persisted
                // object, not on the listing DTO.
                Centro CentroSeleccionadoBBDD = RepositoryFactory.GetAll<Centro>().Where(c => c.Id == centroSeleccionado.Id).FirstOrDefault();

                // Actualizar datos del convenio
                foreach (ConvenioEmpresa convenioEmpresa in CentroSeleccionadoBBDD.Convenios)
                {
                    // Company copies are matched by Codigo plus Anyo, not by Id. For example, a
                    // centre holding the same agreement code for two years gets only the copy
                    // whose year equals the selected one updated.
                    if (convenioEmpresa.Codigo == convenioSeleccionado.Codigo && convenioEmpresa.Anyo == convenioSeleccionado.Anyo)
                    {
                        // Each section updater receives its own flag and the master convenio, and
                        // writes into the matching company copy.
                        ActualizarDatosGenerales(actualizarDatosGeneralesEmpresa, convenio, convenioEmpresa);
                        ActualizarDatosConceptosSalarialesEmpresa(actualizarDatosConceptosSalarialesEmpresa, mantenerDatosNoInformadosConvenioEmpresa, convenio, convenioEmpresa, empresaSeleccionada, centroSeleccionado);                        
                        ActualizarDatosGarantiasIT(actualizarDatosGarantiasITEmpresa, mantenerDatosNoInformadosConvenioEmpresa, convenio, convenioEmpresa);
                        ActualizarDatosPagasExtrasEmpresa(actualizarDatosPagasExtrasEmpresa, mantenerDatosNoInformadosConvenioEmpresa, convenio, convenioEmpresa);
                    }
                }

                // Saves the centre once, after all of its matching agreement copies have been
                // updated.
                RepositoryFactory.SaveOrUpdate(CentroSeleccionadoBBDD);

                // Actualizar categorías del convenio
                if (actualizarDatosCategoriasEmpresa)
                {
                    foreach (CentroListadoDto centroSeleccionado2 in centrosSeleccionados)
                    {
                        // Each centre in the selection is reloaded here and has the category data
                        // of its matching agreement copies refreshed.
                        Centro CentroSeleccionado2BBDD = RepositoryFactory.GetAll<Centro>().Where(c => c.Id == centroSeleccionado2.Id).FirstOrDefault();

                        foreach (ConvenioEmpresa convenioEmpresa in CentroSeleccionado2BBDD.Convenios)
                        {
                            if (convenioEmpresa.Codigo == convenioSeleccionado.Codigo && convenioEmpresa.Anyo == convenioSeleccionado.Anyo)
                            {
                                ActualizarDatosCategoriasEmpresa(actualizarDatosCategoriasEmpresa, mantenerDatosNoInformadosConvenioEmpresa, mantenerImportesMayorCuantiaCategoriaEmpresa, mantenerDatosJornadaHabitualCategoriaEmpresa, convenio, convenioEmpresa);
                            }
                        }
                    }

                    RepositoryFactory.SaveOrUpdate(CentroSeleccionadoBBDD);
                }
            }

            // Actualiza convenio en trabajadores
            if (categoriasSeleccionadas != null && categoriasSeleccionadas.Count > 0)
            {
                foreach (TrabajadorListadoDto trabajadorSeleccionado in trabajadoresSeleccionados)
                {
                    // The worker record is found through IdFichaReferida. Listing entries with no
                    // matching Ficha are skipped without error.
                    Ficha fichaSeleccionadaBBDD = RepositoryFactory.GetAll<Ficha>().Where(f => f.Id == trabajadorSeleccionado.IdFichaReferida).FirstOrDefault();

                    if (fichaSeleccionadaBBDD != null)
                    {
                        // The category used as the source is the one already stored on the
                        // worker's identification data, not one from the selected categories list.
                        Categoria categoriaConvenio = fichaSeleccionadaBBDD.DatosIdentificacion.CategoriaConvenio;

                        // Workers without a stored agreement category are neither modified nor
                        // saved in this branch.
                        if (categoriaConvenio != null)
                        {
                            // The four updaters each receive their own flag together with the
                            // shared "no informados" and "mayor cuantía" options, and all write
                            // into the same Ficha before the single save below.
                            ActualizarDatosPagasExtrasTrabajador(actualizarDatosPagasExtrasTrabajador, actualizarDatosNoInformadosTrabajador, mantenerDatosTrabajadorNoInformadosCategoriaTrabajador, mantenerImportesMayorCuantiaCategoriaTrabajador, categoriaConvenio, fichaSeleccionadaBBDD);
                            ActualizarDatosConceptosSalarialesTrabajador(actualizarDatosConceptosSalarialesTrabajador, actualizarDatosNoInformadosTrabajador, mantenerDatosTrabajadorNoInformadosCategoriaTrabajador, mantenerImportesMayorCuantiaCategoriaTrabajador, categoriaConvenio, fichaSeleccionadaBBDD);
                            ActualizarDatosAntiguedadTrabajador(actualizarDatosAntiguedadTrabajador, categoriaConvenio, fichaSeleccionadaBBDD);
                            ActualizarDatosJornadaHabitualTrabajador(categoriaConvenio, fichaSeleccionadaBBDD, actualizarDatosJornadaHabitualTrabajador, mantenerDatosTrabajadorNoInformadosCategoriaTrabajador);

                            RepositoryFactory.SaveOrUpdate(fichaSeleccionadaBBDD);
                        }
                    }
                }
            }            
            else
            {
                foreach (TrabajadorListadoDto trabajadorSeleccionado in trabajadoresSeleccionados)
                {
                    Ficha fichaSeleccionadaBBDD = RepositoryFactory.GetAll<Ficha>().Where(f => f.Id == trabajadorSeleccionado.IdFichaReferida).FirstOrDefault();

                    if (fichaSeleccionadaBBDD != null)
                    {
                        // Without categories, only extra payments and usual working hours are
                        // processed, with a null category. Salary concepts and seniority are not
                        // touched on this path.
                        ActualizarDatosPagasExtrasTrabajador(actualizarDatosPagasExtrasTrabajador, actualizarDatosNoInformadosTrabajador, mantenerDatosTrabajadorNoInformadosCategoriaTrabajador, mantenerImportesMayorCuantiaCategoriaTrabajador, null, fichaSeleccionadaBBDD);                        
                        ActualizarDatosJornadaHabitualTrabajador(null, fichaSeleccionadaBBDD, actualizarDatosJornadaHabitualTrabajador, mantenerDatosTrabajadorNoInformadosCategoriaTrabajador);

                        // Each found Ficha is saved even when the flags leave it unchanged.
                        RepositoryFactory.SaveOrUpdate(fichaSeleccionadaBBDD);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the general section of the master agreement onto one company copy: dates,
        /// validity, Social Security agreement, bulletin, scope, seniority period, annual hours and
        /// days, leave entitlements, overtime types, document and remarks.
        /// </summary>
        private void ActualizarDatosGenerales(bool actualizarDatosGeneralesEmpresa, Convenio convenio, ConvenioEmpresa convenioEmpresa)
        {
            // When the flag is false, the company copy is left exactly as it was.
            if (actualizarDatosGeneralesEmpresa)
            {
                convenioEmpresa.FechaPublicacion = convenio.FechaPublicacion;
                convenioEmpresa.FechaEntradaVigor = convenio.FechaEntradaVigor;
                convenioEmpresa.FechaAplicacion = convenio.FechaAplicacion;
                convenioEmpresa.FechaRevision = convenio.FechaRevision;
                convenioEmpresa.FechaCaducidad = convenio.FechaCaducidad;

                // Validity is recalculated on the master convenio itself, then its IsVigente is
                // copied. This call must come before the copy, or the company copy would receive
                // whatever validity the master held before the recalculation.
                convenio.CalculateVigenciaConvenio();
                convenioEmpresa.IsVigente = convenio.IsVigente;

                // The remaining fields are overwritten with the master values, with no check for
                // values set only on the company copy. This includes Documento and Observaciones.
                convenioEmpresa.ConvenioSeguridadSocial = convenio.ConvenioSeguridadSocial;
                convenioEmpresa.Boletin = convenio.Boletin;
                convenioEmpresa.AmbitoAplicacion = convenio.AmbitoAplicacion;
                convenioEmpresa.PeriodoCambioAntiguedad = convenio.PeriodoCambioAntiguedad;
                convenioEmpresa.HorasTrabajoAnyo = convenio.HorasTrabajoAnyo;
                convenioEmpresa.DiasTrabajoAnyo = convenio.DiasTrabajoAnyo;

                convenioEmpresa.DiasPorMatrimonio = convenio.DiasPorMatrimonio;
                convenioEmpresa.DiasPorHijo = convenio.DiasPorHijo;
                convenioEmpresa.DiasCambioDomicilio = convenio.DiasCambioDomicilio;
                convenioEmpresa.DiasVacaciones = convenio.DiasVacaciones;
                convenioEmpresa.TipoDiaVacaciones = convenio.TipoDiaVacaciones;
                convenioEmpresa.DiasEnfermedadFamiliarPrimerGrado = convenio.DiasEnfermedadFamiliarPrimerGrado;
                convenioEmpresa.DiasEnfermedadFamiliarSegundoGrado = convenio.DiasEnfermedadFamiliarSegundoGrado;
                convenioEmpresa.DiasDefuncionFamiliarPrimerGrado = convenio.DiasDefuncionFamiliarPrimerGrado;
                convenioEmpresa.DiasDefuncionFamiliarSegundoGrado = convenio.DiasDefuncionFamiliarSegundoGrado;
                convenioEmpresa.MesesExcedencia = convenio.MesesExcedencia;

                // All four overtime settings, both structural and normal and both types, are
                // copied as a group.
                convenioEmpresa.HorasExtraEstructuralesTipo1 = convenio.HorasExtraEstructuralesTipo1;
                convenioEmpresa.HorasExtraEstructuralesTipo2 = convenio.HorasExtraEstructuralesTipo2;
                convenioEmpresa.HorasExtraNormalesTipo1 = convenio.HorasExtraNormalesTipo1;
                convenioEmpresa.HorasExtraNormalesTipo2 = convenio.HorasExtraNormalesTipo2;

                convenioEmpresa.Documento = convenio.Documento;
                convenioEmpresa.Observaciones = convenio.Observaciones;
            }
        }
    }
}
