/*
 * Builds the data of one worker's end-of-contract notice. The ficha is loaded as an entity,
 * because its contract, workplace and address graph is walked below, while the worker and company
 * fields come from one projected query. The two sources are merged into a
 * TrabajadorFinContratoDto, with empty strings or nulls wherever an optional part of the graph is
 * missing. This part also declares the service's interface and its dependency markers.
 */
using System;
using System.Data;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Builds the end-of-contract notice data for one worker and one ficha. Both ids must
        /// exist, and the ficha must have DatosContrato with FechaAlta set. Those values are read
        /// without a null check.
        /// </summary>
        public TrabajadorFinContratoDto GenerarFinContrato(int trabajadorId, int fichaId)
        {
            // The ficha is loaded as an entity because its contract, workplace and address graph
            // is walked below.
            Ficha fichaModel = RepositoryFactory.GetAll<Ficha>().FirstOrDefault(f => f.Id == fichaId);

            // The projection pulls only the worker and company fields the notice uses in one
            // query. Each DomicilioFiscal part is guarded inside the projection so a company
            // without a tax address yields nulls. The name is concatenated with single spaces, so
            // a missing second surname leaves a trailing space.
            var trabajadorViewModel = RepositoryFactory.GetAll<Trabajador>()
                .Where(x => x.Id == trabajadorId)
                .Select(item => new
                {
                    item.Id,
                    item.FechaNacimiento,
                    Nacionalidad = item.Nacionalidad.Nombre,
                    Empresa = item.Empresa.Empresa,
                    EmpresaNifCif = item.Empresa.Empresa.NifCif,
                    EmpresaDomicilio = item.Empresa.Empresa.DomicilioFiscal,
                    EmpresaPais = item.Empresa.Empresa.DomicilioFiscal == null ? null : item.Empresa.Empresa.DomicilioFiscal.Pais,
                    EmpresaPoblacion = item.Empresa.Empresa.DomicilioFiscal == null ? null : item.Empresa.Empresa.DomicilioFiscal.Poblacion,
                    EmpresaCodigoPostal = item.Empresa.Empresa.DomicilioFiscal == null ? null : item.Empresa.Empresa.DomicilioFiscal.CodigoPostal,
                    EmpresaProvincia = item.Empresa.Empresa.DomicilioFiscal == null ? null : item.Empresa.Empresa.DomicilioFiscal.Provincia,
                    NombreCompleto = item.Nombre + " " + item.Apellido + " " + item.SegundoApellido,
                    textoFinContrato = item.Empresa.TextoNotificacionFinContrato,
                    item.NifCif, NAF = item.NAF
                }).FirstOrDefault();

            // The workplace address is the one whose DomicilioSocial description is exactly
            // "Social", using case-sensitive string Equals. If none matches, every Centro* field
            // below becomes an empty string.
            var centroDomicilioFiscal = fichaModel.DatosIdentificacion == null || fichaModel.DatosIdentificacion.CentroTrabajo == null ? null : fichaModel.DatosIdentificacion.CentroTrabajo.Domicilios.Where(d => d.DomicilioSocial.Descripcion.Equals("Social")).FirstOrDefault();

            // FechaFinContrato is taken from FechaBaja first. Next comes the latest extension
            // Vencimiento, then FechaPrimerVencimientoContrato when there are no extensions, and
            // DateTime.Now last. For example, with no FechaBaja and extensions due 30 June and 31
            // December, the result is 31 December. Descending order puts null Vencimiento values
            // last, so Now is used only when every extension lacks a date. CodigoContrato is 0
            // without a contract.
            var report = new TrabajadorFinContratoDto
            {
                Id = trabajadorViewModel.Id,
                FichaId = fichaModel.Id,
                FechaNacimiento = trabajadorViewModel.FechaNacimiento,
                Nacionalidad = trabajadorViewModel.Nacionalidad,
                EmpresaNombre = trabajadorViewModel.Empresa.GetRazonSocialPersonaJuridica(),
                EmpresaNifCif = trabajadorViewModel.EmpresaNifCif,
                FirmaEmpresa = trabajadorViewModel.Empresa.Firma != null ? trabajadorViewModel.Empresa.Firma.ProjectedAs<FileDto>() : null,
                EmpresaDomicilio = trabajadorViewModel.EmpresaDomicilio == null ? string.Empty : trabajadorViewModel.EmpresaDomicilio.CrearStringDeDomicilio(),
                EmpresaPais = trabajadorViewModel.EmpresaPais == null ? string.Empty : trabajadorViewModel.EmpresaPais.Nombre,
                EmpresaPoblacion = trabajadorViewModel.EmpresaPoblacion == null ? string.Empty : trabajadorViewModel.EmpresaPoblacion.Nombre,
                EmpresaCodigoPostal = trabajadorViewModel.EmpresaCodigoPostal,
                NombreCompleto = trabajadorViewModel.NombreCompleto,
                NIF = trabajadorViewModel.NifCif,
                NAF = trabajadorViewModel.NAF,
                Ccc =
                    fichaModel.DatosIdentificacion == null || fichaModel.DatosIdentificacion.CentroTrabajo == null ||
                    fichaModel.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial == null ? String.Empty : fichaModel.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(Domain.Entities.Empresas.TipoCuentaCotizacionEnum.General),
                Regimen =
                    fichaModel.DatosIdentificacion == null || fichaModel.DatosIdentificacion.CentroTrabajo == null ||
                    fichaModel.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial == null ||
                    fichaModel.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral == null ? null :
                    fichaModel.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.ProjectedAs<RegimenDto>(TypeAdapter),
                CentroPais = centroDomicilioFiscal == null || centroDomicilioFiscal.Pais == null ? string.Empty : centroDomicilioFiscal.Pais.Nombre,
                CentroPoblacion = centroDomicilioFiscal == null || centroDomicilioFiscal.Poblacion == null ? string.Empty : centroDomicilioFiscal.Poblacion.Nombre,
                CentroDomicilio = centroDomicilioFiscal == null ? string.Empty : centroDomicilioFiscal.CrearStringDeDomicilio(),
                Domicilio = fichaModel.DatosIdentificacion == null || fichaModel.DatosIdentificacion.Domicilio == null ? string.Empty : fichaModel.DatosIdentificacion.Domicilio.CrearStringDeDomicilio(),
                Poblacion = fichaModel.DatosIdentificacion == null || fichaModel.DatosIdentificacion.Domicilio == null || fichaModel.DatosIdentificacion.Domicilio.Poblacion == null ? null : fichaModel.DatosIdentificacion.Domicilio.Poblacion.Nombre,
                Provincia = fichaModel.DatosIdentificacion == null || fichaModel.DatosIdentificacion.Domicilio == null || fichaModel.DatosIdentificacion.Domicilio.Provincia == null ? null : fichaModel.DatosIdentificacion.Domicilio.Provincia.Nombre,
                // Datos de contratación
                TipoContrato = fichaModel.DatosContrato == null || fichaModel.DatosContrato.Contrato == null ? null : fichaModel.DatosContrato.Contrato.Tipo,
                DescripcionContrato = fichaModel.DatosContrato == null || fichaModel.DatosContrato.Contrato == null ? null : fichaModel.DatosContrato.Contrato.Descripcion,
                CodigoContrato = fichaModel.DatosContrato == null || fichaModel.DatosContrato.Contrato == null ? 0 : fichaModel.DatosContrato.Contrato.Codigo,
                ModalidadContrato = fichaModel.DatosContrato == null || fichaModel.DatosContrato.Contrato == null || fichaModel.DatosContrato.Contrato.Modalidad == null ? null : (fichaModel.DatosContrato.Contrato.Modalidad).ToString(),
                FechaInicioContrato = fichaModel.DatosContrato.FechaAlta.Value,
                MotivoFinContrato = fichaModel.DatosContrato.DatosBaja == null ? string.Empty : fichaModel.DatosContrato.DatosBaja.Causa,
                TextoNotificacionFinContrato = trabajadorViewModel.textoFinContrato,
                EmpresaProvincia = trabajadorViewModel.EmpresaProvincia != null ? trabajadorViewModel.EmpresaProvincia.Nombre : string.Empty,
                OficinaInem = fichaModel != null && fichaModel.DatosIdentificacion != null && fichaModel.DatosIdentificacion.CentroTrabajo != null
                && fichaModel.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null && fichaModel.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.OficinaInem != null ? 
                fichaModel.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.OficinaInem.OficinaEmpleo.Safe() : string.Empty,
                FechaFinContrato = fichaModel.DatosContrato.FechaBaja.HasValue ? fichaModel.DatosContrato.FechaBaja.Value : fichaModel.DatosContrato.HistoricoDeProrrogas.Count > 0 ? fichaModel.DatosContrato.HistoricoDeProrrogas.OrderByDescending(h => h.Vencimiento).FirstOrDefault().Vencimiento.HasValue ? fichaModel.DatosContrato.HistoricoDeProrrogas.OrderByDescending(h => h.Vencimiento).FirstOrDefault().Vencimiento.Value : fichaModel.DatosContrato.FechaBaja.HasValue ? fichaModel.DatosContrato.FechaBaja.Value : DateTime.Now : fichaModel.DatosContrato.FechaPrimerVencimientoContrato.HasValue ? fichaModel.DatosContrato.FechaPrimerVencimientoContrato.Value : fichaModel.DatosContrato.FechaBaja.HasValue ? fichaModel.DatosContrato.FechaBaja.Value : DateTime.Now
            };            

            // The returned DTO holds only plain values and projected DTOs. The report layer does
            // not need the entity graph after this point.
            return report;
        }
    }
}
