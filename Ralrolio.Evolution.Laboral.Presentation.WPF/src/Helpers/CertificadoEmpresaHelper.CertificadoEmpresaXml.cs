/*
 * Turns company certificate DTOs into an XML file and reads back the files received in reply.
 * GenerarCertificadoEmpresaXml groups the DTOs by company Id into Cuenta_cotizacion entries. Each
 * entry holds one company block, one representative block and a list of worker blocks, and the
 * whole Certificado_empresa is serialized to a file. The private Get helpers cut and pad the DTO
 * fields on the way. The two Leer methods decode a received file as ISO-8859-1 and deserialize it
 * into a reply or an HORAS schema. ProcesarRespuestaCertificadoEmpresaXml turns one reply
 * account's general errors into translated messages.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class CertificadoEmpresaHelper
    {
        /// <summary>
        /// Writes DTOs for any number of companies into one document at ruta. Every DTO needs a
        /// non-null Empresa, because Empresa.Id is read for grouping, and a non-null Representante,
        /// because GetRepresentante reads it.
        /// </summary>
        public void GenerarCertificadoEmpresaXml(
            IList<CertificadoEmpresaDto> datosList,
            String ruta)
        {
            var xmlPath = ruta;
            var ser = new XmlSerializer(typeof(Certificado_empresa));
            // The file is written as ISO-8859-1 and overwritten if it exists; the same encoding is
            // used when reading replies.
            var writer = new StreamWriter(xmlPath, false, System.Text.Encoding.GetEncoding("ISO-8859-1"));

            var xmlData = new Certificado_empresa();
            var cuentaCotizacionList = new List<CUENTA_COTIZACION_TYPE>();

            // One Cuenta_cotizacion per distinct company Id, in first-appearance order; an empty
            // list produces a file with an empty Cuenta_cotizacion array.
            foreach (var idEmpresa in datosList.Select(d => d.Empresa.Id).Distinct().ToList())
            {
                // For example, DTOs for companies 7, 3, 7 give two accounts: first 7 with two
                // workers, then 3 with one.
                var cuentaCotizacion = new CUENTA_COTIZACION_TYPE();
                var datosTrabajador = new List<TRABAJADOR_TYPE>();

                // Representative and company data are overwritten by each worker of the same
                // company, so the last DTO of that company supplies them.
                foreach (var d in datosList.Where(d => d.Empresa.Id == idEmpresa))
                {
                    cuentaCotizacion.Datos_Representante = GetRepresentante(d);
                    cuentaCotizacion.Datos_Empresa = GetEmpresa(d);
                    // One worker entry is added per DTO, so two DTOs for the same worker under one
                    // company give two entries.
                    var t = GetTrabajador(d);
                    datosTrabajador.Add(t);
                }
                cuentaCotizacion.Datos_Trabajador = datosTrabajador.ToArray();
                cuentaCotizacionList.Add(cuentaCotizacion);
            }
            xmlData.Cuenta_cotizacion = cuentaCotizacionList.ToArray();

            // The StreamWriter has already created or truncated the file, so an exception from any
            // Get helper before this point leaves an empty file at ruta.
            ser.Serialize(writer, xmlData);
            writer.Close();
        }

        /// <summary>
        /// The whole file is decoded by the StreamReader before the XmlReader sees it, so any
        /// encoding named in the XML declaration has no effect. Malformed or non-matching XML makes
        /// Deserialize throw InvalidOperationException, which is not caught here.
        /// </summary>
        public Respuesta_Certificado_empresa LeerRespuestaCertificadoEmpresaXml(String rutaFicheroRecibido)
        {
            // A null, empty or missing path raises FileNotFoundException with a translated message
            // rather than returning null.
            if (String.IsNullOrEmpty(rutaFicheroRecibido) || !File.Exists(rutaFicheroRecibido))
            {
                throw new FileNotFoundException(ResourceProviderFactory.TranslateLabelWithColon("ArchivoNoEncontrado"), rutaFicheroRecibido);
            }

            var xmlContent = String.Empty;
            Object respuestaObject = null;
            using (var sr = new StreamReader(rutaFicheroRecibido, System.Text.Encoding.GetEncoding("ISO-8859-1")))
            {
                xmlContent = sr.ReadToEnd();
                sr.Close();
                // An empty file yields null instead of a deserialization error.
                if (!String.IsNullOrEmpty(xmlContent))
                {
                    XmlSerializer x = new XmlSerializer(typeof(Respuesta_Certificado_empresa));
                    using (StringReader reader = new StringReader(xmlContent))
                    using (XmlReader r = XmlReader.Create(reader))
                    {
                        respuestaObject = x.Deserialize(r);
                    }
                }
            }

            if (respuestaObject != null)
            {
                return (Respuesta_Certificado_empresa)respuestaObject;
            }
            // Callers must handle null, returned for an empty file.
            return null;
        }

        /// <summary>
        /// Follows the same read path as LeerRespuestaCertificadoEmpresaXml, with the same
        /// missing-file exception, decoding and empty-file result, but deserializes the content as
        /// HORAS.
        /// </summary>
        public HORAS LeerEsquemaHorasComplementarias(String rutaFicheroRecibido)
        {
            if (String.IsNullOrEmpty(rutaFicheroRecibido) || !File.Exists(rutaFicheroRecibido))
            {
                throw new FileNotFoundException(ResourceProviderFactory.TranslateLabelWithColon("ArchivoNoEncontrado"), rutaFicheroRecibido);
            }

            var xmlContent = String.Empty;
            Object respuestaObject = null;
            using (var sr = new StreamReader(rutaFicheroRecibido, System.Text.Encoding.GetEncoding("ISO-8859-1")))
            {
                xmlContent = sr.ReadToEnd();
                sr.Close();
                if (!String.IsNullOrEmpty(xmlContent))
                {
                    XmlSerializer x = new XmlSerializer(typeof(HORAS));
                    using (StringReader reader = new StringReader(xmlContent))
                    using (XmlReader r = XmlReader.Create(reader))
                    {
                        respuestaObject = x.Deserialize(r);
                    }
                }
            }

            if (respuestaObject != null)
            {
                return (HORAS)respuestaObject;
            }
            // Null is returned when the hours file is empty.
            return null;
        }

        /// <summary>
        /// Works on a single account of a reply rather than the whole reply. It keeps the order of
        /// Errores_General and passes each entry through TranslateLabel.
        /// </summary>
        public IList<String> ProcesarRespuestaCertificadoEmpresaXml(
            RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacion respuestaCertificadoEmpresa)
        {
            var erroresRespuesta = new List<String>();
            // A null reply or one without general errors gives an empty list, never null.
            if (respuestaCertificadoEmpresa != null && respuestaCertificadoEmpresa.Errores_General != null)
            {
                foreach (var error in respuestaCertificadoEmpresa.Errores_General)
                {
                    var translatedError = error.TranslateLabel();
                    // Errors whose translation is empty are dropped from the list.
                    if (!String.IsNullOrEmpty(translatedError))
                    {
                        erroresRespuesta.Add(translatedError);
                    }
                }
            }

            return erroresRespuesta;
        }

        #region Auxiliar Serialize Methods

        private REPRESENTANTE_TYPE GetRepresentante(CertificadoEmpresaDto certificado)
        {
            // Fields are cut to fixed lengths: Nombre to 15, both surnames to 20 and Cargo to 40.
            // Names go through RemoveAccents but Cargo keeps its accents. Apellido2 and Cargo
            // become null rather than an empty string when nothing is left after cutting.
            return new REPRESENTANTE_TYPE
            {
                CIF_NIF = certificado.Representante.NifCif.SubstringPadLeftSafe(9, '0'),
                Nombre = certificado.Representante.Nombre.SubstringSafe(0, 15).RemoveAccents(),
                Apellido1 = certificado.Representante.Apellido1.SubstringSafe(0, 20).RemoveAccents(),
                Apellido2 = certificado.Representante.Apellido2.SubstringSafe(0, 20) != String.Empty ? certificado.Representante.Apellido2.SubstringSafe(0, 20).RemoveAccents() : null,
                Cargo = certificado.Representante.Cargo.SubstringSafe(0, 40) != String.Empty ? certificado.Representante.Cargo.SubstringSafe(0, 40) : null
            };
        }

        private EMPRESA_TYPE GetEmpresa(CertificadoEmpresaDto certificado)
        {
            // CCC is the regime code, left-padded with zeros to at least 4 characters, followed by
            // the company CCC and bounded by SubstringSafe(0, 15). For example, code 1 and CCC
            // 28123456789 give 000128123456789. Unlike GetDatosEmpresa for contracts, no final
            // padding to 15 is applied, so a shorter result stays short.
            return new EMPRESA_TYPE
            {
                CIF_NIF = certificado.Empresa.NifCif.SubstringPadLeftSafe(9, '0'),
                CCC = (certificado.Empresa.Regimen.CodigoSeguridadSocial.PadLeft(4, '0') + certificado.Empresa.CCC).SubstringSafe(0, 15)
            };
        }

        #endregion
    }
}
