/*
 * Builds a grouped listing of payroll data for the company tax report. It loads the payrolls of
 * the selected workers for one company and period and groups them with AgruparNominasSociedades.
 * CalcularDatosImpuestoSociedades then works out per-worker and fixed/non-fixed totals for each
 * group. Each group becomes one DTO carrying the company name, CIF and a group label, and the
 * group with an empty key is placed last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using AutoMapper;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public IList<Dto.Listados.DatosTrabajadorImpuestoSociedadesDto> GetDatosListadoSociedadesAgrupado(int idEmpresa, DateTime PeriodoDesde, DateTime PeriodoHasta, IList<TrabajadorListadoDto> TrabajadoresSelected, TipoListadoDeSociedadesEnum TipoListado, String NombreEmpresa, String nifEmpresa, TipoAgrupacionSociedades? tipoAgrupacion )
        {
            IList<Dto.Listados.DatosTrabajadorImpuestoSociedadesDto> res = new List<DatosTrabajadorImpuestoSociedadesDto>();

            IList<int> trabajadoresId = TrabajadoresSelected.Select(x => x.Id).ToList();

            // A payroll is taken only if its whole span lies inside the period: start on or after
            // PeriodoDesde and end on or before PeriodoHasta, so one crossing either boundary is
            // left out. Ordering by start date hands each group its payrolls in date order.
            IList<Nomina> nominas =
                RepositoryFactory.GetAll<Nomina>().Where(x => x.EmpresaLaboral.Id == idEmpresa
                                                           && x.FechaInicio >= PeriodoDesde
                                                           && x.FechaFin <= PeriodoHasta
                                                           && trabajadoresId.Any(y => y == x.Trabajador.Id))
                                                           .OrderBy(x=>x.FechaInicio)
                                                           .ToList();

            Dictionary<string, List<Nomina>> nominasTipoAgrupado = AgruparNominasSociedades(nominas, tipoAgrupacion);

            IList<Dto.Listados.DatosTrabajadorImpuestoSociedadesDto> nominasSinAgrupacion =
            new List<DatosTrabajadorImpuestoSociedadesDto>();

            // Groups are visited in key order under CustomSort; the order of named groups in the
            // result follows from this.
            foreach (var nominasAgrupadas in nominasTipoAgrupado.OrderBy(x=>x.Key, new CustomSort()))
            {
                Dictionary<int, DatosTrabajadorSociedadDto> datosTrabajador;
                Dictionary<string, FijoNoFijoDto> fijos;

                // Each group's payrolls are calculated on their own, so the worker data and
                // fixed/non-fixed entries returned describe only that group.
                CalcularDatosImpuestoSociedades(
                    PeriodoDesde,
                    PeriodoHasta,
                    TrabajadoresSelected,
                    TipoListado,
                    nominasAgrupadas.Value.ToList(),
                    out datosTrabajador,
                    out fijos);

                DatosTrabajadorImpuestoSociedadesDto datosTrabajadorImpSociedadesDto = new DatosTrabajadorImpuestoSociedadesDto();
                // Workers within a group are ordered by worker code using the same CustomSort.
                datosTrabajadorImpSociedadesDto.Datos = datosTrabajador.Values
                                                             .ToList()
                                                             .OrderBy(x => x.CodigoTrabajador, new CustomSort())
                                                             .ToList();

                datosTrabajadorImpSociedadesDto.NombreEmpresa = NombreEmpresa;
                datosTrabajadorImpSociedadesDto.CifEmpresa = nifEmpresa;
                datosTrabajadorImpSociedadesDto.Fijos = fijos.Values.ToList();
                // The label is built from the grouping type's name alone, so every group in one
                // call gets the same label.
                datosTrabajadorImpSociedadesDto.CampoAgrupacion = Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel(tipoAgrupacion.ToString()) + ":";
                // A group with an empty key is shown as "Sin " followed by the label, e.g. label
                // "X:" gives "Sin X:".
                datosTrabajadorImpSociedadesDto.ValorAgrupacion = !string.IsNullOrEmpty(nominasAgrupadas.Key) ? nominasAgrupadas.Key : "Sin " + datosTrabajadorImpSociedadesDto.CampoAgrupacion;

                // Groups without a key are held back so they can be added after all named groups.
                if (string.IsNullOrEmpty(nominasAgrupadas.Key))
                    nominasSinAgrupacion.Add(datosTrabajadorImpSociedadesDto);
                else
                    res.Add(datosTrabajadorImpSociedadesDto);
               
            }
            // Appending the held-back groups puts every unkeyed group after the sorted named ones,
            // whatever position CustomSort gave it.
            res = res.Concat(nominasSinAgrupacion).ToList();
            return  res.ToList();

        }


    }

}
