/*
 * Splits a list of payslips into labelled groups for company listings, picking the grouping field
 * from the requested grouping type. Most branches first order the payslips by a code or name, then
 * group them by a key taken from the worker or the worker's file, and finally turn each group into
 * a dictionary entry whose label comes from the key or from the group's first payslip. Where a
 * branch checks for a missing value, those payslips share the empty-string label.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency
    {
        #region Métodos
        /// <summary>
        /// tipoAgrupacion must have a value, since reading Value on a null nullable throws
        /// InvalidOperationException. An empty list gives an empty dictionary in every branch. Each
        /// group's label must be distinct, because ToDictionary throws on a repeated key.
        /// </summary>
        private Dictionary<string, List<Nomina>> AgruparNominasSociedades(IList<Nomina> nominas, TipoAgrupacionSociedades? tipoAgrupacion)
        {
            switch (tipoAgrupacion.Value)
            {
                case TipoAgrupacionSociedades.TipoListadoDeSociedadesEnum_Categoria:
                    // Groups by the category code as text, but labels each group with the first
                    // payslip's category ToString; that lookup runs only for a non-empty key, so
                    // the payslips with no category are never dereferenced.
                    return nominas.OrderBy(x => x.Ficha.DatosIdentificacion.CategoriaConvenio != null ? x.Ficha.DatosIdentificacion.CategoriaConvenio.Codigo.ToString() : string.Empty, new CustomSort())
                                  .GroupBy(x => x.Ficha.DatosIdentificacion.CategoriaConvenio != null ? x.Ficha.DatosIdentificacion.CategoriaConvenio.Codigo.ToString() : string.Empty)
                                  .ToDictionary(x => !string.IsNullOrEmpty(x.Key) ? x.FirstOrDefault().Ficha.DatosIdentificacion.CategoriaConvenio.ToString() : string.Empty, x => x.ToList());
                case TipoAgrupacionSociedades.TipoListadoDeSociedadesEnum_CodigoContrato:
                    // Payslips without a contract fall into the empty-label group.
                    return nominas.OrderBy(x => x.Ficha.DatosContrato.Contrato != null ? x.Ficha.DatosContrato.Contrato.Codigo.ToString() : string.Empty, new CustomSort())
                                  .GroupBy(x => x.Ficha.DatosContrato.Contrato != null ? x.Ficha.DatosContrato.Contrato.Codigo.ToString() : string.Empty)
                                  .ToDictionary(x =>
                                  {
                                      // Every payslip in the group shares the contract code, so
                                      // the first one stands for the whole group when building the
                                      // label.
                                      var primerNomina = x.FirstOrDefault();
                                      return primerNomina.Ficha.DatosContrato.Contrato != null ? primerNomina.Ficha.DatosContrato.Contrato.ToString() : string.Empty;
                                  }, x => x.ToList());
                case TipoAgrupacionSociedades.TipoListadoDeSociedadesEnum_PuestoTrabajo:
                    // Orders by the job position's code but groups by the position object itself,
                    // so which payslips share a group depends on that type's equality; a null
                    // position becomes the empty label.
                    return nominas.OrderBy(x => x.Ficha.DatosIdentificacion.PuestoDeTrabajo != null ? x.Ficha.DatosIdentificacion.PuestoDeTrabajo.Codigo.ToString() : string.Empty, new CustomSort())
                                  .GroupBy(x => x.Ficha.DatosIdentificacion.PuestoDeTrabajo)
                                  .ToDictionary(x => x.Key != null ? x.Key.ToString() : string.Empty, x => x.ToList());
                case TipoAgrupacionSociedades.TipoListadoDeSociedadesEnum_Nacionalidad:
                    // Here the grouping key is already the label, so it is used unchanged.
                    return nominas.OrderBy(x => x.Trabajador.Nacionalidad != null ? x.Trabajador.Nacionalidad.Nombre : string.Empty, new CustomSort())
                                  .GroupBy(x => x.Trabajador.Nacionalidad != null ? x.Trabajador.Nacionalidad.Nombre.Safe() : string.Empty)
                                  .ToDictionary(x => x.Key, x => x.ToList()); ;
                case TipoAgrupacionSociedades.TipoListadoDeSociedadesEnum_Centro:
                    // The work centre is read without a null check and ordered with the default
                    // comparer rather than CustomSort; groups are formed by Id and labelled from
                    // the first payslip's centre.
                    return nominas.OrderBy(x => x.Ficha.DatosIdentificacion.CentroTrabajo.Codigo)
                                  .GroupBy(x => x.Ficha.DatosIdentificacion.CentroTrabajo.Id)
                                  .ToDictionary(x => x.FirstOrDefault().Ficha.DatosIdentificacion.CentroTrabajo.ToString(), x => x.ToList());
                case TipoAgrupacionSociedades.TipoListadoDeSociedadesEnum_CodigoCNO:
                    // Payslips without a CNO code get the empty key, and their label stays empty
                    // so the null code is never read.
                    return nominas.OrderBy(x => x.Ficha.DatosIdentificacion.CodigoCNO != null ? x.Ficha.DatosIdentificacion.CodigoCNO.Codigo : string.Empty)
                                  .GroupBy(x => x.Ficha.DatosIdentificacion.CodigoCNO != null ? x.Ficha.DatosIdentificacion.CodigoCNO.Codigo : string.Empty)
                                  .ToDictionary(x => !string.IsNullOrEmpty(x.Key) ? x.FirstOrDefault().Ficha.DatosIdentificacion.CodigoCNO.ToString() : string.Empty, x => x.ToList());
                case TipoAgrupacionSociedades.TipoListadoDeSociedadesEnum_departamento:
                    // Uses the description of the lowest-Id department entry that has a
                    // Departamento: entries Id 7 (none), Id 3 "Ventas" and Id 5 "Compras" give
                    // "Ventas".
                    return nominas.OrderBy(x => x.Ficha.Departamentos != null && x.Ficha.Departamentos.Where(d => d.Departamento != null).Count() > 0 ? x.Ficha.Departamentos.Where(d => d.Departamento != null).OrderBy(d => d.Id).FirstOrDefault(y => y.Departamento != null).Departamento.Descripcion : string.Empty)
                                  .GroupBy(x => x.Ficha.Departamentos != null && x.Ficha.Departamentos.Where(d => d.Departamento != null).Count() > 0 ? x.Ficha.Departamentos.Where(d => d.Departamento != null).OrderBy(d => d.Id).FirstOrDefault(y => y.Departamento != null).Departamento.Descripcion : string.Empty)
                                  .ToDictionary(x => x.Key.Safe(), x => x.ToList());
                default:
                    // With no recognised grouping type, every payslip lands in a single group
                    // under the empty label.
                    return nominas.GroupBy(x => string.Empty)
                                   .ToDictionary(x => x.Key, x => x.ToList());
            }
        }
        #endregion
    }
}
