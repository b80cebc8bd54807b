/*
 * Builds the ContratoTrabajoDto for one worker and one ficha from the company, the ficha's work
 * centre, the ficha itself, the worker's other fichas and several repository lookups. Company data
 * comes from the main centre and centre data from the centre matching the ficha, with centre-first
 * fallbacks for the representative. The contract type, interinity cause, reduction groups and
 * reduction percentages are then derived in a fixed order, where later steps overwrite earlier
 * ones. Numbered clause text is assembled last from three clause sources. The XML section builders
 * such as GetDatosTrabajador and GetDatosGeneralesContrato read the resulting DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using TipoContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.TipoContratoEnum;
using TipoContratoMaestroEnum = Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.TipoContratoEnum;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{

    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Every call queries repositories for the country with code 724, all workers of the
        /// company and the master contract, and for relief contracts also the replaced worker.
        /// Beyond the outer null check, it relies on the company, its main centre and the ficha's
        /// identification, contract and salary data being present, and it throws when the worker
        /// has no birth date. The order of the derivation steps matters because several later steps
        /// overwrite fields set earlier.
        /// </summary>
        public ContratoTrabajoDto GetDatosContrato(Trabajador trabajador, Ficha ficha)
        {
            var contratoTrabajo = new ContratoTrabajoDto();
            // With a null worker or ficha nothing is read, and the caller gets a DTO holding only
            // default values instead of an error.
            if (trabajador != null && ficha != null)
            {
                #region Empresa

                var empresaLaboral = trabajador.Empresa;

                var datosEmpresaLaboral = empresaLaboral != null ? empresaLaboral.Empresa : null;



                // The worker's centre is the main centre when the ids match; otherwise it is
                // looked up in Centros. Much of what follows dereferences centroTrabajador without
                // a check, so a ficha centre the company does not list throws.
                var centroTrabajador =
                    empresaLaboral.MainCentro.Id == ficha.DatosIdentificacion.CentroTrabajo.Id
                        ? empresaLaboral.MainCentro
                        : empresaLaboral.Centros == null
                              ? null
                              : empresaLaboral.Centros.Where(c => c.Id == ficha.DatosIdentificacion.CentroTrabajo.Id)
                                    .FirstOrDefault();
                #endregion
                // Each representative field takes the first Social Security signatory of the
                // worker's centre. It falls back to the main centre's signatory at the point of
                // assignment, field by field, so name, NIF and position may come from different
                // people.
                var nombreRepresentante =
                    centroTrabajador.Representantes.Where(r => r.FirmaSeguridadSocial)
                                    .Select(r => r.Nombre)
                                    .FirstOrDefault()
                                    .Safe();
                var nombreRepresentanteEmpresa =
                    empresaLaboral.MainCentro.Representantes.Where(r => r.FirmaSeguridadSocial)
                                    .Select(r => r.Nombre)
                                    .FirstOrDefault()
                                    .Safe();

                var apellido1RepresentanteEmpresa =
                    empresaLaboral.MainCentro.Representantes.Where(r => r.FirmaSeguridadSocial)
                                    .Select(r => r.Apellido)
                                    .FirstOrDefault()
                                    .Safe();

                var apellido1Representante =
                    centroTrabajador.Representantes.Where(r => r.FirmaSeguridadSocial)
                                    .Select(r => r.Apellido)
                                    .FirstOrDefault()
                                    .Safe();

                var apellido2RepresentanteEmpresa =
                    empresaLaboral.MainCentro.Representantes.Where(r => r.FirmaSeguridadSocial)
                                    .Select(r => r.SegundoApellido)
                                    .FirstOrDefault()
                                    .Safe();

                var apellido2Representante =
                    centroTrabajador.Representantes.Where(r => r.FirmaSeguridadSocial)
                                    .Select(r => r.SegundoApellido)
                                    .FirstOrDefault()
                                    .Safe();

                var nifRepresentanteEmpresa =
                    empresaLaboral.MainCentro.Representantes.Where(r => r.FirmaSeguridadSocial)
                                    .Select(r => r.NifCif)
                                    .FirstOrDefault()
                                    .Safe();

                var nifRepresentante =
                    centroTrabajador.Representantes.Where(r => r.FirmaSeguridadSocial)
                                    .Select(r => r.NifCif)
                                    .FirstOrDefault()
                                    .Safe();

                var cargoRepresentanteEmpresa =
                    empresaLaboral.MainCentro.Representantes.Where(r => r.FirmaSeguridadSocial)
                                    .Select(r => r.Cargo)
                                    .FirstOrDefault()
                                    .Safe();

                var cargoRepresentante =
                    centroTrabajador.Representantes.Where(r => r.FirmaSeguridadSocial)
                                    .Select(r => r.Cargo)
                                    .FirstOrDefault()
                                    .Safe();

                // The person-style company name joins first surname, second surname and given name
                // with single spaces. A missing middle part leaves a double space that the later
                // Trim does not remove, because Trim only strips the ends. For example, surname
                // "A", no second surname and name "B" give "A  B".
                var razonSocialEmpresa = datosEmpresaLaboral.Apellido + " " +
                                         datosEmpresaLaboral.SegundoApellido + " " +
                                         datosEmpresaLaboral.Nombre.Safe();
                // All company address parts come from the main centre's first address whose
                // DomicilioSocial Id is "SOC". The centre address parts use the same rule on the
                // worker's centre.
                var paisEmpresa =
                    empresaLaboral.MainCentro.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.Pais)
                                  .FirstOrDefault();

                // Each address part repeats the same SOC filter with FirstOrDefault. All parts
                // therefore come from the same first matching address only as long as Domicilios
                // yields its items in the same order on each enumeration.
                var codigoPostalEmpresa =
                    empresaLaboral.MainCentro.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.CodigoPostal)
                                  .FirstOrDefault()
                                  .Safe();

                // The centre's country becomes NacionalidadCentroTrabajo, which
                // GetDatosGeneralesContrato and GetDatosGeneralesTransformacion write as
                // NACIONALIDAD_CT padded to three digits. It is null when the centre has no SOC
                // address.
                var paisCentroTrabajo =
                    centroTrabajador.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC")
                                    .Select(r => r.Pais)
                                    .FirstOrDefault();

                var numeroEmpresa =
                    empresaLaboral.MainCentro.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.Numero)
                                  .FirstOrDefault()
                                  .Safe();

                var escaleraEmpresa =
                    empresaLaboral.MainCentro.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.Escalera)
                                  .FirstOrDefault();

                var puertaEmpresa =
                    empresaLaboral.MainCentro.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.Puerta)
                                  .FirstOrDefault()
                                  .Safe();

                var tipoViaEmpresa =
                    empresaLaboral.MainCentro.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.TipoVia)
                                  .FirstOrDefault();

                var pisoEmpresa =
                    empresaLaboral.MainCentro.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.Piso)
                                  .FirstOrDefault()
                                  .Safe();

                var poblacionEmpresa =
                    empresaLaboral.MainCentro.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.Poblacion)
                                  .FirstOrDefault();

                // The company's social address is taken whole from the address's Formatted value
                // rather than composed from the separate parts read above.
                var domicilioSocialEmpresa =
                    empresaLaboral.MainCentro.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC").Select(
                            r => r.Formatted).FirstOrDefault().Safe();

                var numeroCentroTrabajo =
                    centroTrabajador.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.Numero)
                                  .FirstOrDefault()
                                  .Safe();

                var escaleraCentroTrabajo =
                    centroTrabajador.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.Escalera)
                                  .FirstOrDefault()
                                  .Safe();

                var puertaCentroTrabajo =
                    centroTrabajador.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.Puerta)
                                  .FirstOrDefault();

                var tipoViaCentroTrabajo =
                    centroTrabajador.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.TipoVia)
                                  .FirstOrDefault();

                var poblacionCentroTrabajo =
                    centroTrabajador.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.Poblacion)
                                  .FirstOrDefault();

                var pisoCentrotrabajo =
                    centroTrabajador.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC")
                                  .Select(r => r.Piso)
                                  .FirstOrDefault();

                // This whole address supplies only NombreVia for DomicilioSocialCentroTrabajo. The
                // same address is fetched again further down to build the composed clause address
                // with ComponerDireccion.
                var domicilioCentro =
                    centroTrabajador.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC").FirstOrDefault();

                // The condition with code 07 drives TrabajadorParticipanteProgramaFormacion, and
                // the one with code 22 below drives TrabajadorEsDirectivo. Only the first entry
                // with each code is considered, so duplicates are ignored.
                var condicionProgramaFormacion =
                    ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Where(
                        x => x.CondicionCalculo.Codigo == "07").FirstOrDefault();

                var condicionDirectivo =
                    ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Where(
                        x => x.CondicionCalculo.Codigo == "22").FirstOrDefault();

                // CifNif is the company's tax id. GetDatosEmpresa writes it unchanged as CIF_NIF,
                // and ValidateCIF on the same value decides below which company name is used.
                contratoTrabajo.CifNif = datosEmpresaLaboral.NifCif;
                // The representative name prefers the worker centre's signatory and falls back to
                // the main centre's. With neither, it is an empty string, and the surname steps
                // below then append nothing.
                contratoTrabajo.NombreRepresentanteEmpresa = !string.IsNullOrEmpty(nombreRepresentante) ? nombreRepresentante : (!string.IsNullOrEmpty(nombreRepresentanteEmpresa) ? nombreRepresentanteEmpresa : string.Empty);
                // Surnames are only appended once a name exists, so a signatory with surnames but
                // no name produces an empty representative.
                contratoTrabajo.NombreRepresentanteEmpresa += !string.IsNullOrEmpty(contratoTrabajo.NombreRepresentanteEmpresa) ? (!string.IsNullOrEmpty(apellido1Representante) ? " " + apellido1Representante : (!string.IsNullOrEmpty(apellido1RepresentanteEmpresa) ? " " + apellido1RepresentanteEmpresa : string.Empty)) : string.Empty;
                contratoTrabajo.NombreRepresentanteEmpresa += !string.IsNullOrEmpty(contratoTrabajo.NombreRepresentanteEmpresa) ? (!string.IsNullOrEmpty(apellido2Representante) ? " " + apellido2Representante : (!string.IsNullOrEmpty(apellido2RepresentanteEmpresa) ? " " + apellido2RepresentanteEmpresa : string.Empty)) : string.Empty;
                // NIF and position use the same centre-first, main-centre-second fallback as the
                // name, each ending as an empty string when neither centre has a value.
                contratoTrabajo.NifRepresentanteEmpresa = !string.IsNullOrEmpty(nifRepresentante) ? nifRepresentante : (!string.IsNullOrEmpty(nifRepresentanteEmpresa) ? nifRepresentanteEmpresa : string.Empty);
                contratoTrabajo.CargoRepresentanteEmpresa = !string.IsNullOrEmpty(cargoRepresentante) ? cargoRepresentante : (!string.IsNullOrEmpty(cargoRepresentanteEmpresa) ? cargoRepresentanteEmpresa : string.Empty);
                // When the NIF validates as a CIF, the registered company name is used. Otherwise
                // the holder is treated as a person and the name is built as surnames followed by
                // the given name.
                contratoTrabajo.RazonSocialEmpresa = datosEmpresaLaboral.NifCif.ValidateCIF()
                                                               ? datosEmpresaLaboral.NombreEmpresa.Safe()
                                                               : razonSocialEmpresa.Trim().Safe();
                // Country, street type and municipality of the company are projected to DTOs. The
                // text parts below are normalised, so a null or empty source becomes string.Empty.
                contratoTrabajo.PaisEmpresa = paisEmpresa.ProjectedAs<PaisDto>(TypeAdapter);
                contratoTrabajo.CodigoPostalEmpresa = !string.IsNullOrEmpty(codigoPostalEmpresa)
                                                                ? codigoPostalEmpresa
                                                                : string.Empty;
                contratoTrabajo.NacionalidadCentroTrabajo = paisCentroTrabajo != null
                                                                      ? paisCentroTrabajo.ProjectedAs<PaisDto>(TypeAdapter)
                                                                      : null;
                contratoTrabajo.NumeroEmpresa = !string.IsNullOrEmpty(numeroEmpresa)
                                                          ? numeroEmpresa
                                                          : string.Empty;
                contratoTrabajo.EscaleraEmpresa = !string.IsNullOrEmpty(escaleraEmpresa)
                                                            ? escaleraEmpresa
                                                            : string.Empty;
                contratoTrabajo.PuertaEmpresa = !string.IsNullOrEmpty(puertaEmpresa)
                                                          ? puertaEmpresa
                                                          : string.Empty;
                contratoTrabajo.TipoViaEmpresa = tipoViaEmpresa.ProjectedAs<TipoViaDto>(TypeAdapter);
                contratoTrabajo.PoblacionEmpresa = poblacionEmpresa != null
                                                             ? poblacionEmpresa.ProjectedAs<PoblacionDto>(TypeAdapter)
                                                             : null;
                // The signature file is projected only when the company has one; otherwise
                // FirmaEmpresa stays null.
                contratoTrabajo.FirmaEmpresa = datosEmpresaLaboral.Firma != null ? datosEmpresaLaboral.Firma.ProjectedAs<FileDto>() : null;
                contratoTrabajo.PisoEmpresa = !string.IsNullOrEmpty(pisoEmpresa) ? pisoEmpresa : string.Empty;
                contratoTrabajo.DomicilioSocialEmpresa = !string.IsNullOrEmpty(domicilioSocialEmpresa)
                                                                   ? domicilioSocialEmpresa
                                                                   : string.Empty;
                contratoTrabajo.NumeroCentroTrabajo = !string.IsNullOrEmpty(numeroCentroTrabajo)
                                                                ? numeroCentroTrabajo
                                                                : string.Empty;
                contratoTrabajo.EscaleraCentroTrabajo = !string.IsNullOrEmpty(escaleraCentroTrabajo)
                                                                  ? escaleraCentroTrabajo
                                                                  : string.Empty;
                contratoTrabajo.PuertaCentroTrabajo = !string.IsNullOrEmpty(puertaCentroTrabajo)
                                                                ? puertaCentroTrabajo
                                                                : string.Empty;
                contratoTrabajo.TipoViaCentroTrabajo = tipoViaCentroTrabajo.ProjectedAs<TipoViaDto>(TypeAdapter);
                contratoTrabajo.PoblacionCentroTrabajo = poblacionCentroTrabajo != null
                                                                   ? poblacionCentroTrabajo.ProjectedAs<PoblacionDto>(
                                                                       TypeAdapter)
                                                                   : null;
                contratoTrabajo.PisoCentroTrabajo = !string.IsNullOrEmpty(pisoCentrotrabajo)
                                                              ? pisoCentrotrabajo
                                                              : string.Empty;
                // The other centre text fields become string.Empty when missing, but this one
                // stays null when the centre has no SOC address.
                contratoTrabajo.DomicilioSocialCentroTrabajo = domicilioCentro != null
                                                                         ? domicilioCentro.NombreVia
                                                                         : null;

                // All three accounts are read with the same two false flags and differ only by
                // account type. GetDatosEmpresa later prefixes Ccc with the regime code and pads
                // it to 15 characters, so whichever of the three accounts ends up in Ccc after the
                // overrides below is what the XML reports.
                contratoTrabajo.Ccc =
                    centroTrabajador.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(
                        TipoCuentaCotizacionEnum.General, false, false);
                contratoTrabajo.CccFormacion =
                                centroTrabajador.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(
                        TipoCuentaCotizacionEnum.Formacion, false, false);
                contratoTrabajo.CccDirectivos =
                                centroTrabajador.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(
                        TipoCuentaCotizacionEnum.Directivos, false, false);
                // A condition counts only when it exists and IsApplied is true; a null IsApplied
                // counts as false.
                contratoTrabajo.TrabajadorParticipanteProgramaFormacion = condicionProgramaFormacion != null && condicionProgramaFormacion.IsApplied.HasValue ? condicionProgramaFormacion.IsApplied.Value : false;
                contratoTrabajo.TrabajadorEsDirectivo = condicionDirectivo != null && condicionDirectivo.IsApplied.HasValue ? condicionDirectivo.IsApplied.Value : false;
                // Only the first CNAE code of the centre is used as the economic activity. With
                // none, ActividadEconomica is null.
                var current = centroTrabajador.ConfiguracionSeguridadSocial.CodigosCnae.FirstOrDefault();
                // The directivo check comes after the training check, so a worker flagged as both
                // is assigned the executives' CCC.
                if(contratoTrabajo.TrabajadorParticipanteProgramaFormacion)
                    contratoTrabajo.Ccc = contratoTrabajo.CccFormacion;
                
                if(contratoTrabajo.TrabajadorEsDirectivo)
                    contratoTrabajo.Ccc = contratoTrabajo.CccDirectivos;

                // GetDatosEmpresa left-pads the regime's Social Security code to four characters
                // and places it in front of the account code, so Regimen must not be null when XML
                // is generated from this DTO.
                contratoTrabajo.Regimen =
                    centroTrabajador.ConfiguracionSeguridadSocial.RegimenLaboral.ProjectedAs
                        <RegimenDto>(
                            TypeAdapter);
                contratoTrabajo.ActividadEconomica = current != null ? current.ProjectedAs<LineaCodigoCNAEDto>() : null;


                // When the NIF is neither a valid DNI nor a NIE, TipoDocumento keeps its default.
                if (trabajador.NifCif.ValidateNIF())
                {
                    // The enum name becomes the prefix of IDENTIFICADORPFISICA in
                    // GetDatosTrabajador. A value that is valid as both a NIF and a NIE gets D,
                    // because the NIF check runs first.
                    contratoTrabajo.TipoDocumento = TipoDocumentoEnum.D;
                }
                else if (trabajador.NifCif.ValidateNIE())
                {
                    contratoTrabajo.TipoDocumento = TipoDocumentoEnum.E;
                }

                // Country of residence is always the country with code 724, whatever the worker's
                // address says.
                var espana = RepositoryFactory.GetAll<Pais>().Where(x => x.Codigo == 724).FirstOrDefault();
                // The worker-side representative fields come straight from the ficha
                // identification, with no fallback to the company or its centres.
                var nombreRepresentanteTrabajador = ficha.DatosIdentificacion.NombreRepresentante.Safe();
                var nifRepresentanteTrabajador = ficha.DatosIdentificacion.NifRepresentante.Safe();
                var cargoRepresentanteTrabajador = ficha.DatosIdentificacion.CargoRepresentante.Safe();
                // Residence municipality and province are null when the ficha has no address. The
                // municipality later feeds MUNICIPIO_RESIDENCIA, which is then null as well.
                var poblacionResidencia = ficha.DatosIdentificacion.Domicilio != null
                                              ? ficha.DatosIdentificacion.Domicilio.Poblacion
                                              : null;
                var nivelFormativo = ficha.DatosContrato.DatosContratoAfiliacion.NivelFormativo;

                var provinciaTrabajador = ficha.DatosIdentificacion.Domicilio != null
                                        ? ficha.DatosIdentificacion.Domicilio.Provincia
                                        : null;


                contratoTrabajo.DniNif = trabajador.NifCif;
                contratoTrabajo.NAF = trabajador.NAF;
                contratoTrabajo.Nombre = trabajador.Nombre;
                contratoTrabajo.PrimerApellido = trabajador.Apellido;
                contratoTrabajo.SegundoApellido = trabajador.SegundoApellido;
                contratoTrabajo.FechaNacimiento = trabajador.FechaNacimiento;
                // Nationality comes from the worker record rather than the ficha.
                // GetDatosTrabajador writes its code through SubstringPadLeftSafe with width
                // three.
                contratoTrabajo.Nacionalidad = trabajador.Nacionalidad.ProjectedAs<PaisDto>(TypeAdapter);
                contratoTrabajo.PaisResidencia = espana.ProjectedAs<PaisDto>(TypeAdapter);
                contratoTrabajo.NombreRepresentanteTrabajador = nombreRepresentanteTrabajador;
                contratoTrabajo.NifRepresentanteTrabajador = nifRepresentanteTrabajador;
                contratoTrabajo.CargoRepresentanteTrabajador = cargoRepresentanteTrabajador;
                contratoTrabajo.PoblacionResidencia = poblacionResidencia.ProjectedAs<PoblacionDto>(TypeAdapter);
                contratoTrabajo.Sexo = ficha.DatosIdentificacion.Sexo;
                // FechaAlta is the contract start used for both age calculations and for choosing
                // the holiday calendar below. The end date set on the next line may be replaced a
                // few steps later for conversion codes.
                contratoTrabajo.FechaInicioContrato = ficha.DatosContrato.FechaAlta;
                contratoTrabajo.FechaFinContrato = ficha.DatosContrato.FechaPrimerVencimientoContrato;
                contratoTrabajo.NivelFormativo = nivelFormativo.HasValue ? nivelFormativo.Value : (TipoNivelFormativo?)null;
                contratoTrabajo.CodigoCNO = ficha.DatosIdentificacion.CodigoCNO.ProjectedAs<CodigoCNODto>(TypeAdapter);
                // Without a master contract the code is 0. Zero matches none of the code lists in
                // the section builders, so every code-dependent flag stays null.
                contratoTrabajo.CodigoContrato = ficha.DatosContrato.Contrato != null ? ficha.DatosContrato.Contrato.Codigo : 0;

                // IsContratoTiempoParcial and ClausulasContrato.JornadaDeTrabajo both come from
                // ContratoTiempoParcial, so they always agree.
                contratoTrabajo.IsContratoTiempoParcial = ficha.DatosContrato.ContratoTiempoParcial;

                // The worker's address and province are projected whole for the contract document,
                // separately from the residence municipality used by the XML.
                contratoTrabajo.DomicilioTrabajador = ficha.DatosIdentificacion.Domicilio.ProjectedAs
                    <DomicilioDto>(
                        TypeAdapter);

                contratoTrabajo.ProvinciaTrabajador = provinciaTrabajador.ProjectedAs<ProvinciaDto>(TypeAdapter);

                // Tipo and Jornada are read through .Value, so a contract without them throws.
                // Contratos with no master contract leave both as null and the code as 0.
                var contratoTipo = ficha.DatosContrato.Contrato != null ? (TipoContratoMaestroEnum?)ficha.DatosContrato.Contrato.Tipo.Value : null;
                // This local copy equals CodigoContrato set above. The type rules and the end-date
                // switch below read it, and both values are 0 without a master contract.
                var codigoContrato = ficha.DatosContrato.Contrato != null ? ficha.DatosContrato.Contrato.Codigo : 0;

                // The substitution cause is read here but only mapped to CausaInterinidad inside
                // the master-type block below.
                var causaContrato = ficha.DatosContrato.DatosContratoAfiliacion.CausaContratoSustitucion;

                // The master type sets Temporal or Indefinido first. Codes 421 and 420 then
                // override it with Jubilacion and Sustitucion, so the code checks must stay after
                // the type check.
                if (contratoTipo.HasValue)
                {
                    // Formacion is grouped with Temporal. Any other master type leaves
                    // TipoContrato at its default unless code 421 or 420 applies below.
                    if (contratoTipo.Value == TipoContratoMaestroEnum.Temporal || contratoTipo.Value == TipoContratoMaestroEnum.Formacion)
                        contratoTrabajo.TipoContrato = TipoContratoEnum.TipoContratoEnum_Temporal;

                    else if (contratoTipo.Value == TipoContratoMaestroEnum.Indefinido)
                        contratoTrabajo.TipoContrato = TipoContratoEnum.Indefinido;

                    if (codigoContrato == 421)
                        contratoTrabajo.TipoContrato = TipoContratoEnum.Jubilacion;


                    if (codigoContrato == 420)
                        contratoTrabajo.TipoContrato = TipoContratoEnum.Sustitucion;

                    // The interinidad cause is only set when a master contract type exists. Causes
                    // not listed here leave CausaInterinidad at its default.
                    if (causaContrato.HasValue)
                        switch (causaContrato.Value)
                        {
                            case TipoCausaContratoSustitucion.VacantePuestoTrabajoProcesoSeleccionPromocion:
                                contratoTrabajo.CausaInterinidad = CausaInterinidadEnum.VacantePuestoTrabajoProcesoSeleccionPromocion;
                                break;
                            case TipoCausaContratoSustitucion.SustitucionTrabajadorPermisoEvasa:
                                contratoTrabajo.CausaInterinidad = CausaInterinidadEnum.SustitucionTrabajadorPermisoEvasa;
                                break;
                            case TipoCausaContratoSustitucion.IncorporacionTrabajadorReservaPuestoNoDerechoConservacion:
                                contratoTrabajo.CausaInterinidad = CausaInterinidadEnum.IncorporacionTrabajadorReservaPuestoNoDerechoConservacion;
                                break;
                            case TipoCausaContratoSustitucion.SustitucionTrabajadorRealizaFormacionPractica:
                                contratoTrabajo.CausaInterinidad = CausaInterinidadEnum.SustitucionTrabajadorRealizaFormacionPractica;
                                break;
                            case TipoCausaContratoSustitucion.TrabajadorRealizaPeriodoPruebaPuestoTrabajo:
                                contratoTrabajo.CausaInterinidad = CausaInterinidadEnum.TrabajadorRealizaPeriodoPruebaPuestoTrabajo;
                                break;
                        }
                }


                // Six of these nine codes, all except 189, 289 and 389, also get a bonus section
                // from GetDatosBonificacionTransformacion. For every one of them,
                // GetDatosGeneralesTransformacion reports the replaced end date as
                // FECHA_TERMINO_REAL.
                switch (codigoContrato)
                {
                    case 109:
                    case 139:
                    case 189:
                    case 209:
                    case 239:
                    case 289:
                    case 309:
                    case 339:
                    case 389:
                        // For these contract codes, the end date comes from the previous ficha's
                        // FechaBaja rather than this ficha's first expiry date. This assumes
                        // Fichas is ordered so that Count - 2 is the previous one. With a single
                        // ficha, the end date becomes null.
                        contratoTrabajo.FechaFinContrato = trabajador.Fichas != null && trabajador.Fichas.Count > 1 ? trabajador.Fichas[trabajador.Fichas.Count - 2].DatosContrato.FechaBaja : null;
                        break;
                }


                // A fresh clause object is created on every call and filled by the steps below.
                // GetColectivoDiscapacitados later reads its PorcentajeMinusvalia, so it must
                // exist before XML generation.
                contratoTrabajo.ClausulasContrato = new ClausulasContratoDto();

                var categoria = ficha.DatosIdentificacion.CategoriaConvenio != null
                                    ? ficha.DatosIdentificacion.CategoriaConvenio
                                    : null;

                var domicilioSocialCentro =
                    centroTrabajador.Domicilios.Where(
                        r => r.DomicilioSocial.Id == "SOC").FirstOrDefault();

                var jornadaContratotipo = ficha.DatosContrato.Contrato != null
                                              ? (JornadaContratoEnum?)ficha.DatosContrato.Contrato.Jornada.Value
                                              : null;

                // The collective agreement is projected for the clauses here, and the same
                // agreement supplies the annual hours further down.
                var convenioColectivo = ficha.DatosIdentificacion.ConvenioColectivo != null
                                            ? ficha.DatosIdentificacion.ConvenioColectivo
                                            : null;

                contratoTrabajo.ClausulasContrato.PuestoTrabajo = ficha.DatosIdentificacion.PuestoTrabajo;
                                                                         

                // The category is projected only when the ficha has one; otherwise the clause
                // category is null.
                contratoTrabajo.ClausulasContrato.Categoria = categoria != null
                                                                        ? (categoria.
                                                                                       ProjectedAs
                                                                                       <CategoriaDto>())
                                                                        : null;
                // The centre's SOC address is composed with ComponerDireccion into a single clause
                // address, or string.Empty when the centre has none.
                contratoTrabajo.ClausulasContrato.DireccionDomSocCentro = domicilioSocialCentro != null
                                                                                    ? domicilioSocialCentro.
                                                                                          ComponerDireccion(
                                                                                              )
                                                                                    : string.Empty;
                // A missing master contract counts as not fijo discontinuo.
                contratoTrabajo.ClausulasContrato.EsContratoFijoDiscontinuo = jornadaContratotipo.HasValue ? jornadaContratotipo.Value == JornadaContratoEnum.Discontinuo : false;
                contratoTrabajo.ClausulasContrato.ConvenioColectivo = convenioColectivo != null
                                                                                ? (convenioColectivo.
                                                                                               ProjectedAs
                                                                                               <ConvenioEmpresaDto>())
                                                                                : null;

                // The weekly hours are written with ToString's default format for the current
                // culture, so the decimal separator depends on the culture.
                contratoTrabajo.ClausulasContrato.JornadaEstimadaFijoDiscontinuo = ficha.DatosContrato.HorasTrabajoSemana.HasValue ?
                                    ficha.DatosContrato.HorasTrabajoSemana.Value.ToString() : string.Empty;

                // The unit text is "semanales" whenever weekly hours exist and empty otherwise.
                contratoTrabajo.ClausulasContrato.TipoJornadaEstimadaFijoDiscontinuo =
                    !string.IsNullOrEmpty(contratoTrabajo.ClausulasContrato.JornadaEstimadaFijoDiscontinuo)
                        ? "semanales"
                        : string.Empty;

                // "1" marks a full-time contract and "2" a part-time one.
                contratoTrabajo.ClausulasContrato.JornadaDeTrabajo = !ficha.DatosContrato.ContratoTiempoParcial
                                                                               ? "1"
                                                                               : "2";

                // The part-time unit is always hours, for full-time contracts too.
                contratoTrabajo.JornadaTiempoParcial = TipoJornadaTiempoParcialEnum.Horas;

                // The weekly hours are split into whole hours and leftover minutes. For example,
                // 37.5 would be expected to give 37 and 30, depending on the shown Truncate and
                // GetMinutes helpers.
                contratoTrabajo.JornadaTiempoParcialHoras = ficha.DatosContrato.HorasTrabajoSemana.HasValue ? Convert.ToInt32(ficha.DatosContrato.HorasTrabajoSemana.Value.Truncate()) : 0;

                contratoTrabajo.JornadaTiempoParcialMinutos = ficha.DatosContrato.HorasTrabajoSemana.HasValue ? Convert.ToInt32(ficha.DatosContrato.HorasTrabajoSemana.Value.GetMinutes()) : 0;

                // Math.Round to two places rounds a midpoint to the even digit by default, so
                // 37.125 becomes 37.12 rather than 37.13. Missing hours give 0.
                contratoTrabajo.ClausulasContrato.HorasJornadaCompleta = ficha.DatosContrato.HorasTrabajoSemana.HasValue ? Math.Round(ficha.DatosContrato.HorasTrabajoSemana.Value, 2) : 0;
                contratoTrabajo.ClausulasContrato.InicioJornadaCompleta = ficha.DatosContrato.InicioJornadaLaboral();
                contratoTrabajo.ClausulasContrato.FinjornadaCompleta = ficha.DatosContrato.FinJornadaLaboral();
                contratoTrabajo.ClausulasContrato.DistribucionJornadaTrabajo = ficha.DatosContrato.DiasDistribuccionJornadaTrabajo();
                // These clause copies hold the same whole hours and minutes as
                // JornadaTiempoParcialHoras and JornadaTiempoParcialMinutos above, so a change to
                // one calculation belongs in both.
                contratoTrabajo.ClausulasContrato.HorasTiempoParcial = ficha.DatosContrato.HorasTrabajoSemana.HasValue ? Convert.ToInt32(ficha.DatosContrato.HorasTrabajoSemana.
                                                                                     Value.
                                                                                     Truncate()) : 0;
                contratoTrabajo.ClausulasContrato.MinutosTiempoParcial = ficha.DatosContrato.HorasTrabajoSemana.HasValue ? Convert.ToInt32(ficha.DatosContrato.HorasTrabajoSemana.
                                                                                    Value.
                                                                                    GetMinutes()) : 0;
                // TipoJornada is "S" whenever weekly hours are present, whether or not the
                // contract is part time.
                contratoTrabajo.ClausulasContrato.TipoJornada = ficha.DatosContrato.HorasTrabajoSemana.HasValue
                                                                          ? "S"
                                                                          : string.Empty;
                // Zero or negative trial days give an empty string, so no trial period is printed.
                contratoTrabajo.ClausulasContrato.DiasPeriodoPrueba = ficha.DatosContrato.DiasPeriodoPrueba > 0 ? ficha.DatosContrato.DiasPeriodoPrueba.ToString() : string.Empty;
                contratoTrabajo.ClausulasContrato.DuracionContrato = ficha.DatosContrato.DuracionContratoMeses;
                // The "0.##" format drops trailing zeros. For example, 1200.50 becomes "1200.5"
                // and 1200 becomes "1200".
                contratoTrabajo.ClausulasContrato.RetribucionTotal = ficha.DatosConceptosSalariales.SalarioBrutoMensualEstimado.HasValue ?
                                                                           ficha.DatosConceptosSalariales.
                                                                           SalarioBrutoMensualEstimado.
                                                                           Value.ToString("0.##") : string.Empty;
                // The pay period text is always "mensual", matching the monthly gross estimate
                // used for RetribucionTotal.
                contratoTrabajo.ClausulasContrato.TipoRetribucionTotal = "mensual";
                // Annual hours come from the collective agreement and are 0 when the ficha has
                // none.
                contratoTrabajo.ClausulasContrato.HorasAnuales = ficha != null && ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.ConvenioColectivo != null
                                                                           ? ficha.DatosIdentificacion.ConvenioColectivo.
                                                                                 HorasTrabajoAnyo
                                                                           : 0;

                if (ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador != null)
                {
                    foreach (
                        var conceptoSalario in
                            ficha.DatosConceptosSalariales.
                            ConceptosSalarialesTrabajador)
                    {
                        // Concept descriptions are concatenated with three-space separators. The
                        // field starts null and so gets no leading separator.
                        contratoTrabajo.ClausulasContrato.ConceptosSalariales +=
                            conceptoSalario.ConceptoSalarialMaestro.Descripcion + "   ";
                    }
                }

                // When PagasExtra is null the field keeps its initial value. Otherwise each
                // prorated payment name is appended followed by three spaces, so payments "A" and
                // "B" give "A   B   " with a trailing separator.
                if (ficha.PagasExtra != null)
                {
                    // Only extra payments that are prorated are listed.
                    foreach (var pagaExtra in ficha.PagasExtra.Where(x => x.DistribucionPagasExtraTrabajadorOrCentro == DistribucionPagasExtra.AbonarMesAMes))
                    {
                        contratoTrabajo.ClausulasContrato.PagasExtrasDistribuidas += pagaExtra.Nombre + "   ";
                    }
                }

                // An explicit holiday count on the ficha wins. Otherwise, the centre calendar
                // covering the contract start date supplies the count. If no calendar matches, the
                // field is left unset.
                if (ficha.DatosContrato.DiasVacacionesAnuales.HasValue && ficha.DatosContrato.DiasVacacionesAnuales.Value > 0)
                        contratoTrabajo.ClausulasContrato.DiasVacacionesAnuales = ficha.DatosContrato.DiasVacacionesAnuales.Value.ToString() + " días naturales";
                else if (centroTrabajador.DatosCalendarios != null && contratoTrabajo.FechaInicioContrato != null)
                {
                    // The calendar of the year the contract starts in.
                    var datosCalendario = centroTrabajador.DatosCalendarios.Where(r => r.Ejercicio == contratoTrabajo.FechaInicioContrato.Value.Year).FirstOrDefault();
                    if (datosCalendario != null)
                    {
                        // A calendar with any other holiday type also leaves the field unset.
                        if (datosCalendario.TipoDiasVacaciones == TipoDiasVacaciones.DiasLaborables)
                        {
                            // Working-day holidays are scaled by the calendar coefficient and
                            // truncated to calendar days. For example, 22 working days × 1.4 =
                            // 30.8 gives "30 días naturales".
                            decimal coeficienteCalendario = (decimal)datosCalendario.Coeficiente;
                            contratoTrabajo.ClausulasContrato.DiasVacacionesAnuales = ((int)((decimal)datosCalendario.DiasVacaciones * coeficienteCalendario)).ToString() + " días naturales";
                        }
                        else if (datosCalendario.TipoDiasVacaciones == TipoDiasVacaciones.DiasNaturales)
                            contratoTrabajo.ClausulasContrato.DiasVacacionesAnuales = datosCalendario.DiasVacaciones.ToString() + " días naturales";
                    }

                }


                // Only a ConfiguracionSeguridadSocialGeneral can carry the
                // AyuntamientosFuncionarios flag; any other configuration type gives false.
                var unScripAyuntamientos =
                centroTrabajador.ConfiguracionSeguridadSocial is ConfiguracionSeguridadSocialGeneral ? ((ConfiguracionSeguridadSocialGeneral)centroTrabajador.ConfiguracionSeguridadSocial).AyuntamientosFuncionarios : false;
                // Email, phone and fax come from the centre's SOC address and stay null when there
                // is none, unlike the address text fields above, which become string.Empty.
                var email = centroTrabajador.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC").Select(r => r.Email)
                                    .FirstOrDefault();
                var telf = centroTrabajador.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC").Select(r => r.Telefono)
                                    .FirstOrDefault();
                var fax = centroTrabajador.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC").Select(r => r.Fax)
                                    .FirstOrDefault();
                // ContratoRelevo is "S" or "N". The same affiliation flag later decides whether
                // TipoTrabajadorRelevado is set at all.
                contratoTrabajo.ClausulasContrato.ContratoRelevo = ficha.DatosContrato.DatosContratoAfiliacion.ContratoDeRelevo ? "S" : "N";
                // The agricultural programme flag is copied unchanged from the affiliation data.
                contratoTrabajo.ClausulasContrato.TrabajadorAmparoProgramasFomentoEmpleoAgrario = ficha.DatosContrato.DatosContratoAfiliacion.TrabajadorAmparoProgramasFomentoEmpleoAgrario;
                contratoTrabajo.ClausulasContrato.AyuntamientosFuncionarios = unScripAyuntamientos;
                contratoTrabajo.ClausulasContrato.Email = email;
                contratoTrabajo.ClausulasContrato.Telefono = telf;
                contratoTrabajo.ClausulasContrato.Fax = fax;

                if (ficha.DatosContrato.DatosContratoAfiliacion.NAFTrabajadorSustituido != null)
                {
                    // This lookup matches on NAF only. If several workers share a NAF, the first
                    // one returned is used.
                    var trabajadorRelevado = RepositoryFactory.GetAll<Trabajador>(x => x.Fichas).
                            Where(
                                x =>
                                x.NAF ==
                                ficha.DatosContrato.DatosContratoAfiliacion.NAFTrabajadorSustituido).
                            FirstOrDefault();

                    // When no worker has that NAF, the replaced-worker fields are not filled and
                    // keep their defaults.
                    if (trabajadorRelevado != null)
                    {
                        contratoTrabajo.NombreTrabajadorRelevado = trabajadorRelevado.Nombre;
                        contratoTrabajo.PrimerApellidoTrabajadorRelevado = trabajadorRelevado.Apellido;
                        contratoTrabajo.SegundoApellidoTrabajadorRelevado = trabajadorRelevado.SegundoApellido;
                        // Replaced-worker dates in the clauses use dd/MM/yyyy, unlike the yyyyMMdd
                        // format of the XML sections. The slash is replaced by the current
                        // culture's date separator.
                        contratoTrabajo.ClausulasContrato.FechaNacimientoTrabajadorSustituido =
                            trabajadorRelevado.FechaNacimiento.HasValue
                                ? trabajadorRelevado.FechaNacimiento.Value.ToString("dd/MM/yyyy")
                                : string.Empty;
                        contratoTrabajo.ClausulasContrato.NifNieTrabajadorSustituido =
                            trabajadorRelevado.NifCif;

                        // The replaced worker's data comes from their highest-numbered ficha that
                        // has an end date, which is taken as their last finished contract. Fichas
                        // still open are ignored.
                        var fichaVieja = trabajadorRelevado.Fichas
                            .Where(f => f.DatosContrato.FechaBaja.HasValue)
                            .OrderByDescending(x => x.Numero)
                            .Select(
                                f =>
                                new
                                    {
                                    CentroActual = f.DatosIdentificacion.CentroTrabajo.Domicilios.Where(x => x.DomicilioSocial.Id == 
                                            "SOC").FirstOrDefault(),
                                    f.DatosIdentificacion.PuestoTrabajo,
                                    CategoriaConvenio = f.DatosIdentificacion.CategoriaConvenio != null ? f.DatosIdentificacion.CategoriaConvenio.Descripcion : string.Empty,
                                    Reduccion = f.DatosContrato.CoeficienteTiempoParcial.HasValue ? (100 - (f.DatosContrato.CoeficienteTiempoParcial.Value / 10)).ToString() : string.Empty,
                                    f.DatosContrato.FechaAlta,
                                    f.DatosContrato.FechaBaja,
                                    f.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo,
                                    f.DatosContrato.DatosContratoAfiliacion.FechaRegistroContrato
                                    }).FirstOrDefault();
                        if (fichaVieja != null)
                        {
                            // CentroActual is the SOC address of the centre recorded on that old
                            // ficha, so the printed address is the replaced worker's centre at
                            // that time, not this worker's centre.
                            var domicilioCentroAntiguo = fichaVieja.CentroActual;
                            contratoTrabajo.ClausulasContrato.DireccionCentroTrabajadorSustituido =
                                domicilioCentroAntiguo != null
                                    ? domicilioCentroAntiguo.ComponerDireccion()
                                    : string.Empty;

                            // The job position and agreement category come from the old ficha. The
                            // category is empty when that ficha had none.
                            contratoTrabajo.ClausulasContrato.PuestoTrabajoTrabajadorSustituido =
                                fichaVieja.PuestoTrabajo;

                            contratoTrabajo.ClausulasContrato.CategoriaTrabajadorSustituido =
                                fichaVieja.CategoriaConvenio;

                            // Reduccion is computed as text: 100 minus the per-thousand part-time
                            // coefficient divided by ten. For example, a coefficient of 250 gives
                            // "75", and a missing coefficient gives an empty string.
                            contratoTrabajo.ClausulasContrato.ReduccionJornadaTrabajadorSustituido =
                                fichaVieja.Reduccion;

                            contratoTrabajo.ClausulasContrato.FechaAltaTrabajadorSustituido =
                                fichaVieja.FechaAlta.HasValue
                                    ? fichaVieja.FechaAlta.Value.ToString("dd/MM/yyyy")
                                    : string.Empty;

                            contratoTrabajo.ClausulasContrato.FechaBajaTrabajadorSustituido =
                                fichaVieja.FechaBaja.HasValue
                                    ? fichaVieja.FechaBaja.Value.ToString("dd/MM/yyyy")
                                    : string.Empty;

                            // This is the employment office of the replaced worker's old ficha, or
                            // empty when it had none.
                            contratoTrabajo.ClausulasContrato.ServicioPublicoEmpleoTrabajadorSustituido =
                                fichaVieja.OficinaEmpleo != null
                                    ? fichaVieja.OficinaEmpleo.OficinaEmpleo
                                    : string.Empty;

                            contratoTrabajo.ClausulasContrato.FechaRegistroContratoTrabajadorSustituido =
                            fichaVieja.FechaRegistroContrato.HasValue
                                ? fichaVieja.
                                      FechaRegistroContrato.Value.ToString("dd/MM/yyyy")
                                : string.Empty;
                        }
                    }
                }

                // The clause office is always the centre's configured office. OficinaEmpleo
                // further down prefers the ficha's office and only falls back to this one.
                contratoTrabajo.ClausulasContrato.ServicioPublicoEmpleo = centroTrabajador.ConfiguracionSeguridadSocial.
                                                                                    OficinaInem != null
                                                                                    ? (centroTrabajador.
                                                                                       ConfiguracionSeguridadSocial.
                                                                                       OficinaInem.OficinaEmpleo)
                                                                                    : string.Empty;

                // Bonificaciones is enumerated unconditionally, so a null collection throws, even
                // though the later null check exists.
                contratoTrabajo.ClausulasContrato.Bonificaciones = ficha.DatosContrato.Bonificaciones.ToList().Select(x => x.Bonificacion.Codigo).ToList();

                // This percentage feeds both the bonus 61 check below and the disability group
                // chosen in GetColectivoDiscapacitados.
                contratoTrabajo.ClausulasContrato.PorcentajeMinusvalia = ficha.DatosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador;

                // The special-character situation is copied separately from the general
                // unemployment situation that drives the later steps.
                contratoTrabajo.ClausulasContrato.RelacionLaboralCaracterEspecial =
                    ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial;

                // The unemployment situation drives three later steps in order: the
                // reduction-group switch, the replaced-worker type and the centre contract lookup
                // for clauses.
                contratoTrabajo.ClausulasContrato.SituacionDesempleado = ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacion;
                // This is true whenever the beneficiary flag has any value, including false.
                contratoTrabajo.GarantiaJuvenil = ficha.DatosContrato.DatosContratoAfiliacion.BeneficiarioSistemaNacionalGarantiaJuvenil.HasValue;

                #region Conversion desde Situacion Desempleado a Colectivo Reduccion Cuotas
                // Only the under-represented women and deprivation-of-liberty situations map to a
                // reduction group. Every other case leaves ColectivoReduccionCuotas untouched, and
                // both group fields are kept equal.
                switch (contratoTrabajo.ClausulasContrato.SituacionDesempleado)
                {
                    case TipoSituacionDesempleoContratacion.DerivadoContratacionIndefinidaAgenciaColocacion:
                        break;
                    case TipoSituacionDesempleoContratacion.EmpleoCarácterGeneral:
                        break;
                    case TipoSituacionDesempleoContratacion.Inscrito:
                        break;
                    case TipoSituacionDesempleoContratacion.InscritoDesempleadoServiciosPublicosEmpleo:
                        break;
                    case TipoSituacionDesempleoContratacion.Moratoria:
                        break;
                    case TipoSituacionDesempleoContratacion.MujeresSubrepresentadasSectoresProfesionalesEmpleo:
                        contratoTrabajo.ColectivoReduccionCuotas = TipoColectivoReduccionCuotasEnum.SectoresProfesionalesEmpleo;
                        contratoTrabajo.ColectivoReduccionCuotasLey42013 = contratoTrabajo.ColectivoReduccionCuotas;
                        break;
                    case TipoSituacionDesempleoContratacion.PersonaPrivacionLibertadReinsercionSocialPES:
                        contratoTrabajo.ColectivoReduccionCuotas = TipoColectivoReduccionCuotasEnum.PrivacionLibertadReinsercionSocialPES;
                        contratoTrabajo.ColectivoReduccionCuotasLey42013 = contratoTrabajo.ColectivoReduccionCuotas;
                        break;
                    case TipoSituacionDesempleoContratacion.PersonaPrivacionLibertadReinsercionSocial:
                        contratoTrabajo.ColectivoReduccionCuotas = TipoColectivoReduccionCuotasEnum.PrivacionLibertadReinsercionSocial;
                        contratoTrabajo.ColectivoReduccionCuotasLey42013 = contratoTrabajo.ColectivoReduccionCuotas;
                        break;
                    case TipoSituacionDesempleoContratacion.DesempleoOrinToral:
                        break;
                    case TipoSituacionDesempleoContratacion.MujeresSubrepresentadasSectoresProfesionalesEmpleoEmpresasInclusion:
                        contratoTrabajo.ColectivoReduccionCuotas = TipoColectivoReduccionCuotasEnum.SectoresProfesionalesEmpleoEmpresasInclusion;
                        contratoTrabajo.ColectivoReduccionCuotasLey42013 = contratoTrabajo.ColectivoReduccionCuotas;
                        break;
                    case TipoSituacionDesempleoContratacion.VictimasViolenciaGeneroPES:
                        break;
                    case TipoSituacionDesempleoContratacion.NoDesempleadoRelevoAnterior01012021:
                        break;
                    case TipoSituacionDesempleoContratacion.DesempleadoRelevoPosterior01012021:
                        break;
                    default:
                        break;
                }
                #endregion

                #region Tipo Trabajador Relevado
                // A relay contract classifies the replaced worker as unemployed only for the
                // listed situations. Any other value, including none, counts as an active worker.
                if(ficha.DatosContrato.DatosContratoAfiliacion.ContratoDeRelevo)
                { 
                    // EmpleoPorCuentaAjena45Anyos counts as unemployed here, even though the
                    // reduction switch above gives it no group.
                    if(contratoTrabajo.ClausulasContrato.SituacionDesempleado == TipoSituacionDesempleoContratacion.Inscrito ||
                        contratoTrabajo.ClausulasContrato.SituacionDesempleado == TipoSituacionDesempleoContratacion.InscritoDesempleadoServiciosPublicosEmpleo ||
                        contratoTrabajo.ClausulasContrato.SituacionDesempleado == TipoSituacionDesempleoContratacion.EmpleoPorCuentaAjena45Anyos ||
                        contratoTrabajo.ClausulasContrato.SituacionDesempleado == TipoSituacionDesempleoContratacion.DesempleoOrinToral ||
                        contratoTrabajo.ClausulasContrato.SituacionDesempleado == TipoSituacionDesempleoContratacion.DesempleadoRelevoPosterior01012021
                        )
                        contratoTrabajo.TipoTrabajadorRelevado = TipoTrabajadorRelevadoEnum.TipoTrabajadorEnum_Demandante;
                    else
                        contratoTrabajo.TipoTrabajadorRelevado = TipoTrabajadorRelevadoEnum.TipoTrabajadorEnum_ConContrato;
                }
                #endregion
                #region Garantía Juvenil
                // This runs after the unemployment-situation switch, so Garantía Juvenil overrides
                // any reduction group chosen there.
                if(contratoTrabajo.GarantiaJuvenil)
                {
                    contratoTrabajo.ColectivoReduccionCuotas = TipoColectivoReduccionCuotasEnum.GarantiaJuvenil;
                    contratoTrabajo.ColectivoReduccionCuotasLey42013 = contratoTrabajo.ColectivoReduccionCuotas;
                }
                #endregion

                // CoeficienteTiempoParcial is read as per-thousand. For example, 500 gives 100 -
                // 50 = 50. A missing coefficient gives 0.
                contratoTrabajo.PorcentajeReduccionCuotas = ficha.DatosContrato.CoeficienteTiempoParcial.HasValue ? (100 - (ficha.DatosContrato.CoeficienteTiempoParcial.Value / 10)) : 0;


                #region Bonificaciones
                if (contratoTrabajo.ClausulasContrato.Bonificaciones != null)
                {
                    // The && binds tighter than ||. The 100% reduction therefore applies to any
                    // contract with bonus 370 or 344, but to 409 only under Garantía Juvenil.
                    if (contratoTrabajo.ClausulasContrato.Bonificaciones.Contains(370) || contratoTrabajo.ClausulasContrato.Bonificaciones.Contains(344)
                        || contratoTrabajo.ClausulasContrato.Bonificaciones.Contains(409) && contratoTrabajo.GarantiaJuvenil)
                    {
                        contratoTrabajo.TipoPorcentajeReduccionCuotas = TipoPorcentajeReduccionCuotasEnum.TipoPorcentajeReduccionCuotasEnum_100;
                        contratoTrabajo.TipoPorcentajeReduccionCuotas42013 = contratoTrabajo.TipoPorcentajeReduccionCuotas;
                    }
                    // This check runs after the 100% check and overwrites it. A contract carrying
                    // both sets of codes ends up at 75%.
                    if (contratoTrabajo.ClausulasContrato.Bonificaciones.Contains(371) || contratoTrabajo.ClausulasContrato.Bonificaciones.Contains(343)
                            || contratoTrabajo.ClausulasContrato.Bonificaciones.Contains(408) && contratoTrabajo.GarantiaJuvenil)
                    {
                        contratoTrabajo.TipoPorcentajeReduccionCuotas = TipoPorcentajeReduccionCuotasEnum.TipoPorcentajeReduccionCuotasEnum_75;
                        contratoTrabajo.TipoPorcentajeReduccionCuotas42013 = contratoTrabajo.TipoPorcentajeReduccionCuotas;
                    }
                    // This only sets the general type. The Ley 4/2013 type keeps whatever the
                    // earlier checks gave it. It also overrides both earlier checks when the
                    // disability percentage is at least 33.
                    if (contratoTrabajo.ClausulasContrato.Bonificaciones.Contains(61) && contratoTrabajo.ClausulasContrato.PorcentajeMinusvalia >= 33)
                    {
                        contratoTrabajo.TipoPorcentajeReduccionCuotas = TipoPorcentajeReduccionCuotasEnum.TipoPorcentajeReduccionCuotasEnum_50;
                    }
                }
                #endregion

                // The ficha's employment office is captured here for
                // ServicioPublicoEmpleoTrabajador below.
                var oficinaEmpleo = ficha.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo;

                // The result is true only when the employing company has exactly one worker on
                // record, which is taken to mean this worker is its first hire. Zero or several
                // workers give false.
                contratoTrabajo.ClausulasContrato.EsPrimerTrabajadorContratado = RepositoryFactory.GetAll<Trabajador>().Where(x => x.EmpresaId == empresaLaboral.Id).Count() == 1;

                var year = 0;
                if (contratoTrabajo.FechaNacimiento.HasValue)
                {
                    // The age in whole years at the contract start is computed by subtracting the
                    // birth ticks from the start date, then taking Year - 1, because DateTime
                    // years start at 1. For example, born 2000-06-01 and starting 2025-05-31 gives
                    // 24; starting 2025-06-01 gives 25. FechaInicioContrato must have a value
                    // here.
                    year = (contratoTrabajo.FechaInicioContrato.Value.AddTicks(-contratoTrabajo.FechaNacimiento.Value.Ticks)).Year - 1;
                }
                else
                    throw new Exception("El trabajador " + trabajador.ToString() + " no tiene fecha de nacimiento, por favor rellénela en la ventana del trabajador");

                // This is true only for a first hire whose computed age is below 30.
                contratoTrabajo.ApoyoEmprendedoresPrimerContrato = contratoTrabajo.ClausulasContrato.EsPrimerTrabajadorContratado && year < 30;

                // The social-exclusion situation is copied without change.
                contratoTrabajo.ClausulasContrato.TipoExclusionSocialVictimas = ficha.DatosContrato.DatosContratoAfiliacion.TrabajadorEnSituacionExclusionsocial;

                // This is an empty string when the ficha names no office.
                contratoTrabajo.ClausulasContrato.ServicioPublicoEmpleoTrabajador = oficinaEmpleo != null
                                                                                              ? oficinaEmpleo.
                                                                                                    OficinaEmpleo
                                                                                              : string.Empty;
                // The registration date and number are copied as stored, with no fallback to the
                // centre.
                contratoTrabajo.ClausulasContrato.FechaRegistroContratoTrabajador =
                    ficha.DatosContrato.DatosContratoAfiliacion.
                        FechaRegistroContrato;
                contratoTrabajo.ClausulasContrato.NumeroRegistroContratoTrabajador =
                    ficha.DatosContrato.DatosContratoAfiliacion.
                        NumeroRegistroContrato;
                // All of the "FichaAnterior" fields read the second-to-last entry of Fichas, so
                // with zero or one ficha they fall back to empty or null. Here a previous ficha
                // without Contrato also gives empty.
                contratoTrabajo.ClausulasContrato.ContratoFichaAnterior = trabajador.Fichas != null && trabajador.Fichas.Count > 1
                                                                                    && trabajador.Fichas[trabajador.Fichas.Count - 2].DatosContrato.Contrato != null
                                                                                    ? trabajador.Fichas[trabajador.Fichas.Count - 2].
                                                                                          DatosContrato.Contrato.
                                                                                          ToString()
                                                                                    : string.Empty;
                // With fewer than two fichas this is null rather than empty, because the field
                // holds a date.
                contratoTrabajo.ClausulasContrato.FechaAltaFichaAnterior = trabajador.Fichas != null && trabajador.Fichas.Count > 1
                                                                                     ? trabajador.Fichas[trabajador.Fichas.Count - 2].
                                                                                           DatosContrato.FechaAlta
                                                                                     : null;
                // This is empty when there is no previous ficha or that ficha has no office;
                // otherwise it is that office's name.
                contratoTrabajo.ClausulasContrato.ServicioPublicoEmpleoTrabajadorFichaAnterior = trabajador.Fichas != null &&
                                                                                                           trabajador.Fichas.
                                                                                                               Count > 1 &&
                                                                                                           trabajador.Fichas[
                                                                                                               trabajador.
                                                                                                                   Fichas.
                                                                                                                   Count - 2].DatosContrato.
                                                                                                               DatosContratoAfiliacion.
                                                                                                               OficinaEmpleo !=
                                                                                                           null
                                                                                                               ? trabajador.Fichas[trabajador.
                                                                                                                                     Fichas.
                                                                                                                                     Count - 2].DatosContrato.
                                                                                                                     DatosContratoAfiliacion.
                                                                                                                     OficinaEmpleo.OficinaEmpleo.
                                                                                                                     ToString()
                                                                                                               : string.Empty;
                contratoTrabajo.ClausulasContrato.FechaRegistroContratoTrabajadorFichaAnterior = trabajador.Fichas != null && trabajador.Fichas.Count > 1
                                                                                                           ? trabajador.Fichas[
                                                                                                               trabajador.Fichas.Count - 2]
                                                                                                                 .DatosContrato
                                                                                                                 .DatosContratoAfiliacion.
                                                                                                                 FechaRegistroContrato
                                                                                                           : null;

                // This is an empty string without a previous ficha; otherwise it is the previous
                // registration number as stored.
                contratoTrabajo.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior = trabajador.Fichas != null && trabajador.Fichas.Count > 1
                                                                                                           ? trabajador.Fichas[trabajador.Fichas.Count - 2].DatosContrato.DatosContratoAfiliacion.NumeroRegistroContrato
                                                                                                           : string.Empty;

                contratoTrabajo.ClausulasContrato.NombreObra = ficha.DatosContrato.DatosContratoAfiliacion.
                                                                         NombreObra;
                contratoTrabajo.ClausulasContrato.DireccionObra = ficha.DatosContrato.DatosContratoAfiliacion.
                                                                            DireccionObra;
                // FechaRegistro and NumeroRegistroContrato repeat values already placed in the
                // clauses, this time for the top-level DTO fields.
                if (ficha != null && ficha.DatosContrato != null && ficha.DatosContrato.DatosContratoAfiliacion != null)
                {
                    contratoTrabajo.FechaRegistro = ficha.DatosContrato.DatosContratoAfiliacion.FechaRegistroContrato;
                    // A null or empty ficha office name both trigger the centre fallback below,
                    // because the check uses IsNullOrEmpty after Safe.
                    contratoTrabajo.OficinaEmpleo = ficha.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo != null ? ficha.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo.OficinaEmpleo.Safe() : string.Empty;
                    // If the ficha has no employment office, the office configured on the worker's
                    // centre is used instead.
                    if (string.IsNullOrEmpty(contratoTrabajo.OficinaEmpleo))
                    {
                        contratoTrabajo.OficinaEmpleo = centroTrabajador != null && centroTrabajador.ConfiguracionSeguridadSocial != null && centroTrabajador.ConfiguracionSeguridadSocial.OficinaInem != null
                            ? centroTrabajador.ConfiguracionSeguridadSocial.OficinaInem.OficinaEmpleo.Safe()
                            : string.Empty;
                    }
                    contratoTrabajo.NumeroRegistroContrato = ficha.DatosContrato.DatosContratoAfiliacion.NumeroRegistroContrato;
                }

                // The master contract is looked up again from the repository by code instead of
                // using ficha.DatosContrato.Contrato. A code of 0 only finds a master whose code
                // is 0.
                var contratoMaestro =
                    RepositoryFactory.GetAll<Domain.Entities.Maestros.Contrato>().Where(
                        x => x.Codigo == contratoTrabajo.CodigoContrato).FirstOrDefault();

                // Keys are clause Ids and values are the finished numbered text, or an empty
                // string for a clause switched off.
                var clausulas = new Dictionary<int, string>();
                // The counter only advances for applied clauses, so the printed numbers stay
                // consecutive. For example, with clauses A (applied), B (not applied) and C
                // (applied), the output is "1. A" and "2. C".
                int count = 1;

                if (ficha != null && ficha.DatosContrato != null && ficha.DatosContrato.ClausulasTrabajador != null)
                {
                    // Clause numbering is shared across three sources in this order: the worker's
                    // own clauses, then the centre's contract clauses, then the master contract
                    // clauses. The first source to list a clause Id claims it, so a later source
                    // cannot re-add or re-number it. Reordering these loops changes both which
                    // text wins and the numbers printed.
                    foreach (var let in ficha.DatosContrato.ClausulasTrabajador.OrderBy(x => x.NumeroOrden))
                    {
                        if (!clausulas.ContainsKey(let.ClausulaContratoMaestro.Id))
                        {
                            if (let.IsApplied)
                            {
                                // Each entry reads "n. Titulo: Descripcion", for example "1. T: D"
                                // for the first applied clause.
                                clausulas.Add(let.ClausulaContratoMaestro.Id, count.ToString() + ". " + let.ClausulaContratoMaestro.Titulo + ": " + let.ClausulaContratoMaestro.Descripcion);
                                count++;
                            }
                            else
                            {
                                // A clause that is not applied is still recorded, with an empty
                                // text, so that lower-priority sources skip the same Id. This is
                                // how the worker's ficha can switch off a clause the centre or
                                // master contract would otherwise include.
                                clausulas.Add(let.ClausulaContratoMaestro.Id, string.Empty);
                            }
                        }
                    }
                }

                // This is the second clause source. It only adds Ids that the worker's own clauses
                // did not already claim.
                if (centroTrabajador != null && centroTrabajador.Contratos != null)
                {
                    // The centre contract is matched both on Id equal to the contract code and on
                    // ClaseContrato equal to the worker's unemployment situation. A worker with no
                    // situation set only matches a contract whose class has the same default
                    // value.
                    var contratoEmpresa = centroTrabajador.Contratos.Where(x => x.ContratoMaestro.Id == contratoTrabajo.CodigoContrato && x.ContratoMaestro.ClaseContrato == contratoTrabajo.ClausulasContrato.SituacionDesempleado).FirstOrDefault();
                    // Only the first matching centre contract is used. Without one, the centre
                    // adds no clauses.
                    if (contratoEmpresa != null && contratoEmpresa.ClausulasAsociadas != null)
                    {
                        foreach (var mov in contratoEmpresa.ClausulasAsociadas.OrderBy(x => x.NumeroOrden))
                        {
                            if (!clausulas.ContainsKey(mov.ClausulaContratoMaestro.Id))
                            {
                                if (mov.IsApplied)
                                {
                                    clausulas.Add(mov.ClausulaContratoMaestro.Id, count.ToString() + ". " + mov.ClausulaContratoMaestro.Titulo + ": " + mov.ClausulaContratoMaestro.Descripcion);
                                    count++;
                                }
                                else
                                {
                                    // A suppressed centre clause also stops the master contract
                                    // from adding the same Id later.
                                    clausulas.Add(mov.ClausulaContratoMaestro.Id, string.Empty);
                                }
                            }
                        }
                    }
                }

                if (contratoMaestro != null && contratoMaestro.Clausulas != null)
                {
                    // The master contract is keyed by the assigned clause Id, like the other two
                    // sources, so clauses already claimed there are detected.
                    foreach (var naf in contratoMaestro.Clausulas.OrderBy(x => x.ClausulaAsignada.Numero))
                    {
                        if (!clausulas.ContainsKey(naf.ClausulaAsignada.Id))
                        {
                            // Here IsApplied belongs to the assigned clause itself, whereas the
                            // earlier sources carry their own IsApplied on each worker or centre
                            // link.
                            if (naf.ClausulaAsignada.IsApplied)
                            {
                                clausulas.Add(naf.ClausulaAsignada.Id, count.ToString() + ". " + naf.ClausulaAsignada.Titulo + ": " + naf.ClausulaAsignada.Descripcion);
                                count++;
                            }
                            else
                            {
                                clausulas.Add(naf.ClausulaAsignada.Id, string.Empty);
                            }
                        }
                    }
                }
                // The text starts empty, so a contract with no applied clause ends with
                // ClausulasAdicionales as string.Empty.
                var clausulasAdicionales = string.Empty;
                // Dictionary enumeration order is not guaranteed by the contract, but the numbers
                // were fixed when each entry was added. Empty entries are placeholders for
                // suppressed clauses and are skipped here.
                foreach (var clau in clausulas)
                {
                    if (clau.Value != string.Empty)
                    {
                        // Each clause is followed by two Environment.NewLine sequences, so the
                        // final text ends with a blank line.
                        clausulasAdicionales += clau.Value + System.Environment.NewLine + System.Environment.NewLine;
                    }
                }
                contratoTrabajo.ClausulasAdicionales = clausulasAdicionales;
            }
            // The DTO is returned even when no clause or optional data was found. The only
            // exception this method raises on purpose is for a missing birth date.
            return contratoTrabajo;
        }
    }
}
