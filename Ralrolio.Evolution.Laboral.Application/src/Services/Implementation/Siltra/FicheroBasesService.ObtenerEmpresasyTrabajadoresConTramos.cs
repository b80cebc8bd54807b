/*
 * Builds the company and worker lists for a bases file over a date range, choosing the data source
 * by the settlement filter. L90 reads liquidaciones, L03 reads atrasos, L02 reads salarios de
 * tramitación payrolls, and any other value reads ordinary payrolls. The first two paths pass each
 * worker, with the state of its first tramo, to AddTrabajadoryEmpresa. The payroll paths project
 * the needed fields, load them once and build the DTOs inline, removing duplicate companies and
 * workers by Id and counting workers per company. Both outputs stay null when the chosen source
 * returns no rows.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    public partial class FicheroBasesService : FicheroSiltraService, IFicheroBasesService
    {
        private void ObtenerEmpresasyTrabajadoresConTramos(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin
                , TipoLiquidacionFiltroEnum liquidacion, RegimenEnum? regimen, out ObservableCollection<EmpresaBasesDto> empresas, out ObservableCollection<TrabajadorBasesDto> trabajadores)
        {
            // The out parameters are set to null first, so every path, including an empty result,
            // leaves them defined; callers must test for null rather than for an empty collection.
            empresas = null;
            trabajadores = null;

            IQueryable<Nomina> nominas = null;
            IQueryable<Liquidacion> liquidaciones = null;
            IQueryable<Atraso> atrasos = null;
            // Reused for each item; it is null when the item has no tramos.
            EstadoTramo? estadoTramo;
            if (liquidacion == TipoLiquidacionFiltroEnum.L90)
            {
                ObtenerLiquidaciones(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out liquidaciones);
                // Both collections are created only when at least one liquidación exists, which
                // keeps the null outputs for an empty result.
                if (liquidaciones.Any())
                {
                    trabajadores = new ObservableCollection<TrabajadorBasesDto>();
                    empresas = new ObservableCollection<EmpresaBasesDto>();


                    foreach (var item in liquidaciones)
                    {
                        if (item.Trabajador != null)
                        {
                            // Only the first tramo's state is used; a null or empty Tramos gives a
                            // null state, and the flag passed below is false.
                            estadoTramo = (item.Tramos != null && item.Tramos.Count > 0) ?
                                (EstadoTramo?)item.Tramos.First().Estado : null;
                            // The collections go by ref together with a flag that says whether the
                            // item had any tramo, plus the date range, so the helper can add to
                            // them.
                            AddTrabajadoryEmpresa(item.Trabajador, estadoTramo, ref trabajadores, ref empresas
                                , item.Tramos != null && item.Tramos.Count > 0
                                , fechaInicio, fechaFin);
                        }
                    }
                }
            }
            else if (liquidacion == TipoLiquidacionFiltroEnum.L03)
            {
                // Same as the L90 path, but it runs over atrasos.
                ObtenerAtrasos(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out atrasos);
                if (atrasos.Any())
                {
                    trabajadores = new ObservableCollection<TrabajadorBasesDto>();
                    empresas = new ObservableCollection<EmpresaBasesDto>();


                    foreach (var item in atrasos)
                    {
                        if (item.Trabajador != null)
                        {
                            estadoTramo = (item.Tramos != null && item.Tramos.Count > 0) ?
                                (EstadoTramo?)item.Tramos.First().Estado : null;
                            AddTrabajadoryEmpresa(item.Trabajador, estadoTramo, ref trabajadores, ref empresas
                                , item.Tramos != null && item.Tramos.Count > 0
                                , fechaInicio, fechaFin);
                        }
                    }
                }
            }
            else
            {
                // L02 selects salarios de tramitación and every other filter selects ordinary
                // payrolls; both paths yield a nominas query for the shared code below.
                if (liquidacion == TipoLiquidacionFiltroEnum.L02)
                {
                    ObtenerSalariosTramitacion(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out nominas);
                }
                else
                {
                    //Hay nominas
                    ObtenerNominas(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out nominas);
                }



                var nominasLista = from n in nominas
                                   select new
                                   {
                                       // FirstOrDefault gives null for a payroll without tramos;
                                       // that null later keeps the worker out of the list.
                                       primerTramo = n.Tramos.FirstOrDefault(),
                                       TrabajadorEmpresaId = n.Trabajador.EmpresaId,
                                       TrabajadorEmpresaEmpresaCodigo = n.Trabajador.Empresa.Empresa.Codigo,
                                       TrabajadorEmpresaEmpresaNombreEmpresa = n.Trabajador.Empresa.Empresa.NombreEmpresa,
                                       TrabajadorEmpresaMainCentroConfiguracionSeguridadSocialCodigoCuentaCotizacion = n.Trabajador.Empresa.MainCentro.ConfiguracionSeguridadSocial,
                                       TrabajadorId = n.Trabajador.Id,
                                       TrabajadorCodigoTrabajador = n.Trabajador.CodigoTrabajador,
                                       TrabajadorNAF = n.Trabajador.NAF,
                                       TrabajadorNombre = n.Trabajador.Nombre,
                                       TrabajadorApellido = n.Trabajador.Apellido,
                                       TrabajadorSegundoApellido = n.Trabajador.SegundoApellido,
                                       NoIncluirProyectoCreta = n.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta,
                                       CCC = n.NumeroAfiliacionSeguridadSocialEmpresa
                                   };
                //Para obtener las empresas y trabajadores
                var nominasListaAgrupada = nominasLista.ToList();
                // The ToList above runs the query once, and the loop then works on the list in
                // memory.
                if (nominasListaAgrupada.Any())
                {
                    trabajadores = new ObservableCollection<TrabajadorBasesDto>();
                    empresas = new ObservableCollection<EmpresaBasesDto>();

                    foreach (var nomina in nominasListaAgrupada)
                    {
                        // Rows with a TrabajadorId of zero or less are skipped entirely.
                        if (nomina.TrabajadorId > 0)
                        {
                            // The skip comes before the company is added, so a company appears
                            // only if at least one of its payrolls is not excluded.
                            if (nomina.NoIncluirProyectoCreta)
                                continue;
                            // Linear search by Id: each company is added once, on its first
                            // qualifying payroll.
                            if (!empresas.Select(x => x.Id).Contains(nomina.TrabajadorEmpresaId))
                            {
                                var empresa = new EmpresaBasesDto();
                                empresa.Id = nomina.TrabajadorEmpresaId;
                                empresa.CodigoEmpresa = nomina.TrabajadorEmpresaEmpresaCodigo;
                                empresa.NombreEmpresa = nomina.TrabajadorEmpresaEmpresaNombreEmpresa;
                                // The account code comes from the main centre's Social Security
                                // configuration and is requested as a General account.
                                empresa.CodigoCuentaCotizacion = nomina.TrabajadorEmpresaMainCentroConfiguracionSeguridadSocialCodigoCuentaCotizacion
                                    .GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false);
                                empresas.Add(empresa);
                            }
                            //Comprobamos que no este ya el propio T y
                            //que haya minimo 1 tramo para poder incluir el trabajador al final.
                            if (!trabajadores.Select(x => x.Id).Contains(nomina.TrabajadorId) && nomina.primerTramo != null)
                            {
                                // A worker is added once, on its first payroll that has a tramo;
                                // later payrolls of the same worker are ignored, even when their
                                // CCC differs.
                                var trabajador = new TrabajadorBasesDto();
                                trabajador.Id = nomina.TrabajadorId;
                                trabajador.CodigoTrabajador = nomina.TrabajadorCodigoTrabajador;
                                // String.Format renders a null surname as empty, so a missing
                                // second surname leaves a trailing space.
                                trabajador.NombreTrabajador = String.Format("{0} {1} {2}", nomina.TrabajadorNombre, nomina.TrabajadorApellido, nomina.TrabajadorSegundoApellido);
                                trabajador.IdEmpresa = nomina.TrabajadorEmpresaId;
                                trabajador.CodigoEmpresa = nomina.TrabajadorEmpresaEmpresaCodigo;
                                trabajador.Naf = nomina.TrabajadorNAF;
                                trabajador.CCC = nomina.CCC;
                                // The state is taken from the first tramo of the payroll that
                                // first added this worker.
                                trabajador.Estado = nomina.primerTramo == null ? (EstadoTramo?)null :
                                    (EstadoTramo)nomina.primerTramo.Estado;
                                trabajadores.Add(trabajador);
                                // First() finds the company because it was added to empresas
                                // earlier in this or a previous iteration. NumTrabajadores
                                // therefore counts distinct workers with tramos, and a company
                                // whose workers have none keeps a count of 0.
                                empresas.Where(empresa => empresa.Id == nomina.TrabajadorEmpresaId).First().NumTrabajadores += 1;
                            }
                        }
                    }
                }
            }
        }
    }
}
