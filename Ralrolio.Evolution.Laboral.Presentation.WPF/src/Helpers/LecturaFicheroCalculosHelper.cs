/*
 * Reads one SILTRA calculations response record from an XML reader, building on the bases-response
 * reader and adding an IFicheroSiltraService. LeerDatosDeFichero advances the caller's reader
 * until it has the CCC, the type, both period bounds and the amount, or until the input ends. It
 * then joins the two bounds into one period string through the reading service and returns every
 * value through ref parameters.
 */
using System;
using System.Xml;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class LecturaFicheroCalculosHelper : LecturaRespuestasFicheroBasesHelper
    {
        public LecturaFicheroCalculosHelper(IFicheroSiltraService ficheroSiltraService, ILecturaFicheroSiltraService lecturaFicheroSiltraService, IFicheroBasesService ficheroBasesService)
            : base(lecturaFicheroSiltraService, ficheroBasesService)
        {
            FicheroSiltraService = ficheroSiltraService;
        }

        public IFicheroSiltraService FicheroSiltraService { get; set; }

        /// <summary>
        /// Stops as soon as all five values are non-empty and leaves the reader just past the last
        /// one found. A ccc, tipo or importe passed in non-empty counts as found, though a matching
        /// element read before the stop still overwrites it.
        /// </summary>
        private void LeerDatosDeFichero(ref XmlReader reader, ref string ccc, ref string tipo, ref string periodo, ref string importe)
        {
            string periodoDesde = null;
            string periodoHasta = null;

            while ((reader.Read() && (string.IsNullOrEmpty(ccc) || string.IsNullOrEmpty(tipo) || string.IsNullOrEmpty(periodoDesde) || string.IsNullOrEmpty(periodoHasta) || string.IsNullOrEmpty(importe))))
            {
                if (reader.IsStartElement())
                {
                    // Element names are lower-cased, so matching ignores case.
                    switch (reader.Name.ToLower())
                    {
                        case "ccc":
                            ccc = ObtenerCcc(ref reader);
                            break;
                        case "periododesde":
                            periodoDesde = ObtenerPeriodo(ref reader, "periodo");
                            break;
                        case "periodohasta":
                            periodoHasta = ObtenerPeriodo(ref reader, "periodo");
                            break;
                        case "tipo":
                            // Steps onto the element's text node to read its trimmed value.
                            reader.Read();
                            tipo = reader.Value.Trim();
                            break;
                        case "calculosliquidacion":
                            importe = ObtenerImporte(ref reader);
                            break;
                    }
                }
            }

            // A bound whose element never appeared is passed as null.
            periodo = LecturaFicheroSiltraService.ComponerPeriodo(periodoDesde, periodoHasta);

        }

    }
}
