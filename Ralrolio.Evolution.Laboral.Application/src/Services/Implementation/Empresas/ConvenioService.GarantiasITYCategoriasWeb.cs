/*
 * Builds master agreement data from web sources. It links each IT guarantee line to a stored
 * concept table, reusing one with the same code or creating and saving a new one. It copies IT
 * guarantees onto a new agreement, from an existing agreement or else from the master. It turns
 * the professional categories of web salary tables into categories with description, concepts,
 * extra pays and seniority data. Master salary concepts are loaded once through ConceptosMaestro,
 * which the concept clone callback reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting;
using System.Data;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using FluentValidation.Results;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Convenios;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        /// <summary>
        /// Null guarantee lists, null line lists and lines without a concept table are skipped.
        /// Each remaining line ends up pointing at a table from the repository, so lines with the
        /// same code share one table instance.
        /// </summary>
        private void CreateTablaPagasGarantias(IList<GarantiaIT> garantias) {
            if (garantias != null) {
                foreach (GarantiaIT garantia in garantias) {
                    if (garantia.Lineas != null) {
                        foreach (var linea in garantia.Lineas) {
                            if (linea.ConceptoPagasGarantias != null) {
                                // The match uses Codigo alone, and the first stored table with
                                // that code wins.
                                var tabla = RepositoryFactory.GetAll<ConceptosPagasGarantias>().FirstOrDefault(x => x.Codigo == linea.ConceptoPagasGarantias.Codigo);
                                if (tabla == null) {
                                    tabla = ConceptosPagasGarantiasFactory.CreateConceptosPagasGarantias();
                                    tabla = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ConceptosPagasGarantias, ConceptosPagasGarantias>(tabla, linea.ConceptoPagasGarantias);
                                    // Each concept of the incoming table is created by the
                                    // factory, filled by CloneConceptoPagasGarantias and attached
                                    // through tabla.AddConcepto.
                                    DtoEntityPropertyReplicator.CloneList<ConceptoPagasGarantias, ConceptosPagasGarantias>(linea.ConceptoPagasGarantias.Conceptos, ConvenioFactory.CreateConceptoPagasGarantias, tabla.AddConcepto, true, CloneConceptoPagasGarantias);
                                    linea.ConceptoPagasGarantias = tabla;
                                    // The line is switched to the new table before saving, so the
                                    // saved object and the line's reference are the same instance.
                                    RepositoryFactory.SaveOrUpdate<ConceptosPagasGarantias>(linea.ConceptoPagasGarantias);
                                } else {
                                    linea.ConceptoPagasGarantias = tabla;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The first access loads the master concepts and later accesses reuse that list. A null
        /// result from the loader leads to another load on the next access.
        /// </summary>
        private IList<ConceptoSalarial> ConceptosMaestro {
            get {
                if (conceptosMaetro == null)
                    conceptosMaetro = GetConceptosSalarialesMaestro();
                return conceptosMaetro;
            }
        }

        /// <summary>
        /// Nothing is copied when the original has no salary concept.
        /// </summary>
        private void CloneConceptoPagasGarantias(ConceptoPagasGarantias original, ConceptoPagasGarantias cloned) {
            if (original != null && original.ConceptoSalarial != null) {
                cloned = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ConceptoPagasGarantias, ConceptoPagasGarantias>(cloned, original);
                // Points the clone at the master concept with the same code instead of the
                // incoming instance. The result is null when no master concept has that code.
                cloned.ConceptoSalarial = ConceptosMaestro.Where(x => x.Codigo == original.ConceptoSalarial.Codigo).FirstOrDefault();
            }
        }

        private void AddGarantiasIT(Convenio convenioNuevo, Convenio convenioExistente, ConvenioMaestro convenioMaestro = null, bool actualizarDatosConvenioMaestroNoInformadosConvenioCentro = false) {
            if (convenioExistente != null) {
                ConveniosCloner.CloneGarantiasIT(convenioExistente, convenioNuevo);
            } else {
                if (convenioMaestro != null) {
                    ConveniosCloner.CloneGarantiasIT(convenioMaestro, convenioNuevo);
                }
                if (convenioMaestro != null && actualizarDatosConvenioMaestroNoInformadosConvenioCentro) {
                    // ToList iterates over a snapshot of the master's guarantees.
                    foreach (GarantiaIT garantia in convenioMaestro.GarantiasIt.ToList()) {
                        // Matches the new guarantee of the same situation type.
                        GarantiaIT gar = convenioNuevo.GarantiasIt.Where(x => x.TipoGarantiaSituacion == garantia.TipoGarantiaSituacion)
                            .FirstOrDefault();
                        // A master guarantee whose type has no match in the new agreement is not
                        // added.
                        if (gar != null) {
                            foreach (var lineaGarantiaItConvenio in garantia.Lineas) {
                                // A line counts as already present when it covers the same days
                                // with the same concept table. The table is compared by reference,
                                // so a different instance with the same code counts as missing.
                                if (!gar.Lineas.Any(x => x.DelDia == lineaGarantiaItConvenio.DelDia && x.AlDia == lineaGarantiaItConvenio.AlDia && x.ConceptoPagasGarantias == lineaGarantiaItConvenio.ConceptoPagasGarantias)) {
                                    // A new line instance is filled from the master line, so the
                                    // new agreement holds its own line object.
                                    LineaGarantiaIt lineaGarantia = new LineaGarantiaIt();
                                    DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(lineaGarantia, lineaGarantiaItConvenio);
                                    gar.AddLinea(lineaGarantia);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when there are no salary tables. Otherwise each category of each table goes
        /// through AddCategoria in order.
        /// </summary>
        private void AddCategorias(CONVENIO_XML convenioWeb, ConvenioMaestro convenioMaestro, ConvenioMaestro convenioExistente, IList<ConceptoSalarialWebConvenioRelacionDto> conceptosRelacion, DatosAntiguedadDto datosAntiguedad) {
            if (convenioWeb.TABLAS_SALARIALES != null && convenioWeb.TABLAS_SALARIALES.Count() > 0) {
                foreach (var tablaSalarialWeb in convenioWeb.TABLAS_SALARIALES) {
                    foreach (var categoriaWeb in tablaSalarialWeb.CATEGORIAS_PROFESIONALES) {
                        AddCategoria(convenioMaestro, convenioExistente, conceptosRelacion, tablaSalarialWeb, categoriaWeb, datosAntiguedad);
                    }
                }
            }
        }


        private void AddCategoria(ConvenioMaestro convenioMaestro, ConvenioMaestro convenioExistente, IList<ConceptoSalarialWebConvenioRelacionDto> conceptosRelacion, TAB_SAL_IT tablaSalarialWeb, CAT_PROF_IT categoriaWeb, DatosAntiguedadDto datosAntiguedad) {
            // Any exception, such as a CODIGO that Convert.ToInt32 cannot parse, is swallowed.
            // That category is dropped and the others are still processed.
            try {
                // Takes the existing category with this code from the latest year as the source
                // for extra pays and seniority. Example: code 5 exists for 2021 and 2023, so the
                // 2023 entry is used.
                Categoria convenioExistenteCategoriaAnyoMasReciente = convenioExistente != null ? convenioExistente.Categorias.OrderByDescending(x => x.Anyo).Where(x => x.Codigo == Convert.ToInt32(StringExtensions.Safe(categoriaWeb.CODIGO).Trim())).FirstOrDefault() : null;
                Categoria categoria = CategoriaFactory.CreateCategoria();
                categoria.Codigo = Convert.ToInt32(StringExtensions.Safe(categoriaWeb.CODIGO).Trim());
                categoria.Anyo = tablaSalarialWeb.AÑO;
                if (convenioMaestro.Categorias == null) {
                    convenioMaestro.Categorias = new List<Categoria>();
                }
                // Code plus year is the key. A second web category with code 5 for the same year
                // is ignored.
                if (!convenioMaestro.Categorias.Any(x => x.Codigo == categoria.Codigo && x.Anyo == categoria.Anyo)) {
                    categoria.Descripcion = GetDescripcion(categoriaWeb);
                    categoria.DescripcionAbreviada = categoria.Descripcion;
                    // Keeps the web code so the category can be matched to its web origin.
                    categoria.CodigoWebExterno = categoria.Codigo;
                    AddConceptosCategoria(categoria, convenioMaestro, conceptosRelacion, categoriaWeb);
                    // Both steps run before AddCategoria, so the category is complete when it
                    // joins the master.
                    AddPagasExtraCategoria(convenioMaestro, convenioExistenteCategoriaAnyoMasReciente, categoria);
                    AddDatosAntiguedadCategoria(convenioMaestro, convenioExistenteCategoriaAnyoMasReciente, categoria, datosAntiguedad);
                    convenioMaestro.AddCategoria(categoria);
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// Joins the non-empty groups with spaces, appends NOMBRE and trims the result. Example:
        /// groups "Grupo 1", "" and "Nivel A" with NOMBRE "Oficial" give "Grupo 1 Nivel A Oficial".
        /// </summary>
        private string GetDescripcion(CAT_PROF_IT categoriaWeb) {
            string descripcion = string.Empty;
            if (categoriaWeb.GRUPO != null && categoriaWeb.GRUPO.Count() > 0) {
                foreach (string grupo in categoriaWeb.GRUPO) {
                    if (!string.IsNullOrEmpty(grupo))
                        descripcion += grupo + " ";
                }
            }
            // A null NOMBRE adds nothing, so a category with no groups ends with an empty
            // description.
            descripcion += categoriaWeb.NOMBRE;
            return descripcion.Trim();
        }
    }
}
