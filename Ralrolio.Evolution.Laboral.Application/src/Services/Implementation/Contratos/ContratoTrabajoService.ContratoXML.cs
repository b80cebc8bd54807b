/*
 * Writes a list of contract records to one XML file encoded as ISO-8859-1. Each record is routed
 * by its numeric contract code to the mapper method of the same number in this partial class. The
 * results are gathered into one list per code, and those lists are copied as arrays onto a single
 * CONTRATOS root. XmlSerializer then writes that root in one call. The file therefore groups
 * records by code instead of keeping the order of the input list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region CONTRATO

        /// <summary>
        ///     Genera datos de contratos de trabajo
        /// </summary>
        private void ContratoXML(IList<ContratoTrabajoDto> datosList, string ficheroSalida)
        {
            // The serializer is built for the root type CONTRATOS, so every per-code array set
            // further down ends up inside one document rather than in separate files.
            var serCONTRATO = new XmlSerializer(typeof(CONTRATOS));
            // With append set to false, any existing file at ficheroSalida is overwritten. The
            // writer is opened before any record is mapped, so the file is created or emptied even
            // when datosList is empty or a mapper throws partway through. The ISO-8859-1 encoding
            // decides the bytes written for accented characters.
            TextWriter writerCONTRATO = new StreamWriter(ficheroSalida, false, Encoding.GetEncoding("ISO-8859-1"));

            // This root object stays empty until the per-code arrays are assigned to it after the
            // loop.
            var CONTRATO = new CONTRATOS();

            // Each list collects the mapped elements for exactly one contract code. A new code
            // needs its own list, a case in the switch and an assignment to the root, or its
            // records never reach the file.
            IList<CONTRATO100TYPE> contrato100 = new List<CONTRATO100TYPE>();
            IList<CONTRATO130TYPE> contrato130 = new List<CONTRATO130TYPE>();
            IList<CONTRATO150TYPE> contrato150 = new List<CONTRATO150TYPE>();
            IList<CONTRATO200TYPE> contrato200 = new List<CONTRATO200TYPE>();
            IList<CONTRATO230TYPE> contrato230 = new List<CONTRATO230TYPE>();
            IList<CONTRATO250TYPE> contrato250 = new List<CONTRATO250TYPE>();
            IList<CONTRATO300TYPE> contrato300 = new List<CONTRATO300TYPE>();
            IList<CONTRATO330TYPE> contrato330 = new List<CONTRATO330TYPE>();
            IList<CONTRATO350TYPE> contrato350 = new List<CONTRATO350TYPE>();
            IList<CONTRATO401TYPE> contrato401 = new List<CONTRATO401TYPE>();
            IList<CONTRATO402TYPE> contrato402 = new List<CONTRATO402TYPE>();
            IList<CONTRATO403TYPE> contrato403 = new List<CONTRATO403TYPE>();
            IList<CONTRATO410TYPE> contrato410 = new List<CONTRATO410TYPE>();
            IList<CONTRATO420TYPE> contrato420 = new List<CONTRATO420TYPE>();
            IList<CONTRATO421TYPE> contrato421 = new List<CONTRATO421TYPE>();
            IList<CONTRATO430TYPE> contrato430 = new List<CONTRATO430TYPE>();
            IList<CONTRATO441TYPE> contrato441 = new List<CONTRATO441TYPE>();
            IList<CONTRATO450TYPE> contrato450 = new List<CONTRATO450TYPE>();
            IList<CONTRATO452TYPE> contrato452 = new List<CONTRATO452TYPE>();
            IList<CONTRATO501TYPE> contrato501 = new List<CONTRATO501TYPE>();
            IList<CONTRATO502TYPE> contrato502 = new List<CONTRATO502TYPE>();
            IList<CONTRATO503TYPE> contrato503 = new List<CONTRATO503TYPE>();
            IList<CONTRATO510TYPE> contrato510 = new List<CONTRATO510TYPE>();
            IList<CONTRATO520TYPE> contrato520 = new List<CONTRATO520TYPE>();
            IList<CONTRATO530TYPE> contrato530 = new List<CONTRATO530TYPE>();
            IList<CONTRATO540TYPE> contrato540 = new List<CONTRATO540TYPE>();
            IList<CONTRATO541TYPE> contrato541 = new List<CONTRATO541TYPE>();
            IList<CONTRATO550TYPE> contrato550 = new List<CONTRATO550TYPE>();
            IList<CONTRATO552TYPE> contrato552 = new List<CONTRATO552TYPE>();
            IList<CONTRATO970TYPE> contrato970 = new List<CONTRATO970TYPE>();
            IList<CONTRATO980TYPE> contrato980 = new List<CONTRATO980TYPE>();
            IList<CONTRATO990TYPE> contrato990 = new List<CONTRATO990TYPE>();

            // Each record is mapped exactly once, so duplicate records produce duplicate elements.
            // Within one code, the input order is kept. For example, input codes 200, 100, 200
            // give one CONTRATO_100 entry and two CONTRATO_200 entries, with the first 200 record
            // ahead of the second.
            foreach (var datos in datosList)
            {
                // The contract code alone picks both the mapper and the target list. Every case
                // pairs ContratoNNNXml with the list of the same number, so a mismatch here would
                // put an element of one type into the slot of another code.
                switch (datos.CodigoContrato)
                {
                    // Each case follows the same two steps: build the XML element from the record,
                    // then append it to its code's list.
                    case 100:
                        var c100 = Contrato100Xml(datos);
                        contrato100.Add(c100);
                        break;
                    case 130:
                        var c130 = Contrato130Xml(datos);
                        contrato130.Add(c130);
                        break;
                    case 150:
                        var c150 = Contrato150Xml(datos);
                        contrato150.Add(c150);
                        break;
                    case 200:
                        var c200 = Contrato200Xml(datos);
                        contrato200.Add(c200);
                        break;
                    case 230:
                        var c230 = Contrato230Xml(datos);
                        contrato230.Add(c230);
                        break;
                    case 250:
                        var c250 = Contrato250Xml(datos);
                        contrato250.Add(c250);
                        break;
                    case 300:
                        var c300 = Contrato300Xml(datos);
                        contrato300.Add(c300);
                        break;
                    case 330:
                        var c330 = Contrato330Xml(datos);
                        contrato330.Add(c330);
                        break;
                    case 350:
                        var c350 = Contrato350Xml(datos);
                        contrato350.Add(c350);
                        break;
                    case 401:
                        var c401 = Contrato401Xml(datos);
                        contrato401.Add(c401);
                        break;
                    case 402:
                        var c402 = Contrato402Xml(datos);
                        contrato402.Add(c402);
                        break;
                    case 403:
                        var c403 = Contrato403Xml(datos);
                        contrato403.Add(c403);
                        break;
                    case 410:
                        var c410 = Contrato410Xml(datos);
                        contrato410.Add(c410);
                        break;
                    case 420:
                        var c420 = Contrato420Xml(datos);
                        contrato420.Add(c420);
                        break;
                    case 421:
                        var c421 = Contrato421Xml(datos);
                        contrato421.Add(c421);
                        break;
                    case 430:
                        var c430 = Contrato430Xml(datos);
                        contrato430.Add(c430);
                        break;
                    case 441:
                        var c441 = Contrato441Xml(datos);
                        contrato441.Add(c441);
                        break;
                    case 450:
                        var c450 = Contrato450Xml(datos);
                        contrato450.Add(c450);
                        break;
                    case 452:
                        var c452 = Contrato452Xml(datos);
                        contrato452.Add(c452);
                        break;
                    case 501:
                        var c501 = Contrato501Xml(datos);
                        contrato501.Add(c501);
                        break;
                    case 502:
                        var c502 = Contrato502Xml(datos);
                        contrato502.Add(c502);
                        break;
                    case 503:
                        var c503 = Contrato503Xml(datos);
                        contrato503.Add(c503);
                        break;
                    case 510:
                        var c510 = Contrato510Xml(datos);
                        contrato510.Add(c510);
                        break;
                    case 520:
                        var c520 = Contrato520Xml(datos);
                        contrato520.Add(c520);
                        break;
                    case 530:
                        var c530 = Contrato530Xml(datos);
                        contrato530.Add(c530);
                        break;
                    case 540:
                        var c540 = Contrato540Xml(datos);
                        contrato540.Add(c540);
                        break;
                    case 541:
                        var c541 = Contrato541Xml(datos);
                        contrato541.Add(c541);
                        break;
                    case 550:
                        var c550 = Contrato550Xml(datos);
                        contrato550.Add(c550);
                        break;
                    case 552:
                        var c552 = Contrato552Xml(datos);
                        contrato552.Add(c552);
                        break;
                    // Records whose code matches no case are skipped silently, with no error and
                    // no element in the output, so the file can hold fewer records than datosList.
                    default:
                        break;
                }
            }

            // ToArray returns an empty array, not null, for a code that had no records, so every
            // root member assigned here is non-null. The order of these assignments does not
            // decide element order in the file; the CONTRATOS type's member layout does.
            CONTRATO.CONTRATO_100 = contrato100.ToArray();
            CONTRATO.CONTRATO_130 = contrato130.ToArray();
            CONTRATO.CONTRATO_150 = contrato150.ToArray();
            CONTRATO.CONTRATO_200 = contrato200.ToArray();
            CONTRATO.CONTRATO_230 = contrato230.ToArray();
            CONTRATO.CONTRATO_250 = contrato250.ToArray();
            CONTRATO.CONTRATO_300 = contrato300.ToArray();
            CONTRATO.CONTRATO_330 = contrato330.ToArray();
            CONTRATO.CONTRATO_350 = contrato350.ToArray();
            CONTRATO.CONTRATO_401 = contrato401.ToArray();
            CONTRATO.CONTRATO_402 = contrato402.ToArray();
            CONTRATO.CONTRATO_403 = contrato403.ToArray();
            CONTRATO.CONTRATO_410 = contrato410.ToArray();
            CONTRATO.CONTRATO_420 = contrato420.ToArray();
            CONTRATO.CONTRATO_421 = contrato421.ToArray();
            CONTRATO.CONTRATO_430 = contrato430.ToArray();
            CONTRATO.CONTRATO_441 = contrato441.ToArray();
            CONTRATO.CONTRATO_450 = contrato450.ToArray();
            CONTRATO.CONTRATO_452 = contrato452.ToArray();
            CONTRATO.CONTRATO_501 = contrato501.ToArray();
            CONTRATO.CONTRATO_502 = contrato502.ToArray();
            CONTRATO.CONTRATO_503 = contrato503.ToArray();
            CONTRATO.CONTRATO_510 = contrato510.ToArray();
            CONTRATO.CONTRATO_520 = contrato520.ToArray();
            CONTRATO.CONTRATO_530 = contrato530.ToArray();
            CONTRATO.CONTRATO_540 = contrato540.ToArray();
            CONTRATO.CONTRATO_541 = contrato541.ToArray();
            CONTRATO.CONTRATO_550 = contrato550.ToArray();
            CONTRATO.CONTRATO_552 = contrato552.ToArray();

            // Registering an empty prefix for an empty namespace makes the serializer leave out
            // its default xsi and xsd namespace declarations on the root element, so the root
            // carries no extra attributes.
            var CONTRATO_namespaces = new XmlSerializerNamespaces();
            CONTRATO_namespaces.Add("", "");

            // The whole tree is written in one pass, after all records have been mapped, so an
            // exception in any mapper means nothing of the document is written.
            serCONTRATO.Serialize(writerCONTRATO, CONTRATO, CONTRATO_namespaces);
            // Closing flushes the writer's buffered text to disk and releases the file handle.
            // Until then the file may hold only part of the document, and other code may not be
            // able to open it.
            writerCONTRATO.Close();
        }

        #endregion
    }
}
