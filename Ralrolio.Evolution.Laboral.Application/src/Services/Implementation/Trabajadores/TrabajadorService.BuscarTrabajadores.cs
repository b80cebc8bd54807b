/*
 * Builds the rows of a combined search over workers and professionals as a flat list of
 * TrabajadorListDto. The worker branch narrows the worker query with each optional criterion. Most
 * criteria pass when at least one of the worker's fichas matches. It then loads the workers with
 * the fichas that overlap a date window and emits one row per such ficha, or one fallback row per
 * worker. Those rows are then filtered by company access through AuthorizationManager. The
 * professional branch appends its rows to the same result list after that filter, so professional
 * rows never go through the company access check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Domain.Entities.Trabajadores.Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService, IDbContextScoped
    {
        /// <summary>
        /// Every supplied criterion is combined with AND, and null or empty arguments are ignored.
        /// If both include flags are false, the result is an empty list. Each ficha-based condition
        /// is checked on its own, so different fichas can satisfy different conditions. For
        /// example, a worker with one ficha dated alta 2019-05-01 and another dated alta 2023-02-01
        /// passes both AltaDesde 2020-01-01 and AltaHasta 2020-12-31, although neither ficha falls
        /// inside that range.
        /// </summary>
        public IList<TrabajadorListDto> BuscarTrabajadores(bool incluirTrabajadores, bool incluirProfesionales, string NIF, string NAF, string Codigo, string Nombre, string Telefono, TipoSexo? Sexo, TipoEstadoCivil? EstadoCivil,
            ContratoConTiposDto Contrato, bool ContratoTiempoParcial, LimiteGrupoTarifaDto Tarifa, TipoNivelFormativo? NivelFormativo, DateTime? AltaDesde, DateTime? AltaHasta, DateTime? BajaDesde, DateTime? BajaHasta)
        {
            // This list is shared by both branches. Worker rows come first, then professional
            // rows.
            var result = new List<TrabajadorListDto>();
            if (incluirTrabajadores)
            {
                // Each filter reassigns list with another Where, so the query is only built up
                // here. It first runs at the Count call below.
                var list = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>();
                // The string filters test for a substring, not for equality. For example, NIF
                // "123" matches any NifCif that contains "123".
                if (!String.IsNullOrEmpty(NIF)) list = list.Where(t => t.NifCif.IndexOf(NIF) >= 0);
                if (!String.IsNullOrEmpty(NAF)) list = list.Where(t => t.NAF.IndexOf(NAF) >= 0);
                if (!String.IsNullOrEmpty(Codigo)) list = list.Where(t => t.CodigoTrabajador.IndexOf(Codigo) >= 0);
                if (!String.IsNullOrEmpty(Nombre))
                    list = list.Where(t => t.Nombre.IndexOf(Nombre) >= 0 || t.Apellido.IndexOf(Nombre) >= 0 || t.SegundoApellido.IndexOf(Nombre) >= 0);
                // A worker passes if any of its fichas has the fragment in any of the four phone
                // fields of its address.
                if (!String.IsNullOrEmpty(Telefono))
                    list = list.Where(t =>
                        t.Fichas.Count(f => f.DatosIdentificacion.Domicilio.Telefono.IndexOf(Telefono) >= 0
                                            || f.DatosIdentificacion.Domicilio.Telefono2.IndexOf(Telefono) >= 0
                                            || f.DatosIdentificacion.Domicilio.Movil.IndexOf(Telefono) >= 0
                                            || f.DatosIdentificacion.Domicilio.Movil2.IndexOf(Telefono) >= 0) > 0);
                if (Sexo.HasValue) list = list.Where(t => t.Fichas.Count(f => f.DatosIdentificacion.Sexo == Sexo) > 0);
                if (EstadoCivil.HasValue) list = list.Where(t => t.Fichas.Count(f => f.DatosIdentificacion.EstadoCivil == EstadoCivil) > 0);
                // Only the Id of the given contract DTO is compared, and fichas without a contract
                // never match.
                if (Contrato != null)
                    list = list.Where(t => t.Fichas.Count(f => f.DatosContrato.Contrato != null && f.DatosContrato.Contrato.Id == Contrato.Id) > 0);
                if (ContratoTiempoParcial)
                    list = list.Where(t => t.Fichas.Count(f => f.DatosContrato.ContratoTiempoParcial) > 0);
                // The ficha's Tarifa is compared with the GrupoCotizacion of the supplied tariff
                // limit, not with the DTO's Id.
                if (Tarifa != null)
                    list = list.Where(t => t.Fichas.Count(f => f.DatosContrato.Tarifa.HasValue && f.DatosContrato.Tarifa.Value == Tarifa.GrupoCotizacion) > 0);
                if (NivelFormativo.HasValue)
                    list = list.Where(t => t.Fichas.Count(f => f.DatosContrato.DatosContratoAfiliacion.NivelFormativo.HasValue
                                                              && f.DatosContrato.DatosContratoAfiliacion.NivelFormativo.Value == NivelFormativo.Value) > 0);
                if (AltaDesde.HasValue)
                    list = list.Where(t => t.Fichas.Count(f => f.DatosContrato.FechaAlta.HasValue && f.DatosContrato.FechaAlta.Value >= AltaDesde.Value) > 0);
                if (AltaHasta.HasValue)
                    list = list.Where(t => t.Fichas.Count(f => f.DatosContrato.FechaAlta.HasValue && f.DatosContrato.FechaAlta.Value <= AltaHasta.Value) > 0);
                if (BajaDesde.HasValue)
                    list = list.Where(t => t.Fichas.Count(f => f.DatosContrato.FechaBaja.HasValue && f.DatosContrato.FechaBaja.Value >= BajaDesde.Value) > 0);
                if (BajaHasta.HasValue)
                    list = list.Where(t => t.Fichas.Count(f => f.DatosContrato.FechaBaja.HasValue && f.DatosContrato.FechaBaja.Value <= BajaHasta.Value) > 0);
                // Count runs the filtered query once just to report the number in the
                // notification. ToList below runs it again.
                DisplayMessagesHelper.ShowNotificationCustom(string.Format("Cargando {0} trabajadores", list.Count()));
                // The window start comes from the alta filters, and the window end comes from the
                // baja filters. Example: AltaDesde 15 March gives 1 March. With no alta filter,
                // the start is the start of today, and with no baja filter, the end is the end of
                // the current month.
                var fechaInicio = AltaDesde.HasValue ? AltaDesde.Value.FirstDayOfMonth() : AltaHasta.HasValue ? AltaHasta.Value.FirstDayOfMonth() : DateTime.Now.StartOfDay();
                var fechaFin = BajaDesde.HasValue ? BajaDesde.Value.EndOfMonth() : BajaHasta.HasValue ? BajaHasta.Value.EndOfMonth() : DateTime.Now.EndOfMonth();
                // The workers are materialised here. Each worker carries its company data and only
                // the fichas that overlap the window.
                var listBasic = list.Select(t => new
                {
                    Id = t.Id,
                    CodigoTrabajador = t.CodigoTrabajador,
                    Nombre = t.Nombre,
                    Apellido = t.Apellido,
                    SegundoApellido = t.SegundoApellido,
                    NAF = t.NAF,
                    NifCif = t.NifCif,
                    FechaNacimiento = t.FechaNacimiento,
                    EmpresaId = t.Empresa.Id,
                    Empresa = t.Empresa.Empresa.NombreEmpresa,
                    NombreEmpresaFisica = t.Empresa.Empresa.Apellido + " " + t.Empresa.Empresa.SegundoApellido + " " + t.Empresa.Empresa.Nombre,
                    NifCifEmpresa = t.Empresa.Empresa.NifCif,
                    Fichas = t.Fichas.Where(f => (!f.DatosContrato.FechaAlta.HasValue || f.DatosContrato.FechaAlta <= fechaFin) &&
                                                 (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja >= fechaInicio))
                            .Select(f => new
                            {
                                Numero = f.Numero,
                                EmpresaId = t.EmpresaId,
                                FechaAlta = f.DatosContrato.FechaAlta,
                                FechaBaja = f.DatosContrato.FechaBaja,
                                FechaAntiguedad = f.DatosContrato.FechaAntiguedad,
                                Contrato = f.DatosContrato.Contrato,
                                CentroTrabajo = f.DatosIdentificacion.CentroTrabajo,
                                Email = f.DatosIdentificacion.Domicilio.Email,
                                Telefono = f.DatosIdentificacion.Domicilio.Telefono,
                                Telefono2 = f.DatosIdentificacion.Domicilio.Telefono2,
                                Movil = f.DatosIdentificacion.Domicilio.Movil,
                                Movil2 = f.DatosIdentificacion.Domicilio.Movil2,
                                Tarifa = f.DatosContrato.Tarifa,
                                Provincia = f.DatosIdentificacion.Domicilio.Provincia,
                                TrabajadorNoResidente = f.DatosIrpf.TrabajadorNoResidente
                            })
                }).ToList();
                foreach (var item in listBasic)
                {
                    // A worker with no fichas in the window still produces exactly one row, so
                    // matching workers do not disappear from the results.
                    if (item.Fichas == null || item.Fichas.Count() == 0)
                    {
                        // The company name shown depends on ValidateCIF for the company's NifCif.
                        // It is the company name when the check passes and the person-style name
                        // otherwise.
                        var nuevo = new TrabajadorListDto
                        {
                            Id = item.Id,
                            EmpresaId = item.EmpresaId,
                            CodigoTrabajador = item.CodigoTrabajador,
                            NombreEmpresa = NifCifValidationFunctions.ValidateCIF(item.NifCifEmpresa) ? item.Empresa : item.NombreEmpresaFisica,
                            Nombre = item.Nombre,
                            Apellido = item.Apellido,
                            SegundoApellido = item.SegundoApellido,
                            NAF = item.NAF,
                            NifCif = item.NifCif,
                            FechaNacimiento = item.FechaNacimiento,
                            CentroTrabajo = string.Empty
                        };
                        // This separate query runs once for each worker without fichas in the
                        // window. It takes the ficha with the highest Id, whatever its dates.
                        var ficha = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>().Where(t => t.Id == nuevo.Id).SelectMany(t => t.Fichas
                            .OrderByDescending(f => f.Id)
                            .Select(f => new
                            {
                                Numero = f.Numero,
                                EmpresaId = t.EmpresaId,
                                FechaAlta = f.DatosContrato.FechaAlta,
                                FechaBaja = f.DatosContrato.FechaBaja,
                                FechaAntiguedad = f.DatosContrato.FechaAntiguedad,
                                Contrato = f.DatosContrato.Contrato,
                                CentroTrabajo = f.DatosIdentificacion.CentroTrabajo,
                                Email = f.DatosIdentificacion.Domicilio.Email,
                                Telefono = f.DatosIdentificacion.Domicilio.Telefono,
                                Telefono2 = f.DatosIdentificacion.Domicilio.Telefono2,
                                Movil = f.DatosIdentificacion.Domicilio.Movil,
                                Movil2 = f.DatosIdentificacion.Domicilio.Movil2,
                                Tarifa = f.DatosContrato.Tarifa,
                                Provincia = f.DatosIdentificacion.Domicilio.Provincia,
                            })).FirstOrDefault();
                        // A worker with no fichas at all keeps a row holding only worker and
                        // company data, with an empty CentroTrabajo.
                        if (ficha != null)
                        {
                            nuevo.NumeroFicha = ficha.Numero;
                            // This replaces the EmpresaId read through the Empresa navigation with
                            // the worker's own EmpresaId column.
                            nuevo.EmpresaId = ficha.EmpresaId;
                            nuevo.FechaAlta = ficha.FechaAlta;
                            nuevo.FechaBaja = ficha.FechaBaja;
                            nuevo.FechaAntiguedad = ficha.FechaAntiguedad;
                            // Contrato and CentroTrabajo become strings through ToString, and null
                            // becomes an empty string.
                            nuevo.Contrato = ficha.Contrato == null ? string.Empty : ficha.Contrato.ToString();
                            nuevo.CentroTrabajo = ficha.CentroTrabajo == null ? string.Empty : ficha.CentroTrabajo.ToString();
                            nuevo.Telefono = ficha.Telefono;
                            nuevo.Telefono2 = ficha.Telefono2;
                            nuevo.Movil = ficha.Movil;
                            nuevo.Movil2 = ficha.Movil2;
                            nuevo.Email = ficha.Email;
                        }
                        result.Add(nuevo);
                    }
                    else
                    {
                        // A worker with several fichas in the window yields several rows with the
                        // same Id. The rows differ by NumeroFicha and by the contract data.
                        foreach (var ficha in item.Fichas)
                        {
                            var nuevo = new TrabajadorListDto
                            {
                                Id = item.Id,
                                EmpresaId = item.EmpresaId,
                                CodigoTrabajador = item.CodigoTrabajador,
                                NombreEmpresa = NifCifValidationFunctions.ValidateCIF(item.NifCifEmpresa) ? item.Empresa : item.NombreEmpresaFisica,
                                Nombre = item.Nombre,
                                Apellido = item.Apellido,
                                SegundoApellido = item.SegundoApellido,
                                NAF = item.NAF,
                                NifCif = item.NifCif,
                                FechaNacimiento = item.FechaNacimiento,
                                NumeroFicha = ficha.Numero,
                                FechaAlta = ficha.FechaAlta,
                                FechaBaja = ficha.FechaBaja,
                                FechaAntiguedad = ficha.FechaAntiguedad,
                                Contrato = ficha.Contrato == null ? string.Empty : ficha.Contrato.ToString(),
                                CentroTrabajo = ficha.CentroTrabajo == null ? string.Empty : ficha.CentroTrabajo.ToString(),
                                Telefono = ficha.Telefono,
                                Telefono2 = ficha.Telefono2,
                                Movil = ficha.Movil,
                                Movil2 = ficha.Movil2,
                                Email = ficha.Email
                            };
                            result.Add(nuevo);
                        }
                    }
                }
                // Aplica el metodo de acceso a las empresas
                if (result != null)
                {
                    // The distinct company ids of the rows are passed to the authorization check,
                    // and every row whose company comes back is removed. Example: rows with
                    // EmpresaId 3, 3 and 7 and a returned list of [7] leave the two rows of
                    // company 3.
                    var empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(result.Select(x => x.EmpresaId).Distinct().ToList());
                    result = result.Where(x => !empresasWithoutAccess.Contains(x.EmpresaId)).ToList();
                }
            }
            // Professionals are narrowed only by NIF and Nombre. All the other criteria have no
            // effect on this branch.
            if (incluirProfesionales)
            {
                var list2 = RepositoryFactory.GetAll<Domain.Entities.Profesionales.Profesional>();
                if (!String.IsNullOrEmpty(NIF)) list2 = list2.Where(t => t.NifCif.IndexOf(NIF) >= 0);
                if (!String.IsNullOrEmpty(Nombre))
                    list2 = list2.Where(t => t.Nombre.IndexOf(Nombre) >= 0 || t.Apellido.IndexOf(Nombre) >= 0 || t.SegundoApellido.IndexOf(Nombre) >= 0);
                // As with workers, Count runs the query once before ToList loads it again.
                DisplayMessagesHelper.ShowNotificationCustom(string.Format("Cargando {0} profesionales", list2.Count()));
                var listQuery = list2.Select(t => new
                {
                    Id = t.Id,
                    Nombre = t.Nombre,
                    Apellido = t.Apellido,
                    SegundoApellido = t.SegundoApellido,
                    NifCif = t.NifCif,
                    FechaNacimiento = t.FechaNacimiento
                });
                // Only the six projected fields are loaded for each professional.
                var list = listQuery.ToList();
                foreach (var item in list)
                {
                    // Professional rows get no EmpresaId and a fixed company label of
                    // "Profesional". They are flagged with EsProfesional so that callers can tell
                    // them apart from worker rows.
                    var nuevo = new TrabajadorListDto
                    {
                        Id = item.Id,
                        CodigoTrabajador = string.Empty,
                        NombreEmpresa = "Profesional",
                        Nombre = item.Nombre,
                        Apellido = item.Apellido,
                        SegundoApellido = item.SegundoApellido,
                        NifCif = item.NifCif,
                        FechaNacimiento = item.FechaNacimiento,
                        CentroTrabajo = string.Empty,
                        EsProfesional = true
                    };
                    // These rows are added after the access filter above, so no company access
                    // check removes them.
                    result.Add(nuevo);
                }
            }
            // The returned list has worker rows first, in the order the query loaded them,
            // followed by the professional rows.
            return result;
        }
    }
}
