/*
 * Deletes a work centre together with the data that depends on it, fills in a data-transfer
 * consent PDF for a company, lists a company's centres and clones an address DTO. DeleteCentro
 * works only through RepositoryFactory. It removes rows that point at the centre, unlinks the rows
 * that are kept, marks the centre's own child collections as deleted, saves the centre and then
 * deletes it by id. GetCesionDatos copies an embedded PDF template to a temp file, stamps form
 * fields into a second temp file and returns that file's path. CloneDomicilio reads an address,
 * copies its values into a new entity and projects the copy back to a DTO.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Application.Helpers;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Domain.Factories.Empresas;
    using iTextSharp.text.pdf;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using System.IO;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Application;

    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        /// <summary>
        /// A null centre returns without doing anything. Annotations that reference the centre are
        /// found by comparing ids and are removed before anything else.
        /// </summary>
        public void DeleteCentro(Centro centro)
        {
            if (centro == null) return;

            IList<Anotacion> anotacionesCentro = this.RepositoryFactory.GetAll<Anotacion>().Where(x => x.Centro != null && x.Centro.Id == centro.Id).ToList();
            if (anotacionesCentro != null && anotacionesCentro.Count > 0)
                this.RepositoryFactory.DeleteRange(anotacionesCentro);

            // Clear the agreement links (both the centre's list and each agreement's centre) and save
            // the centre before its dependants are deleted, so the association rows go without
            // deleting the agreements themselves.
            foreach (var convenio in centro.Convenios.Where(c => c.Centro == centro).ToList()) convenio.Centro = null;
            centro.Convenios.Clear();
            this.RepositoryFactory.SaveOrUpdate(centro);

            this.RepositoryFactory.MarkAsDeleted(centro.Domicilios);
            this.RepositoryFactory.MarkAsDeleted(centro.Representantes);
            this.RepositoryFactory.MarkAsDeleted(centro.Departamentos);
            this.RepositoryFactory.MarkAsDeleted(centro.CuentasBanco);
            this.RepositoryFactory.MarkAsDeleted(centro.ConfiguracionIrpf);

            if (centro.DatosCalendarios != null)
            {
                // The loop always works on index 0, so it ends only when marking a calendar as
                // deleted removes it from centro.DatosCalendarios. Each calendar's holidays are
                // marked before the calendar itself.
                while (centro.DatosCalendarios.Count > 0)
                {
                    this.RepositoryFactory.MarkAsDeleted(centro.DatosCalendarios[0].Festivos);
                    this.RepositoryFactory.MarkAsDeleted(centro.DatosCalendarios[0]);
                }
            }

            this.RepositoryFactory.MarkAsDeleted(centro.CreditosFormacionContinua);
            this.RepositoryFactory.MarkAsDeleted(centro.Variaciones);
            this.RepositoryFactory.MarkAsDeleted(centro.CondicionesCalculo);

            // Contribution accounts are marked before their social security configuration, and
            // only when that configuration exists.
            if (centro.ConfiguracionSeguridadSocial != null)
            {
                this.RepositoryFactory.MarkAsDeleted(centro.ConfiguracionSeguridadSocial.CuentasCotizacion);
                this.RepositoryFactory.MarkAsDeleted(centro.ConfiguracionSeguridadSocial);
            }

            // Process locks for this centre are matched by centre id and marked as deleted one at
            // a time.
            var bloqueos = RepositoryFactory.GetAll<BloqueoDeProcesos>().Where(b => b.Centro.Id == centro.Id).ToList();
            if (bloqueos != null)
            {
                foreach (var bloqueo in bloqueos)
                {
                    this.RepositoryFactory.MarkAsDeleted(bloqueo);
                }
            }

            // Invoice ids are collected into a list first, so the query has finished before any
            // invoice is deleted by id.
            var idsFactura =
                RepositoryFactory.GetAll<FacturaProfesional>()
                .Where(x => x.Centro.Id == centro.Id)
                .Select(x => x.Id)
                .ToList();

            foreach (int id in idsFactura)
            {
                RepositoryFactory.Delete<FacturaProfesional>(id);
            }

            // Identification data is kept rather than deleted. Its link to the centre is cleared
            // and each record is saved on its own.
            var datosI =
                RepositoryFactory.GetAll<DatosIdentificacion>()
                .Where(x => x.CentroTrabajo.Id == centro.Id)
                .ToList();

            foreach (var dato in datosI)
            {
                dato.CentroTrabajo = null;
                RepositoryFactory.SaveOrUpdate(dato);
            }
            
            // Contract ids are copied before the loop, so no deletion happens while
            // centro.Contratos is being enumerated. Each contract is found again by id, and its
            // clauses are deleted before the contract.
            var pas =
                centro.Contratos
                .Select(x=>x.Id)
                .ToList();

            foreach (var aBorrar in pas)
            {
                var rPA =
                    centro.Contratos                                       
                        .Where(x => x.Id == aBorrar)
                        .FirstOrDefault();

                var rpIds =
                rPA.ClausulasAsociadas
                .Select(x => x.Id)
                .ToList();

                foreach (int id in rpIds)
                {
                    RepositoryFactory.Delete<ClausulaContratoCentro>(id);
                }

                RepositoryFactory.Delete<ContratoCentro>(aBorrar);
            }

            // Import incidents for day-and-hour and for IT are removed as whole collections.
            RepositoryFactory.DeleteRange(centro.IncidenciasImportacionDiaYHora);
            RepositoryFactory.DeleteRange(centro.IncidenciasImportacionIT);

            // The centre is saved again after all the child changes and only then deleted by its
            // id.
            this.RepositoryFactory.SaveOrUpdate(centro);
            this.RepositoryFactory.Delete<Centro>(centro.Id);
        }

        public string GetCesionDatos(EmpresaLaboralDto empresaLaboral)
        {
            string plantilla = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CesionDatos.pdf");
            // The file name uses hh, a 12-hour clock, so a time of 14:05:09 gives 020509 for the
            // time part.
            string path = PdfHelper.GetTempFilePath("CesionDatos" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
            string nombreRepresentante = string.Empty, 
                nifRepresentante = string.Empty, 
                cargoRepresentante = string.Empty;

            // The representative is the first one with FirmaIrpf set, or else the first one in the
            // list. If there is no selected centre or no representative, the three values stay
            // empty strings.
            if (empresaLaboral.SelectedCentro != null && empresaLaboral.SelectedCentro.Representantes != null)
            {
                var representante = empresaLaboral.SelectedCentro.Representantes.Where(x => x.FirmaIrpf).FirstOrDefault();
                if (representante == null)
                    representante = empresaLaboral.SelectedCentro.Representantes.FirstOrDefault();

                if (representante != null)
                {
                    nombreRepresentante = representante.NombreCompleto;
                    nifRepresentante = representante.NifCif;
                    cargoRepresentante = representante.Cargo;
                }
            }

            PdfReader pdfReader = new PdfReader(plantilla);

            // Disposing the stamper at the end of the using block completes the output file before
            // its path is returned.
            using (PdfStamper stamper = new PdfStamper(pdfReader, new FileStream(path, FileMode.Create)))
            {
                AcroFields pdfFormFields = stamper.AcroFields;

                // Each date part reads DateTime.Now separately. MMMM gives the full month name in
                // the current culture.
                pdfFormFields.SetField("Dia_Fecha", DateTime.Now.ToString("dd"));
                pdfFormFields.SetField("Mes_Fecha", DateTime.Now.ToString("MMMM"));
                pdfFormFields.SetField("Ano_Fecha", DateTime.Now.ToString("yyyy"));
                pdfFormFields.SetField("Nombre_Cliente", empresaLaboral.Empresa.GetRazonSocialPersonaJuridica());
                pdfFormFields.SetField("Representante_Cliente", nombreRepresentante.Safe());
                pdfFormFields.SetField("DNI_Representante", nifRepresentante.Safe());
                pdfFormFields.SetField("Cargo_Representante", cargoRepresentante.Safe());
                // When the company has no DomicilioFiscal, the street, number and town fields are
                // set to empty strings.
                pdfFormFields.SetField("Domi_Empresa", empresaLaboral.Empresa.DomicilioFiscal != null ? empresaLaboral.Empresa.DomicilioFiscal.NombreVia.Safe() : string.Empty);
                pdfFormFields.SetField("Casa_Empresa", empresaLaboral.Empresa.DomicilioFiscal != null ? empresaLaboral.Empresa.DomicilioFiscal.Numero.Safe() : string.Empty);
                pdfFormFields.SetField("Pobla_Empresa", empresaLaboral.Empresa.DomicilioFiscal != null ? empresaLaboral.Empresa.DomicilioFiscal.PoblacionNombre.Safe() : string.Empty);
                pdfFormFields.SetField("CIF_Empresa", empresaLaboral.Empresa.NifCif.Safe());
                // The signature image is placed only when the company has a Firma.
                if (empresaLaboral.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, pdfFormFields, "Firma_af_image", empresaLaboral.Empresa.Firma.Data);
                
                // Form flattening is off, so the filled fields stay editable in the output PDF.
                stamper.FormFlattening = false;
            }

            return path;
        }

        public IList<EmpresaLaboralListDto> GetAllCentrosDeEmpresa(int idEmpresaLaboral)
        {
            return BuildEmpresaList(idEmpresaLaboral);
        }

        /// <summary>
        /// A new address is built from the DTO itself, and an existing one is loaded by its id. In
        /// both cases its values are copied into a fresh Domicilio from the factory, so the
        /// projected DTO is based on a separate entity from the original.
        /// </summary>
        public DomicilioDto CloneDomicilio(DomicilioDto source)
        {
            Domicilio original = source.IsNew ? this.GetDomicilioFromDomicilioDto(source) : this.RepositoryFactory.GetById<Domicilio>(source.Id);
            Domicilio domicilio = DomicilioFactory.CreateDomicilio();
            domicilio = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(domicilio, original);
            return domicilio.ProjectedAs<DomicilioDto>(this.TypeAdapter);
        }
    }
}
