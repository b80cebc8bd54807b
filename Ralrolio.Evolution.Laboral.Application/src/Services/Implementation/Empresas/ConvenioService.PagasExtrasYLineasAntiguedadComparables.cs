/*
 * Builds side-by-side comparisons of a category's extra pays between a master agreement and a work
 * centre's agreement, plus a merged proposal for each, and rebuilds seniority lines the same way.
 * Each public entry point loads the master agreement by id, resolves the centre's agreement and
 * walks the categories already in the comparison DTO. It matches each one to a master category, or
 * else to the latest centre category with the same code from another year. It then replaces the
 * DTO's list with freshly built rows. Each row maps the master and centre entities first, and then
 * derives the new value from those two mapped values.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro,
        ConvenioMaestroDto,
        ConvenioListDto>,
        IConvenioService
    {
        #region Conceptos salariales

        /// <summary>
        /// Recursively maps a salary concept and its associated concepts into a comparable tree. A
        /// null source yields null, so one null associated concept ends up as a null entry in its
        /// parent's list.
        /// </summary>
        private ConceptoSalarialCategoriaComparableListDto FillConceptoSalarialCategoriaComparableList(ConceptoSalarialCategoria source)
        {
            ConceptoSalarialCategoriaComparableListDto destination = null;
            if (source != null)
            {
                destination = new ConceptoSalarialCategoriaComparableListDto();
                destination.CodigoConcepto = source.ConceptoSalarial.Codigo;
                destination.DescripcionConcepto = source.ConceptoSalarial.Descripcion;
                destination.ClaveCalculo = source.ClaveCalculo;
                destination.Importe = source.Importe;

                // Each associated concept goes through this same method, so nesting of any depth
                // is copied in full.
                foreach (var conceptoAsociado in source.ConceptosAsociados)
                {
                    destination.ConceptosAsociados.Add(FillConceptoSalarialCategoriaComparableList(conceptoAsociado));
                }
            }
            return destination;
        }

        /// <summary>
        /// Rebuilds the extra-pay comparison after the user changes options, using only the
        /// extra-pay option flags on opcion. The company argument is not read here. If the master
        /// agreement id is not found, the DTO comes back untouched.
        /// </summary>
        public ConvenioComparableDto FillPagasExtrasCategoriaComparableOpcionChanged(
            ConvenioListDto convenioMaestroListDto,
            EmpresaLaboralListDto empresaLaboralListDto,
            CentroListDto centroListDto,
            OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto)
        {
            var convenioMaestro = RepositoryFactory
                .GetById<ConvenioMaestro>(convenioMaestroListDto.Id);

            if (convenioMaestro != null)
            {
                // The centre agreement is resolved once, and every category in the loop compares
                // against it.
                ConvenioEmpresa convenioEmpresa = GetConvenioEmpresaActualizable(centroListDto, convenioMaestro);

                List<PagaExtraCategoriaComparableDto> pagasExtraCategoria = new List<PagaExtraCategoriaComparableDto>();
                foreach (var categoriaComparableList in convenioComparableDto.Categorias)
                {
                    // A master category matches on code, year and the text before the first
                    // separator in CodigoDescripcion. That prefix must appear in the lowercased
                    // code or description. CodigoDescripcion must contain the separator: when
                    // IndexOf returns -1, Substring(0, -1) throws ArgumentOutOfRangeException.
                    Categoria categoria = convenioMaestro.Categorias.Where(x =>
                        x.Codigo == categoriaComparableList.Codigo &&
                        x.Anyo == categoriaComparableList.Anyo &&
                        (x.Codigo.ToString().ToLower().Contains(categoriaComparableList.CodigoDescripcion.Substring(0, categoriaComparableList.CodigoDescripcion.IndexOf(Properties.Resources.Separator))) || x.Descripcion.ToLower().Contains(categoriaComparableList.CodigoDescripcion.Substring(0, categoriaComparableList.CodigoDescripcion.IndexOf(Properties.Resources.Separator))))).FirstOrDefault();
                    if (categoria != null)
                    {
                        // The master category was found, so the centre counterpart comes from
                        // GetCategoriaEmpresaAnterior, and the row labels use the master
                        // category's year, code and description.
                        Categoria categoriaConvenioCentroAnterior = GetCategoriaEmpresaAnterior(categoria, convenioEmpresa);
                        pagasExtraCategoria.AddRange(
                            FillPagasExtrasCategoriaComparable(
                                categoria, categoriaConvenioCentroAnterior,
                                opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroPagaExtraCategoria,
                                opcion.MantenerValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                opcion.IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                opcion.PorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                categoria.Anyo, categoria.Codigo, categoria.Descripcion));
                    }
                    else
                    {
                        // The category exists only on the centre side. Centre categories are
                        // sorted newest year first, so FirstOrDefault below picks the most recent
                        // year that differs from the requested one. For example, with years 2022
                        // and 2021 and a requested year of 2023, it picks 2022.
                        IOrderedEnumerable<Categoria> categorias = convenioEmpresa.Categorias.OrderByDescending(x => x.Anyo);
                        Categoria categoriaConvenioCentroAnterior = categorias.Where(x =>
                            x.Codigo == categoriaComparableList.Codigo &&
                            x.Anyo != categoriaComparableList.Anyo &&
                            (x.Codigo.ToString().ToLower().Contains(categoriaComparableList.CodigoDescripcion.Substring(0, categoriaComparableList.CodigoDescripcion.IndexOf(Properties.Resources.Separator))) || x.Descripcion.ToLower().Contains(categoriaComparableList.CodigoDescripcion.Substring(0, categoriaComparableList.CodigoDescripcion.IndexOf(Properties.Resources.Separator))))).FirstOrDefault();
                        // categoria is null on this branch, so no master rows are produced. Rows
                        // appear only for the centre's extra pays, and only when the
                        // keep-unreported option is on. The labels come from the DTO entry,
                        // because there is no master category to take them from.
                        pagasExtraCategoria.AddRange(
                            FillPagasExtrasCategoriaComparable(
                                categoria, categoriaConvenioCentroAnterior,
                                opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroPagaExtraCategoria,
                                opcion.MantenerValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                opcion.IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                opcion.PorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                categoriaComparableList.Anyo, categoriaComparableList.Codigo, categoriaComparableList.Descripcion));
                    }
                }
                // Clear empties the existing list object, which also affects any other holder of
                // that reference, before the property is pointed at the new list.
                convenioComparableDto.PagasExtra.Clear();
                convenioComparableDto.PagasExtra = pagasExtraCategoria;
            }
            return convenioComparableDto;
        }

        /// <summary>
        /// Produces one row per master extra pay, each with its master, centre and merged values.
        /// After that, when the keep-unreported option is on, it appends one row per centre extra
        /// pay that has no master counterpart. A null master category contributes no master rows.
        /// </summary>
        private IList<PagaExtraCategoriaComparableDto> FillPagasExtrasCategoriaComparable(
            Categoria categoriaMaestra, Categoria categoriaEmpresa,
            bool mantenerDatosConvenioCentroNoInformadosConvenioMaestro,
            bool mantenerValoresFijosDeMayorValorConvenioCentro,
            bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro,
            decimal? porcentajeValoresFijosDeMayorValorConvenioCentro,
            int anyo, int codigo, string descripcion)
        {
            IList<PagaExtraCategoriaComparableDto> destination = new List<PagaExtraCategoriaComparableDto>();

            // A null master category is replaced by an empty list, so the loop simply does
            // nothing.
            foreach (var pagaExtraCategoriaMaestro in categoriaMaestra != null ? categoriaMaestra.PagasExtra.ToList() : new List<PagaExtraCategoria>())
            {
                PagaExtraCategoriaComparableDto pagaExtraCategoria = new PagaExtraCategoriaComparableDto(anyo, codigo, descripcion);
                pagaExtraCategoria.PagaExtraConvenioMaestro = FillPagaExtraCategoriaComparableList(pagaExtraCategoriaMaestro);

                // The centre value may be null when the centre has no matching extra pay. The
                // merge then keeps the master value alone.
                PagaExtraCategoria pagaExtraCategoriaConvenioCentroAnterior = GetPagaExtraCategoriaEmpresaAnterior(pagaExtraCategoriaMaestro, categoriaEmpresa);
                pagaExtraCategoria.PagaExtraConvenioCentro = FillPagaExtraCategoriaComparableList(pagaExtraCategoriaConvenioCentroAnterior);

                // The merge reads PagaExtraConvenioMaestro and PagaExtraConvenioCentro from the
                // row, so both must be set before this call.
                pagaExtraCategoria.PagaExtraConvenioNuevo = FillPagaExtraCategoriaComparableList(pagaExtraCategoria, mantenerDatosConvenioCentroNoInformadosConvenioMaestro, mantenerValoresFijosDeMayorValorConvenioCentro, incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro, porcentajeValoresFijosDeMayorValorConvenioCentro);
                destination.Add(pagaExtraCategoria);
            }

            // The guard tests ConceptosSalariales for null but then iterates PagasExtra.
            if (categoriaEmpresa != null && categoriaEmpresa.ConceptosSalariales != null && mantenerDatosConvenioCentroNoInformadosConvenioMaestro)
            {
                foreach (var pagaExtraCategoriaEmpresa in categoriaEmpresa.PagasExtra.ToList())
                {
                    // An extra pay counts as already covered by the master when both its code and
                    // its name are equal. A match on code alone still produces a centre-only row.
                    if (categoriaMaestra == null || !categoriaMaestra.PagasExtra.ToList().Any(x =>
                        x.PagaExtra.Codigo == pagaExtraCategoriaEmpresa.PagaExtra.Codigo &&
                        x.PagaExtra.Nombre == pagaExtraCategoriaEmpresa.PagaExtra.Nombre))
                    {
                        // Centre-only rows take the year, code and description passed in, as the
                        // master rows do, so they group under the same category.
                        PagaExtraCategoriaComparableDto pagaExtraCategoria = new PagaExtraCategoriaComparableDto(anyo, codigo, descripcion);
                        // Centre-only rows leave PagaExtraConvenioMaestro null, so their merged
                        // value starts empty and is then filled from the centre.
                        pagaExtraCategoria.PagaExtraConvenioCentro = FillPagaExtraCategoriaComparableList(pagaExtraCategoriaEmpresa);
                        pagaExtraCategoria.PagaExtraConvenioNuevo = FillPagaExtraCategoriaComparableList(pagaExtraCategoria, mantenerDatosConvenioCentroNoInformadosConvenioMaestro, mantenerValoresFijosDeMayorValorConvenioCentro, incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro, porcentajeValoresFijosDeMayorValorConvenioCentro);
                        destination.Add(pagaExtraCategoria);
                    }
                }
            }
            return destination;
        }

        /// <summary>
        /// Derives the proposed new extra-pay value. It starts from a copy of the master value, if
        /// there is one, and then adjusts it against the centre value according to the options.
        /// </summary>
        private PagaExtraCategoriaComparableListDto FillPagaExtraCategoriaComparableList(
            PagaExtraCategoriaComparableDto pagaExtra,
            bool mantenerDatosConvenioCentroNoInformadosConvenioMaestro,
            bool mantenerValoresFijosDeMayorValorConvenioCentro,
            bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro,
            decimal? porcentajeValoresFijosDeMayorValorConvenioCentro)
        {
            PagaExtraCategoriaComparableListDto destination = new PagaExtraCategoriaComparableListDto();
            if (pagaExtra.PagaExtraConvenioMaestro != null)
                destination = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<PagaExtraCategoriaComparableListDto, PagaExtraCategoriaComparableListDto>(destination, pagaExtra.PagaExtraConvenioMaestro, false);

            if (pagaExtra.PagaExtraConvenioCentro != null)
            {
                decimal porcentajeIncrementarValoresFijos;

                // Keep-unreported fills only the amount, prorated amount and calculation key that
                // are null after the master copy. Values the master already set are never
                // overwritten here.
                if (mantenerDatosConvenioCentroNoInformadosConvenioMaestro)
                {
                    destination.Importe = destination.Importe == null ? pagaExtra.PagaExtraConvenioCentro.Importe : destination.Importe;
                    destination.ImporteProrrata = destination.ImporteProrrata == null ? pagaExtra.PagaExtraConvenioCentro.ImporteProrrata : destination.ImporteProrrata;
                    destination.ClaveCalculo = destination.ClaveCalculo == null ? pagaExtra.PagaExtraConvenioCentro.ClaveCalculo : destination.ClaveCalculo;
                }

                // Keep-higher compares the amount and prorated amount separately. The calculation
                // key is left as it is.
                if (mantenerValoresFijosDeMayorValorConvenioCentro)
                {
                    // The increase factor is 1 + percentage / 100 only when the increment flag is
                    // on and a percentage is given. Otherwise it is 1. For example, a percentage
                    // of 2 gives 1.02.
                    porcentajeIncrementarValoresFijos = incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro && porcentajeValoresFijosDeMayorValorConvenioCentro.HasValue ? 1 + porcentajeValoresFijosDeMayorValorConvenioCentro.Value / 100 : 1;
                    // The centre value replaces the master value only when it is strictly greater,
                    // and only then is the factor applied. For example, master 1000 and centre
                    // 1200 at 2% give 1224, while master 1300 stays 1300. The step order matters
                    // here. If keep-unreported has already copied centre 500 into a null master
                    // amount, 500 < 500 is false, so the amount stays 500 with no increase.
                    destination.Importe = destination.Importe.Safe() < pagaExtra.PagaExtraConvenioCentro.Importe.Safe() ? pagaExtra.PagaExtraConvenioCentro.Importe * porcentajeIncrementarValoresFijos : destination.Importe;
                    destination.ImporteProrrata = destination.ImporteProrrata.Safe() < pagaExtra.PagaExtraConvenioCentro.ImporteProrrata.Safe() ? pagaExtra.PagaExtraConvenioCentro.ImporteProrrata * porcentajeIncrementarValoresFijos : destination.ImporteProrrata;
                }
            }
            return destination;
        }

        /// <summary>
        /// Maps one extra-pay entity into a comparable line. The pay's name becomes the
        /// description. A null source returns null, which tells the merge there is nothing on that
        /// side.
        /// </summary>
        private PagaExtraCategoriaComparableListDto FillPagaExtraCategoriaComparableList(PagaExtraCategoria source)
        {
            PagaExtraCategoriaComparableListDto destination = null;
            if (source != null)
            {
                destination = new PagaExtraCategoriaComparableListDto();
                destination.CodigoPagaExtra = source.PagaExtra.Codigo;
                destination.DescripcionPagaExtra = source.PagaExtra.Nombre;
                destination.ClaveCalculo = source.ClaveCalculo;
                destination.Importe = source.Importe;
                destination.ImporteProrrata = source.ImporteProrrata;
            }
            return destination;
        }


        #endregion

        #region Lineas de antiguedad

        /// <summary>
        /// Mirrors the extra-pay entry point for seniority lines. It uses the seniority-line option
        /// flags and writes into LineasAntiguedad. An unknown master id returns the DTO untouched.
        /// </summary>
        public ConvenioComparableDto FillLineasAntiguedadCategoriaComparableOpcionChanged(
            ConvenioListDto convenioMaestroListDto,
            EmpresaLaboralListDto empresaLaboralListDto,
            CentroListDto centroListDto,
            OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto)
        {
            var convenioMaestro = RepositoryFactory
                .GetById<ConvenioMaestro>(convenioMaestroListDto.Id);

            if (convenioMaestro != null)
            {
                ConvenioEmpresa convenioEmpresa = GetConvenioEmpresaActualizable(centroListDto, convenioMaestro);

                List<LineaAntiguedadCategoriaComparableDto> lineasAntiguedadCategoria = new List<LineaAntiguedadCategoriaComparableDto>();
                foreach (var categoriaComparableList in convenioComparableDto.Categorias)
                {
                    // This uses the same matching rule as the extra-pay path: code, year and the
                    // CodigoDescripcion prefix before the separator, which must be present.
                    Categoria categoria = convenioMaestro.Categorias.Where(x =>
                        x.Codigo == categoriaComparableList.Codigo &&
                        x.Anyo == categoriaComparableList.Anyo &&
                        (x.Codigo.ToString().ToLower().Contains(categoriaComparableList.CodigoDescripcion.Substring(0, categoriaComparableList.CodigoDescripcion.IndexOf(Properties.Resources.Separator))) || x.Descripcion.ToLower().Contains(categoriaComparableList.CodigoDescripcion.Substring(0, categoriaComparableList.CodigoDescripcion.IndexOf(Properties.Resources.Separator))))).FirstOrDefault();
                    if (categoria != null)
                    {
                        Categoria categoriaConvenioCentroAnterior = GetCategoriaEmpresaAnterior(categoria, convenioEmpresa);
                        lineasAntiguedadCategoria.AddRange(
                            FillLineasAntiguedadCategoriaComparable(
                                categoria, categoriaConvenioCentroAnterior,
                                opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroLineaAntiguedadCategoria,
                                opcion.MantenerValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                                opcion.IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                                opcion.PorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                                categoria.Anyo, categoria.Codigo, categoria.Descripcion));
                    }
                    else
                    {
                        // Newest-first ordering makes FirstOrDefault choose the most recent centre
                        // category with the same code from a different year.
                        IOrderedEnumerable<Categoria> categorias = convenioEmpresa.Categorias.OrderByDescending(x => x.Anyo);
                        Categoria categoriaConvenioCentroAnterior = categorias.Where(x =>
                            x.Codigo == categoriaComparableList.Codigo &&
                            x.Anyo != categoriaComparableList.Anyo &&
                            (x.Codigo.ToString().ToLower().Contains(categoriaComparableList.CodigoDescripcion.Substring(0, categoriaComparableList.CodigoDescripcion.IndexOf(Properties.Resources.Separator))) || x.Descripcion.ToLower().Contains(categoriaComparableList.CodigoDescripcion.Substring(0, categoriaComparableList.CodigoDescripcion.IndexOf(Properties.Resources.Separator))))).FirstOrDefault();
                        // categoria is null on this branch, so the row labels come from the DTO
                        // entry rather than from a master category.
                        lineasAntiguedadCategoria.AddRange(
                            FillLineasAntiguedadCategoriaComparable(
                                categoria, categoriaConvenioCentroAnterior,
                                opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroLineaAntiguedadCategoria,
                                opcion.MantenerValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                                opcion.IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                                opcion.PorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                                categoriaComparableList.Anyo, categoriaComparableList.Codigo, categoriaComparableList.Descripcion));
                    }
                }
                // The old list is emptied in place before the property is replaced with the
                // rebuilt seniority lines.
                convenioComparableDto.LineasAntiguedad.Clear();
                convenioComparableDto.LineasAntiguedad = lineasAntiguedadCategoria;
            }
            return convenioComparableDto;
        }

        #endregion
    }
}
