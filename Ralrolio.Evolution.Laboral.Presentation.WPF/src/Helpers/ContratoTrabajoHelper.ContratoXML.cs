/*
 * Converts a list of labour contract DTOs into one CONTRATOS XML document and writes it to a file.
 * The loop reads each contract's CodigoContrato and hands the DTO to that code's builder method in
 * this class. It keeps the typed result in a list reserved for that code. After all contracts are
 * converted, each list becomes an array on the root object, and XmlSerializer writes the root
 * through a Latin-1 StreamWriter. Supporting a new code takes three edits in this method that must
 * agree: a list, a case and an assignment to the matching CONTRATOS property.
 */
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
        #region Export Xml
        /// <summary>
        /// Writes every contract in datosList to ficheroSalida as a single CONTRATOS document.
        /// Contracts are grouped by CodigoContrato, one array per code. The file is written only
        /// after every contract has been converted.
        /// </summary>
        private void ContratoXML(IList<ContratoTrabajoDto> datosList, String ficheroSalida)
        {
            // The serializer is built for the root type only; the per-code element types are
            // reached through the properties of CONTRATOS. It is built before the StreamWriter, so
            // a failure here leaves the target file untouched.
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(CONTRATOS));
            // The file is overwritten (append is false) and opened here, before any contract is
            // converted. So an unsupported code later in the loop still leaves the previous
            // contents gone.
            System.IO.TextWriter outFile = new System.IO.StreamWriter(ficheroSalida, false, Encoding.GetEncoding("ISO-8859-1"));

            // None of the root's properties is touched while contracts are converted. An exception
            // in the loop therefore never leaves a half-filled root to serialize.
            CONTRATOS contratos = new CONTRATOS();
            // One list per supported contract code, each typed to that code's schema element. A
            // contract lands in exactly one list, chosen by CodigoContrato.
            IList<CONTRATO100TYPE> contrato100List = new List<CONTRATO100TYPE>();
            IList<CONTRATO130TYPE> contrato130List = new List<CONTRATO130TYPE>();
            IList<CONTRATO150TYPE> contrato150List = new List<CONTRATO150TYPE>();
            IList<CONTRATO200TYPE> contrato200List = new List<CONTRATO200TYPE>();
            IList<CONTRATO230TYPE> contrato230List = new List<CONTRATO230TYPE>();
            IList<CONTRATO250TYPE> contrato250List = new List<CONTRATO250TYPE>();
            IList<CONTRATO300TYPE> contrato300List = new List<CONTRATO300TYPE>();
            IList<CONTRATO330TYPE> contrato330List = new List<CONTRATO330TYPE>();
            IList<CONTRATO350TYPE> contrato350List = new List<CONTRATO350TYPE>();
            // The 4xx range has no list for 408 or 411. Contracts with those codes fall to the
            // default branch and abort the export like any other unlisted code.
            IList<CONTRATO401TYPE> contrato401List = new List<CONTRATO401TYPE>();
            IList<CONTRATO402TYPE> contrato402List = new List<CONTRATO402TYPE>();
            IList<CONTRATO403TYPE> contrato403List = new List<CONTRATO403TYPE>();
            IList<CONTRATO404TYPE> contrato404List = new List<CONTRATO404TYPE>();
            IList<CONTRATO405TYPE> contrato405List = new List<CONTRATO405TYPE>();
            IList<CONTRATO406TYPE> contrato406List = new List<CONTRATO406TYPE>();
            IList<CONTRATO407TYPE> contrato407List = new List<CONTRATO407TYPE>();
            IList<CONTRATO409TYPE> contrato409List = new List<CONTRATO409TYPE>();
            IList<CONTRATO410TYPE> contrato410List = new List<CONTRATO410TYPE>();
            IList<CONTRATO412TYPE> contrato412List = new List<CONTRATO412TYPE>();
            IList<CONTRATO413TYPE> contrato413List = new List<CONTRATO413TYPE>();
            IList<CONTRATO420TYPE> contrato420List = new List<CONTRATO420TYPE>();
            IList<CONTRATO421TYPE> contrato421List = new List<CONTRATO421TYPE>();
            IList<CONTRATO430TYPE> contrato430List = new List<CONTRATO430TYPE>();
            IList<CONTRATO441TYPE> contrato441List = new List<CONTRATO441TYPE>();
            IList<CONTRATO450TYPE> contrato450List = new List<CONTRATO450TYPE>();
            IList<CONTRATO452TYPE> contrato452List = new List<CONTRATO452TYPE>();
            // Gaps in the 5xx range, such as 504, 508, 511 or 512, also have no list and reach the
            // default branch.
            IList<CONTRATO501TYPE> contrato501List = new List<CONTRATO501TYPE>();
            IList<CONTRATO502TYPE> contrato502List = new List<CONTRATO502TYPE>();
            IList<CONTRATO503TYPE> contrato503List = new List<CONTRATO503TYPE>();
            IList<CONTRATO505TYPE> contrato505List = new List<CONTRATO505TYPE>();
            IList<CONTRATO506TYPE> contrato506List = new List<CONTRATO506TYPE>();
            IList<CONTRATO507TYPE> contrato507List = new List<CONTRATO507TYPE>();
            IList<CONTRATO509TYPE> contrato509List = new List<CONTRATO509TYPE>();
            IList<CONTRATO510TYPE> contrato510List = new List<CONTRATO510TYPE>();
            IList<CONTRATO513TYPE> contrato513List = new List<CONTRATO513TYPE>();
            IList<CONTRATO520TYPE> contrato520List = new List<CONTRATO520TYPE>();
            IList<CONTRATO521TYPE> contrato521List = new List<CONTRATO521TYPE>();
            IList<CONTRATO530TYPE> contrato530List = new List<CONTRATO530TYPE>();
            IList<CONTRATO540TYPE> contrato540List = new List<CONTRATO540TYPE>();
            IList<CONTRATO541TYPE> contrato541List = new List<CONTRATO541TYPE>();
            IList<CONTRATO550TYPE> contrato550List = new List<CONTRATO550TYPE>();
            IList<CONTRATO552TYPE> contrato552List = new List<CONTRATO552TYPE>();
            // In the 9xx range only 970, 980 and 990 are handled.
            IList<CONTRATO970TYPE> contrato970List = new List<CONTRATO970TYPE>();
            IList<CONTRATO980TYPE> contrato980List = new List<CONTRATO980TYPE>();
            IList<CONTRATO990TYPE> contrato990List = new List<CONTRATO990TYPE>();
            // Input order is kept within each code's group, but contracts of different codes are
            // not interleaved. The output groups them by code, whatever order they arrived in. An
            // empty datosList still produces a CONTRATOS root with no contracts.
            foreach (ContratoTrabajoDto contratoTrabajo in datosList)
            {
                // CodigoContrato must match one of the cases below exactly. Each case calls the
                // builder for that code and appends its result to the matching list.
                switch (contratoTrabajo.CodigoContrato)
                {
                    // Each builder receives the whole DTO and returns a new element. If a builder
                    // throws, the exception leaves this method at once and nothing is serialized,
                    // the same as for an unknown code.
                    case 100:
                        CONTRATO100TYPE contrato100 = Contrato100Xml(contratoTrabajo);
                        contrato100List.Add(contrato100);
                        break;
                    case 130:
                        CONTRATO130TYPE contrato130 = Contrato130Xml(contratoTrabajo);
                        contrato130List.Add(contrato130);
                        break;
                    case 150:
                        CONTRATO150TYPE contrato150 = Contrato150Xml(contratoTrabajo);
                        contrato150List.Add(contrato150);
                        break;
                    // The same ContratoTrabajoDto type feeds every builder, so CodigoContrato
                    // alone decides which element type a contract becomes.
                    case 200:
                        CONTRATO200TYPE contrato200 = Contrato200Xml(contratoTrabajo);
                        contrato200List.Add(contrato200);
                        break;
                    case 230:
                        CONTRATO230TYPE contrato230 = Contrato230Xml(contratoTrabajo);
                        contrato230List.Add(contrato230);
                        break;
                    case 250:
                        CONTRATO250TYPE contrato250 = Contrato250Xml(contratoTrabajo);
                        contrato250List.Add(contrato250);
                        break;
                    case 300:
                        CONTRATO300TYPE contrato300 = Contrato300Xml(contratoTrabajo);
                        contrato300List.Add(contrato300);
                        break;
                    case 330:
                        CONTRATO330TYPE contrato330 = Contrato330Xml(contratoTrabajo);
                        contrato330List.Add(contrato330);
                        break;
                    case 350:
                        CONTRATO350TYPE contrato350 = Contrato350Xml(contratoTrabajo);
                        contrato350List.Add(contrato350);
                        break;
                    // Builder return types and list element types must agree, so pairing a builder
                    // with another code's list fails to compile. A wrong case label, however,
                    // compiles and files contracts under the wrong element.
                    case 401:
                        CONTRATO401TYPE contrato401 = Contrato401Xml(contratoTrabajo);
                        contrato401List.Add(contrato401);
                        break;
                    case 402:
                        CONTRATO402TYPE contrato402 = Contrato402Xml(contratoTrabajo);
                        contrato402List.Add(contrato402);
                        break;
                    case 403:
                        CONTRATO403TYPE contrato403 = Contrato403Xml(contratoTrabajo);
                        contrato403List.Add(contrato403);
                        break;
                    case 404:
                        CONTRATO404TYPE contrato404 = Contrato404Xml(contratoTrabajo);
                        contrato404List.Add(contrato404);
                        break;
                    case 405:
                        CONTRATO405TYPE contrato405 = Contrato405Xml(contratoTrabajo);
                        contrato405List.Add(contrato405);
                        break;
                    case 406:
                        CONTRATO406TYPE contrato406 = Contrato406Xml(contratoTrabajo);
                        contrato406List.Add(contrato406);
                        break;
                    case 407:
                        CONTRATO407TYPE contrato407 = Contrato407Xml(contratoTrabajo);
                        contrato407List.Add(contrato407);
                        break;
                    case 409:
                        CONTRATO409TYPE contrato409 = Contrato409Xml(contratoTrabajo);
                        contrato409List.Add(contrato409);
                        break;
                    case 410:
                        CONTRATO410TYPE contrato410 = Contrato410Xml(contratoTrabajo);
                        contrato410List.Add(contrato410);
                        break;
                    case 412:
                        CONTRATO412TYPE contrato412 = Contrato412Xml(contratoTrabajo);
                        contrato412List.Add(contrato412);
                        break;
                    case 413:
                        CONTRATO413TYPE contrato413 = Contrato413Xml(contratoTrabajo);
                        contrato413List.Add(contrato413);
                        break;
                    case 420:
                        CONTRATO420TYPE contrato420 = Contrato420Xml(contratoTrabajo);
                        contrato420List.Add(contrato420);
                        break;
                    case 421:
                        CONTRATO421TYPE contrato421 = Contrato421Xml(contratoTrabajo);
                        contrato421List.Add(contrato421);
                        break;
                    case 430:
                        CONTRATO430TYPE contrato430 = Contrato430Xml(contratoTrabajo);
                        contrato430List.Add(contrato430);
                        break;
                    case 441:
                        CONTRATO441TYPE contrato441 = Contrato441Xml(contratoTrabajo);
                        contrato441List.Add(contrato441);
                        break;
                    case 450:
                        CONTRATO450TYPE contrato450 = Contrato450Xml(contratoTrabajo);
                        contrato450List.Add(contrato450);
                        break;
                    case 452:
                        CONTRATO452TYPE contrato452 = Contrato452Xml(contratoTrabajo);
                        contrato452List.Add(contrato452);
                        break;
                    // A contract that appears twice in datosList is converted twice and appears
                    // twice in its group; nothing here removes duplicates.
                    case 501:
                        CONTRATO501TYPE contrato501 = Contrato501Xml(contratoTrabajo);
                        contrato501List.Add(contrato501);
                        break;
                    case 502:
                        CONTRATO502TYPE contrato502 = Contrato502Xml(contratoTrabajo);
                        contrato502List.Add(contrato502);
                        break;
                    case 503:
                        CONTRATO503TYPE contrato503 = Contrato503Xml(contratoTrabajo);
                        contrato503List.Add(contrato503);
                        break;
                    case 505:
                        CONTRATO505TYPE contrato505 = Contrato505Xml(contratoTrabajo);
                        contrato505List.Add(contrato505);
                        break;
                    case 506:
                        CONTRATO506TYPE contrato506 = Contrato506Xml(contratoTrabajo);
                        contrato506List.Add(contrato506);
                        break;
                    case 507:
                        CONTRATO507TYPE contrato507 = Contrato507Xml(contratoTrabajo);
                        contrato507List.Add(contrato507);
                        break;
                    case 509:
                        CONTRATO509TYPE contrato509 = Contrato509Xml(contratoTrabajo);
                        contrato509List.Add(contrato509);
                        break;
                    case 510:
                        CONTRATO510TYPE contrato510 = Contrato510Xml(contratoTrabajo);
                        contrato510List.Add(contrato510);
                        break;
                    case 513:
                        CONTRATO513TYPE contrato513 = Contrato513Xml(contratoTrabajo);
                        contrato513List.Add(contrato513);
                        break;
                    case 520:
                        CONTRATO520TYPE contrato520 = Contrato520Xml(contratoTrabajo);
                        contrato520List.Add(contrato520);
                        break;
                    case 521:
                        CONTRATO521TYPE contrato521 = Contrato521Xml(contratoTrabajo);
                        contrato521List.Add(contrato521);
                        break;
                    case 530:
                        CONTRATO530TYPE contrato530 = Contrato530Xml(contratoTrabajo);
                        contrato530List.Add(contrato530);
                        break;
                    case 540:
                        CONTRATO540TYPE contrato540 = Contrato540Xml(contratoTrabajo);
                        contrato540List.Add(contrato540);
                        break;
                    case 541:
                        CONTRATO541TYPE contrato541 = Contrato541Xml(contratoTrabajo);
                        contrato541List.Add(contrato541);
                        break;
                    case 550:
                        CONTRATO550TYPE contrato550 = Contrato550Xml(contratoTrabajo);
                        contrato550List.Add(contrato550);
                        break;
                    case 552:
                        CONTRATO552TYPE contrato552 = Contrato552Xml(contratoTrabajo);
                        contrato552List.Add(contrato552);
                        break;
                    case 970:
                        CONTRATO970TYPE contrato970 = Contrato970Xml(contratoTrabajo);
                        contrato970List.Add(contrato970);
                        break;
                    case 980:
                        CONTRATO980TYPE contrato980 = Contrato980Xml(contratoTrabajo);
                        contrato980List.Add(contrato980);
                        break;
                    case 990:
                        CONTRATO990TYPE contrato990 = Contrato990Xml(contratoTrabajo);
                        contrato990List.Add(contrato990);
                        break;
                    default:
                        // The first contract with a code not listed above stops the whole export.
                        // Nothing is serialized, and the exception carries the translated
                        // "OpcNoDisponibleCodContrato" label for display. Contracts already
                        // converted in this call are discarded.
                        throw new NotImplementedException(ResourceProviderFactory.TranslateLabel("OpcNoDisponibleCodContrato"));
                }
            }

            // Every list is converted even when empty, so these properties receive an empty array
            // rather than null. Assignment order here has no effect. The element order in the file
            // follows the declaration of CONTRATOS.
            contratos.CONTRATO_100 = contrato100List.ToArray();
            // This assignment is the only way a list reaches the output. A list that is filled in
            // the loop but not assigned here would have its contracts dropped with no error.
            contratos.CONTRATO_130 = contrato130List.ToArray();
            contratos.CONTRATO_150 = contrato150List.ToArray();
            contratos.CONTRATO_200 = contrato200List.ToArray();
            contratos.CONTRATO_230 = contrato230List.ToArray();
            contratos.CONTRATO_250 = contrato250List.ToArray();
            contratos.CONTRATO_300 = contrato300List.ToArray();
            contratos.CONTRATO_330 = contrato330List.ToArray();
            contratos.CONTRATO_350 = contrato350List.ToArray();
            contratos.CONTRATO_401 = contrato401List.ToArray();
            contratos.CONTRATO_402 = contrato402List.ToArray();
            contratos.CONTRATO_403 = contrato403List.ToArray();
            contratos.CONTRATO_404 = contrato404List.ToArray();
            contratos.CONTRATO_405 = contrato405List.ToArray();
            contratos.CONTRATO_406 = contrato406List.ToArray();
            contratos.CONTRATO_407 = contrato407List.ToArray();
            contratos.CONTRATO_409 = contrato409List.ToArray();
            contratos.CONTRATO_410 = contrato410List.ToArray();
            contratos.CONTRATO_412 = contrato412List.ToArray();
            contratos.CONTRATO_413 = contrato413List.ToArray();
            contratos.CONTRATO_420 = contrato420List.ToArray();
            contratos.CONTRATO_421 = contrato421List.ToArray();
            contratos.CONTRATO_430 = contrato430List.ToArray();
            contratos.CONTRATO_441 = contrato441List.ToArray();
            contratos.CONTRATO_450 = contrato450List.ToArray();
            contratos.CONTRATO_452 = contrato452List.ToArray();
            contratos.CONTRATO_501 = contrato501List.ToArray();
            contratos.CONTRATO_502 = contrato502List.ToArray();
            contratos.CONTRATO_503 = contrato503List.ToArray();
            contratos.CONTRATO_505 = contrato505List.ToArray();
            contratos.CONTRATO_506 = contrato506List.ToArray();
            contratos.CONTRATO_507 = contrato507List.ToArray();
            contratos.CONTRATO_509 = contrato509List.ToArray();
            contratos.CONTRATO_510 = contrato510List.ToArray();
            contratos.CONTRATO_513 = contrato513List.ToArray();
            contratos.CONTRATO_520 = contrato520List.ToArray();
            contratos.CONTRATO_521 = contrato521List.ToArray();
            contratos.CONTRATO_530 = contrato530List.ToArray();
            contratos.CONTRATO_540 = contrato540List.ToArray();
            contratos.CONTRATO_541 = contrato541List.ToArray();
            contratos.CONTRATO_550 = contrato550List.ToArray();
            contratos.CONTRATO_552 = contrato552List.ToArray();
            contratos.CONTRATO_970 = contrato970List.ToArray();
            contratos.CONTRATO_980 = contrato980List.ToArray();
            // ToArray copies each list into a new array held by the root; the lists are not used
            // after this point.
            contratos.CONTRATO_990 = contrato990List.ToArray();

            // The single empty prefix/namespace pair stops XmlSerializer from adding its default
            // xmlns:xsi and xmlns:xsd declarations to the root element.
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            // Serialize writes the XML declaration with the writer's encoding name, so the file
            // declares ISO-8859-1. Characters that encoding cannot represent are written as
            // question marks.
            xmlSerializer.Serialize(outFile, contratos, ns);
            // Closing flushes the buffered StreamWriter. Until this point the file may be
            // incomplete on disk.
            outFile.Close();
        }
        #endregion
    }
}
