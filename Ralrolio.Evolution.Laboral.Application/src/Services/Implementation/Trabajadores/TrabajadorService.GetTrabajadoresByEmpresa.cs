/*
 * Builds a flat listing of a company's workers, with one row for each active file (ficha) held at
 * the company's main work centre or any of its other centres. The company's first EmpresaLaboral
 * gives the centre ids. One query keeps the workers with at least one file at those centres and
 * projects worker, company and file data. The loop then turns each remaining file into a
 * TrabajadorListadoDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    /// <summary>
    /// Implementación del servicio Trabajador
    /// </summary>
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>,
        ITrabajadorService
    {
        /// <summary>
        /// Returns an empty list when the company has no EmpresaLaboral or none of its workers has
        /// an active file at its centres. Rows are grouped by worker, in the order the query
        /// returns them.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresByEmpresa(int idEmpresa)
        {
            var resultComplete = new List<TrabajadorListadoDto>();

            // Only the first EmpresaLaboral of the company is used. If the company has none,
            // centros is null and an empty list is returned.
            var centros = RepositoryFactory.GetAll<EmpresaLaboral>().Where(e => e.Empresa.Id == idEmpresa).Select(e =>
                new
                {
                    MainCentroId = e.MainCentro.Id,
                    Centros = e.Centros.Select(c => c.Id)
                }).FirstOrDefault();
            if (centros == null)
                return resultComplete;

            // The main centre goes first, then the other centres. A repeated id does no harm
            // because the list is only read through Contains.
            var idsCentros = new List<int>();
            idsCentros.Add(centros.MainCentroId);
            idsCentros.AddRange(centros.Centros);

            // A worker is selected if any of their files points at one of the centres, whatever
            // its dates. The nested Fichas keeps only files whose FechaAlta is null or not in the
            // future and whose FechaBaja is null or not in the past, both checked against
            // DateTime.Now. A selected worker can therefore end up with no files here.
            var trabajadores = RepositoryFactory.GetAll<Trabajador>().Where(trabajador => trabajador.Fichas.Where(ficha => idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id))
                    .Count() > 0).Select(trabajador => new
                {
                    Id = trabajador.Id,
                    CodigoTrabajador = trabajador.CodigoTrabajador,
                    Nombre = trabajador.Nombre,
                    Apellido = trabajador.Apellido,
                    SegundoApellido = trabajador.SegundoApellido,
                    NombreTrabajador = trabajador.Nombre + " " + trabajador.Apellido + " " + trabajador.SegundoApellido,
                    FechaNacimiento = trabajador.FechaNacimiento,
                    NifCif = trabajador.NifCif,
                    NAF = trabajador.NAF,
                    IdEmpresa = trabajador.Empresa.Id,
                    CodigoEmpresa = trabajador.Empresa.Empresa.Codigo,
                    NombreEmpresa = trabajador.Empresa.Empresa.NombreEmpresa,
                    CifEmpresa = trabajador.Empresa.Empresa.NifCif,
                    PoblacionCentro = (trabajador.Empresa.Empresa.DomicilioFiscal != null && trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion != null) ? trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion.Nombre : string.Empty,
                    Fichas = trabajador.Fichas.Where(ficha => idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) &&
                        (ficha.DatosContrato.FechaAlta == null || ficha.DatosContrato.FechaAlta <= DateTime.Now) &&
                        (ficha.DatosContrato.FechaBaja == null || ficha.DatosContrato.FechaBaja >= DateTime.Now))
                    .Select(ficha => new
                    {
                        Id = ficha.Id,
                        Numero = ficha.Numero,
                        IdCentro = ficha.DatosIdentificacion.CentroTrabajo.Id,
                        CodigoCentro = ficha.DatosIdentificacion.CentroTrabajo.Codigo,
                        NombreCentro = ficha.DatosIdentificacion.CentroTrabajo.Nombre,
                        PoblacionTrabajador = ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre,
                        DomicilioCentro = ficha.DatosIdentificacion.CentroTrabajo.Domicilios.FirstOrDefault(d => d.DomicilioSocial.Id == "SOC"),
                        RepresentanteCentro = ficha.DatosIdentificacion.CentroTrabajo.Representantes.FirstOrDefault(r => r.FirmaIrpf),
                        FechaBaja = ficha.DatosContrato.FechaBaja,
                        TrabajadorNoResidente = ficha.DatosIrpf.TrabajadorNoResidente
                    }) }).ToList();
            
            // Workers whose files were all dropped by the date filter are skipped, so they produce
            // no rows.
            foreach (var t in trabajadores)
            {
                if (t.Fichas != null && t.Fichas.Count() > 0)
                {
                    var listFichas = new List<TrabajadorListadoDto>();
                    foreach (var fc in t.Fichas)
                    {
                        // Town of the centre's address whose DomicilioSocial id is "SOC". It is
                        // used only when the company has no fiscal-address town, and it falls back
                        // to an empty string when that address or its Poblacion is missing.
                        var localidadMainCentro = fc.DomicilioCentro != null ? (fc.DomicilioCentro.Poblacion != null ? fc.DomicilioCentro.Poblacion.Nombre : string.Empty) : string.Empty;
                        var nombreRepresentanteEmpresa = fc.RepresentanteCentro != null ? fc.RepresentanteCentro.NombreCompleto : string.Empty;

                        // Each row repeats the worker's data. IdsFichasReferidas lists every
                        // active file id of that worker, so a worker with files 7 and 9 yields two
                        // rows, with IdFichaReferida 7 and 9, each carrying [7, 9]. IsBaja is true
                        // whenever FechaBaja has a value. A file ending next week passes the
                        // filter and is still marked as IsBaja.
                        listFichas.Add(new TrabajadorListadoDto
                        {
                            Id = t.Id,
                            CodigoTrabajador = t.CodigoTrabajador,
                            NombreTrabajador = t.NombreTrabajador,
                            IdFichaReferida = fc.Id,
                            IdsFichasReferidas = t.Fichas.Select(f => f.Id).ToList(),
                            NumeroFicha = fc.Numero,
                            Nombre = t.Nombre,
                            Apellido = t.Apellido,
                            SegundoApellido = t.SegundoApellido,
                            FechaNacimiento = t.FechaNacimiento,
                            NifCif = t.NifCif,
                            NAF = t.NAF,
                            IdEmpresaLaboral = t.IdEmpresa,
                            CodigoEmpresa = t.CodigoEmpresa,
                            NombreEmpresa = t.NombreEmpresa,
                            CifEmpresa = t.CifEmpresa,
                            IdCentro = fc.IdCentro,
                            CodigoCentro = fc.CodigoCentro,
                            NombreCentro = fc.NombreCentro,
                            PoblacionTrabajador = fc.PoblacionTrabajador,
                            PoblacionCentro = string.IsNullOrEmpty(t.PoblacionCentro) ? localidadMainCentro : t.PoblacionCentro,
                            RepresentanteCentro = nombreRepresentanteEmpresa,
                            IsBaja = fc.FechaBaja.HasValue,
                            TrabajadorNoResidente = fc.TrabajadorNoResidente
                        });
                    }

                    if (listFichas.Count > 0)
                        resultComplete.AddRange(listFichas);
                }
            }

            // The result holds only rows built in the loop, so it is empty rather than null when
            // nothing matches.
            return resultComplete;
        }
    }
}
