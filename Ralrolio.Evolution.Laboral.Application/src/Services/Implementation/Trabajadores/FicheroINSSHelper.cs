/*
 * Builds the data blocks of a worker's Social Security file from a Trabajador and its Ficha: the
 * employer identification, the worker identifier, the home address and the address locality. Each
 * method creates a new DTO and cuts or pads text to set widths. No state is kept between calls, so
 * the methods can be called in any order.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public class FicheroINSSHelper
    {
        public EMPDto CrearIdentificadorEmpresa(Trabajador trabajador, Ficha ficha, DateTime? periodo)
        {
            var empDto = new EMPDto();

            empDto.RegimenSeguridadSocialCCC = trabajador.RegimenBases(ficha);
            empDto.CCC = trabajador.CccBases(ficha, periodo);
            empDto.TipoIdentificacionEmpresario = trabajador.Empresa.Empresa.GetTipoIdentificacion();
            empDto.NumeroIdentificacionEmpresario = trabajador.Empresa.Empresa.NifCif;

            // The principal regime is copied from the regime of the worker's bases, not looked up
            // separately.
            empDto.RegimenSeguridadSocialCCCPrincipal = empDto.RegimenSeguridadSocialCCC;
            var cccPrincipal = string.Empty;
            // With a period, the general contribution account is taken for that month's
            // first-to-last-day range; without one, the overload with flags true and false is used
            // instead.
            if (periodo.HasValue)
                cccPrincipal = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, periodo.Value.StartOfMonth(), periodo.Value.EndOfMonth(), true);
            else
                cccPrincipal = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, true, false);

            // When the lookup gives null or empty, the CCC from the worker's bases is reused.
            empDto.CCCPrincipal = !string.IsNullOrEmpty(cccPrincipal) ? cccPrincipal : empDto.CCC;

            return empDto;
        }

        public TRADto CrearTrabajador(Trabajador trabajador)
        {
            // A missing document type becomes one space; the nationality code is zero-padded to
            // three characters (34 becomes "034"), and a missing nationality becomes three spaces.
            return new TRADto
            {
                Naf = trabajador.NAF,
                TipoIdentificador = trabajador.TipoDocumento != null
                    ? trabajador.TipoDocumento.Codigo.Safe()
                    : string.Empty.PadRight(1),
                Alfaclave = trabajador.NifCif,
                Nacionalidad = trabajador.Nacionalidad != null
                    ? trabajador.Nacionalidad.Codigo.ToString().PadLeft(3, '0')
                    : string.Empty.PadLeft(3)
            };
        }

        public DOMDto CrearDomicilio(Ficha ficha, bool FDI = false)
        {
            var domDto = new DOMDto();
            // Street type stays null when absent, unlike the other address fields, which become
            // padded text.
            domDto.TipoVia = ficha.DatosIdentificacion.Domicilio.TipoVia != null
                ? ficha.DatosIdentificacion.Domicilio.TipoVia.GetCodigoSiltra().SubstringPadRightSafe(2)
                : null;
            domDto.NombreVia = ficha.DatosIdentificacion.Domicilio.NombreVia.Safe().SubstringSafe(0, 36);
            // Numero is zero-padded but never cut: "12" becomes "00012", while a six-character
            // value stays six long.
            domDto.Numero = ficha.DatosIdentificacion.Domicilio.Numero.Safe().PadLeft(5, '0');
            // Escalera, Piso and Puerta are cut and then space-padded to 2, 2 and 3 characters, so
            // "A" becomes "A ".
            domDto.Escalera = ficha.DatosIdentificacion.Domicilio.Escalera.Safe().SubstringSafe(0, 2).PadRight(2);
            domDto.Piso = ficha.DatosIdentificacion.Domicilio.Piso.Safe().SubstringSafe(0, 2).PadRight(2);
            domDto.Puerta = ficha.DatosIdentificacion.Domicilio.Puerta.Safe().SubstringSafe(0, 3).PadRight(3);

            domDto.MensajesSMS = null;

            // FDI selects a prefix of "000"; otherwise it is three spaces.
            if (FDI)
                domDto.PrefijoInternacionalPais = string.Empty.PadRight(3, '0');
            else
                domDto.PrefijoInternacionalPais = string.Empty.PadRight(3);
            return domDto;
        }

        internal LDDDto CrearLocalidadDomicilio(Trabajador trabajador, Ficha ficha)
        {
            // Postal code, locality and phone are cut but not padded; a missing province becomes
            // "00".
            return new LDDDto
            {
                CodigoPostal = ficha.DatosIdentificacion.Domicilio.CodigoPostal.Safe().SubstringSafe(0, 5),
                Localidad = ficha.DatosIdentificacion.Domicilio.Poblacion != null ? ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre.Safe().SubstringSafe(0, 40) : string.Empty,
                Provincia = ficha.DatosIdentificacion.Domicilio.Provincia != null ? ficha.DatosIdentificacion.Domicilio.Provincia.Codigo : string.Empty.PadLeft(2, '0'),         // Tabla de provincias
                Telefono = ficha.DatosIdentificacion.Domicilio.Movil.Safe().SubstringSafe(0, 10)
            };
        }

    }
}
