/*
 * Builds the data for a communication of an increase or reduction of a worker's working hours,
 * starting from one listing row. The method loads the worker, takes the record the row points to
 * and the record numbered one below it, then copies employer, work-centre, worker and contract
 * fields into a new ComunicacionAmpliacionODisminucionDeJornada. Fields about the new situation
 * come from the current record. The earlier hours, contract duration, registration data and
 * employment office come from the previous record. Missing data mostly becomes an empty string, so
 * for a first record the result is still built, with the previous-record fields left empty.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using System;
using System.Linq;
using rf = Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Uses only Id and IdFichaReferida from the listing row. Nothing is saved; the method only
        /// returns a newly built object.
        /// </summary>
        public ComunicacionAmpliacionODisminucionDeJornada AmpliacionDisminucionDeJornada(TrabajadorListadoDto trabajadorListado)
        {
            // The worker is loaded by id through the repository, and every later value is read
            // from this entity graph rather than from the listing row.
            Domain.Entities.Trabajadores.Trabajador trabajador = RepositoryFactory.GetById<Domain.Entities.Trabajadores.Trabajador>(trabajadorListado.Id);
            // The record the listing row refers to is used; later lines dereference it, so a worker
            // without that record will throw.
            Domain.Entities.Trabajadores.Ficha ficha = trabajador.Fichas.Where(f => f.Id == trabajadorListado.IdFichaReferida).FirstOrDefault();
            // Stays null when the current record is number 1 or when no record has the number just
            // below it. Every field read from the previous record then falls back to empty.
            Domain.Entities.Trabajadores.Ficha fichaAnterior = null;
            if (trabajador.Fichas.Count > 0)
                if (ficha.Numero > 1)
                    fichaAnterior = trabajador.Fichas.Where(f => f.Numero == ficha.Numero - 1).FirstOrDefault();
            
            // The centre may be null, and each centre-based field below checks for that and yields
            // empty.
            Domain.Entities.Empresas.Centro centro = ficha.DatosIdentificacion.CentroTrabajo;
            var movimientoContrato = new ComunicacionAmpliacionODisminucionDeJornada();
            // The contribution account code is empty when there is no centre. It is then cut at
            // offsets 0, 2 and 9 into the province, account number and check-digit fields, and
            // each field is left empty if its slice is empty.
            var codigoCuentaCotizacion = centro != null ? centro.GetCodigoCuentaCotizacion(trabajador, ficha) : string.Empty;
            movimientoContrato.CodigoProvincia = !string.IsNullOrEmpty(codigoCuentaCotizacion.SubstringSafe(0,2)) ? codigoCuentaCotizacion.SubstringSafe(0,2) : string.Empty;
            movimientoContrato.NumeroCuentaCotizacion = !string.IsNullOrEmpty(codigoCuentaCotizacion.SubstringSafe(2, 7)) ? codigoCuentaCotizacion.SubstringSafe(2, 7) : string.Empty;
            movimientoContrato.NumeroDigContr = !string.IsNullOrEmpty(codigoCuentaCotizacion.SubstringSafe(9, 2)) ? codigoCuentaCotizacion.SubstringSafe(9, 2) : string.Empty;
            // The regime is the Social Security code of the centre's labour regime, or empty when
            // any link in that chain is missing.
            movimientoContrato.Regimen = (centro != null && centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.RegimenLaboral != null && !String.IsNullOrEmpty(centro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial) && !string.IsNullOrEmpty(centro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial)) ? centro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial.ToString() : string.Empty;
            // The name, NIF and position in this line and the next two come from the first centre
            // representative flagged FirmaSeguridadSocial. If the centre has representatives but
            // none is flagged, FirstOrDefault gives null here rather than an empty string.
            movimientoContrato.EmpresaDon = (centro != null && centro.Representantes != null && centro.Representantes.Count > 0) ? centro.Representantes.Where(r => r.FirmaSeguridadSocial).Select(r => r.Nombre + " " + r.Apellido + " " + r.SegundoApellido).FirstOrDefault() : string.Empty;
            movimientoContrato.DniEmpresa = (centro != null && centro.Representantes != null && centro.Representantes.Count > 0) ? centro.Representantes.Where(r => r.FirmaSeguridadSocial).Select(r => r.NifCif).FirstOrDefault() : string.Empty;
            movimientoContrato.ConceptoEmpresa = (centro != null && centro.Representantes != null && centro.Representantes.Count > 0) ? centro.Representantes.Where(r => r.FirmaSeguridadSocial).Select(r => r.Cargo).FirstOrDefault() : string.Empty;
            // The legal name is used when the company has one and is not a natural person;
            // otherwise NombreEmpresa is taken.
            movimientoContrato.RazonSocial = (trabajador != null && trabajador.Empresa != null && trabajador.Empresa.Empresa != null && !string.IsNullOrEmpty(trabajador.Empresa.Empresa.RazonSocial) && !trabajador.Empresa.Empresa.EsPersonaFisicia) ? trabajador.Empresa.Empresa.RazonSocial.Safe() : trabajador.Empresa.Empresa.NombreEmpresa.Safe();
            movimientoContrato.CifEmpresa = (trabajador != null && trabajador.Empresa != null && trabajador.Empresa.Empresa != null && !String.IsNullOrEmpty(trabajador.Empresa.Empresa.NifCif)) ? trabajador.Empresa.Empresa.NifCif.Safe() : string.Empty;
            // Only the first CNAE code of the centre is used, for both the description and the
            // code. With no codes, neither field is assigned here.
            if (centro != null && centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CodigosCnae.Count > 0 )
            {
                movimientoContrato.ActividadEconomica = centro.ConfiguracionSeguridadSocial.CodigosCnae.FirstOrDefault().Descripcion.Safe();
                movimientoContrato.CodigoActividadEconomica = centro.ConfiguracionSeguridadSocial.CodigosCnae.FirstOrDefault().Codigo.Safe();
            }
            // The work-centre address, town and postcode in this line and the next two come from
            // the first centre address whose DomicilioSocial id is "SOC".
            movimientoContrato.DomicilioCentroTrabajo = (centro != null && centro != null && centro.Domicilios != null && centro.Domicilios.Count > 0) ? centro.Domicilios.Where(r => r.DomicilioSocial != null && r.DomicilioSocial.Id == "SOC").Select(r => r.ComponerDireccion()).FirstOrDefault() : String.Empty;
            movimientoContrato.PoblacionDomicilioCentroTrabajo = (centro != null && centro.Domicilios != null && centro.Domicilios.Count > 0) ? centro.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC" && r.Poblacion != null).Select(r => r.Poblacion.Nombre).FirstOrDefault() : string.Empty;
            movimientoContrato.CodigoPostalDomicilioCentroTrabajo = (centro != null && centro.Domicilios != null && centro.Domicilios.Count > 0) ? centro.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC" && r.Poblacion != null).Select(r => r.CodigoPostal).FirstOrDefault() : string.Empty;
            // The fiscal address fields use only the street name, town name and postcode of the
            // company's fiscal address.
            movimientoContrato.DomicilioFiscalEmpresa = (trabajador != null && trabajador.Empresa != null && trabajador.Empresa.Empresa != null && trabajador.Empresa.Empresa.DomicilioFiscal != null && !String.IsNullOrEmpty(trabajador.Empresa.Empresa.DomicilioFiscal.NombreVia)) ? trabajador.Empresa.Empresa.DomicilioFiscal.NombreVia.Safe() : string.Empty;
            movimientoContrato.PoblacionFiscalSocial = (trabajador != null && trabajador.Empresa != null && trabajador.Empresa.Empresa != null && trabajador.Empresa.Empresa.DomicilioFiscal != null && trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion != null && !string.IsNullOrEmpty(trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion.Nombre)) ? trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion.Nombre.Safe() : string.Empty;
            movimientoContrato.CodigoPostalDomicilioFiscal = (trabajador != null && trabajador.Empresa != null && trabajador.Empresa.Empresa != null && trabajador.Empresa.Empresa.DomicilioFiscal != null && !String.IsNullOrEmpty(trabajador.Empresa.Empresa.DomicilioFiscal.CodigoPostal)) ? trabajador.Empresa.Empresa.DomicilioFiscal.CodigoPostal.Safe() : string.Empty;
            movimientoContrato.NombreTrabajador = trabajador != null ? trabajador.NombreCompleto.Safe() : string.Empty;
            movimientoContrato.NafTrabajador = trabajador != null ? trabajador.NAF.Safe() : string.Empty;
            // The birth date is written with the dd/MM/yyyy pattern, as are the other dates below.
            movimientoContrato.FechaNacimiento = trabajador != null && trabajador.FechaNacimiento != null ? trabajador.FechaNacimiento.Value.ToString("dd/MM/yyyy") : String.Empty;
            movimientoContrato.Dni = trabajador != null ? trabajador.NifCif.Safe() : string.Empty;
            movimientoContrato.DomicilioTrabajador = (ficha != null && ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null) ? ficha.DatosIdentificacion.Domicilio.ComponerDireccion().Safe() : string.Empty;
            // The education level is stored twice: as text through ToString here, and as a
            // nullable int in CodigoEStudios on the next line.
            movimientoContrato.EstudiosTerminados = (ficha != null && ficha.DatosContrato != null && ficha.DatosContrato.DatosContratoAfiliacion != null && ficha.DatosContrato.DatosContratoAfiliacion.NivelFormativo.HasValue && ficha.DatosContrato.DatosContratoAfiliacion.NivelFormativo.HasValue) ? ficha.DatosContrato.DatosContratoAfiliacion.NivelFormativo.Value.ToString() : string.Empty;
            movimientoContrato.CodigoEStudios = (ficha != null && ficha.DatosContrato != null && ficha.DatosContrato.DatosContratoAfiliacion != null && ficha.DatosContrato.DatosContratoAfiliacion.NivelFormativo.HasValue && ficha.DatosContrato.DatosContratoAfiliacion.NivelFormativo.HasValue) ? (int?)ficha.DatosContrato.DatosContratoAfiliacion.NivelFormativo.Value : null;
            // The employment office here is the current record's; PoblacionSepe further down takes
            // the previous record's.
            movimientoContrato.PoblacionInem = (ficha != null && ficha.DatosContrato != null && ficha.DatosContrato.DatosContratoAfiliacion != null && ficha.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo != null && !string.IsNullOrEmpty(ficha.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo.OficinaEmpleo)) ? ficha.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo.OficinaEmpleo : string.Empty;
            // Compares the weekly hours of the current and previous records. For example, 40
            // before and 30 now gives the translated REDUCCIÓN label, and 30 before and 40 now
            // gives AMPLIACION. Equal hours, a missing value or no previous record give an empty
            // string.
            movimientoContrato.AmpliacionOReduccion = (ficha != null && ficha.DatosContrato != null && fichaAnterior != null && fichaAnterior.DatosContrato != null && ficha.DatosContrato.HorasTrabajoSemana != null && fichaAnterior.DatosContrato.HorasTrabajoSemana != null) ?
                (ficha.DatosContrato.HorasTrabajoSemana != fichaAnterior.DatosContrato.HorasTrabajoSemana ?
                    (ficha.DatosContrato.HorasTrabajoSemana < fichaAnterior.DatosContrato.HorasTrabajoSemana && ficha.DatosContrato.HorasTrabajoSemana != null && fichaAnterior.DatosContrato.HorasTrabajoSemana != null ? rf.TranslateLabel("REDUCCIÓN") : rf.TranslateLabel("AMPLIACION"))
                    : String.Empty) : String.Empty;
            // The start date is the current record's FechaAlta and, unlike most fields, is null
            // rather than empty when missing. The end date on the next line is taken from the
            // previous record's FechaAlta.
            movimientoContrato.FechaDesde = (ficha != null && ficha.DatosContrato != null && ficha.DatosContrato.FechaAlta != null) ? ficha.DatosContrato.FechaAlta.Value.ToString("dd/MM/yyyy") : null;
            movimientoContrato.FechaHasta = (fichaAnterior != null && fichaAnterior.DatosContrato != null && fichaAnterior.DatosContrato.FechaAlta != null) ? fichaAnterior.DatosContrato.FechaAlta.Value.ToString("dd/MM/yyyy") : String.Empty;
            // The weekly hours pass through Convert.ToInt32 and are followed by the translated
            // HORASSEMANALES label. For example, 20 hours gives "20 " followed by that label.
            movimientoContrato.NumeroHorasAnterior = (fichaAnterior != null && fichaAnterior.DatosContrato != null && fichaAnterior.DatosContrato.HorasTrabajoSemana != null) ? Convert.ToInt32(fichaAnterior.DatosContrato.HorasTrabajoSemana).ToString() + " " + rf.TranslateLabel("HORASSEMANALES") : String.Empty;
            movimientoContrato.NumeroHorasNuevo = (ficha != null && ficha.DatosContrato != null && ficha.DatosContrato.HorasTrabajoSemana != null) ? Convert.ToInt32(ficha.DatosContrato.HorasTrabajoSemana).ToString() + " " + rf.TranslateLabel("HORASSEMANALES") : String.Empty;
            // The months and days of the previous record's duration are each shown only when
            // present and non-zero, and each is followed by its translated label.
            var duracionInicial = (fichaAnterior != null && fichaAnterior.DatosContrato != null && fichaAnterior.DatosContrato.DuracionContratoMeses != null && fichaAnterior.DatosContrato.DuracionContratoMeses != 0) ? fichaAnterior.DatosContrato.DuracionContratoMeses + " " + rf.TranslateLabel("MESESMAYUS") : String.Empty;
            var duracionInicialDias = (fichaAnterior != null && fichaAnterior.DatosContrato != null && fichaAnterior.DatosContrato.DuracionContratoDias != null && fichaAnterior.DatosContrato.DuracionContratoDias != 0) ? fichaAnterior.DatosContrato.DuracionContratoDias + " " + rf.TranslateLabel("DIASMAYUS") : String.Empty;
            // The two parts are always joined by a space. So 6 months and no days gives "6 ", the
            // months label and a trailing space, while no duration at all gives a single space.
            movimientoContrato.DuracionInicial = duracionInicial + " " + duracionInicialDias;
            movimientoContrato.FechaRegistroContrato = (fichaAnterior != null && fichaAnterior.DatosContrato != null && fichaAnterior.DatosContrato.DatosContratoAfiliacion != null && fichaAnterior.DatosContrato.DatosContratoAfiliacion.FechaRegistroContrato != null) ? fichaAnterior.DatosContrato.DatosContratoAfiliacion.FechaRegistroContrato.Value.ToString("dd/MM/yyyy") : String.Empty;
            movimientoContrato.NumeroRegistro = (fichaAnterior != null && fichaAnterior.DatosContrato != null && fichaAnterior.DatosContrato.DatosContratoAfiliacion != null && !string.IsNullOrEmpty(fichaAnterior.DatosContrato.DatosContratoAfiliacion.NumeroRegistroContrato))? fichaAnterior.DatosContrato.DatosContratoAfiliacion.NumeroRegistroContrato.Safe() : String.Empty;
            movimientoContrato.PoblacionSepe = (fichaAnterior != null && fichaAnterior.DatosContrato != null && fichaAnterior.DatosContrato.DatosContratoAfiliacion != null && fichaAnterior.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo != null && !string.IsNullOrEmpty(fichaAnterior.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo.OficinaEmpleo)) ? fichaAnterior.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo.OficinaEmpleo : string.Empty;

            return movimientoContrato;
        }

    }
}
