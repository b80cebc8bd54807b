/*
 * Builds and saves a merged company agreement from a master agreement and a centre's current
 * agreement. The first group of methods builds seniority-line comparison rows: each row holds a
 * master line, the paired centre line and a new line merged from the two under the caller's
 * options. SaveConvenioComparableDtoToConvenio either reuses the centre's updatable agreement or
 * creates a new one from the master. It copies the master's general data, salary concepts, extra
 * payments and sick-leave guarantees, then adds the categories from the comparison DTO. Each
 * category's data comes from the merged values in that DTO, matched by category code and year.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        #region Comparaciones

        /// <summary>
        /// Returns one comparison row per seniority line of the master category. When the flag is
        /// set, it also adds one row for each centre line with no matching master line.
        /// Master-driven rows come first and centre-only rows after them, each group in its source
        /// list order. A null master category yields no master-driven rows. A null centre category
        /// yields no centre-only rows.
        /// </summary>
        private IList<LineaAntiguedadCategoriaComparableDto> FillLineasAntiguedadCategoriaComparable(Categoria categoriaMaestra, Categoria categoriaEmpresa,
            bool mantenerDatosConvenioCentroNoInformadosConvenioMaestro, bool mantenerValoresFijosDeMayorValorConvenioCentro, bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro,
            decimal? porcentajeValoresFijosDeMayorValorConvenioCentro, int anyo, int codigo, string descripcion)
        {
            var ret = new List<LineaAntiguedadCategoriaComparableDto>();

            // A null master category is replaced by an empty list, so this loop is skipped rather
            // than dereferencing null.
            foreach (var lineaAntiguedadCategoria in categoriaMaestra != null ? categoriaMaestra.DatosAntiguedad.Lineas.ToList() : new List<LineaAntiguedadCategoria>())
            {
                var lineaAntiguedad = new LineaAntiguedadCategoriaComparableDto(anyo, codigo, descripcion);
                // The entity overload returns null for a null source, so each side of the row is
                // either a full copy or null.
                lineaAntiguedad.LineaAntiguedadCategoriaConvenioMaestro = FillLineaAntiguedadCategoriaComparableList(lineaAntiguedadCategoria);

                // The paired centre line can be null when the centre category has no counterpart;
                // the centre side of the row is then null too.
                var lineaAntiguedadCategoriaEmpresa = GetLineaAntiguedadCategoriaEmpresaAnterior(lineaAntiguedadCategoria, categoriaEmpresa);
                lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro = FillLineaAntiguedadCategoriaComparableList(lineaAntiguedadCategoriaEmpresa);
                // The new line is merged from the master and centre sides already set on this row,
                // so both assignments above must come first.
                lineaAntiguedad.LineaAntiguedadCategoriaConvenioNuevo = FillLineaAntiguedadCategoriaComparableList(lineaAntiguedad,
                    mantenerDatosConvenioCentroNoInformadosConvenioMaestro, mantenerValoresFijosDeMayorValorConvenioCentro,
                    incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro, porcentajeValoresFijosDeMayorValorConvenioCentro);
                ret.Add(lineaAntiguedad);
            }

            //Borde positivo (hay datos en la categoria del convenio anterior que no están en la nueva)
            if (categoriaEmpresa != null && categoriaEmpresa.ConceptosSalariales != null && mantenerDatosConvenioCentroNoInformadosConvenioMaestro)
            {
                foreach (var lineaAntiguedadCategoriaConvenioCentro in categoriaEmpresa.DatosAntiguedad.Lineas.ToList())
                {
                    // Lines are matched by number and type of periods, as the first loop pairs them;
                    // a centre line that appears in the master category is already covered by that loop.
                    if (categoriaMaestra == null || categoriaMaestra.DatosAntiguedad.Lineas.ToList().Any(l => l.NumeroPeriodos == lineaAntiguedadCategoriaConvenioCentro.NumeroPeriodos && l.TipoPeriodoAntiguedad == lineaAntiguedadCategoriaConvenioCentro.TipoPeriodoAntiguedad) == false)
                    {
                        // These rows carry the year, code and description passed in, as the master
                        // rows do, and have no master line, so the new line is built from the
                        // centre line alone.
                        var lineaAntiguedad = new LineaAntiguedadCategoriaComparableDto(anyo, codigo, descripcion);
                        // Only the centre side is filled here, so the merge below works from the
                        // centre line and the options alone.
                        lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro = FillLineaAntiguedadCategoriaComparableList(lineaAntiguedadCategoriaConvenioCentro);
                        lineaAntiguedad.LineaAntiguedadCategoriaConvenioNuevo = FillLineaAntiguedadCategoriaComparableList(lineaAntiguedad, mantenerDatosConvenioCentroNoInformadosConvenioMaestro,
                            mantenerValoresFijosDeMayorValorConvenioCentro, incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro, porcentajeValoresFijosDeMayorValorConvenioCentro);
                        ret.Add(lineaAntiguedad);
                    }
                }
            }

            // With both categories null, or no lines on either, the list is empty.
            return ret;
        }

        /// <summary>
        /// Merges one row into the new line. It starts from an empty DTO and overlays the master
        /// line when there is one. When a centre line exists, it can fill the master's empty fields
        /// from the centre. It can also raise the amount to the centre's value, optionally
        /// increased by a percentage. With no centre line, the result is the master copy, or an
        /// empty DTO if neither side exists.
        /// </summary>
        private LineaAntiguedadCategoriaComparableListDto FillLineaAntiguedadCategoriaComparableList(LineaAntiguedadCategoriaComparableDto lineaAntiguedad,
            bool mantenerDatosConvenioCentroNoInformadosConvenioMaestro, bool mantenerValoresFijosDeMayorValorConvenioCentro, bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro,
            decimal? porcentajeValoresFijosDeMayorValorConvenioCentro)
        {
            var lineaAntiguedadCategoriaConvenioNuevo = new LineaAntiguedadCategoriaComparableListDto();

            if (lineaAntiguedad.LineaAntiguedadCategoriaConvenioMaestro != null)
            {
                // The master values are copied into a fresh DTO, so later changes to the new line
                // do not touch the master side of the row.
                lineaAntiguedadCategoriaConvenioNuevo = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<LineaAntiguedadCategoriaComparableListDto, LineaAntiguedadCategoriaComparableListDto>
                    (lineaAntiguedadCategoriaConvenioNuevo, lineaAntiguedad.LineaAntiguedadCategoriaConvenioMaestro, false);
            }

            // Both centre-based rules below need the centre line; without it the master values
            // stand unchanged.
            if (lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro != null)
            {
                if (mantenerDatosConvenioCentroNoInformadosConvenioMaestro)
                {
                    //Se considera la información del centro en los campos nulos del nuevo convenio
                    lineaAntiguedadCategoriaConvenioNuevo.NumeroPeriodos = !lineaAntiguedadCategoriaConvenioNuevo.NumeroPeriodos.HasValue ? lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro.NumeroPeriodos : lineaAntiguedadCategoriaConvenioNuevo.NumeroPeriodos;
                    lineaAntiguedadCategoriaConvenioNuevo.TipoPeriodoAntiguedad = !lineaAntiguedadCategoriaConvenioNuevo.TipoPeriodoAntiguedad.HasValue ? lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro.TipoPeriodoAntiguedad : lineaAntiguedadCategoriaConvenioNuevo.TipoPeriodoAntiguedad;
                    lineaAntiguedadCategoriaConvenioNuevo.ClaveCalculo = !lineaAntiguedadCategoriaConvenioNuevo.ClaveCalculo.HasValue ? lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro.ClaveCalculo : lineaAntiguedadCategoriaConvenioNuevo.ClaveCalculo;
                    lineaAntiguedadCategoriaConvenioNuevo.Importe = !lineaAntiguedadCategoriaConvenioNuevo.Importe.HasValue ? lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro.Importe : lineaAntiguedadCategoriaConvenioNuevo.Importe;
                    lineaAntiguedadCategoriaConvenioNuevo.Aplicar = !lineaAntiguedadCategoriaConvenioNuevo.Aplicar.HasValue ? lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro.Aplicar : lineaAntiguedadCategoriaConvenioNuevo.Aplicar;
                    lineaAntiguedadCategoriaConvenioNuevo.TipoCambio = !lineaAntiguedadCategoriaConvenioNuevo.TipoCambio.HasValue ? lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro.TipoCambio : lineaAntiguedadCategoriaConvenioNuevo.TipoCambio;
                    // An empty list counts as not informed, like null. The centre's list object
                    // itself is assigned, so both DTOs then refer to the same list.
                    lineaAntiguedadCategoriaConvenioNuevo.ConceptosIncluidos =
                        (lineaAntiguedadCategoriaConvenioNuevo.ConceptosIncluidos == null || lineaAntiguedadCategoriaConvenioNuevo.ConceptosIncluidos.Count == 0) ?
                        lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro.ConceptosIncluidos : lineaAntiguedadCategoriaConvenioNuevo.ConceptosIncluidos;
                }

                // This runs after the fill step. An amount just filled from the centre therefore
                // equals the centre's amount, is not lower, and gets no percentage increase.
                if (mantenerValoresFijosDeMayorValorConvenioCentro == true)
                {
                    // The percentage becomes a multiplier: 5 gives 5 / 100 + 1 = 1.05. Without the
                    // increment flag, or with no percentage, the multiplier is 1.
                    decimal porcentaje = (incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro == true && porcentajeValoresFijosDeMayorValorConvenioCentro.HasValue) ? ((porcentajeValoresFijosDeMayorValorConvenioCentro.Value / 100) + 1) : 1;

                    // The centre's amount is used only when it is strictly higher. For example,
                    // new 100 against centre 120 at 5% gives 120 × 1.05 = 126. New 120 against
                    // centre 120 keeps 120, with no increase.
                    lineaAntiguedadCategoriaConvenioNuevo.Importe =
                        (lineaAntiguedadCategoriaConvenioNuevo.Importe.Safe() < lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro.Importe.Safe()) ?
                            (lineaAntiguedad.LineaAntiguedadCategoriaConvenioCentro.Importe * porcentaje) : lineaAntiguedadCategoriaConvenioNuevo.Importe;
                }
            }

            return lineaAntiguedadCategoriaConvenioNuevo;
        }

        /// <summary>
        /// Converts a seniority line entity into its comparison DTO, field by field; a null entity
        /// gives null.
        /// </summary>
        private LineaAntiguedadCategoriaComparableListDto FillLineaAntiguedadCategoriaComparableList(LineaAntiguedadCategoria source)
        {
            LineaAntiguedadCategoriaComparableListDto target = null;

            if (source != null)
            {
                target = new LineaAntiguedadCategoriaComparableListDto();

                target.NumeroPeriodos = source.NumeroPeriodos;
                target.TipoPeriodoAntiguedad = source.TipoPeriodoAntiguedad;
                target.ClaveCalculo = source.ClaveCalculo;
                target.Importe = source.Importe;
                target.Aplicar = source.Aplicar;
                target.TipoCambio = source.TipoCambio;

                // Each included concept is reduced to its code and description; no other concept
                // data is carried into the DTO.
                foreach (var conceptoSalarialConvenio in source.ConceptosIncluidos)
                {
                    var conceptoSalarialConvenioDto = new ConceptoSalarialConvenioDto()
                    {
                        Codigo = conceptoSalarialConvenio.Codigo,
                        Descripcion = conceptoSalarialConvenio.Descripcion
                    };
                    target.ConceptosIncluidos.Add(conceptoSalarialConvenioDto);
                }
            }

            return target;
        }

        #endregion

        #region Guardar Comparable

        /// <summary>
        /// Returns without saving when the comparison holds no categories. Otherwise it loads the
        /// master by id, picks the target agreement and copies the master's data into it. It then
        /// adds salary concepts, extra payments, IT guarantees and finally the categories, and
        /// persists the result. A new agreement is saved through the centre it is added to; a
        /// reused one is saved by itself.
        /// </summary>
        public void SaveConvenioComparableDtoToConvenio(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto,
            OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto)
        {
            // A comparison with nothing new (every master year already on the centre) saves nothing.
            if (convenioComparableDto.Categorias.Count == 0)
                return;

            //Creación del nuevo convenio.
            var convenioMaestro = RepositoryFactory.GetById<ConvenioMaestro>(convenioMaestroListDto.Id);

            // Stays null when the master is not found or the centre has no updatable agreement;
            // the Add methods below then receive null as that argument.
            ConvenioEmpresa convenioEmpresaActualizable = null;
            if (convenioMaestro != null)
                convenioEmpresaActualizable = GetConvenioEmpresaActualizable(centroListDto, convenioMaestro);

            // A factory-built agreement without extra payments is the target unless an updatable
            // centre agreement replaces it below.
            var convenioNuevo = ConvenioFactory.CreateConvenioWithoutPagasExtra();

            // An updatable centre agreement is reused as the target entity, so the merge writes
            // into it and the save below updates it in place; it takes the master's year and dates.
            if (convenioEmpresaActualizable != null)
            {
                convenioNuevo = convenioEmpresaActualizable;
                convenioNuevo.Anyo = convenioMaestro.Anyo;
                convenioNuevo.FechaPublicacion = convenioMaestro.FechaPublicacion;
                convenioNuevo.FechaEntradaVigor = convenioMaestro.FechaEntradaVigor;
                convenioNuevo.FechaAplicacion = convenioMaestro.FechaAplicacion;
                convenioNuevo.FechaRevision = convenioMaestro.FechaRevision;
                convenioNuevo.FechaCaducidad = convenioMaestro.FechaCaducidad;
            }
            else
            {
                // The new agreement takes the master's properties first; AddDatosGenerales then
                // sets the general data explicitly from the master's values.
                DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(convenioNuevo, convenioMaestro, true);
                AddDatosGenerales(convenioMaestro.Descripcion, convenioMaestro.Anyo, convenioMaestro.FechaAplicacion, convenioMaestro.FechaEntradaVigor, convenioMaestro.FechaCaducidad,
                     convenioMaestro.AmbitoAplicacion, convenioMaestro.Boletin, convenioMaestro.ConvenioSeguridadSocial.Descripcion, convenioMaestro.ConvenioSeguridadSocial.Codigo,
                     convenioNuevo, convenioMaestro, convenioMaestro.HorasTrabajoAnyo, convenioMaestro.FechaRevision, convenioMaestro.DiasTrabajoAnyo, convenioMaestro.PeriodoCambioAntiguedad);
                convenioNuevo.WithConvenioSeguridadSocial(convenioMaestro.ConvenioSeguridadSocial);
            }

            // A reused agreement that already has a document keeps it; only an agreement without
            // one gets the master's cloned.
            if (convenioNuevo.Documento == null)
                ConveniosCloner.CloneDocumento(convenioMaestro, convenioNuevo);

            // Each section receives both the target and the updatable agreement (null for a new
            // one). Categories are added last, after the agreement-level concepts and extra
            // payments, because the category fill steps are given the agreement.
            AddConceptosSalariales(convenioNuevo, convenioEmpresaActualizable, null, null, convenioMaestro, true);
            AddPagasExtras(convenioNuevo, convenioEmpresaActualizable, convenioMaestro, true);
            AddGarantiasIT(convenioNuevo, convenioEmpresaActualizable, convenioMaestro, true);
            AddCategorias(convenioNuevo, convenioEmpresaActualizable, convenioMaestro, convenioComparableDto);

            // An agreement with Id 0 is added to the centre's list and saved through the centre;
            // any other is saved directly.
            if (convenioNuevo.Id == 0)
            {
                var centro = RepositoryFactory.GetById<Centro>(centroListDto.Id);
                centro.Convenios.Add(convenioNuevo);
                RepositoryFactory.SaveOrUpdate(centro);
            }
            else
            {
                RepositoryFactory.SaveOrUpdate(convenioNuevo);
            }
        }

        /// <summary>
        /// For each comparable category, finds the master category with the same code and year. The
        /// new category is based on the centre's previous category if there is one, otherwise on
        /// the master's. The merged data from the comparison DTO is then applied before the
        /// category is added.
        /// </summary>
        private void AddCategorias(ConvenioEmpresa convenioNuevo, ConvenioEmpresa convenioEmpresaActualizable,
            Convenio convenioMaestro, ConvenioComparableDto convenioComparableDto)
        {
            foreach (var categoriaComparable in convenioComparableDto.Categorias)
            {
                // Matching needs both code and year, so the same code in another year of the
                // master is not taken.
                var categoriaMaestra = convenioMaestro.Categorias.Where(p => p.Codigo == categoriaComparable.Codigo && p.Anyo == categoriaComparable.Anyo).FirstOrDefault();
                var categoriaNueva = CategoriaFactory.CreateCategoria();

                // The centre's previous category is looked up from the master category within the
                // updatable agreement, which is null for a new agreement.
                var categoriaEmpresa = GetCategoriaEmpresaAnterior(categoriaMaestra, convenioEmpresaActualizable);

                if (categoriaEmpresa != null)
                {
                    // The centre category supplies the base values. Its year is then set to the
                    // master's, so the fill methods below, which filter merged rows by the new
                    // category's code and year, find the rows for this master year.
                    categoriaNueva = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(categoriaNueva, categoriaEmpresa, false);
                    categoriaNueva.Anyo = categoriaMaestra.Anyo;
                }
                else
                    categoriaNueva = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(categoriaNueva, categoriaMaestra, false);

                // A reused agreement may come without a category list, so one is created before
                // the duplicate check reads it.
                if (convenioNuevo.Categorias == null)
                    convenioNuevo.Categorias = new List<Categoria>();

                // A category code already present in the agreement for that year is skipped, so a
                // reused agreement or a repeated code does not get a duplicate.
                if (convenioNuevo.Categorias.Any(p => p.Codigo == categoriaComparable.Codigo && p.Anyo == categoriaComparable.Anyo) == false)
                {
                    // Each fill step overlays merged values onto the base copy. Steps that find no
                    // matching merged row leave the base values as they are.
                    FillDatosGeneralesCategoria(convenioComparableDto, categoriaNueva);
                    FillValoresFijosCategoria(convenioComparableDto, categoriaNueva);
                    FillConceptoSalarialCategoria(convenioComparableDto, categoriaNueva, convenioNuevo);
                    FillPagasExtrasCategoria(convenioComparableDto, categoriaNueva, convenioNuevo);
                    FillDatosAntiguedadCategoria(convenioComparableDto, categoriaNueva, categoriaMaestra, categoriaEmpresa, convenioNuevo);

                    // Only categories that passed the duplicate check are added, each with all
                    // five fill steps applied.
                    convenioNuevo.AddCategoria(categoriaNueva);
                }
            }
        }

        /// <summary>
        /// Applies the merged general data whose code and year match the category; with several
        /// matches the last one wins.
        /// </summary>
        private void FillDatosGeneralesCategoria(ConvenioComparableDto convenioComparableDto, Categoria categoriaNueva)
        {
            // Rows are matched on the new category's code and year, which come from the base copy
            // and the year set in AddCategorias.
            foreach (var datoGeneral in convenioComparableDto.DatosGenerales.Where(p => p.Codigo == categoriaNueva.Codigo && p.Anyo == categoriaNueva.Anyo))
            {
                // The contract and the job position are taken from the merged row through
                // CopyReference, by the property name given.
                var contrato = CopyReference<Categoria, DatosGeneralCategoriaComparableListDto, Contrato>(categoriaNueva, datoGeneral.DatosGeneralConvenioNuevo, "Contrato");
                categoriaNueva.WithContrato(contrato);
                categoriaNueva.DiasPeriodoPrueba = datoGeneral.DatosGeneralConvenioNuevo.DiasPeriodoPrueba;
                categoriaNueva.DiasTrabajo = datoGeneral.DatosGeneralConvenioNuevo.DiasTrabajo;
                categoriaNueva.DiasVacaciones = datoGeneral.DatosGeneralConvenioNuevo.DiasVacaciones;
                categoriaNueva.GrupoTarifa = datoGeneral.DatosGeneralConvenioNuevo.GrupoTarifa;
                categoriaNueva.HorasTrabajo = datoGeneral.DatosGeneralConvenioNuevo.HorasTrabajo;
                categoriaNueva.PuestoTrabajo = CopyReference<Categoria, DatosGeneralCategoriaComparableListDto, PuestoTrabajo>(categoriaNueva, datoGeneral.DatosGeneralConvenioNuevo, "PuestoTrabajo");
            }
        }

        /// <summary>
        /// Copies the merged fixed values for the matching category code and year; with no match
        /// the values copied from the base category remain.
        /// </summary>
        private void FillValoresFijosCategoria(ConvenioComparableDto convenioComparableDto, Categoria categoriaNueva)
        {
            foreach (var valorFijoCategoria in convenioComparableDto.ValoresFijos.Where(p => p.Codigo == categoriaNueva.Codigo && p.Anyo == categoriaNueva.Anyo))
            {
                // Every value is assigned as it stands in the merged row, with no fallback to the
                // base category's value.
                categoriaNueva.ValorHoraExtraNormalTipo1 = valorFijoCategoria.ValorFijoConvenioNuevo.ValorHoraExtraNormalTipo1;
                categoriaNueva.ValorHoraExtraNormalTipo2 = valorFijoCategoria.ValorFijoConvenioNuevo.ValorHoraExtraNormalTipo2;
                categoriaNueva.ValorHoraExtraEstructuralTipo1 = valorFijoCategoria.ValorFijoConvenioNuevo.ValorHoraExtraEstructuralTipo1;
                categoriaNueva.ValorHoraExtraEstructuralTipo2 = valorFijoCategoria.ValorFijoConvenioNuevo.ValorHoraExtraEstructuralTipo2;
                categoriaNueva.ValorHoraNocturna = valorFijoCategoria.ValorFijoConvenioNuevo.ValorHoraNocturna;
                categoriaNueva.ValorDiaSancion = valorFijoCategoria.ValorFijoConvenioNuevo.ValorDiaSancion;
                categoriaNueva.ValorDiaAbsentismo = valorFijoCategoria.ValorFijoConvenioNuevo.ValorDiaAbsentismo;
                categoriaNueva.ValorDiaHuelga = valorFijoCategoria.ValorFijoConvenioNuevo.ValorDiaHuelga;
            }
        }

        #endregion
    }
}
