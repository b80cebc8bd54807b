namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
    using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
    using Ralrolio.Evolution.Reports;
    using Unity;
    using Unity.Resolution;

    /// <summary>
    /// Builds the settlement printouts: the settlement receipt with its letter, and the letters to
    /// the worker (dismissal, end of contract) filled from the worker's record.
    /// </summary>
    public class ReciboFiniquitoHelper
    {
        /// <summary>
        /// The settlement receipt in its payslip layout, then the settlement letter listing the
        /// settlement's concepts. textoEspecial, when given, is printed at the end of the receipt.
        /// </summary>
        public IEnumerable<ReportBase> GetReciboFiniquito(NominaDto nomina, NominaDto finiquito, string textoEspecial, string cultureCode)
        {
            finiquito.AnyadirTextoEspecialNomina(textoEspecial);
            return new List<ReportBase>
            {
                new ReciboNominaHelper().GetReportNomina(new List<NominaDto> { finiquito }, cultureCode),
                this.GetCartaFiniquito(nomina, finiquito, false, cultureCode)
            };
        }

        /// <summary>
        /// The settlement letter with the payroll's texts. Its rows are the settlement's concepts,
        /// after the payroll's own when incluirNomina is set; a code in both is listed once, from
        /// the payroll.
        /// </summary>
        public ReportBase GetCartaFiniquito(NominaDto nomina, NominaDto finiquito, bool incluirNomina, string cultureCode)
        {
            var conceptos = finiquito.ConceptosSalarialesUnificados;
            if (incluirNomina)
            {
                var codigosNomina = nomina.ConceptosSalarialesUnificados.Select(x => x.Codigo).ToList();
                conceptos = nomina.ConceptosSalarialesUnificados.Concat(conceptos.Where(x => !codigosNomina.Contains(x.Codigo))).ToList();
            }

            return new ReciboNominaHelper().GetCartaFiniquito(nomina, cultureCode, conceptos);
        }

        /// <summary>
        /// The dismissal letter: the text of cartaCese with its fields filled from the worker's
        /// record.
        /// </summary>
        public ReportBase GetComunicacionCese(int trabajadorId, int fichaId, string cartaCese, string cultureCode)
        {
            var datos = ContainerBootstrapper.Container.Resolve<IListadoService>().GenerarFinContrato(trabajadorId, fichaId);
            return this.GetCartaTrabajador(datos, cartaCese, cultureCode);
        }

        /// <summary>
        /// The end-of-contract notice to the worker, with the company's notice text.
        /// </summary>
        public ReportBase GetNotificacionFinContrato(int trabajadorId, int fichaId, string cultureCode)
        {
            var datos = ContainerBootstrapper.Container.Resolve<IListadoService>().GenerarFinContrato(trabajadorId, fichaId);
            return this.GetCartaTrabajador(datos, datos.TextoNotificacionFinContrato, cultureCode);
        }

        /// <summary>
        /// Fills the worker letter; the letter is dated today in the company's town.
        /// </summary>
        private ReportBase GetCartaTrabajador(TrabajadorFinContratoDto datos, string texto, string cultureCode)
        {
            var report = ContainerBootstrapper.Container.Resolve<ReportBase>("NotificacionTrabajadorFinContrato", new ParameterOverride("cultureCode", cultureCode.Safe()));
            report.Parameters["firma"].Value = datos.FirmaEmpresa != null ? datos.FirmaEmpresa.Data : null;
            report.Parameters["EmpresaNombre"].Value = datos.EmpresaNombre.Safe();
            report.Parameters["EmpresaNifCif"].Value = datos.EmpresaNifCif.Safe();
            report.Parameters["EmpresaDomicilio"].Value = datos.EmpresaDomicilio.Safe();
            report.Parameters["TrabajadorNombre"].Value = datos.NombreCompleto.Safe();
            report.Parameters["TrabajadorNif"].Value = datos.NIF.Safe();
            report.Parameters["TrabajadorDomicilio"].Value = datos.Domicilio.Safe();

            var hoy = DateTime.Now;
            report.Parameters["Parrafo1"].Value = texto.Safe()
                .Replace("[FechaInicio]", datos.FechaInicioContrato.ToShortDateString())
                .Replace("[FechaInicioContrato]", datos.FechaInicioContrato.ToShortDateString())
                .Replace("[FechaFinContrato]", datos.FechaFinContrato.ToShortDateString())
                .Replace("[CodigoContrato]", datos.CodigoContrato.ToString())
                .Replace("[ModalidadContrato]", datos.ModalidadContrato.Safe())
                .Replace("[DescripcionContrato]", datos.DescripcionContrato.Safe())
                .Replace("[PoblacionEmpresa]", datos.EmpresaPoblacion.Safe())
                .Replace("[CausaDeBaja]", datos.MotivoFinContrato.Safe().ToLower().Replace(".", string.Empty))
                .Replace("[Dia]", hoy.Day.ToString()).Replace("[Mes]", hoy.ToString("MMMM")).Replace("[Anyo]", hoy.Year.ToString());
            report.Parameters["Fecha"].Value = "En " + datos.EmpresaPoblacion.Safe() + ", a " + hoy.Day + " de " + hoy.ToString("MMMM") + " de " + hoy.Year;

            report.CreateDocument();
            return report;
        }
    }
}
