/*
 * Builds a flat list of centre DTOs for one company, with the company's main centre first and then
 * each entry of its Centros collection. A single query projects only the fields needed from the
 * main centre and the other centres, including each agreement's categories, and takes the first
 * company whose id matches. Each centre's agreements are copied field by field into
 * ConvenioEmpresaDto objects. Calendars, bank accounts, categories and social security
 * configuration are mapped through ProjectedAs or ProjectedAsCollection with the service's
 * TypeAdapter. If no company matches, the list comes back empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        /// <summary>
        /// Returns one TrabajadorCentroDto per centre of the company identified by empresaId, in
        /// the order main centre, then Centros as the query yields them.
        /// </summary>
        public IList<TrabajadorCentroDto> GetCentros(int empresaId)
        {
            var trabajadorCentroDtos = new List<TrabajadorCentroDto>();

            // The anonymous projection fetches only these members instead of whole entities;
            // FirstOrDefault yields null when no EmpresaLaboral has the given id, which the null
            // check below handles.
            var data = RepositoryFactory.GetAll<EmpresaLaboral>()
                .Where(e => e.Id == empresaId)
                .Select(e => new
                {
                    e.MainCentro.Id,
                    e.MainCentro.Nombre,
                    e.MainCentro.Codigo,
                    e.MainCentro.DatosCalendarios,
                    e.MainCentro.CuentasBanco,
                    Convenios = e.MainCentro.Convenios.Select(con => new
                    {
                        con.Id,
                        con.Codigo,
                        con.Descripcion,
                        con.Anyo,
                        con.Categorias
                    }),
                    e.MainCentro.ConfiguracionSeguridadSocial,
                    Centros = e.Centros.Select(c => new
                    {
                        c.Id,
                        c.Codigo,
                        c.Nombre,
                        c.DatosCalendarios,
                        c.CuentasBanco,
                        Convenios = c.Convenios.Select(con => new
                        {
                            con.Id,
                            con.Codigo,
                            con.Descripcion,
                            con.Anyo,
                            con.Categorias
                        }),
                        c.ConfiguracionSeguridadSocial
                    })
                }).FirstOrDefault();

            // Declared outside the loop and reused: the main centre gets this instance, and each
            // further centre gets a fresh one assigned inside the loop.
            var convenioEmpresas = new ObservableCollection<ConvenioEmpresaDto>();
            // A null result means no matching company, so nothing is added and the empty list is
            // returned.
            if (data != null)
            {
                // Each agreement gets its own categories collection, wrapped in an
                // ObservableCollection built from the projected CategoriaDto items.
                foreach (var convenio in data.Convenios)
                {
                    convenioEmpresas.Add(new ConvenioEmpresaDto
                    {
                        Id = convenio.Id,
                        Codigo = convenio.Codigo,
                        Descripcion = convenio.Descripcion,
                        Anyo = convenio.Anyo,
                        Categorias =
                            new ObservableCollection<CategoriaDto>(
                                convenio.Categorias.ProjectedAsCollection<CategoriaDto>(TypeAdapter))
                    });
                }

                // The main centre is added before the loop, so it is always at index 0. A company
                // with a main centre and two other centres yields three entries.
                trabajadorCentroDtos.Add(new TrabajadorCentroDto
                {
                    Id = data.Id,
                    Nombre = data.Nombre,
                    Codigo = data.Codigo,
                    Convenios = convenioEmpresas,
                    DatosCalendarios =
                        data.DatosCalendarios.ProjectedAsCollection<DatosCalendarioDto>(TypeAdapter),
                    CuentasBanco =
                        new ObservableCollection<Evolution.Application.Dto.Bancos.CuentaBancoDto>(
                            data.CuentasBanco.ProjectedAsCollection<Evolution.Application.Dto.Bancos.CuentaBancoDto>(
                                TypeAdapter)),
                    ConfiguracionSeguridadSocial =
                        data.ConfiguracionSeguridadSocial.ProjectedAs<TrabajadorConfiguracionSeguridadSocialDto>(
                            TypeAdapter)
                });

                foreach (var c in data.Centros)
                {
                    // A new collection is needed for each centre. Reusing the previous one would
                    // make centres share a single collection, and each centre's agreements would
                    // pile up on top of the earlier ones.
                    convenioEmpresas = new ObservableCollection<ConvenioEmpresaDto>();

                    foreach (var convenio in c.Convenios)
                    {
                        convenioEmpresas.Add(new ConvenioEmpresaDto
                        {
                            Id = convenio.Id,
                            Codigo = convenio.Codigo,
                            Descripcion = convenio.Descripcion,
                            Anyo = convenio.Anyo,
                            Categorias =
                                new ObservableCollection<CategoriaDto>(
                                    convenio.Categorias.ProjectedAsCollection<CategoriaDto>(TypeAdapter))
                        });
                    }

                    // Built the same way as the main-centre entry, but from the current centre's
                    // own fields and agreements.
                    trabajadorCentroDtos.Add(new TrabajadorCentroDto
                    {
                        Id = c.Id,
                        Nombre = c.Nombre,
                        Codigo = c.Codigo,
                        Convenios = convenioEmpresas,
                        DatosCalendarios =
                            c.DatosCalendarios.ProjectedAsCollection<DatosCalendarioDto>(TypeAdapter),
                        CuentasBanco =
                            new ObservableCollection<Evolution.Application.Dto.Bancos.CuentaBancoDto>(
                                c.CuentasBanco.ProjectedAsCollection<Evolution.Application.Dto.Bancos.CuentaBancoDto>(
                                    TypeAdapter)),
                        ConfiguracionSeguridadSocial =
                            c.ConfiguracionSeguridadSocial.ProjectedAs<TrabajadorConfiguracionSeguridadSocialDto>(
                                TypeAdapter)
                    });
                }
            }

            // Holds either no entries or the main centre plus one entry per centre.
            return trabajadorCentroDtos;
        }
    }
}
