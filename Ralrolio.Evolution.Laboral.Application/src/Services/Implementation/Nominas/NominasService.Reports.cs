/*
 * Builds two payroll printouts: a pay slip whose template depends on the work centre's receipt
 * type, and a settlement letter filled with company, worker and contract data. Both methods
 * resolve a named report template from the Unity container. They then set its parameters or data
 * source and call CreateDocument, so pages are rendered before the report is returned. The letter
 * is rendered on its own, and its pages are copied into a newly created report that is handed back
 * instead of the template.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using DevExpress.XtraReports.UI;
using Ralrolio.Evolution.Reports;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Unity;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class NominasService : BaseService<Domain.Entities.Nominas.Nomina, NominaDto>, INominasService
    {
        /// <summary>
        /// Chooses the registered template from the centre's TipoReciboNomina. A value not listed
        /// in the switch falls back to "ReciboNomina", the same as ReciboEstandar. The whole
        /// sueldos list is bound as the data source, so one report covers every slip in it.
        /// </summary>
        private static ReportBase GetReportSueldo(Ficha ficha, IList<NominaDto> sueldos)
        {
            ReportBase report;
            switch (ficha.DatosIdentificacion.CentroTrabajo.TipoReciboNomina)
            {
                case TipoReciboNominaEnum.ReciboEstandar:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNomina");
                    break;
                case TipoReciboNominaEnum.ReciboConfidencial:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaConfidencial");
                    break;
                case TipoReciboNominaEnum.ReciboOficial1:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial");
                    break;
                case TipoReciboNominaEnum.ReciboOficial2:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2");
                    // Only the Oficial2 template gets this parameter here. It is set to the string
                    // "false" rather than a bool.
                    report.Parameters["LiquidoVisibility"].Value = "false";
                    break;
                case TipoReciboNominaEnum.ReciboOficial3:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial3");
                    break;
                default:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNomina");
                    break;
            }

            report.DataSource = sueldos;
            // Rendering here means the caller receives a report whose Pages are already filled.
            report.CreateDocument();
            return report;
        }

        private ReportBase GetCartaFiniquito(Sueldo nomina, NominaDto finiquitoDto)
        {
            // Outer report that is rendered while still empty. At the end it receives the letter's
            // pages, and it is returned in place of the letter itself.
            ReportBase report = new ReportBase();
            report.CreateDocument();
            var textoCarta = nomina.EmpresaLaboral.TextoCartaFiniquito.Safe();
            ReportBase carta = null;

            carta = ContainerBootstrapper.Container.Resolve<ReportBase>("CartaFiniquito");
            carta.Parameters["Titulo"].Value = "CARTA DE FINIQUITO";
            carta.Parameters["EmpresaNombre"].Value = nomina.Empresa.NombreEmpresa.Safe();
            carta.Parameters["EmpresaNifCif"].Value = nomina.Empresa.NifCif.Safe();
            carta.Parameters["EmpresaDomicilio"].Value = nomina.Empresa.DomicilioFiscal.ComponerDireccion().Safe();
            carta.Parameters["NombreCompleto"].Value = nomina.Trabajador.NombreCompleto.Safe();
            carta.Parameters["NIF"].Value = nomina.Trabajador.NifCif.Safe();
            carta.Parameters["Domicilio"].Value = nomina.DomicilioTrabajador.Safe();
            // Extends the company address with the town and then the province in parentheses. For
            // example, "C/ Mayor 1" with town and province "Valencia" becomes "C/ Mayor 1 Valencia
            // (Valencia)". The worker's address gets the same treatment below, from
            // LocalidadTrabajador and ProvinciaTrabajador.
            if (nomina.Empresa.DomicilioFiscal.Poblacion != null && !string.IsNullOrEmpty(nomina.Empresa.DomicilioFiscal.Poblacion.Nombre))
            {
                var parameter = carta.Parameters["EmpresaDomicilio"];
                parameter.Value = parameter.Value + " " + nomina.Empresa.DomicilioFiscal.Poblacion.Nombre;
            }
            if (nomina.Empresa.DomicilioFiscal.Provincia != null && !string.IsNullOrEmpty(nomina.Empresa.DomicilioFiscal.Provincia.Nombre))
            {
                var parameter = carta.Parameters["EmpresaDomicilio"];
                parameter.Value = parameter.Value + " (" + nomina.Empresa.DomicilioFiscal.Provincia.Nombre + ")";
            }
            if (!string.IsNullOrEmpty(nomina.LocalidadTrabajador))
            {
                var parameter = carta.Parameters["Domicilio"];
                parameter.Value = parameter.Value + " " + nomina.LocalidadTrabajador;
            }
            if (!string.IsNullOrEmpty(nomina.ProvinciaTrabajador))
            {
                var parameter = carta.Parameters["Domicilio"];
                parameter.Value = parameter.Value + " (" + nomina.ProvinciaTrabajador + ")";
            }
            // Fills bracketed tokens in the company's letter text. A token whose data is missing
            // stays in the text verbatim: no FechaAlta, no town, an empty cause, no contract, or
            // no modality. Dates use the current culture's short format.
            textoCarta = textoCarta.Replace("[FechaInicio]", nomina.FechaInicio.ToShortDateString());

            if (nomina.Ficha.DatosContrato.FechaAlta.HasValue)
                textoCarta = textoCarta.Replace("[FechaInicioContrato]", nomina.Ficha.DatosContrato.FechaAlta.Value.ToShortDateString());

            textoCarta = textoCarta.Replace("[FechaFinContrato]", nomina.FechaFin.ToShortDateString());
            // Day, month and year come from the current clock. The closing date line further down
            // uses FechaFin instead.
            textoCarta = textoCarta.Replace("[Dia]", DateTime.Now.Day.ToString());
            textoCarta = textoCarta.Replace("[Mes]", DateTime.Now.ToString("MMMM"));
            textoCarta = textoCarta.Replace("[Anyo]", DateTime.Now.Year.ToString());
            if (nomina.Empresa.DomicilioFiscal.Poblacion != null && !string.IsNullOrEmpty(nomina.Empresa.DomicilioFiscal.Poblacion.Nombre))
                textoCarta = textoCarta.Replace("[PoblacionEmpresa]", nomina.Empresa.DomicilioFiscal.Poblacion.Nombre);
            // The cause is lowercased and has its dots removed, so "Fin de contrato." becomes "fin
            // de contrato".
            if (!string.IsNullOrEmpty(nomina.Ficha.DatosContrato.DatosBaja.Causa))
                textoCarta = textoCarta.Replace("[CausaDeBaja]",
                    nomina.Ficha.DatosContrato.DatosBaja.Causa.ToString().ToLower().Replace(".", string.Empty));

            if (nomina.Ficha.DatosContrato.Contrato != null)
                textoCarta = textoCarta.Replace("[DescripcionContrato]", nomina.Ficha.DatosContrato.Contrato.Descripcion.Safe());
            if (nomina.Ficha.DatosContrato.Contrato != null)
            {
                textoCarta = textoCarta.Replace("[CodigoContrato]", nomina.Ficha.DatosContrato.Contrato.Codigo.ToString());
                if (nomina.Ficha.DatosContrato.Contrato.Modalidad != null)
                    textoCarta = textoCarta.Replace("[ModalidadContrato]",
                        nomina.Ficha.DatosContrato.Contrato.Modalidad.ToString());
            }


            carta.Parameters["Parrafo1"].Value = textoCarta.Safe();

            // With town "Madrid" and FechaFin on day 15, this reads "En Madrid, a 15 de <month> de
            // <year>". The month name comes from "MMMM" in the current culture. Without a town it
            // starts "En , a".
            var textoFecha = "En " +
                             (nomina.Empresa.DomicilioFiscal.Poblacion != null &&
                              !string.IsNullOrEmpty(nomina.Empresa.DomicilioFiscal.Poblacion.Nombre)
                                 ? nomina.Empresa.DomicilioFiscal.Poblacion.Nombre.Safe()
                                 : string.Empty) + ", a " + nomina.FechaFin.Day + " de " + nomina.FechaFin.ToString("MMMM") + " de " + nomina.FechaFin.Year;
            carta.Parameters["Fecha"].Value = textoFecha;
            // Passes the stored signature data, or null when the company has no Firma.
            carta.Parameters["firma"].Value = nomina.Empresa.Firma != null ? nomina.Empresa.Firma.Data : null;
            // The letter's detail rows are the DTO's unified salary concepts.
            carta.DataSource = finiquitoDto.ConceptosSalarialesUnificados;
            carta.CreateDocument();

            // Copies the letter's rendered pages into the outer report, which is what the caller
            // receives.
            report.Pages.AddRange(carta.Pages);
            return report;
        }
    }
}
