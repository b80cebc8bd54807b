/*
 * Rebuilds the general-data and fixed-value comparison rows of a ConvenioComparableDto after a
 * comparison option changes. Each public method loads the master agreement by id and gets a
 * company agreement from GetConvenioEmpresaActualizable. For every existing row, it looks up the
 * master category with the row's year and code and picks a company category to compare against. It
 * then rebuilds the row as three columns: master, centre, and a merged new column whose values
 * depend on the option flags. The rebuilt rows replace the DTO's list in place. If the master
 * agreement is not found, the DTO is returned untouched.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using AutoMapper;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
	public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
				/// <summary>
				/// Only the year, code and description of each incoming row are reused; its column
				/// contents are recomputed from the stored agreements. Rows keep their incoming
				/// order, and each row yields exactly one rebuilt row.
				/// </summary>
				public ConvenioComparableDto FillDatosGeneralesCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto)
        {
            ConvenioMaestro convenioMaestro = RepositoryFactory.GetById<ConvenioMaestro>(convenioMaestroListDto.Id);
            if(convenioMaestro != null)
            {
                ConvenioEmpresa convenioEmpresa = GetConvenioEmpresaActualizable(centroListDto, convenioMaestro);

                List<DatosGeneralCategoriaComparableDto> datosGenerales = new List<DatosGeneralCategoriaComparableDto>();

                foreach(DatosGeneralCategoriaComparableDto datosGeneralComparableDto in convenioComparableDto.DatosGenerales)
                {
                    // Matches on both year and code. If several master categories share them, the
                    // first in collection order wins.
                    Categoria categoriaMaestra = convenioMaestro.Categorias.Where(categoria => categoria.Anyo == datosGeneralComparableDto.Anyo && categoria.Codigo == datosGeneralComparableDto.Codigo).FirstOrDefault();
                    if(categoriaMaestra != null)
                    {
                        // When a master category exists, choosing the company counterpart is left
                        // to GetCategoriaEmpresaAnterior, which receives the whole master category
                        // rather than just the row's year and code.
                        Categoria categoriaEmpresa = GetCategoriaEmpresaAnterior(categoriaMaestra, convenioEmpresa);
                        datosGenerales.AddRange(FillDatosGeneralesCategoriaComparable(categoriaMaestra, categoriaEmpresa, opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroDatosGeneralCategoria, opcion.MantenerValoresFijosDeMayorValorConvenioCentroDatosGeneralCategoria, datosGeneralComparableDto.Anyo, datosGeneralComparableDto.Codigo, datosGeneralComparableDto.Descripcion));
                    }
                    else
                    {
                        // With no master category, this picks the company category with the same
                        // code and the highest year strictly below the row's year. For example,
                        // for a row of year 2024 with company years 2021, 2023 and 2024, it picks
                        // 2023. Where keeps the descending order, so FirstOrDefault returns the
                        // latest earlier year, or null if there is none.
                        Categoria categoriaEmpresa = convenioEmpresa.Categorias.OrderByDescending(x => x.Anyo).Where(categoria => categoria.Anyo < datosGeneralComparableDto.Anyo && categoria.Codigo == datosGeneralComparableDto.Codigo).FirstOrDefault();
                        // categoriaMaestra is null here, so the master column of this row comes
                        // out null. The merged column is then built from the centre values alone.
                        datosGenerales.AddRange(FillDatosGeneralesCategoriaComparable(categoriaMaestra, categoriaEmpresa, opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroDatosGeneralCategoria, opcion.MantenerValoresFijosDeMayorValorConvenioCentroDatosGeneralCategoria, datosGeneralComparableDto.Anyo, datosGeneralComparableDto.Codigo, datosGeneralComparableDto.Descripcion));
                    }
                }

                // The old collection is emptied before the property points at the rebuilt list, so
                // any other holder of the old collection also sees it empty.
                convenioComparableDto.DatosGenerales.Clear();
                convenioComparableDto.DatosGenerales = datosGenerales;
            }

            return convenioComparableDto;
        }
		
		/// <summary>
		/// Returns a list holding a single row so callers can AddRange it. The two flags are
		/// forwarded unchanged to the merge overload.
		/// </summary>
		private IList<DatosGeneralCategoriaComparableDto> FillDatosGeneralesCategoriaComparable(Categoria categoriaMaestra, Categoria categoriaEmpresa, bool mantenerDatosConvenioCentroNoInformadosConvenioMaestro, bool mantenerValoresFijosDeMayorValorConvenioCentro, int anyo, int codigo, string descripcion)
        {
            IList<DatosGeneralCategoriaComparableDto> datosGeneralesCategoriaComparable = new List<DatosGeneralCategoriaComparableDto>();

            DatosGeneralCategoriaComparableDto datosGeneralesCategoriaComparableDto = new DatosGeneralCategoriaComparableDto(anyo, codigo, descripcion);
            // The master and centre columns must be assigned before the merge call, because that
            // overload reads them back from this same DTO.
            datosGeneralesCategoriaComparableDto.DatosGeneralConvenioMaestro = FillDatosGeneralesCategoriaComparableList(categoriaMaestra);
            datosGeneralesCategoriaComparableDto.DatosGeneralConvenioCentro = FillDatosGeneralesCategoriaComparableList(categoriaEmpresa);
            datosGeneralesCategoriaComparableDto.DatosGeneralConvenioNuevo = FillDatosGeneralesCategoriaComparableList(datosGeneralesCategoriaComparableDto, mantenerDatosConvenioCentroNoInformadosConvenioMaestro, mantenerValoresFijosDeMayorValorConvenioCentro);
            datosGeneralesCategoriaComparable.Add(datosGeneralesCategoriaComparableDto);

            return datosGeneralesCategoriaComparable;
        }
		
		/// <summary>
		/// Builds the merged column from the master and centre columns already on the row. Either
		/// column may be null when its category was missing. If both are null, the result is an
		/// empty DTO, not null.
		/// </summary>
		private DatosGeneralCategoriaComparableListDto FillDatosGeneralesCategoriaComparableList(DatosGeneralCategoriaComparableDto datosGenerales, bool mantenerDatosConvenioCentroNoInformadosConvenioMaestro, bool mantenerValoresFijosDeMayorValorConvenioCentro)
        {
            DatosGeneralCategoriaComparableListDto destination = new DatosGeneralCategoriaComparableListDto();

            if(datosGenerales.DatosGeneralConvenioMaestro != null)
                destination = Ralrolio.Core.Application.DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(destination, datosGenerales.DatosGeneralConvenioMaestro, false);

            if(datosGenerales.DatosGeneralConvenioCentro != null)
            {
                // Fills each of the seven fields that is still null from the centre column,
                // whatever the centre's value is. This runs before the larger-value step, so with
                // both flags on, a field the master left empty takes the centre value and then
                // compares equal to it.
                if(mantenerDatosConvenioCentroNoInformadosConvenioMaestro)
                {
                    destination.Contrato = (destination.Contrato == null) ? datosGenerales.DatosGeneralConvenioCentro.Contrato : destination.Contrato;
                    destination.DiasPeriodoPrueba = (!destination.DiasPeriodoPrueba.HasValue) ? datosGenerales.DatosGeneralConvenioCentro.DiasPeriodoPrueba : destination.DiasPeriodoPrueba;
                    destination.DiasTrabajo = (!destination.DiasTrabajo.HasValue) ? datosGenerales.DatosGeneralConvenioCentro.DiasTrabajo : destination.DiasTrabajo;
                    destination.DiasVacaciones = (!destination.DiasVacaciones.HasValue) ? datosGenerales.DatosGeneralConvenioCentro.DiasVacaciones : destination.DiasVacaciones;
                    destination.GrupoTarifa = (!destination.GrupoTarifa.HasValue) ? datosGenerales.DatosGeneralConvenioCentro.GrupoTarifa : destination.GrupoTarifa;
                    destination.HorasTrabajo = (!destination.HorasTrabajo.HasValue) ? datosGenerales.DatosGeneralConvenioCentro.HorasTrabajo : destination.HorasTrabajo;
                    destination.PuestoTrabajo = (destination.PuestoTrabajo == null) ? datosGenerales.DatosGeneralConvenioCentro.PuestoTrabajo : destination.PuestoTrabajo;
                }
                
                // Keeps the larger of the current and centre values for the four day and hour
                // fields only. Contrato, PuestoTrabajo and GrupoTarifa are never compared. For
                // example, DiasVacaciones of 22 in the master and 25 in the centre yields 25,
                // while 30 against 25 keeps 30.
                if(mantenerValoresFijosDeMayorValorConvenioCentro)
                {
                    // The comparison uses the Safe() forms of both values. The value assigned is
                    // the original nullable from whichever side wins.
                    destination.DiasPeriodoPrueba = destination.DiasPeriodoPrueba.Safe() < datosGenerales.DatosGeneralConvenioCentro.DiasPeriodoPrueba.Safe() ? datosGenerales.DatosGeneralConvenioCentro.DiasPeriodoPrueba : destination.DiasPeriodoPrueba;
                    destination.DiasTrabajo = destination.DiasTrabajo.Safe() < datosGenerales.DatosGeneralConvenioCentro.DiasTrabajo.Safe() ? datosGenerales.DatosGeneralConvenioCentro.DiasTrabajo : destination.DiasTrabajo;
                    destination.DiasVacaciones = destination.DiasVacaciones.Safe() < datosGenerales.DatosGeneralConvenioCentro.DiasVacaciones.Safe() ? datosGenerales.DatosGeneralConvenioCentro.DiasVacaciones : destination.DiasVacaciones;
                    destination.HorasTrabajo = destination.HorasTrabajo.Safe() < datosGenerales.DatosGeneralConvenioCentro.HorasTrabajo.Safe() ? datosGenerales.DatosGeneralConvenioCentro.HorasTrabajo : destination.HorasTrabajo;
                }
            }

            return destination;
        }
		
		/// <summary>
		/// Projects a category's general data into a column DTO. A null category yields a null
		/// column, which the merge overload treats as an absent side.
		/// </summary>
		private DatosGeneralCategoriaComparableListDto FillDatosGeneralesCategoriaComparableList(Categoria source)
        {
            DatosGeneralCategoriaComparableListDto datosGenerales = null;

            if(source != null)
            {
                datosGenerales = new DatosGeneralCategoriaComparableListDto();
                // Contrato and PuestoTrabajo are converted with ProjectedAs into their list DTO
                // types. The numeric fields are copied as they are.
                datosGenerales.Contrato = (ContratoListDto)source.Contrato.ProjectedAs<ContratoListDto>();
                datosGenerales.DiasPeriodoPrueba = source.DiasPeriodoPrueba;
                datosGenerales.DiasTrabajo = source.DiasTrabajo;
                datosGenerales.DiasVacaciones = source.DiasVacaciones;
                datosGenerales.GrupoTarifa = source.GrupoTarifa;
                datosGenerales.HorasTrabajo = source.HorasTrabajo;
                datosGenerales.PuestoTrabajo = (PuestoTrabajoDto)source.PuestoTrabajo.ProjectedAs<PuestoTrabajoDto>();
            }

            return datosGenerales;
        }
		
		/// <summary>
		/// Mirrors the general-data method for the fixed-value rows. It reads the fixed-value
		/// option flags and also passes the increment flag and percentage on to the row builder.
		/// </summary>
		public ConvenioComparableDto FillValoresFijosCategoriaComparableOpcionChanged(ConvenioListDto convenioMaestroListDto, EmpresaLaboralListDto empresaLaboralListDto, CentroListDto centroListDto, OpcionConvenioComparableDto opcion, ConvenioComparableDto convenioComparableDto)
        {
            ConvenioMaestro convenioMaestro = RepositoryFactory.GetById<ConvenioMaestro>(convenioMaestroListDto.Id);
            if(convenioMaestro != null)
            {
                ConvenioEmpresa convenioEmpresa = GetConvenioEmpresaActualizable(centroListDto, convenioMaestro);

                List<ValorFijoCategoriaComparableDto> valoresFijos = new List<ValorFijoCategoriaComparableDto>();

                foreach(ValorFijoCategoriaComparableDto valorFijoComparableDto in convenioComparableDto.ValoresFijos)
                {
                    // Uses the same year-and-code lookup as the general-data path, so a row's
                    // master column is null whenever no master category has both values.
                    Categoria categoriaMaestra = convenioMaestro.Categorias.Where(categoria => categoria.Anyo == valorFijoComparableDto.Anyo && categoria.Codigo == valorFijoComparableDto.Codigo).FirstOrDefault();
                    if(categoriaMaestra != null)
                    {
                        Categoria categoriaEmpresa = GetCategoriaEmpresaAnterior(categoriaMaestra, convenioEmpresa);
                        valoresFijos.AddRange(FillValoresFijosCategoriaComparable(categoriaMaestra, categoriaEmpresa, opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroValorFijoCategoria, opcion.MantenerValoresFijosDeMayorValorConvenioCentroValorFijoCategoria, opcion.IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria, opcion.PorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria, valorFijoComparableDto.Anyo, valorFijoComparableDto.Codigo, valorFijoComparableDto.Descripcion));
                    }
                    else
                    {
                        // Uses the same fallback as the general-data path: the company category
                        // with the same code and the latest year strictly before the row's year,
                        // or null when there is none.
                        Categoria categoriaEmpresa = convenioEmpresa.Categorias.OrderByDescending(x => x.Anyo).Where(categoria => categoria.Anyo < valorFijoComparableDto.Anyo && categoria.Codigo == valorFijoComparableDto.Codigo).FirstOrDefault();
                        valoresFijos.AddRange(FillValoresFijosCategoriaComparable(categoriaMaestra, categoriaEmpresa, opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroValorFijoCategoria, opcion.MantenerValoresFijosDeMayorValorConvenioCentroValorFijoCategoria, opcion.IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria, opcion.PorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria, valorFijoComparableDto.Anyo, valorFijoComparableDto.Codigo, valorFijoComparableDto.Descripcion));
                    }

                }

                // The previous fixed-value collection is emptied and then replaced, following the
                // same pattern as the general-data list.
                convenioComparableDto.ValoresFijos.Clear();
                convenioComparableDto.ValoresFijos = valoresFijos;
            }

            return convenioComparableDto;
        }
		
		/// <summary>
		/// Returns a one-row list with the master, centre and merged fixed-value columns. All four
		/// option values, including the nullable percentage, go only to the merge call.
		/// </summary>
		private IList<ValorFijoCategoriaComparableDto> FillValoresFijosCategoriaComparable(Categoria categoriaMaestra, Categoria categoriaEmpresa, bool mantenerDatosConvenioCentroNoInformadosConvenioMaestro, bool mantenerValoresFijosDeMayorValorConvenioCentro, bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro, decimal? porcentajeValoresFijosDeMayorValorConvenioCentro, int anyo, int codigo, string descripcion)
        {
            IList<ValorFijoCategoriaComparableDto> valoresFijosCategoriaComparable = new List<ValorFijoCategoriaComparableDto>();

            ValorFijoCategoriaComparableDto valorFijoCategoriaComparableDto = new ValorFijoCategoriaComparableDto(anyo, codigo, descripcion);
            valorFijoCategoriaComparableDto.ValorFijoConvenioMaestro = FillValoresFijosCategoriaComparableList(categoriaMaestra);
            valorFijoCategoriaComparableDto.ValorFijoConvenioCentro = FillValoresFijosCategoriaComparableList(categoriaEmpresa);
            // This call must come after the master and centre columns are set, because it receives
            // the row DTO that holds them.
            valorFijoCategoriaComparableDto.ValorFijoConvenioNuevo = FillValoresFijosCategoriaComparableList(valorFijoCategoriaComparableDto, mantenerDatosConvenioCentroNoInformadosConvenioMaestro, mantenerValoresFijosDeMayorValorConvenioCentro, incrementarPorcentajeValoresFijosDeMayorValorConvenioCentro, porcentajeValoresFijosDeMayorValorConvenioCentro);
            valoresFijosCategoriaComparable.Add(valorFijoCategoriaComparableDto);

            return valoresFijosCategoriaComparable;
        }

	}
}
