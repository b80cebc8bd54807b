/*
 * Builds a flat DTO for one worker and one of that worker's records by loading the worker through
 * RepositoryFactory and copying the name, tax id, company name and company fiscal address. It then
 * copies the record's work centre, worker address, category, estimated pay and start date. Most
 * missing links along these navigation chains leave a field empty or at its default. A second
 * method turns a list of worker rows into end-of-contract DTOs by calling a GenerarFinContrato
 * overload for each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Listados;
using Ralrolio.Evolution.Application.Services.Interfaces.Clientes;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ficha = Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public DemandaSMACDto GetDemandaSMAC(int idTrabajador, int idFicha)
        {
            // Created before the lookup, so an unknown idTrabajador returns an empty DTO rather
            // than null.
            var fichaCompleta = new DemandaSMACDto();
            // FirstOrDefault gives null when no worker has this id, and then every field below is
            // skipped.
            var trabajador = RepositoryFactory.GetAll<Trabajador>().Where(x => x.Id == idTrabajador).FirstOrDefault();
            if(trabajador != null)
            {
                // The record is searched only within this worker's Fichas, so an idFicha from
                // another worker gives null and only worker and company fields get filled.
                Ficha ficha = trabajador.Fichas.Where(x => x.Id == idFicha).FirstOrDefault();

                // String.Format writes null arguments as empty text, so a worker with no second
                // surname gets a trailing space after the first surname.
                fichaCompleta.NombreCompletoTrabajador = String.Format("{0} {1} {2}", trabajador.Nombre, trabajador.Apellido, trabajador.SegundoApellido);
                fichaCompleta.NifTrabajador = trabajador.NifCif;
                fichaCompleta.RazonSocialEmpresa = trabajador.Empresa != null && trabajador.Empresa.Empresa != null ? trabajador.Empresa.Empresa.GetRazonSocialPersonaJuridica() : string.Empty;

                // When the company or its fiscal address is missing, the company address fields
                // keep their DTO defaults instead of being set to string.Empty.
                var domicilioFiscalEmpresa = trabajador.Empresa != null && trabajador.Empresa.Empresa != null && trabajador.Empresa.Empresa.DomicilioFiscal != null ? trabajador.Empresa.Empresa.DomicilioFiscal : null;
                if (domicilioFiscalEmpresa != null)
                {
                    fichaCompleta.TipoViaEmpresa = domicilioFiscalEmpresa.TipoVia != null ? domicilioFiscalEmpresa.TipoVia.Descripcion : string.Empty;
                    fichaCompleta.DomicilioEmpresa = domicilioFiscalEmpresa.NombreVia;
                    fichaCompleta.PoblacionEmpresa = domicilioFiscalEmpresa.Poblacion != null ? domicilioFiscalEmpresa.Poblacion.Nombre : string.Empty;
                    fichaCompleta.ProvinciaEmpresa = domicilioFiscalEmpresa.Provincia != null ? domicilioFiscalEmpresa.Provincia.Nombre : string.Empty;
                    fichaCompleta.CodigoPostalEmpresa = domicilioFiscalEmpresa.CodigoPostal;
                }
                fichaCompleta.CifEmpresa = trabajador.Empresa != null && trabajador.Empresa.Empresa != null ? trabajador.Empresa.Empresa.NifCif : string.Empty;

                if (ficha != null)
                {
                    // NombreCentro is set only when a centre exists; otherwise it keeps its
                    // default.
                    if(ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.CentroTrabajo != null)
                        fichaCompleta.NombreCentro = ficha.DatosIdentificacion.CentroTrabajo.Nombre.Safe();

                    // Same pattern as the company address: without identification data or a
                    // domicile, the worker address fields are left untouched.
                    var domicilioTrabajador = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio : null;
                    if (domicilioTrabajador != null)
                    {
                        fichaCompleta.TipoViaTrabajador = domicilioTrabajador.TipoVia != null ? domicilioTrabajador.TipoVia.Descripcion : string.Empty;
                        fichaCompleta.DomicilioTrabajador = domicilioTrabajador.NombreVia;
                        fichaCompleta.PoblacionTrabajador = domicilioTrabajador.Poblacion != null ? domicilioTrabajador.Poblacion.Nombre : string.Empty;
                        fichaCompleta.ProvinciaTrabajador = domicilioTrabajador.Provincia != null ? domicilioTrabajador.Provincia.Nombre : string.Empty;
                        fichaCompleta.CodigoPostalTrabajador = domicilioTrabajador.CodigoPostal;
                    }
                    fichaCompleta.CategoriaTrabajador = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.CategoriaConvenio != null ? ficha.DatosIdentificacion.CategoriaConvenio.ToString() : string.Empty;
                    // The estimated annual gross salary is turned to text with the value's own
                    // ToString, so its format follows the current culture.
                    fichaCompleta.RetribucionTrabajador = ficha.DatosConceptosSalariales != null && ficha.DatosConceptosSalariales.SalarioBrutoAnualEstimado.HasValue ? ficha.DatosConceptosSalariales.SalarioBrutoAnualEstimado.ToString() : string.Empty;
                    // The start date is written with the fixed pattern day/month/four-digit year,
                    // whatever the culture.
                    fichaCompleta.FechaAltaTrabajador = ficha.DatosContrato != null && ficha.DatosContrato.FechaAlta.HasValue ? ficha.DatosContrato.FechaAlta.Value.ToString("dd/MM/yyyy") : string.Empty;
                    // Takes the first centre address whose DomicilioSocial description starts with
                    // "Social". If none matches, the null-conditional yields null, so
                    // DomicilioCentro becomes null rather than empty.
                    fichaCompleta.DomicilioCentro = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.CentroTrabajo != null && ficha.DatosIdentificacion.CentroTrabajo.Domicilios != null  ? ficha.DatosIdentificacion.CentroTrabajo.Domicilios.Where(d => d.DomicilioSocial != null && d.DomicilioSocial.Descripcion.StartsWith("Social")).FirstOrDefault()?.ToString() : string.Empty;
                }
            }

            return fichaCompleta;
        }

        public IList<TrabajadorFinContratoDto> GenerarFinContrato(IList<TrabajadorListadoDto> trabajadores)
        {
            // Results are added in input order, one per row, so index i of the output matches row
            // i of the input.
            IList<TrabajadorFinContratoDto> lista = new List<TrabajadorFinContratoDto>();
            foreach (var trabajador in trabajadores)
            {
                // Each row's IdFichaReferida selects which of that worker's records the overload
                // uses.
                var dto = GenerarFinContrato(trabajador.Id, trabajador.IdFichaReferida);
                lista.Add(dto);
            }

            return lista;
        }
    }
}
