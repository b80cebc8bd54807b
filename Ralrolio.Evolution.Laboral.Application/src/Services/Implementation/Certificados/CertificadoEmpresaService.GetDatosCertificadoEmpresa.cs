/*
 * Fills a company certificate DTO for one worker's record (ficha) from repository entities, and
 * hands it back to the caller. It loads the ficha, centre, company and worker by id. It copies the
 * representative, company, addresses, worker and contract data into freshly created sub-objects.
 * It then works out suspension, leave and ERE/ERTE dates according to the certificate model. Last
 * it adds contribution-base lines and part-time distribution lines. The steps share the datos
 * object and run in order, because later steps read values that earlier ones wrote, such as Fecha,
 * FechaBaja, Empresa.Regimen and CausaBajaCertEmpresa.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
    using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Services.Implementation;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using Ralrolio.Evolution.Laboral.Domain.Enums;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
    using Ralrolio.Core.Domain.Entities;

    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

    public partial class CertificadoEmpresaService : ICertificadoEmpresaService
    {
        #region Método base

        /// <summary>
        /// Returns the same datos instance it receives, or a new one when null. The caller's
        /// CalculoBases, PeriodoInicial, PeridoFinal and PeridoViewModel steer the date choices.
        /// refundirFichas switches several dates from the single ficha to the worker's merged
        /// history or the requested period. tipoCertificado selects the model-specific blocks, and
        /// fechaFinSuspensionERE and numeroERE override values in the ERE/ERTE block.
        /// </summary>
        public Dto.Certificados.CertificadoEmpresaDto GetDatosCertificadoEmpresa(
            int empresaId, 
            int centroId, 
            int trabajadorId,  
            int fichaId,  
            Dto.Certificados.CertificadoEmpresaDto datos, 
            bool refundirFichas = false,
            TipoModeloCertificadoEmpresaEnum? tipoCertificado = null,
            DateTime? fechaFinSuspensionERE = null,
            string numeroERE = null)
        {
            // si la variable es nula la siguiente instrucción dará error
            if (datos == null)
                datos = new CertificadoEmpresaDto();

            // Trabajador, Empresa and Representante are always replaced, so any values the caller
            // put in them are discarded; only top-level fields of datos survive.
            datos.Trabajador = new TrabajadorCertificadoEmpresaDto();
            datos.Empresa = new EmpresaCertificadoEmpresaDto();
            datos.Representante = new RepresentanteCertificadoEmpresaDto();

            // The requested ficha is dereferenced throughout without a null check, so the id must
            // resolve.
            var ficha = this.RepositoryFactory.GetById<Domain.Entities.Trabajadores.Ficha>(fichaId);

            // Reference date for the certificate: the contract's leaving date when one is
            // recorded, otherwise the current moment. It drives representative selection and the
            // salarios-de-tramitación lookup further down.
            datos.Fecha = ficha.DatosContrato != null && ficha.DatosContrato.FechaBaja.HasValue ? ficha.DatosContrato.FechaBaja.Value : DateTime.Now;

            var centro = this.RepositoryFactory.GetById<Domain.Entities.Empresas.Centro>(centroId);
            // Prefers a Social Security signatory who is in force on the reference date.
            Representante representante = centro.Representantes.Where(x => x.FirmaSeguridadSocial && (!x.Desde.HasValue || x.Desde.Value <= datos.Fecha.Value) && (!x.Hasta.HasValue || x.Hasta.Value >= datos.Fecha.Value)).FirstOrDefault();

            // Fallback: with no signatory valid on the reference date, the first representative of
            // the centre is used regardless of its flag or dates.
            if ( representante == null)
            {
                representante = centro.Representantes.FirstOrDefault();
            }
            // When the centre has no representatives at all, Representante stays as the empty
            // object created above.
            if (representante != null)
            {
                datos.Representante.Id = representante.Id;
                datos.Representante.Nombre = representante.Nombre;
                datos.Representante.Apellido1 = representante.Apellido;
                datos.Representante.Apellido2 = representante.SegundoApellido;
                datos.Representante.NifCif = representante.NifCif;
                datos.Representante.Cargo = representante.Cargo;
            }

            // Company identity and fiscal data come from the Empresa entity, while CCC, regime and
            // CNAE come from the centre's Social Security configuration.
            var empresa = this.RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>(empresaId);

            datos.Empresa.Firma = empresa.Firma != null? empresa.Firma.ProjectedAs<FileDto>() : null;
            datos.Empresa.Id = empresa.Id;
            datos.Empresa.Nombre = empresa.GetRazonSocialPersonaJuridica();
            datos.Empresa.NifCif = empresa.NifCif;
            datos.Empresa.CodigoEmpresa = empresa.Codigo;
            // The contribution account code is an empty string when the centre has no Social
            // Security configuration or no contribution accounts.
            datos.Empresa.CCC = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CuentasCotizacion != null ? centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion() : string.Empty;
            // Regimen can stay null here, but IsRegimenEspecialAgrario later reads Regimen.Value,
            // so the centre needs a Social Security configuration.
            datos.Empresa.Regimen = centro.ConfiguracionSeguridadSocial != null ? centro.ConfiguracionSeguridadSocial.RegimenLaboral : null;

            // Only the first CNAE code of the centre is reported; with an empty list both CNAE
            // fields keep their defaults.
            if (centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CodigosCnae != null && centro.ConfiguracionSeguridadSocial.CodigosCnae.Count > 0)
            {
                var cnae = centro.ConfiguracionSeguridadSocial.CodigosCnae.FirstOrDefault();

                datos.Empresa.CodigoCNAE = cnae.Codigo;
                datos.Empresa.DescripcionCNAE = cnae.Descripcion;
            }

            // Each fiscal address field falls back to an empty string when the company has no
            // fiscal address. Nested lookups (street type, town, province) also fall back when
            // their own reference is missing.
            datos.Empresa.DomicilioNombre = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.NombreVia : string.Empty;
            datos.Empresa.CodigoVia = empresa.DomicilioFiscal != null && empresa.DomicilioFiscal.TipoVia != null ? empresa.DomicilioFiscal.TipoVia.Codigo : string.Empty;
            datos.Empresa.DomicilioNumero = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Numero : string.Empty;
            datos.Empresa.DomicilioBloque = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Bloque : string.Empty;
            datos.Empresa.DomicilioEscalera = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Escalera : string.Empty;
            datos.Empresa.DomicilioPiso = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Piso : string.Empty;
            datos.Empresa.DomicilioPuerta = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Puerta : string.Empty;
            datos.Empresa.Fax = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Fax : string.Empty;
            datos.Empresa.DomicilioTelefono = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Telefono : string.Empty;
            datos.Empresa.Localidad = empresa.DomicilioFiscal != null && empresa.DomicilioFiscal.Poblacion != null ? empresa.DomicilioFiscal.Poblacion.Nombre : string.Empty;
            datos.Empresa.Provincia = empresa.DomicilioFiscal != null && empresa.DomicilioFiscal.Provincia != null ? empresa.DomicilioFiscal.Provincia.Nombre : string.Empty;
            datos.Empresa.CodigoPostal = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.CodigoPostal : string.Empty;
            datos.Empresa.Email = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Email : string.Empty;
            datos.Empresa.DomicilioEmpresaFormatted = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Formatted : string.Empty;

            // The labour-side company record is looked up by the company id. Its main centre
            // supplies the "Centro" address fields, independently of the centroId passed in.
            var empresaLaboralQ = this.RepositoryFactory.GetAll<Domain.Entities.Empresas.EmpresaLaboral>()
            .Where(x => x.Empresa.Id == empresaId).FirstOrDefault();

            if (empresaLaboralQ != null && empresaLaboralQ.MainCentro != null)
            {
                // The main centre's first address is used; with none, the centre address fields
                // are left unset.
                var domicilioPC = empresaLaboralQ.MainCentro.Domicilios != null && empresaLaboralQ.MainCentro.Domicilios.Count > 0 ? empresaLaboralQ.MainCentro.Domicilios.FirstOrDefault() : null;

                if (domicilioPC != null)
                {
                    datos.Empresa.DomicilioCentro = domicilioPC.NombreVia;
                    datos.Empresa.LocalidadCentro = domicilioPC.Poblacion != null ? domicilioPC.Poblacion.Nombre : string.Empty;
                    datos.Empresa.ProvinciaCentro = domicilioPC.Provincia != null ? domicilioPC.Provincia.Nombre : string.Empty;
                    datos.Empresa.CodigoPostalCentro = domicilioPC.CodigoPostal;
                    datos.Empresa.DomicilioCentroFormattted = domicilioPC.Formatted;
                }

                // The worker's own work centre is compared only when the ficha names one and it is
                // not the main centre.
                if (ficha != null && ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.CentroTrabajo != null)
                {
                    var centrotrabajo = ficha.DatosIdentificacion.CentroTrabajo;
                    if (centrotrabajo != null && centrotrabajo.Id != empresaLaboralQ.MainCentro.Id)
                    {
                        var domicilioCentroTrabajo = centrotrabajo.Domicilios != null && centrotrabajo.Domicilios.Count > 0 ? centrotrabajo.Domicilios.FirstOrDefault() : null;

                        // The alternate address is reported when either the formatted address or
                        // the town name differs. A missing town counts as an empty string on both
                        // sides of the comparison.
                        if (domicilioCentroTrabajo.Formatted != domicilioPC.Formatted || (domicilioCentroTrabajo.Poblacion != null ? domicilioCentroTrabajo.Poblacion.Nombre : string.Empty) != (domicilioPC.Poblacion != null ? domicilioPC.Poblacion.Nombre : string.Empty))
                        {
                            datos.Empresa.DomicilioIfEsDistintoPrincipal = domicilioCentroTrabajo.Formatted;
                            datos.Empresa.LocalidadIfEsDistintoPrincipal = domicilioCentroTrabajo.Poblacion != null ? domicilioCentroTrabajo.Poblacion.Nombre : string.Empty;
                        }
                    }
                }
            }

            var trabajador = this.RepositoryFactory.GetById<Domain.Entities.Trabajadores.Trabajador>(trabajadorId);

            // Highest-numbered ficha of the worker: the list is sorted ascending by Numero and its
            // last element is taken. It needs at least one ficha. Used for the merged end date of
            // the part-time line and for ERE dates.
            var fichaFinal = trabajador.Fichas.OrderBy(x => x.Numero).ToList()[trabajador.Fichas.Count - 1];

            datos.Trabajador.Id = trabajador.Id;
            // Identity fields come from the requested ficha, not from fichaFinal.
            datos.Trabajador.FichaId = ficha.Id;
            datos.Trabajador.NumeroFicha = ficha.Numero;
            datos.Trabajador.Nombre = trabajador.Nombre;
            datos.Trabajador.Apellido1 = trabajador.Apellido;
            datos.Trabajador.Apellido2 = trabajador.SegundoApellido;
            datos.Trabajador.NIF = trabajador.NifCif;
            datos.Trabajador.NAF = trabajador.NAF;
            datos.Trabajador.FechaNacimiento = trabajador.FechaNacimiento;
            datos.Trabajador.CodigoTrabajador = trabajador.CodigoTrabajador;
            // Postal and contact data come from the ficha's identification address; each field is
            // an empty string when there is no identification data or no address.
            datos.Trabajador.DomicilioNombre = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio.NombreVia : string.Empty;
            datos.Trabajador.DomicilioNumero = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio.Numero : string.Empty;
            datos.Trabajador.DomicilioBloque = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio.Bloque : string.Empty;
            datos.Trabajador.DomicilioEscalera = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio.Escalera : string.Empty;
            datos.Trabajador.DomicilioPiso = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio.Piso : string.Empty;
            datos.Trabajador.DomicilioPuerta = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio.Puerta : string.Empty;
            datos.Trabajador.Localidad = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio.Poblacion != null ? ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre : string.Empty : string.Empty;
            datos.Trabajador.Provincia = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio.Provincia != null ? ficha.DatosIdentificacion.Domicilio.Provincia.Nombre : string.Empty : string.Empty;
            datos.Trabajador.CodigoPostal = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio.CodigoPostal : string.Empty;
            datos.Trabajador.Movil = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio.Movil : string.Empty;
            datos.Trabajador.Telefono = ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.Domicilio != null ? ficha.DatosIdentificacion.Domicilio.Telefono : string.Empty;

            datos.Trabajador.Sexo = ficha.DatosIdentificacion != null ? ficha.DatosIdentificacion.Sexo : null;
            datos.Trabajador.PorcentajeTiempoParcial = ficha.DatosContrato != null ? ficha.DatosContrato.CoeficienteTiempoParcial : null;
            // IBAN of the first payment account only; an empty string when no payment accounts
            // exist.
            datos.Trabajador.IBAN = ficha.DatosParametros != null && ficha.DatosParametros.FormasPago != null && ficha.DatosParametros.FormasPago.DatosCCCPago != null && ficha.DatosParametros.FormasPago.DatosCCCPago.Count > 0 ? ficha.DatosParametros.FormasPago.DatosCCCPago.FirstOrDefault().CodigoIban : string.Empty;
            datos.Trabajador.GrupoCotizacion = ficha.DatosContrato.Tarifa;
            // Only an explicit NO_EXENTO survives. A null or any other value, including missing
            // contract or affiliation data, is reported as EXENTO.
            datos.Trabajador.TipoCotizacionTrabajador = ficha.DatosContrato != null && ficha.DatosContrato.DatosContratoAfiliacion != null && ficha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador != null && ficha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador.Value == Domain.Entities.Maestros.TipoCotizacionTrabajadorEnum.NO_EXENTO ? Domain.Entities.Maestros.TipoCotizacionTrabajadorEnum.NO_EXENTO : Domain.Entities.Maestros.TipoCotizacionTrabajadorEnum.EXENTO;

            // True only when a leaving date exists and both leaving flags are set. The contract
            // and its leaving data must be present.
            datos.Trabajador.HaCausadoBajaEnLaEmpresa = ficha.DatosContrato.FechaBaja.HasValue && ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja && ficha.DatosContrato.DatosBaja.NoCalcularVacacionesNoDisfrutadas;
            // The contract type is null unless the contract and its type are both set.
            datos.Trabajador.TipoContrato = ficha.DatosContrato != null && ficha.DatosContrato.Contrato != null && ficha.DatosContrato.Contrato.Tipo != null ? ficha.DatosContrato.Contrato.Tipo.Value : null as TipoContratoEnum?;

            if (ficha.DatosContrato != null && ficha.DatosContrato.Contrato != null)
            {
                datos.Trabajador.CodigoContrato = ficha.DatosContrato.Contrato.Codigo;
                datos.Trabajador.DescripcionContrato = ficha.DatosContrato.Contrato.Descripcion;
                datos.Trabajador.TiempoParcialContrato = ficha.DatosContrato.Contrato.TiempoParcial;
                // The contract modality is reported as its translated text rather than the enum
                // value.
                datos.Trabajador.ModalidadContrato = ficha.DatosContrato.Contrato.Modalidad != null ? ficha.DatosContrato.Contrato.Modalidad.Value.GetTranslatedValue() : null;
            }

            // The CNO code is projected through TypeAdapter into its DTO; null when there is no
            // identification data.
            datos.Trabajador.CodigoCNO = ficha.DatosIdentificacion != null ? ficha.DatosIdentificacion.CodigoCNO.ProjectedAs<CodigoCNODto>(TypeAdapter) : null;
            datos.Trabajador.Categoria = ficha.DatosIdentificacion.CategoriaConvenio != null ? ficha.DatosIdentificacion.CategoriaConvenio.Descripcion : string.Empty;
            datos.Trabajador.PuestroTrabajo = ficha.DatosIdentificacion.PuestoTrabajo;

            // The leaving cause is copied only when stored. Otherwise it stays unset, and the ERE
            // block below may infer it.
            if (ficha.DatosContrato != null && ficha.DatosContrato.DatosBaja != null && ficha.DatosContrato.DatosBaja.CodigoBajaCertificadoEmpresa != null)
            {
                // The stored leaving cause's value.
                datos.Trabajador.CausaBajaCertEmpresa = ficha.DatosContrato.DatosBaja.CodigoBajaCertificadoEmpresa.Value;
            }
            
            // Ultimo6Meses takes contract dates from the ficha. When merging fichas, the start is
            // the seniority date instead of the contract start. Starts are moved to the start of
            // the day and the leaving date to the end of the day, so both bounds include the whole
            // day.
            if (datos.CalculoBases == TipoCalculoBasesCertificadoEmpresaEnum.Ultimo6Meses)
            {
                datos.Trabajador.FechaAlta = !refundirFichas ? ficha.DatosContrato != null && ficha.DatosContrato.FechaAlta != null ? ficha.DatosContrato.FechaAlta.Value.StartOfDay() as DateTime? : null : ficha.DatosContrato != null && ficha.DatosContrato.FechaAntiguedad != null ? ficha.DatosContrato.FechaAntiguedad.Value.StartOfDay() as DateTime? : null;
                datos.Trabajador.FechaInicioContrato = ficha.DatosContrato != null && ficha.DatosContrato.DatosContratoAfiliacion.FechaInicio != null ? ficha.DatosContrato.DatosContratoAfiliacion.FechaInicio.Value.StartOfDay() as DateTime? : null;
                datos.Trabajador.FechaBaja = ficha.DatosContrato != null && ficha.DatosContrato.FechaBaja != null ? ficha.DatosContrato.FechaBaja.Value.EndOfDay() as DateTime? : null;
            }
            else
            {
                // Other calculation modes use the caller's period when merging. For example, a
                // merged run with PeriodoInicial at some day X gives FechaAlta as X at 00:00 and
                // FechaInicioContrato the same value. Without merging, the ficha's own contract
                // dates are used.
                datos.Trabajador.FechaAlta = !refundirFichas ? ficha.DatosContrato != null && ficha.DatosContrato.FechaAlta != null ? ficha.DatosContrato.FechaAlta.Value.StartOfDay() as DateTime? : null : datos.PeriodoInicial == null ? null : datos.PeriodoInicial.Value.StartOfDay() as DateTime?;
                datos.Trabajador.FechaInicioContrato = datos.Trabajador.FechaAlta;
                datos.Trabajador.FechaBaja = !refundirFichas ? ficha.DatosContrato != null && ficha.DatosContrato.FechaBaja != null ? ficha.DatosContrato.FechaBaja.Value.EndOfDay() as DateTime? : null : datos.PeridoFinal == null ? null : datos.PeridoFinal.Value.EndOfDay() as DateTime?;
            }

            // Runs only for the Modeloito model when a reference month was selected.
            if (tipoCertificado != null && tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.Modeloito && datos.PeridoViewModel != null)
            {
                // Takes the first day-and-hour variation whose date falls in the same month and
                // year as the selected period.
                var variacion = ficha.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Fecha.Year == datos.PeridoViewModel.Value.Year && x.Fecha.Month == datos.PeridoViewModel.Value.Month).FirstOrDefault();

                // Real working days of the month come from that variation's TotalDias; with no
                // match the field keeps its default.
                if (variacion != null)
                    datos.Trabajador.NumeroJornadasRealesMesAnterior = variacion.TotalDias;

                // The regime must be known here, since its Value is read directly.
                if (centro.ObtenerRegimen().Value == RegimenEnum.Agrario)
                {
                    // Every contract type counts as fixed except Temporal. The
                    // contract and its type must be present.
                    var esFijo = ficha.DatosContrato.Contrato.Tipo.Value == TipoContratoEnum.Temporal ? false : true as bool?;
                    datos.Trabajador.EsFijo = esFijo;
                }

            }

            // // Si el certificado es de un accidente o enfermedad, se utilizara la Variación periodo IT

            if (tipoCertificado != null && (tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.ModeloiporigenENFERMEDAD || tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.ModeloipcausaexternaACCIDENTE))
            {
                // Picks the last long-duration IT variation in list order; the list is not sorted
                // by date.
                var variacion = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList().Where(x => x.Tipo == TipoSituacionPeriodoEnum.ITLargaDuracion).LastOrDefault();

                if (variacion != null)
                {
                    datos.Trabajador.FechaSuspension = variacion.FechaBajaInicial;

                    // A recorded discharge date ends the suspension directly. Otherwise the end is
                    // estimated from the leave date with the day counts below.
                    if (variacion.FechaAlta != null)
                        datos.Trabajador.FechaFinSuspension = variacion.FechaAlta;
                    else
                    {
                        // Adds 14 days when any INSS document of the variation has the
                        // NacimientoHijo motive, otherwise 0.
                        var diasIncapacidadMaternidad = variacion != null && variacion.DocumentosINSS != null && variacion.DocumentosINSS.Any(x => x.DatosTrabajador.DatosMaternidadPaternidad.Motivo == MotivoMaternidadPaternidadEnum.NacimientoHijo) ? 14 : 0;
                        // The day count is divided by the worked fraction, so a partial IT
                        // stretches the period. For example, PorcentajeITParcial 50 gives 0.5,
                        // which doubles the days. With 0 or less the divisor stays 1.
                        var porcentajeJornada = new decimal(1);
                        if (variacion.PorcentajeITParcial > 0)
                            porcentajeJornada = variacion.PorcentajeITParcial / 100;

                        // When the ficha has no sex recorded, FechaFinSuspension is left unset.
                        if (ficha.DatosIdentificacion.Sexo != null)
                        {
                            if (ficha.DatosIdentificacion.Sexo == TipoSexo.Hombre)
                            {
                                // For men the base day count depends on which bracket the leave
                                // date falls in, checked from the earliest threshold upward. The
                                // result is rounded up and counts the leave day as day one, hence
                                // the -1.
                                if (variacion.FechaBaja < new DateTime(2018, 07, 05))
                                {
                                    // Example: full time with the extra 14 days gives 28 + 14 =
                                    // 42, so the end is the leave date plus 41 days.
                                    datos.Trabajador.FechaFinSuspension = variacion.FechaBaja.AddDays(Convert.ToInt32(((28 + diasIncapacidadMaternidad) / porcentajeJornada).RedondearCeiling()) - 1);
                                }
                                else if (variacion.FechaBaja < new DateTime(2019, 04, 01))
                                {
                                    datos.Trabajador.FechaFinSuspension = variacion.FechaBaja.AddDays(Convert.ToInt32(((35 + diasIncapacidadMaternidad) / porcentajeJornada).RedondearCeiling()) - 1);
                                }
                                else if (variacion.FechaBaja < new DateTime(2020, 01, 01))
                                {
                                    // The two middle brackets ignore the extra days from
                                    // diasIncapacidadMaternidad.
                                    datos.Trabajador.FechaFinSuspension = variacion.FechaBaja.AddDays(Convert.ToInt32((56 / porcentajeJornada).RedondearCeiling()) - 1);
                                }
                                else if (variacion.FechaBaja < new DateTime(2021, 01, 01))
                                {
                                    datos.Trabajador.FechaFinSuspension = variacion.FechaBaja.AddDays(Convert.ToInt32((84 / porcentajeJornada).RedondearCeiling()) - 1);
                                }
                                else
                                {
                                    // Example: full time gives 112 days, so the end is the leave
                                    // date plus 111. At 50% it gives 224 days, so the end is the
                                    // leave date plus 223.
                                    datos.Trabajador.FechaFinSuspension = variacion.FechaBaja.AddDays(Convert.ToInt32((112 / porcentajeJornada).RedondearCeiling()) - 1);
                                }
                            }
                            else
                            {
                                // Any value other than Hombre uses 112 days plus the extra days,
                                // divided by the worked fraction.
                                datos.Trabajador.FechaFinSuspension = variacion.FechaBaja.AddDays(Convert.ToInt32(((112 + diasIncapacidadMaternidad) / porcentajeJornada).RedondearCeiling()) - 1);
                            }
                        }
                    }

                    // The incident start prefers the initial leave date of the variation and falls
                    // back to its FechaBaja.
                    datos.Trabajador.FechaBajaIncidenciaMaternidadPaternidad =
                        variacion.FechaBajaInicial != null ? variacion.FechaBajaInicial.Value : variacion.FechaBaja;

                    datos.Trabajador.FechaAltaIncidenciaMaternidadPaternidad = variacion.FechaAlta != null ? variacion.FechaAlta.Value as DateTime? : null;

                    // Worked share is the complement of the IT percentage. For example, 30 gives
                    // 70, and 0 gives null.
                    datos.Trabajador.PorcentajeJornadaTrabajo = variacion.PorcentajeITParcial != 0 ? 100 - variacion.PorcentajeITParcial : null as decimal?;

                    // The variable is reused for the last rest-period variation. Its first INSS
                    // document whose action is PB, PA or PC supplies the benefit dates below.
                    variacion = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList().Where(x => x.Tipo == TipoSituacionPeriodoEnum.PeriodoDescanso).LastOrDefault();
                    var document = variacion != null ? variacion.DocumentosINSS.Where(x => !(x.Accion != AccionINSSEnum.PB && x.Accion != AccionINSSEnum.PA && x.Accion != AccionINSSEnum.PC) || x.Accion == AccionINSSEnum.PB).FirstOrDefault() : null;

                    if (document != null && document.DatosTrabajador != null)
                    {
                        // Each benefit date is null when the document has no maternity/paternity
                        // block.
                        datos.Trabajador.FechaInicioPrestacion = document.DatosTrabajador.DatosMaternidadPaternidad == null ? null : document.DatosTrabajador.DatosMaternidadPaternidad.FechaInicioDescanso;
                        datos.Trabajador.FechaFinCuartaSemana = document.DatosTrabajador.DatosMaternidadPaternidad == null ? null : document.DatosTrabajador.DatosMaternidadPaternidad.FechaFinCuartaSemana;
                        datos.Trabajador.FechaInicioQuintaSemana = document.DatosTrabajador.DatosMaternidadPaternidad == null ? null : document.DatosTrabajador.DatosMaternidadPaternidad.FechaInicioQuintaSemana;
                        datos.Trabajador.FechaFinQuintaSemana = document.DatosTrabajador.DatosMaternidadPaternidad == null ? null : document.DatosTrabajador.DatosMaternidadPaternidad.FechaFinQuintaSemana;

                        datos.Trabajador.OtraNormaEBEP = document.DatosTrabajador.Texto != null ? document.DatosTrabajador.Texto.OtraNormaEBEP : string.Empty;
                        datos.Trabajador.FechaInicioNormaEBEP = document.DatosTrabajador.DatosMaternidadPaternidad == null ? null : document.DatosTrabajador.DatosMaternidadPaternidad.FechaInicioPermisoCargoEmpresaPublica;
                        datos.Trabajador.FechaFinNormaEBEP = document.DatosTrabajador.DatosMaternidadPaternidad == null ? null : document.DatosTrabajador.DatosMaternidadPaternidad.FechaFinPermisoCargoEmpresaPublica;
                        datos.Trabajador.IndicadorEmpleadoPublicoEnum = document.DatosTrabajador.DatosMaternidadPaternidad == null || document.DatosTrabajador.DatosMaternidadPaternidad.IndicadorEmpleadoPublico == null ? null : document.DatosTrabajador.DatosMaternidadPaternidad.IndicadorEmpleadoPublico.Value as IndicadorEmpleadoPublicoEnum?;
                    }

                }

            }
            else
            {
                // Certificate types other than the two IT models use the leaving date already set
                // as the suspension date. The ERE block below can still replace it.
                datos.Trabajador.FechaSuspension = datos.Trabajador.FechaBaja;
            }

            // Only for the normal ERE and ERTE models. The order matters here: the regulation date
            // is set first and is then overwritten by the contract's leaving date when one exists.
            if (tipoCertificado != null && (tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.ModeloinormalERE || tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.ModeloierteReduJornadaERTE))
            {
                datos.Trabajador.FechaSuspension = this.GetFechaExpedienteRegulacionEmpleo(ficha, datos.PeridoViewModel);
                datos.Trabajador.ReduccionJornadaERE = this.GetReduccionJornadaERE(ficha, datos.PeridoViewModel);

                // A cause is inferred only when none was stored. A 100% reduction gives
                // ReducciondeJornadardelabrador, and a reduction strictly between 0 and 100 gives
                // SuspensiondecontratodeMutuoAcuerdo. Zero or null leaves it empty.
                if (!datos.Trabajador.CausaBajaCertEmpresa.HasValue && (datos.Trabajador.ReduccionJornadaERE.HasValue && datos.Trabajador.ReduccionJornadaERE.Value == 100))
                {
                    datos.Trabajador.CausaBajaCertEmpresa = TipoCausaBajaCertEmpresaEnum.ReducciondeJornadardelabrador;
                }
                else if (!datos.Trabajador.CausaBajaCertEmpresa.HasValue && (datos.Trabajador.ReduccionJornadaERE.HasValue && datos.Trabajador.ReduccionJornadaERE.Value < 100 && datos.Trabajador.ReduccionJornadaERE.Value > 0))
                {
                    datos.Trabajador.CausaBajaCertEmpresa = TipoCausaBajaCertEmpresaEnum.SuspensiondecontratodeMutuoAcuerdo;
                }

                if (ficha.DatosContrato.FechaBaja != null)
                    datos.Trabajador.FechaSuspension = ficha.DatosContrato.FechaBaja.Value;

                // An explicit end date from the caller wins. FechaFinSupensionERTE is a separate
                // field and is always taken from GetFechaFinSuspensionERTE.
                if (fechaFinSuspensionERE != null)
                {
                    datos.Trabajador.FechaFinSuspension = fechaFinSuspensionERE;
                }
                datos.Trabajador.FechaFinSupensionERTE = this.GetFechaFinSuspensionERTE(ficha, datos.PeridoViewModel);
                // A caller-supplied number is cut at its first slash, so "ABC/7" becomes "ABC".
                // Without one, the number comes from GetNumeroERTE for the selected period.
                if (!string.IsNullOrEmpty(numeroERE))
                {
                    if (numeroERE.Contains("/"))
                        datos.Trabajador.NumeroERE = numeroERE.Split('/')[0];
                    else
                        datos.Trabajador.NumeroERE = numeroERE;
                }
                else
                    datos.Trabajador.NumeroERE = this.GetNumeroERTE(ficha, datos.PeridoViewModel);

                // The reduction percentage is kept only when the cause is one of the three
                // reduction or suspension causes, or no cause is set. Any other cause clears it.
                if (datos.Trabajador.CausaBajaCertEmpresa.HasValue && datos.Trabajador.CausaBajaCertEmpresa.Value != TipoCausaBajaCertEmpresaEnum.SuspensiondecontratodeMutuoAcuerdo && datos.Trabajador.CausaBajaCertEmpresa.Value != TipoCausaBajaCertEmpresaEnum.ReducciondeJornadardelabrador && datos.Trabajador.CausaBajaCertEmpresa.Value != TipoCausaBajaCertEmpresaEnum.ReduccionTemporalJornadaAutorizadaERE)
                {
                    datos.Trabajador.ReduccionJornadaERE = null;
                }

            }


            // The risk-during-pregnancy start comes from the last such IT variation in list order.
            var variacionITRE = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList().Where(x => x.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo).LastOrDefault();
            if (variacionITRE != null)
                datos.Trabajador.FechaSuspensionRiesgoEmbarazo = variacionITRE.FechaBajaInicial;

            // When merging, seniority comes from the highest-numbered ficha, the same one as
            // fichaFinal. Otherwise it comes from the requested ficha's contract.
            datos.Trabajador.FechaAntiguedad = !refundirFichas ? ficha.DatosContrato != null ? ficha.DatosContrato.FechaAntiguedad as DateTime? : null : trabajador.Fichas.ToList().OrderByDescending(x => x.Numero).ToList()[0].DatosContrato.FechaAntiguedad;

            if (datos.CalculoBases == TipoCalculoBasesCertificadoEmpresaEnum.Ultimo6Meses)
            {
                // The guard checks FechaAlta and FechaBaja, but the count runs from the start of
                // the seniority date to the end of the leaving date. The count is converted to an
                // integer and suffixed with " días".
                if (datos.Trabajador.FechaAlta != null && datos.Trabajador.FechaBaja != null)
                {
                    datos.Trabajador.DuracionContrato = Convert.ToInt32(datos.Trabajador.FechaAntiguedad.Value.StartOfDay().TotalDays(datos.Trabajador.FechaBaja.Value.EndOfDay())).ToString() + " días";
                }
            }
            else
            {
                // Other modes measure the caller's period instead, from the start of
                // PeriodoInicial to the end of PeridoFinal.
                if (datos.PeriodoInicial != null && datos.PeridoFinal != null)
                {
                    datos.Trabajador.DuracionContrato = Convert.ToInt32(datos.PeriodoInicial.Value.StartOfDay().TotalDays(datos.PeridoFinal.Value.EndOfDay())).ToString() + " días";
                }
            }

            // Every salarios-de-tramitación variation that covers the reference date is applied in
            // turn, so the last matching one in list order wins.
            foreach (var incidencia in ficha.Variaciones)
            {
                var variacionStal = incidencia as VariacionSalariosTramitacion;
                if (variacionStal != null && variacionStal.FechaInicio <= datos.Fecha.Value && variacionStal.FechaFin >= datos.Fecha.Value)
                {
                    datos.Trabajador.SalarioTramitacionFechaDesde = variacionStal.FechaInicio;
                    datos.Trabajador.SalarioTramitacionFechaHasta = variacionStal.FechaFin;
                    // TimeSpan.Days counts whole days of the difference. For example, a range from
                    // the 1st to the 10th gives 9.
                    datos.Trabajador.SalarioTramitacionDias = (variacionStal.FechaFin - variacionStal.FechaInicio).Days;
                }
            }

            // Regimen must be set here; it is null when the centre lacks a Social Security
            // configuration.
            datos.Trabajador.IsRegimenEspecialAgrario = datos.Empresa.Regimen.Value == RegimenEnum.Agrario;

            DateTime? fecha1;
            DateTime? fecha2;
            DateTime? fecha3;
            DateTime? fecha4;

            // The period is computed twice. The first call uses the certificate type and feeds the
            // main base lines. The second passes a null type and feeds the lines before the
            // leaving date. Both pass the same datos, so the trabajador fields set above reach
            // GetBasesCotizadas.
            this.GetPeriodoDiasCotizados(datos, refundirFichas, tipoCertificado, ficha, trabajador, out fecha1, out fecha2);

            datos.Trabajador.LineasBaseCotizacion = new ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto>(this.GetBasesCotizadas(trabajadorId, fichaId, datos, refundirFichas, fecha1, fecha2));

            this.GetPeriodoDiasCotizados(datos, refundirFichas, null, ficha, trabajador, out fecha3, out fecha4);

            datos.Trabajador.LineasBaseCotizacionAntesDeLaFechaBaja = new ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto>(this.GetBasesCotizadas(trabajadorId, fichaId, datos, refundirFichas, fecha3, fecha4));

            // The medical leave date is the most recent IT leave date inside the window. The
            // window is the selected month when PeridoViewModel is set, otherwise the first base
            // period from fecha1 and fecha2, which must then have values.
            if (ficha.Variaciones != null)
            {
                var variaciones = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList();
                if (variaciones != null && variaciones.Count > 0)
                {
                    var fIni = fecha1.Value; var fFin = fecha2.Value;
                    if (datos.PeridoViewModel != null)
                    {
                        fIni = datos.PeridoViewModel.Value.StartOfMonth();
                        fFin = datos.PeridoViewModel.Value.EndOfMonth();
                    }
                    var variacion = variaciones.Where(x => x.FechaBaja >= fIni && x.FechaBaja <= fFin).OrderByDescending(x => x.FechaBaja).FirstOrDefault();
                    if (variacion != null)
                        datos.Trabajador.FechaBajaMedica = variacion.FechaBaja;
                }
            }

            var lineasJornada = new List<LineaDistribucionJornadaCertificadoEmpresaDto>();
            // A distribution line is produced only for part-time contracts whose coefficient is
            // strictly between 0 and 1000.
            if (ficha.DatosContrato.ContratoTiempoParcial && (ficha.DatosContrato.CoeficienteTiempoParcial > 0 && ficha.DatosContrato.CoeficienteTiempoParcial < 1000))
            {
                var linea = new LineaDistribucionJornadaCertificadoEmpresaDto();
                linea.Tipo = TipoDistribucionJornadaEnum.TipoDistribucionJornadaEnum_Regular;
                // Days per week are weekly hours divided by daily hours, then rounded; for
                // example, 20 and 4 give 5. The result is null when either value is missing or
                // daily hours are zero.
                linea.Dias = ficha.DatosContrato.HorasTrabajoSemana != null && ficha.DatosContrato.HorasTrabajoDia != null && ficha.DatosContrato.HorasTrabajoDia != 0 ? ((ficha.DatosContrato.HorasTrabajoSemana.Value / ficha.DatosContrato.HorasTrabajoDia.Value).Redondear()) as decimal? : null;

                if (datos.CalculoBases == TipoCalculoBasesCertificadoEmpresaEnum.Ultimo6Meses)
                {
                    // Ultimo6Meses merging spans from the seniority date to fichaFinal's leaving
                    // date. Other modes span the caller's period when merging. Without merging,
                    // the ficha's own contract dates are used.
                    linea.Desde = refundirFichas ? ficha.DatosContrato.FechaAntiguedad : ficha.DatosContrato.FechaAlta;
                    linea.Hasta = refundirFichas ? fichaFinal.DatosContrato.FechaBaja : ficha.DatosContrato.FechaBaja;
                }
                else
                {
                    linea.Desde = refundirFichas ? datos.PeriodoInicial : ficha.DatosContrato.FechaAlta;
                    linea.Hasta = refundirFichas ? datos.PeridoFinal : ficha.DatosContrato.FechaBaja;
                }

                // An open-ended line under the two ERE models or the ERTE model ends the day
                // before the regulation date of fichaFinal. This list also includes the special
                // ERE model, which the ERE block above does not.
                if (linea.Hasta == null)
                {
                    if (tipoCertificado != null && (tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.ModeloinormalERE || tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.ModeloiespecialERE || tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.ModeloierteReduJornadaERTE))
                    {
                        var fechaHasta = this.GetFechaExpedienteRegulacionEmpleo(fichaFinal, datos.PeridoViewModel);
                        if (fechaHasta != null)
                            linea.Hasta = fechaHasta.Value.AddDays(-1);
                    }
                }

                lineasJornada.Add(linea);
            }

            // Always assigned, and empty when the contract is not part-time in the accepted range.
            datos.Trabajador.LineasDistribucionJornada = new ObservableCollection<LineaDistribucionJornadaCertificadoEmpresaDto>(lineasJornada);

            // The caller's object is returned after being filled in place.
            return datos;
        }

        #endregion
    }
}
