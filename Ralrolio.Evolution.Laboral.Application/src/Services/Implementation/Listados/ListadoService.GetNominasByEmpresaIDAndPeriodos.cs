/*
 * Builds the data for a corporate-tax staffing listing from payroll records (Nomina) of the
 * selected workers, for either one company or a group of companies. It loads the payrolls for the
 * period and passes them to CalcularDatosImpuestoSociedades, which fills per-worker rows and
 * fixed/non-fixed entries that are then put into a DatosTrabajadorImpuestoSociedadesDto. For the
 * ImpuestoSociedadesYCuentas listing it repeats the same load and calculation one year earlier and
 * copies the prior-year summary figures into the result.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        /// <summary>
        /// TrabajadoresSelected must not be null. A non-null empresaLaboralsId switches to group
        /// mode, where idEmpresa is not used in the query.
        /// </summary>
        public DatosTrabajadorImpuestoSociedadesDto GetNominasByEmpresaIDAndPeriodos(int idEmpresa, DateTime PeriodoDesde, DateTime PeriodoHasta, IList<TrabajadorListadoDto> TrabajadoresSelected, TipoListadoDeSociedadesEnum TipoListado, string NombreEmpresa,string nifEmpresa, IList<int> empresaLaboralsId)
        {
            // These ids restrict the payrolls to the selected workers, so an empty selection
            // yields no payrolls at all.
            var trabajadoresId = TrabajadoresSelected.Select(x => x.Id).ToList();

            IList<Nomina> nominas;
            if (empresaLaboralsId != null)
            {
                // Only payrolls lying wholly inside the range are taken: FechaInicio on or after
                // PeriodoDesde and FechaFin on or before PeriodoHasta. A payroll that starts
                // inside the range but ends after PeriodoHasta is left out.
                nominas = RepositoryFactory.GetAll<Nomina>()
                    .Where(x => empresaLaboralsId.Contains(x.EmpresaLaboral.Id) && x.FechaInicio >= PeriodoDesde && x.FechaFin <= PeriodoHasta
                        && trabajadoresId.Any(y => y == x.Trabajador.Id)).OrderBy(x => x.FechaInicio).ToList();
            }
            else
            {
                nominas = RepositoryFactory.GetAll<Nomina>()
                    .Where(x => x.EmpresaLaboral.Id == idEmpresa && x.FechaInicio >= PeriodoDesde && x.FechaFin <= PeriodoHasta
                        && trabajadoresId.Any(y => y == x.Trabajador.Id)).OrderBy(x => x.FechaInicio).ToList();
            }

            Dictionary<int, DatosTrabajadorSociedadDto> datosTrabajadorSociedadDtos;
            Dictionary<string, FijoNoFijoDto> fijosNoFijos;

            // Fills both dictionaries from the payrolls: worker rows keyed by int and
            // fixed/non-fixed entries keyed by string.
            CalcularDatosImpuestoSociedades(PeriodoDesde, PeriodoHasta, TrabajadoresSelected, TipoListado, nominas, out datosTrabajadorSociedadDtos, out fijosNoFijos);

            var datosMod = new DatosTrabajadorImpuestoSociedadesDto();
            if (empresaLaboralsId != null)
            {
                // In group mode the per-worker rows are not returned; an empty list is flagged as
                // a group total, while Fijos is still filled below.
                datosMod.Datos = new List<DatosTrabajadorSociedadDto>();
                datosMod.NombreEmpresa = NombreEmpresa;
                datosMod.CifEmpresa = nifEmpresa;
                datosMod.IsTotalAgrupacion = true;
            }
            else
            {
                datosMod.Datos = datosTrabajadorSociedadDtos.Values.ToList().OrderBy(x => x.CodigoTrabajador, new CustomSort()).ToList();
                datosMod.NombreEmpresa = NombreEmpresa;
                datosMod.CifEmpresa = nifEmpresa;
            }
            datosMod.Fijos = fijosNoFijos.Values.ToList();

            if (TipoListado == TipoListadoDeSociedadesEnum.ImpuestoSociedadesYCuentas)
            {
                // Both bounds move back one year with AddYears, which turns a 29 February into 28
                // February.
                var PeriodoInicial = PeriodoDesde.AddYears(-1);
                var PeriodoFinal = PeriodoHasta.AddYears(-1);

                // The same companies as the current period: the listed ids for a group report,
                // else idEmpresa.
                var empresasIds = empresaLaboralsId ?? new List<int> { idEmpresa };
                nominas = RepositoryFactory.GetAll<Nomina>()
                    .Where(x => empresasIds.Contains(x.EmpresaLaboral.Id) && x.FechaInicio >= PeriodoInicial && x.FechaFin <= PeriodoFinal
                        && trabajadoresId.Any(y => y == x.Trabajador.Id)).OrderBy(x => x.FechaInicio).ToList();

                // Reassigning the out variables does not touch datosMod, because its lists were
                // already built from the current-year values with ToList.
                CalcularDatosImpuestoSociedades(PeriodoInicial, PeriodoFinal, TrabajadoresSelected, TipoListado, nominas, out datosTrabajadorSociedadDtos, out fijosNoFijos);

                // This object only supplies the previous year's figures. Of it, just the seven
                // summary values are copied into datosMod below, and its Datos and Fijos are not
                // returned.
                var mod = new DatosTrabajadorImpuestoSociedadesDto()
                {
                    Datos = datosTrabajadorSociedadDtos.Values.ToList().OrderBy(x => x.CodigoTrabajador, new CustomSort()).ToList(),
                    Fijos = fijosNoFijos.Values.ToList(),
                    NombreEmpresa = NombreEmpresa,
                    CifEmpresa = nifEmpresa
                };

                datosMod.CifraMediaPersonalFijoEjercicioAnterior = mod.CifraMediaPersonalFijo;
                datosMod.CifraMediaPersonalNoFijoEjercicioAnterior = mod.CifraMediaPersonalNoFijo;
                datosMod.PlantillaMediaDiscapacitadosEjercicioAnterior = mod.PlantillaMediaDiscapacitados;
                datosMod.HombresFijoEjercicioAnterior = mod.HombresFijo;
                datosMod.HombresNoFijoEjercicioAnterior = mod.HombresNoFijo;
                datosMod.MujerFijoEjercicioAnterior = mod.MujerFijo;
                datosMod.MujerNofijoEjercicioAnterior = mod.MujerNofijo;
            }
            return datosMod;
        }
    }
}
