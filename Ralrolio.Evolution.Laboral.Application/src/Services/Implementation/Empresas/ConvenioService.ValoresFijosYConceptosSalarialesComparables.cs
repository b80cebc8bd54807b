/*
 * Builds side-by-side comparisons between a master agreement and a company workplace agreement for
 * categories, producing for each fixed value and salary item a proposed new value from the master
 * figure, the workplace figure and the caller's options. The public method loads the master
 * agreement by id, walks the comparable categories the caller sent, pairs each with a master and a
 * workplace category, and passes them to the salary item builder. That builder uses a per-item
 * merger to produce each proposed row. Both mergers apply the same two optional steps in the same
 * order: first fill fields the master leaves empty from the workplace, then keep the workplace
 * figure, raised by an optional percentage, where it is higher. The Categoria overload turns a
 * category's eight fixed values into the same list DTO shape that the fixed value merger reads.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Domain;
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        #region ConvenioMaestroValoresFijos

        /// <summary>
        /// Merges master and workplace fixed values into the proposed set. The result starts as a
        /// copy of the master values, or stays a fresh empty DTO when the master side is null. A
        /// null workplace side returns that base untouched. The fill step runs before the
        /// comparison, so a field the master left null and the workplace supplied holds the same
        /// value on both sides of the strict &lt; test and is kept without the percentage.
        /// </summary>
        private ValorFijoCategoriaComparableListDto FillValoresFijosCategoriaComparableList(
            ValorFijoCategoriaComparableDto valoresFijos,
            bool mantenerDatosConvenioCentroNoInformadosConvenioMaestro,
            bool mantenerValoresFijosDeMayorValorConvenioCentro,
            bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro,
            decimal? porcentajeValoresFijosDeMayorValorConvenioCentro
            )
        {
            // A null master side leaves this empty instance as the base for the workplace steps
            // below.
            ValorFijoCategoriaComparableListDto valoresFijosComparable = new ValorFijoCategoriaComparableListDto();

            // Valores convenio maestro
            if (valoresFijos.ValorFijoConvenioMaestro != null)
                valoresFijosComparable = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ValorFijoCategoriaComparableListDto, ValorFijoCategoriaComparableListDto>(valoresFijosComparable, valoresFijos.ValorFijoConvenioMaestro, false);

            // Valores convenio empresa
            if (valoresFijos.ValorFijoConvenioCentro != null)
            {
                // Mantener datos de convenio centro no contemplados en convenio maestro
                if (mantenerDatosConvenioCentroNoInformadosConvenioMaestro)
                {
                    // Each of the eight fields takes the workplace value only where the master
                    // value is null; a master value of zero counts as informed and is kept.
                    valoresFijosComparable.ValorHoraExtraNormalTipo1 = valoresFijosComparable.ValorHoraExtraNormalTipo1 == null ? valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraNormalTipo1 : valoresFijosComparable.ValorHoraExtraNormalTipo1;
                    valoresFijosComparable.ValorHoraExtraNormalTipo2 = valoresFijosComparable.ValorHoraExtraNormalTipo2 == null ? valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraNormalTipo2 : valoresFijosComparable.ValorHoraExtraNormalTipo2;
                    valoresFijosComparable.ValorHoraExtraEstructuralTipo1 = valoresFijosComparable.ValorHoraExtraEstructuralTipo1 == null ? valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraEstructuralTipo1 : valoresFijosComparable.ValorHoraExtraEstructuralTipo1;
                    valoresFijosComparable.ValorHoraExtraEstructuralTipo2 = valoresFijosComparable.ValorHoraExtraEstructuralTipo2 == null ? valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraEstructuralTipo2 : valoresFijosComparable.ValorHoraExtraEstructuralTipo2;
                    valoresFijosComparable.ValorHoraNocturna = valoresFijosComparable.ValorHoraNocturna == null ? valoresFijos.ValorFijoConvenioCentro.ValorHoraNocturna : valoresFijosComparable.ValorHoraNocturna;
                    valoresFijosComparable.ValorDiaSancion = valoresFijosComparable.ValorDiaSancion == null ? valoresFijos.ValorFijoConvenioCentro.ValorDiaSancion : valoresFijosComparable.ValorDiaSancion;
                    valoresFijosComparable.ValorDiaAbsentismo = valoresFijosComparable.ValorDiaAbsentismo == null ? valoresFijos.ValorFijoConvenioCentro.ValorDiaAbsentismo : valoresFijosComparable.ValorDiaAbsentismo;
                    valoresFijosComparable.ValorDiaHuelga = valoresFijosComparable.ValorDiaHuelga == null ? valoresFijos.ValorFijoConvenioCentro.ValorDiaHuelga : valoresFijosComparable.ValorDiaHuelga;
                }

                // Mantener valores fijos de mayor valor
                if (mantenerValoresFijosDeMayorValorConvenioCentro)
                {
                    // Incrementar o no un porcentaje
                    decimal porcentajeModificacion = incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro && porcentajeValoresFijosDeMayorValorConvenioCentro != null ? 1 + ((porcentajeValoresFijosDeMayorValorConvenioCentro.Value / 100)) : 1;

                    // Multiplier example: with the increment flag set and a percentage of 10, the
                    // multiplier is 1 + 10/100 = 1.10, so master 12 against workplace 15 gives 15
                    // * 1.10 = 16.5, while master 15 against workplace 12 keeps 15. Equal values
                    // keep the master figure because the test is strict. With the flag off or the
                    // percentage null the multiplier is 1 and the workplace value is copied as is.
                    // The comparison goes through Safe() on both sides, but the assigned value is
                    // the raw workplace field times the multiplier.
                    valoresFijosComparable.ValorHoraExtraNormalTipo1 = valoresFijosComparable.ValorHoraExtraNormalTipo1.Safe() < valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraNormalTipo1.Safe() ? valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraNormalTipo1 * porcentajeModificacion : valoresFijosComparable.ValorHoraExtraNormalTipo1;
                    valoresFijosComparable.ValorHoraExtraNormalTipo2 = valoresFijosComparable.ValorHoraExtraNormalTipo2.Safe() < valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraNormalTipo2.Safe() ? valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraNormalTipo2 * porcentajeModificacion : valoresFijosComparable.ValorHoraExtraNormalTipo2;
                    valoresFijosComparable.ValorHoraExtraEstructuralTipo1 = valoresFijosComparable.ValorHoraExtraEstructuralTipo1.Safe() < valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraEstructuralTipo1.Safe() ? valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraEstructuralTipo1 * porcentajeModificacion : valoresFijosComparable.ValorHoraExtraEstructuralTipo1;
                    valoresFijosComparable.ValorHoraExtraEstructuralTipo2 = valoresFijosComparable.ValorHoraExtraEstructuralTipo2.Safe() < valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraEstructuralTipo2.Safe() ? valoresFijos.ValorFijoConvenioCentro.ValorHoraExtraEstructuralTipo2 * porcentajeModificacion : valoresFijosComparable.ValorHoraExtraEstructuralTipo2;
                    valoresFijosComparable.ValorHoraNocturna = valoresFijosComparable.ValorHoraNocturna.Safe() < valoresFijos.ValorFijoConvenioCentro.ValorHoraNocturna.Safe() ? valoresFijos.ValorFijoConvenioCentro.ValorHoraNocturna * porcentajeModificacion : valoresFijosComparable.ValorHoraNocturna;
                    valoresFijosComparable.ValorDiaSancion = valoresFijosComparable.ValorDiaSancion.Safe() < valoresFijos.ValorFijoConvenioCentro.ValorDiaSancion.Safe() ? valoresFijos.ValorFijoConvenioCentro.ValorDiaSancion * porcentajeModificacion : valoresFijosComparable.ValorDiaSancion;
                    valoresFijosComparable.ValorDiaAbsentismo = valoresFijosComparable.ValorDiaAbsentismo.Safe() < valoresFijos.ValorFijoConvenioCentro.ValorDiaAbsentismo.Safe() ? valoresFijos.ValorFijoConvenioCentro.ValorDiaAbsentismo * porcentajeModificacion : valoresFijosComparable.ValorDiaAbsentismo;
                    valoresFijosComparable.ValorDiaHuelga = valoresFijosComparable.ValorDiaHuelga.Safe() < valoresFijos.ValorFijoConvenioCentro.ValorDiaHuelga.Safe() ? valoresFijos.ValorFijoConvenioCentro.ValorDiaHuelga * porcentajeModificacion : valoresFijosComparable.ValorDiaHuelga;
                }
            }

            return valoresFijosComparable;
        }

        /// <summary>
        /// Copies a category's eight fixed values into a new list DTO. A null category yields null
        /// rather than an empty DTO, so a missing side stays distinguishable from one whose fields
        /// are all null, as the != null checks in the merger above need.
        /// </summary>
        private ValorFijoCategoriaComparableListDto FillValoresFijosCategoriaComparableList(Categoria source)
        {
            ValorFijoCategoriaComparableListDto valoresFijosComparable = null;

            if (source != null)
            {
                // Valores convenio centro
                valoresFijosComparable = new ValorFijoCategoriaComparableListDto();
                valoresFijosComparable.ValorHoraExtraNormalTipo1 = source.ValorHoraExtraNormalTipo1;
                valoresFijosComparable.ValorHoraExtraNormalTipo2 = source.ValorHoraExtraNormalTipo2;
                valoresFijosComparable.ValorHoraExtraEstructuralTipo1 = source.ValorHoraExtraEstructuralTipo1;
                valoresFijosComparable.ValorHoraExtraEstructuralTipo2 = source.ValorHoraExtraEstructuralTipo2;
                valoresFijosComparable.ValorHoraNocturna = source.ValorHoraNocturna;
                valoresFijosComparable.ValorDiaSancion = source.ValorDiaSancion;
                valoresFijosComparable.ValorDiaAbsentismo = source.ValorDiaAbsentismo;
                valoresFijosComparable.ValorDiaHuelga = source.ValorDiaHuelga;
            }

            return valoresFijosComparable;
        }
        #endregion ConvenioMaestroValoresFijos

        #region ConvenioMaestroCategoriasComparable

        /// <summary>
        /// Rebuilds the salary item rows of a comparison after the caller changes options. If the
        /// master agreement id finds nothing, the DTO comes back unchanged with its old rows.
        /// Otherwise each comparable category the DTO lists is matched and its rows are regenerated
        /// with the ConceptoCategoria set of options. The DTO's row list is then replaced by the
        /// new one.
        /// </summary>
        public ConvenioComparableDto FillConceptosSalarialesCategoriaComparableOpcionChanged(
            ConvenioListDto convenioMaestroListDto,
            EmpresaLaboralListDto empresaLaboralListDto,
            CentroListDto centroListDto,
            OpcionConvenioComparableDto opcion,
            ConvenioComparableDto convenioComparableDto)
        {
            // Only the Id of the list DTO is used here; categories and salary items are read from
            // the entity loaded by this call.
            ConvenioMaestro convenioMaestro = RepositoryFactory.GetById<ConvenioMaestro>(convenioMaestroListDto.Id);
            if (convenioMaestro != null)
            {
                // Obtener el convenio de la empresa
                ConvenioEmpresa convenioEmpresa = GetConvenioEmpresaActualizable(centroListDto, convenioMaestro);
                // Rows for all categories accumulate in this one list, in the order of
                // convenioComparableDto.Categorias and, within each category, in the order the
                // builder returns them.
                List<ConceptoSalarialCategoriaComparableDto> conceptosSalarialesComprables = new List<ConceptoSalarialCategoriaComparableDto>();
                // Recorrer las categorías de tipo comparable
                foreach (CategoriaComparableListDto categoriaComparableListDto in convenioComparableDto.Categorias)
                {
                    // Obtener la última versión de la categoría de convenio maestro de tipo comparable
                    Categoria categoriaMaestra = convenioMaestro.Categorias.Where(x => x.Anyo == categoriaComparableListDto.Anyo &&
                                                                                       x.Codigo == categoriaComparableListDto.Codigo &&
                                                                                       x.Descripcion == categoriaComparableListDto.Descripcion).FirstOrDefault();

                    // A master match needs year, code and description all equal. FirstOrDefault
                    // takes the first such category in convenioMaestro.Categorias order, or null
                    // when none matches, which routes the category to the branch below.
                    if (categoriaMaestra != null)
                    {
                        // Obtener la categoría de la empresa anterior
                        Categoria categoriaEmpresa = GetCategoriaEmpresaAnterior(categoriaMaestra, convenioEmpresa);

                        // Obtener los conceptos salariales del convenio maestro
                        conceptosSalarialesComprables.AddRange(FillConceptosSalarialesCategoriaComparable(categoriaMaestra, categoriaEmpresa, opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroConceptoCategoria, opcion.MantenerValoresFijosDeMayorValorConvenioCentroConceptoCategoria, opcion.IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria, opcion.PorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria, categoriaMaestra.Anyo, categoriaMaestra.Codigo, categoriaMaestra.Descripcion));
                    }
                    else
                    {
                        // With no master match, the workplace category is looked up by code and
                        // description only, ignoring the year. Sorting by Anyo descending first
                        // makes FirstOrDefault return the one with the highest year among the
                        // matches. The rows are labelled with the year, code and description of
                        // the comparable category rather than the workplace one. Because the
                        // master category is null here, the builder emits no master rows and
                        // yields workplace-only rows only when keeping workplace-only data is
                        // requested.
                        Categoria categoriaEmpresa = convenioEmpresa.Categorias.OrderByDescending(x => x.Anyo).Where(x => x.Codigo == categoriaComparableListDto.Codigo && x.Descripcion == categoriaComparableListDto.Descripcion).FirstOrDefault();

                        // Obtener los conceptos salariales del convenio maestro
                        conceptosSalarialesComprables.AddRange(FillConceptosSalarialesCategoriaComparable(categoriaMaestra, categoriaEmpresa, opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroConceptoCategoria, opcion.MantenerValoresFijosDeMayorValorConvenioCentroConceptoCategoria, opcion.IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria, opcion.PorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria, categoriaComparableListDto.Anyo, categoriaComparableListDto.Codigo, categoriaComparableListDto.Descripcion));
                    }
                }

                // Clear empties the existing list object before the property is pointed at the new
                // list, so any other reference to the old list also ends up empty.
                convenioComparableDto.ConceptosSalariales.Clear();
                convenioComparableDto.ConceptosSalariales = conceptosSalarialesComprables;
            }

            // The same DTO instance passed in is returned, modified in place when the master
            // agreement was found.
            return convenioComparableDto;
        }

        /// <summary>
        /// Returns one row per master salary item, each holding the master, workplace and proposed
        /// values, followed by workplace-only items when these are requested. The anyo, codigo and
        /// descripcion passed in label every row.
        /// </summary>
        private IList<ConceptoSalarialCategoriaComparableDto> FillConceptosSalarialesCategoriaComparable(
            Categoria categoriaMaestra,
            Categoria categoriaEmpresa,
            bool mantenerDatosConvenioCentroNoInformadosConvenioMaestro,
            bool mantenerValoresFijosDeMayorValorConvenioCentro,
            bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro,
            decimal? porcentajeValoresFijosDeMayorValorConvenioCentro,
            int anyo, int codigo, string descripcion)
        {
            IList<ConceptoSalarialCategoriaComparableDto> conceptosSalarialesComprables = new List<ConceptoSalarialCategoriaComparableDto>();

            // Recorrer los conceptos salariales de convenio maestro
            foreach (ConceptoSalarialCategoria conceptoSalarialCategoriaConvenioMaestro in categoriaMaestra != null ? categoriaMaestra.ConceptosSalariales.ToList<ConceptoSalarialCategoria>() : new List<ConceptoSalarialCategoria>())
            {
                // A null master category is walked as an empty list, so no master rows are
                // produced and the loop needs no null guard.
                ConceptoSalarialCategoriaComparableDto conceptoSalarialCategoriaComparableDto = new ConceptoSalarialCategoriaComparableDto(anyo, codigo, descripcion);

                // Asignar concepto salarial convenio maestro
                conceptoSalarialCategoriaComparableDto.ConceptoSalarialCategoriaConvenioMaestro = FillConceptoSalarialCategoriaComparableList(conceptoSalarialCategoriaConvenioMaestro);

                // Obtener el concepto salarial convenio centro
                ConceptoSalarialCategoria conceptoSalarialCategoriaConvenioCentro = GetConceptoSalarialCategoriaEmpresaAnterior(conceptoSalarialCategoriaConvenioMaestro, categoriaEmpresa);

                // Asignar concepto salarial convenio centro
                conceptoSalarialCategoriaComparableDto.ConceptoSalarialCategoriaConvenioCentro = FillConceptoSalarialCategoriaComparableList(conceptoSalarialCategoriaConvenioCentro);

                // Parámetros ListaConceptoSalarialCategoriaDto: Convenio Maestro, Convenio Centro Empresa, Mantener datos convenio centro no informados en convenio maestro?, Mantener conceptos salariales de mayor valor convenio centro?, incrementar el porcentaje de mayor valor convenio centro?, Porcentaje de incremento de mayor valor convenio centro
                conceptoSalarialCategoriaComparableDto.ConceptoSalarialCategoriaConvenioNuevo = FillConceptoSalarialCategoriaComparableList(conceptoSalarialCategoriaComparableDto, mantenerDatosConvenioCentroNoInformadosConvenioMaestro, mantenerValoresFijosDeMayorValorConvenioCentro, incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro, porcentajeValoresFijosDeMayorValorConvenioCentro);

                // By this point the row carries master, workplace and proposed entries. The
                // proposed one has to be computed last because the merger reads the other two from
                // the row itself.
                conceptosSalarialesComprables.Add(conceptoSalarialCategoriaComparableDto);
            }

            // Recorrer los conceptos salariales de convenio centro para obtener los conceptos que están en convenio centro y no en convenio maestro
            if (categoriaEmpresa != null && categoriaEmpresa.ConceptosSalariales != null && mantenerDatosConvenioCentroNoInformadosConvenioMaestro)
            {
                foreach (ConceptoSalarialCategoria conceptoSalarialCategoriaConvenioCentro in categoriaEmpresa.ConceptosSalariales.ToList<ConceptoSalarialCategoria>())
                {
                    // Workplace items are matched against master items by the Codigo and
                    // Descripcion of their ConceptoSalarial, not by entity identity. With a null
                    // master category, every workplace item counts as workplace-only.
                    if (categoriaMaestra == null || !categoriaMaestra.ConceptosSalariales.ToList<ConceptoSalarialCategoria>().Any(x => x.ConceptoSalarial.Codigo == conceptoSalarialCategoriaConvenioCentro.ConceptoSalarial.Codigo &&
                                                                                                           x.ConceptoSalarial.Descripcion == conceptoSalarialCategoriaConvenioCentro.ConceptoSalarial.Descripcion))
                    {
                        // Workplace-only rows take the year, code and description passed in, as
                        // the master rows do, so they group with them. This block runs only when
                        // keeping workplace-only data is requested.
                        ConceptoSalarialCategoriaComparableDto conceptoSalarialCategoriaComparableDto = new ConceptoSalarialCategoriaComparableDto(anyo, codigo, descripcion);
                        
                        // Asignar concepto salarial convenio centro
                        conceptoSalarialCategoriaComparableDto.ConceptoSalarialCategoriaConvenioCentro = FillConceptoSalarialCategoriaComparableList(conceptoSalarialCategoriaConvenioCentro);

                        // Parámetros ListaConceptoSalarialCategoriaDto: Convenio Maestro, Convenio Centro Empresa, Mantener datos convenio centro no informados en convenio maestro?, Mantener conceptos salariales de mayor valor convenio centro?, incrementar el porcentaje de mayor valor convenio centro?, Porcentaje de incremento de mayor valor convenio centro
                        conceptoSalarialCategoriaComparableDto.ConceptoSalarialCategoriaConvenioNuevo = FillConceptoSalarialCategoriaComparableList(conceptoSalarialCategoriaComparableDto, mantenerDatosConvenioCentroNoInformadosConvenioMaestro, mantenerValoresFijosDeMayorValorConvenioCentro, incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro, porcentajeValoresFijosDeMayorValorConvenioCentro);

                        // No master entry is assigned to these rows, unlike the first pass, so
                        // their proposed value rests on the workplace side.
                        conceptosSalarialesComprables.Add(conceptoSalarialCategoriaComparableDto);
                    }
                }
            }
            
            // The list is empty when the master category is null and the workplace pass is
            // skipped.
            return conceptosSalarialesComprables;
        }

        /// <summary>
        /// Merges one salary item row into its proposed entry, following the fixed value merger:
        /// copy the master entry, optionally fill its empty fields from the workplace entry, then
        /// optionally keep a higher workplace Importe raised by the percentage. Only Importe takes
        /// part in the higher-value step; ClaveCalculo and ConceptosAsociados come from the fill
        /// step alone.
        /// </summary>
        private ConceptoSalarialCategoriaComparableListDto FillConceptoSalarialCategoriaComparableList(
            ConceptoSalarialCategoriaComparableDto conceptoSalarial,
            bool mantenerDatosConvenioCentroNoInformadosConvenioMaestro,
            bool mantenerValoresFijosDeMayorValorConvenioCentro,
            bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro,
            decimal? porcentajeValoresFijosDeMayorValorConvenioCentro
            )
        {
            // With no master entry the base stays this empty instance, so workplace-only rows get
            // their proposed values only through the steps below.
            ConceptoSalarialCategoriaComparableListDto conceptoSalarialComparable = new ConceptoSalarialCategoriaComparableListDto();

            // Valores convenio maestro
            if (conceptoSalarial.ConceptoSalarialCategoriaConvenioMaestro != null)
                conceptoSalarialComparable = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ConceptoSalarialCategoriaComparableListDto, ConceptoSalarialCategoriaComparableListDto>(conceptoSalarialComparable, conceptoSalarial.ConceptoSalarialCategoriaConvenioMaestro, false);

            // Valores convenio empresa
            if (conceptoSalarial.ConceptoSalarialCategoriaConvenioCentro != null)
            {
                // Mantener datos de convenio centro no contemplados en convenio maestro
                if (mantenerDatosConvenioCentroNoInformadosConvenioMaestro)
                {
                    // Importe and ClaveCalculo are filled only when null, while ConceptosAsociados
                    // is also replaced when it is an empty collection, so an empty master list of
                    // associated items never hides the workplace one.
                    conceptoSalarialComparable.Importe = conceptoSalarialComparable.Importe == null ? conceptoSalarial.ConceptoSalarialCategoriaConvenioCentro.Importe : conceptoSalarialComparable.Importe;
                    conceptoSalarialComparable.ClaveCalculo = conceptoSalarialComparable.ClaveCalculo == null ? conceptoSalarial.ConceptoSalarialCategoriaConvenioCentro.ClaveCalculo : conceptoSalarialComparable.ClaveCalculo;
                    conceptoSalarialComparable.ConceptosAsociados = conceptoSalarialComparable.ConceptosAsociados == null || conceptoSalarialComparable.ConceptosAsociados.Count == 0 ? conceptoSalarial.ConceptoSalarialCategoriaConvenioCentro.ConceptosAsociados : conceptoSalarialComparable.ConceptosAsociados;
                }

                // Mantener conceptos salariales de mayor valor
                if (mantenerValoresFijosDeMayorValorConvenioCentro)
                {
                    // Incrementar o no un porcentaje
                    decimal porcentajeModificacion = incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro && porcentajeValoresFijosDeMayorValorConvenioCentro != null ? 1 + ((porcentajeValoresFijosDeMayorValorConvenioCentro.Value / 100)) : 1;

                    // This uses the same strict comparison and multiplier as the fixed values.
                    // With a percentage of 5 and the increment flag set, master Importe 100
                    // against workplace 120 gives 120 * 1.05 = 126. A workplace Importe that is
                    // not greater leaves the master one in place.
                    conceptoSalarialComparable.Importe = conceptoSalarialComparable.Importe.Safe() < conceptoSalarial.ConceptoSalarialCategoriaConvenioCentro.Importe.Safe() ? conceptoSalarial.ConceptoSalarialCategoriaConvenioCentro.Importe * porcentajeModificacion : conceptoSalarialComparable.Importe;
                }
            }

            return conceptoSalarialComparable;
        }
        #endregion ConvenioMaestroCategoriasComparable
    }
}
