/*
 * Builds the non-resident withholding certificates of the selected workers and prints them as one
 * merged PDF. DictionaryCertificadosNoResidentes walks the workers in input order, loads a form
 * 296 for each worker's company (stored, else calculated) and adds that worker's records, payer
 * details and company address into one entry per perceptor NIF.
 * ImprimirCertificadoRetencionesNoResidentes calls it, fills a fresh copy of an embedded PDF
 * template for each entry, with field names suffixed by the NIF, then concatenates the first page
 * of every copy into the requested file and deletes the temporary files. The 296 is kept between
 * workers and reloaded only when the company changes, so listing workers of one company together
 * avoids repeated loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
	public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
	{
		/// <summary>
		/// The non-resident certificates of the selected workers for the year, by perceptor NIF, totalled
		/// from the company's stored form 296 or, when there is none, the calculated one.
		/// </summary>
		public Dictionary<string, CertificadoRetencionesNoResidentesDto> DictionaryCertificadosNoResidentes(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, int ejercicio)
		{
			// Payer NIF of the last 296 that yielded a certificate; while it is empty, every
			// worker forces a new load.
			string empresa = string.Empty;
			// Shared across loop iterations: a worker of the same company as the previous one
			// reuses this declaration without querying again.
			Modelo296 modelo296 = null;
		    Dictionary<string, CertificadoRetencionesNoResidentesDto> certificadosMerge = new Dictionary<string, CertificadoRetencionesNoResidentesDto>();
            foreach (TrabajadorListadoDto trabajador in trabajadoresSeleccionados)
            {
                CertificadoRetencionesNoResidentesDto certificado = new CertificadoRetencionesNoResidentesDto();
                var key = trabajador.NifCif;


			    // Reloads when no company is cached yet or the worker belongs to another company.
			    // For workers A1, B1, A2 (companies A, B, A) the 296 is loaded three times, since
			    // only the last company is remembered.
			    if (string.IsNullOrEmpty(empresa) || trabajador.CifEmpresa != empresa)
                {
					// Workers outside the household-employee regime prefer a stored declaration for
					// the year and fall back to a calculated one; household employees always get the
					// calculated one, called with incluirEmpleadosHogar true.
					if (trabajador.Regimen != RegimenEnum.EmpleadosHogar)
					{
						// The latest stored one: each save of the 296 screen stores a new return.
						modelo296 = RepositoryFactory.GetAll<Modelo296>().Where(x => x.Ejercicio == ejercicio && x.NifCif == trabajador.CifEmpresa)
							.OrderByDescending(x => x.Id).FirstOrDefault();
							
						if(null == modelo296) {
							//Si no hay datos en modelo calculado
							var dto = this.GetModelo296Calculado<Modelo296Dto, Modelo296>(trabajador.CifEmpresa, ejercicio,false);
							// The calculated result comes back as a DTO and is turned into a
							// Modelo296 entity, so both branches leave the same type in modelo296.
							modelo296 = EntityFromDtoModelo<Modelo296Dto, Modelo296>(dto);
						}
					}
					else
					{	//Si es persona extranjera
						var dto = this.GetModelo296Calculado<Modelo296Dto, Modelo296>(trabajador.CifEmpresa, ejercicio,true);
						modelo296 = EntityFromDtoModelo<Modelo296Dto, Modelo296>(dto);
					}
				}

				// No declaration for this company and year: the cache is cleared so the next
				// worker, even of the same company, tries to load again instead of reusing a null.
				if (null == modelo296)
				{
					empresa = string.Empty;
					continue;
				}

				// A worker with no record in the declaration (a resident) has nothing to certify.
				if (!modelo296.Registros.Any(x => x.NIF == trabajador.NifCif))
					continue;

				// One entry per perceptor NIF. A NIF that appears again, even under another
				// company, reuses the existing entry: its totals keep adding up, and its payer,
				// address and presentation fields take the values of the latest company processed.
				if (!certificadosMerge.ContainsKey(key))
					certificadosMerge.Add(key, certificado);
				certificado = certificadosMerge[trabajador.NifCif];
				certificadosMerge[trabajador.NifCif].Ejercicio = modelo296.Ejercicio.ToString();

                // Company data is looked up by the payer NIF and year taken from the 296 itself,
                // not from the worker's CifEmpresa.
                var empresaLaboral = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo296.NifCif, modelo296.Ejercicio);
                
		        // Only now is the company cached, so a worker without records in the 296 leaves
		        // the previous cached value unchanged.
		        empresa = modelo296.NifCif;

				certificadosMerge[trabajador.NifCif].NifPerceptor = trabajador.NifCif;
				certificadosMerge[trabajador.NifCif].NombrePerceptor = trabajador.NombreCompleto.Safe();
				certificadosMerge[trabajador.NifCif].NifPagador = modelo296.NifCif;
				certificadosMerge[trabajador.NifCif].NombrePagador = modelo296.NombreCompleto.Safe();


                // Address, signature and presentation details are written only when the company
                // has a fiscal address. Otherwise these fields keep whatever the entry already
                // held, including the justificante and presentation data, which come from the 296.
                if (null != empresaLaboral && null != empresaLaboral.Empresa && null != empresaLaboral.Empresa.DomicilioFiscal)
                {
                    // Calle receives the street type description (empty when there is no type),
                    // and ViaPublica receives the street name.
                    certificadosMerge[trabajador.NifCif].Calle = empresaLaboral.Empresa.DomicilioFiscal.TipoVia != null ? empresaLaboral.Empresa.DomicilioFiscal.TipoVia.Descripcion.Safe() : string.Empty;
                    certificadosMerge[trabajador.NifCif].ViaPublica = empresaLaboral.Empresa.DomicilioFiscal.NombreVia.Safe();
                    certificadosMerge[trabajador.NifCif].Numero = empresaLaboral.Empresa.DomicilioFiscal.Numero.Safe();
                    certificadosMerge[trabajador.NifCif].Esc = empresaLaboral.Empresa.DomicilioFiscal.Escalera.Safe();
                    certificadosMerge[trabajador.NifCif].Piso = empresaLaboral.Empresa.DomicilioFiscal.Piso.Safe();
                    certificadosMerge[trabajador.NifCif].Prta = empresaLaboral.Empresa.DomicilioFiscal.Puerta.Safe();

                    certificadosMerge[trabajador.NifCif].Telefono = empresaLaboral.Empresa.DomicilioFiscal.Telefono.Safe();
                    certificadosMerge[trabajador.NifCif].Municipio = empresaLaboral.Empresa.DomicilioFiscal.PoblacionNombre.Safe();
                    certificadosMerge[trabajador.NifCif].Provincia = empresaLaboral.Empresa.DomicilioFiscal.Provincia != null ? empresaLaboral.Empresa.DomicilioFiscal.Provincia.Nombre.Safe() : string.Empty;
                    certificadosMerge[trabajador.NifCif].CodigoPostal = empresaLaboral.Empresa.DomicilioFiscal.CodigoPostal.Safe();
                    // Ciudad repeats the town name also used for Municipio; the printer puts it in
                    // the "poblacion" field next to the signature date.
                    certificadosMerge[trabajador.NifCif].Ciudad = empresaLaboral.Empresa.DomicilioFiscal.PoblacionNombre.Safe();

                    // The signer's name is the representative of the company's main centre read as
                    // a Persona. FirmaEmpresa carries the signature image that is later stamped
                    // into the PDF.
                    certificadosMerge[trabajador.NifCif].Firma = empresaLaboral.Representante_MainCentro != null ? ((Persona)empresaLaboral.Representante_MainCentro).NombreCompleto.Safe() : string.Empty;
                    certificadosMerge[trabajador.NifCif].FirmaEmpresa = empresaLaboral.Empresa.Firma;


					certificadosMerge[trabajador.NifCif].NumeroJustificante = modelo296.Justificante.Safe();
                    certificadosMerge[trabajador.NifCif].FechaPresentacion = modelo296.Periodo != null ? modelo296.Periodo.Descripcion.Safe() : string.Empty;
                    certificadosMerge[trabajador.NifCif].AgenciaTributaria = modelo296.AgenciaTributariaPresentacionIrpf != null ? modelo296.AgenciaTributariaPresentacionIrpf.GetDescription().Safe() : string.Empty;
                            
                }

				var registros = modelo296.Registros;
				// Only the worker's own records add to the totals. Nature "D" adds to withholdings and
				// gross amount, "E" to valuation and payments on account; any other nature is
				// ignored.
				var listaRegistros = registros.Where(x => x.NIF == trabajador.NifCif).ToList();
				if (null != listaRegistros)
				{
					foreach (RegistroModelo reg in listaRegistros)
					{
						// Records are added to what the entry already holds. For example, two D
						// records of 1000 and 500 with 150 and 75 withheld, plus one E record
						// valued 200 with 30 on account, add 1500 to ImporteIntegro, 225 to
						// Retenciones, 200 to Valoracion and 30 to IngresosACuenta.
						if (reg.Naturaleza == "D")
						{
							certificadosMerge[trabajador.NifCif].Retenciones += reg.Retenciones;
							certificadosMerge[trabajador.NifCif].ImporteIntegro += reg.Percepcion;
                        }
                        else if (reg.Naturaleza == "E")
                        {
                            certificadosMerge[trabajador.NifCif].Valoracion += reg.Percepcion;
                            certificadosMerge[trabajador.NifCif].IngresosACuenta += reg.Retenciones;
                        }
					}
				}
            }
			return certificadosMerge;
		}

		/// <summary>
		/// Writes a single PDF with one certificate page per NIF returned by
		/// DictionaryCertificadosNoResidentes. Returns rutaFichero when at least one certificate
		/// was produced, and an empty string, with no file written, when none was.
		/// </summary>
		public string ImprimirCertificadoRetencionesNoResidentes(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, string rutaFichero, int ejercicio)
		{
			// The template is copied out of the reports assembly once and reopened for each
			// certificate.
			var localPath = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CertificadoRetencionesNoResidentes.pdf");
			var rutaSalida = PdfHelper.GetTempFilePath("CertificadoRetencionesNoResidentes" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
		    iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
		    iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            List<string> pdfMergeTempList = new List<string>();
            var certificadosMerge = DictionaryCertificadosNoResidentes(trabajadoresSeleccionados, ejercicio);

			foreach (var certificado in certificadosMerge)
			{
				var rutaSalidaTemp = string.Empty;
				iTextSharp.text.pdf.PdfReader pdfReader = null;

				// Name of the per-certificate temporary file: a timestamp to the second plus the
				// NIF, so certificates generated within the same second still get distinct paths.
				rutaSalidaTemp = PdfHelper.GetTempFilePath("CertificadoRetencionesNoResidentes" + DateTime.Now.ToString("ddMMyyyyhhmmss") + certificado.Key + ".pdf");
				iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
				// A new reader for every certificate, because the stamper writes its changes
				// through the reader it is given.
				pdfReader = new iTextSharp.text.pdf.PdfReader(localPath);
				using (var pdfStamper = new iTextSharp.text.pdf.PdfStamper(pdfReader,
					new System.IO.FileStream(rutaSalidaTemp, System.IO.FileMode.Create)))
				{
					//actualizo la versión del pdf resultante por si teníamos algún campo que no se reconocía como texto
					pdfStamper.Writer.SetPdfVersion(iTextSharp.text.pdf.PdfWriter.PdfVersion17);
					var formFields = pdfStamper.AcroFields;
		            var sufijo = certificado.Key.ToString();

			        // Each call passes the template field name, that name with the NIF appended,
			        // and the value. Fields stay live because flattening is turned off, and
			        // same-named fields in one merged PDF would share a single value, so the
			        // suffix keeps each page's values apart.
			        PdfHelper.SetField(formFields, "ejercicio", "ejercicio" + certificado.Key.ToString(), certificado.Value.Ejercicio.Safe());
			        PdfHelper.SetField(formFields, "fecha_ini", "fecha_ini" + certificado.Key.ToString(), certificado.Value.FechaInicio.Safe());
			        PdfHelper.SetField(formFields, "fecha_fin", "fecha_fin" + certificado.Key.ToString(), certificado.Value.FechaFinalizacion.Safe());
			        PdfHelper.SetField(formFields, "NIF", "NIF" + certificado.Key.ToString(), certificado.Value.NifPerceptor.Safe());
			        PdfHelper.SetField(formFields, "apellidosnombre_razonsocial", "apellidosnombre_razonsocial" + certificado.Key.ToString(), certificado.Value.NombrePerceptor.Safe());
			        PdfHelper.SetField(formFields, "NIF2", "NIF2" + certificado.Key.ToString(), certificado.Value.NifPagador.Safe());
			        PdfHelper.SetField(formFields, "apellidosnombre_razonsocial2", "apellidosnombre_razonsocial2" + certificado.Key.ToString(), certificado.Value.NombrePagador.Safe());

			        PdfHelper.SetField(formFields, "tipovia", "tipovia" + certificado.Key.ToString(), certificado.Value.Calle.Safe());
			        PdfHelper.SetField(formFields, "nombrevia", "nombrevia" + certificado.Key.ToString(), certificado.Value.ViaPublica.Safe());
			        PdfHelper.SetField(formFields, "numero", "numero" + certificado.Key.ToString(), certificado.Value.Numero.Safe());
			        PdfHelper.SetField(formFields, "escalera", "escalera" + certificado.Key.ToString(), certificado.Value.Esc.Safe());
			        PdfHelper.SetField(formFields, "piso", "piso" + certificado.Key.ToString(), certificado.Value.Piso.Safe());
			        PdfHelper.SetField(formFields, "puerta", "puerta" + certificado.Key.ToString(), certificado.Value.Prta.Safe());
			        PdfHelper.SetField(formFields, "telefono", "telefono" + certificado.Key.ToString(), certificado.Value.Telefono.Safe());
			        PdfHelper.SetField(formFields, "municipio", "municipio" + certificado.Key.ToString(), certificado.Value.Municipio.Safe());
			        PdfHelper.SetField(formFields, "provincia", "provincia" + certificado.Key.ToString(), certificado.Value.Provincia.Safe());
			        PdfHelper.SetField(formFields, "CP", "CP" + certificado.Key.ToString(), certificado.Value.CodigoPostal.Safe());

			        // Amounts are rounded with Redondear before being converted to text.
			        PdfHelper.SetField(formFields, "retenciones", "retenciones" + certificado.Key.ToString(), certificado.Value.Retenciones.Redondear().Safe());
			        PdfHelper.SetField(formFields, "importeintegro", "importeintegro" + certificado.Key.ToString(), certificado.Value.ImporteIntegro.Redondear().Safe());

			        PdfHelper.SetField(formFields, "ingresosacuenta", "ingresosacuenta" + certificado.Key.ToString(), certificado.Value.IngresosACuenta.Redondear().Safe());
			        PdfHelper.SetField(formFields, "valoracion", "valoracion" + certificado.Key.ToString(), certificado.Value.Valoracion.Redondear().Safe());
			        PdfHelper.SetField(formFields, "fechapresentacion", "fechapresentacion" + certificado.Key.ToString(), certificado.Value.FechaPresentacion.Safe());
			        PdfHelper.SetField(formFields, "agenciatributaria", "agenciatributaria" + certificado.Key.ToString(), certificado.Value.AgenciaTributaria.Safe());
			        PdfHelper.SetField(formFields, "numerojustificante", "numerojustificante" + certificado.Key.ToString(), certificado.Value.NumeroJustificante.Safe());

			        PdfHelper.SetField(formFields, "poblacion", "poblacion" + certificado.Key.ToString(), certificado.Value.Ciudad.Safe());

			        PdfHelper.SetField(formFields, "dia", "dia" + certificado.Key.ToString(), certificado.Value.Dia.Safe());
			        PdfHelper.SetField(formFields, "mes", "mes" + certificado.Key.ToString(), certificado.Value.Mes.Safe());
			        PdfHelper.SetField(formFields, "año", "año" + certificado.Key.ToString(), certificado.Value.Anyo.Safe());
			        PdfHelper.SetField(formFields, "firmaempresa", "firmaempresa" + certificado.Key.ToString(), certificado.Value.Firma.Safe());

					// The signature image field is renamed here with the same NIF suffix. The
					// image is added only when the company has a signature, so otherwise the
					// renamed field stays empty.
					formFields.RenameField("Firma_af_image", "Firma_af_image" + sufijo);
					if(null != certificado.Value.FirmaEmpresa)
						PdfHelper.AddImage(pdfStamper, formFields, "Firma_af_image" + sufijo,certificado.Value.FirmaEmpresa.Data);

					// Leaves the form fields editable in the resulting PDF instead of flattening
					// them into page content.
					pdfStamper.FormFlattening = false;


                }

				//añado el resultado final a la lista de pdf generados para al final realizar un merge
		        if (!string.IsNullOrEmpty(rutaSalidaTemp))
		        {
		            // The reader is closed only after the using block has disposed the stamper,
		            // which completes the temporary file.
		            pdfMergeTempList.Add(rutaSalidaTemp);
                    pdfReader.Close();
                }
            }
            
		    //realizamos merge de los certificados generados para presentarlo todo como un único fichero .pdf

            //comprobación que hemos generado realmente certificados anteriormente
            if (null != pdfMergeTempList && pdfMergeTempList.Count > 0)
		    {
		        try
		        {
                    // Creates or overwrites the destination file; an exception during the merge
                    // propagates to the caller.
                    using (var fstream = new System.IO.FileStream(rutaFichero, System.IO.FileMode.Create))
		            {
		                iTextSharp.text.pdf.PdfImportedPage page = null;

                        using (var document = new iTextSharp.text.Document())
                        using (var pdf = new iTextSharp.text.pdf.PdfCopy(document, fstream))
                        {
                            // The merge document must be opened before any page is copied into it.
                            document.Open();
                            foreach (var temporal in pdfMergeTempList)
                            {
                                var reader = new iTextSharp.text.pdf.PdfReader(temporal);
							    var sufijo = reader.AcroFields.Fields.ToList()[0].Key.Replace("NIF","");

                                // Only the first page of each filled template is copied, so each
                                // certificate occupies one page of the result.
                                page = pdf.GetImportedPage(reader, 1);
                                pdf.AddPage(page);
                                // Releases what PdfCopy holds for this reader before closing it,
                                // so each temporary file is read once and no longer kept open.
                                pdf.FreeReader(reader);
                                reader.Close();
                            }

                            //actualizo la versión del pdf resultante por si teníamos algún campo que no se reconocía como texto
                            pdf.SetPdfVersion(iTextSharp.text.pdf.PdfWriter.PdfVersion17);
                            // Closing the document completes the merged file before the streams
                            // are disposed.
                            document.Close();
                        }
                    }
                }
		        catch (Exception e)
		        {
		            throw e;
		        }

                // Temporary certificates are deleted only when the merge completes; if it throws,
                // this code is not reached.
                foreach (var temporal in pdfMergeTempList)
                {
                    PdfHelper.DeleteFile(temporal);
                }

                PdfHelper.DeleteFile(rutaSalida);
                // Removes the extracted template copy as well.
                PdfHelper.DeleteFile(localPath);
                return rutaFichero;
            }

            return string.Empty;
		}

    }
}
