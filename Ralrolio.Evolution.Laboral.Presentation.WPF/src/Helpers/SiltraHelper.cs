/*
 * Builds an XML file that communicates bank details for a set of contribution-account centres and
 * writes it under a file name that does not yet exist. GenerarFicheroComunicacionDatosBancarios
 * first reserves the path through GetRutaFicheroSalida, which also returns the external reference
 * stored inside the document. It then maps each centre to one action and serialises the whole
 * communication in ISO-8859-1. The same reference appears in both the file name and the XML, so it
 * must be drawn before the document is filled.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Domain.XML.ComunicacionDatosBancarios;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    /// <summary>
    /// Holds no state; each call builds and writes its own file.
    /// </summary>
    internal class SiltraHelper
    {

        /// <summary>
        /// Returns the full path of the written file; each centre produces exactly one action, and
        /// every action shares the same action type.
        /// </summary>
        public string GenerarFicheroComunicacionDatosBancarios(IList<CentroComunicacionDatosBancariosDto> centros, AutorizadoSistemaRedDto autorizado, TipoComunicacionDatosBancariosEnum tipoComunicacion, string directorio)
        {
            // Generamos el nombre y el path del fichero
            ComunicacionDatosBancarios comunicacion = new ComunicacionDatosBancarios();
            string referenciaExterna = string.Empty;

            string nombreFichero = "DatosBancarios";
            string extension = ".xml";
            // The out reference must be the one used in the file name, so it is taken from here
            // and not generated again.
            var path = GetRutaFicheroSalida(directorio, nombreFichero, out referenciaExterna, extension);

            comunicacion.Autorizado = autorizado.ClaveAutorizacion;
            comunicacion.ReferenciaExterna = referenciaExterna;

            IList<AccionDatosBancarios> accionesDatosBancarios = new List<AccionDatosBancarios>();
            foreach (var centro in centros)
            {
                AccionDatosBancarios accionDatosBancarios = new AccionDatosBancarios();
                CtaCot ccc = new CtaCot();

                // Alimentamos el código de cuenta de cotización
                ccc.Regimen = centro.Regimen;
                // The account code is split by offset: for "281234567890", Provincia takes "28"
                // and Numero takes "123456789".
                ccc.Provincia = centro.CodigoCuentaCotizacion.SubstringSafe(0, 2);
                ccc.Numero = centro.CodigoCuentaCotizacion.SubstringSafe(2, 9);
                accionDatosBancarios.Ccc = ccc;

                // Alimentamos la comunicación como un movimiento de datos bancarios
                accionDatosBancarios.TipoMovimiento = TipoMovimiento.URSDatosBancarios;

                // Alimentamos el tipo de acción
                switch (tipoComunicacion)
                {
                    case TipoComunicacionDatosBancariosEnum.TipoComunicacionDatosBancariosEnum_AltaModificacion:
                        accionDatosBancarios.TipoAccion = TipoAccion.Item1;
                        break;
                    // Baja and any other enum value both fall to Item2, so only alta/modificación
                    // yields Item1.
                    case TipoComunicacionDatosBancariosEnum.TipoComunicacionDatosBancariosEnum_Baja:
                    default:
                        accionDatosBancarios.TipoAccion = TipoAccion.Item2;
                        break;
                }

                // Alimentamos los datos bancarios
                DatosBancarios datosBancarios = new DatosBancarios();
                datosBancarios.IBAN = centro.IBAN;

                Titular titular = new Titular();
                titular.NombreTitular = centro.RazonSocialPersona;

                Ipf ipfTitular = new Ipf();
                // This pattern is tried before the next one, so an identifier matching both gets
                // "1"; one matching neither gets "9".
                if (Regex.IsMatch(centro.NifCif, @"^[0-9]{1,8}[TRWAGMYFPDXBNJZSQVHLCKE]|[KLM][0-9]{1,7}[TRWAGMYFPDXBNJZSQVHLCKE]$"))
                {
                    ipfTitular.TipoIpf = "1";
                }
                else if (Regex.IsMatch(centro.NifCif, @"[X][0-9]{1,8}[TRWAGMYFPDXBNJZSQVHLCKE]|[XYZ][0-9]{1,7}[TRWAGMYFPDXBNJZSQVHLCKE]$"))
                {
                    ipfTitular.TipoIpf = "6";
                }
                else
                {
                    ipfTitular.TipoIpf = "9";
                }
                // Left-padded to ten characters, e.g. "B1234567" becomes "00B1234567"; longer
                // values are kept unchanged.
                ipfTitular.NumeroIpf = centro.NifCif.PadLeft(10, '0');
                titular.IpfTitular = ipfTitular;

                datosBancarios.Titular = titular;
                accionDatosBancarios.DatosBancarios = datosBancarios;

                accionesDatosBancarios.Add(accionDatosBancarios);
            }

            // With no centres the action array is left unset instead of being assigned an empty
            // array.
            if (accionesDatosBancarios.Count > 0)
            {
                comunicacion.AccionDatosBancarios = accionesDatosBancarios.ToArray();
            }

            XmlSerializer serializer = new XmlSerializer(typeof(ComunicacionDatosBancarios));

            TextWriter textWriter = new StreamWriter(path, false, Encoding.GetEncoding("ISO-8859-1"));

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            serializer.Serialize(textWriter, comunicacion, ns);
            // Close flushes the buffered XML to disk; without it the file could be left
            // incomplete.
            textWriter.Close();

            return path;
        }

        private string GetRutaFicheroSalida(string directorio, string nombreFichero, out string referenciaExterna, string extension)
        {
            string pathTemporal = string.Empty;
            do
            {
                referenciaExterna = GetReferenciaExterna();
                // Builds e.g. directorio\DatosBancarios_R1234567.xml; the loop draws a new
                // reference while a file with that name already exists.
                pathTemporal = String.Format("{0}\\{1}{2}{3}{4}", directorio, nombreFichero, "_", referenciaExterna, extension);
            }
            while (System.IO.File.Exists(pathTemporal));

            return pathTemporal;
        }

        /// <summary>
        /// Devuelve una referencia externa de 7 caracteres númericos.
        /// </summary>
        private string GetReferenciaExterna()
        {
            Int32 min = 1000000;
            Int32 max = 9999999;
            // Random.Next excludes max, so the number ranges from 1000000 to 9999998, always seven
            // digits, giving eight characters with the R prefix.
            return "R" + new Random().Next(min, max).ToString();
        }

    }
}
