/*
 * Builds per-worker PDF files of arrears and bonus payslips, and returns the same records as
 * NominaDto lists. Each file path queries the repository for DatosAtraso or Bonus entries of one
 * worker and record (ficha) whose accrual period lies in an inclusive date range. It flattens
 * their Atrasos, maps them with TypeAdapter and hands them to ExportPdf, which renders each
 * payslip into one ReportBase and writes it over any existing file. The Get methods apply the same
 * filters without writing files, optionally merging results through RefundirNominas, while
 * settlements are selected by period overlap instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Reports;
using ReciboFiniquito = Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.ReciboFiniquito;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
	public partial class NominasService : BaseService<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina, Ralrolio.Evolution.Laboral.Application.Dto.Nominas.NominaDto>, INominasService
	{
		public string CrearFicheroDeAtraso(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, string path)
        {
			var resultado = string.Empty;

			// The year and month are not zero-padded, so month 3 appears as "3". The name also
			// carries the company CIF and codes, centre, worker and record number.
			var nombreFichero = fechaInicio.Year + "_" + fechaInicio.Month + "_"
								+ trabajador.CifEmpresa + "_" + trabajador.CodigoEmpresa + "_"
								+ trabajador.CodigoCentro + "_" + trabajador.CodigoTrabajador + "_"
								+ trabajador.NumeroFicha;

			// The first ToList materializes the flattened Atrasos, so the cast to Sueldo and the
			// LiquidoPercibir filter run in memory. Only entries with a positive net amount are
			// kept.
			var atrasos = RepositoryFactory.GetAll<DatosAtraso>()
										   .Where(a => a.Ficha.Id == trabajador.IdFichaReferida
												  && a.Trabajador.Id == trabajador.Id
												  && a.PeriodoDevengo >= fechaInicio
												  && a.PeriodoDevengo <= fechaFin)
										   .SelectMany(x => x.Atrasos).ToList().Where(x => ((Sueldo)x).LiquidoPercibir > 0).ToList();

			// When nothing matches, no file is written and the empty string is returned, which
			// callers can test for.
			if (atrasos != null && atrasos.Count > 0)
			{
				resultado = Path.Combine(path, nombreFichero + "_Atraso.pdf");

				// The first entry is passed to ExportPdf as the Sueldo whose Ficha feeds every
				// page.
				var atrasoDto = atrasos.ProjectedAsCollection<Atraso, NominaDto>(TypeAdapter);

				//El cuarto parámetro  indica si se ha de imprimir la carta de finiquitos, en caso de los atrasos no se ha de imprimir
				ExportPdf(resultado,atrasos.First(), atrasoDto,false);
			}

            return resultado;
        }

        /// <summary>
        /// Overload keyed by an existing Nomina: it uses that nomina's record, worker and period.
        /// Unlike the arrears file, it applies no net-amount filter. The path is added to the list
        /// only if the file exists after export, so the result is empty or holds one path.
        /// </summary>
        private IList<string> CrearFicheroDeBonus(Domain.Entities.Nominas.Nomina nomina, string path, string nombreFichero)
		{
			var resultado = new List<string>();
			var bonus = RepositoryFactory.GetAll<Bonus>()
				.Where(a => a.Ficha.Id == nomina.Ficha.Id
					&& a.Trabajador.Id == nomina.Trabajador.Id
					&& a.PeriodoDevengo >= nomina.FechaInicio
					&& a.PeriodoDevengo <= nomina.FechaFin)
				.SelectMany(x => x.Atrasos).ToList();
			if (bonus != null && bonus.Count > 0)
			{
				var fichero = Path.Combine(path, nombreFichero + "_Bonus.pdf");

				var atrasoDto = bonus.ProjectedAsCollection<Atraso, NominaDto>(TypeAdapter);

				// The nomina itself, not a bonus entry, supplies the Ficha for the report pages.
				ExportPdf(fichero, nomina, atrasoDto);
				if (File.Exists(fichero)) resultado.Add(fichero);
			}

			return resultado;
		}

		/// <summary>
		/// The public variant returns the path as soon as export is attempted, without checking
		/// that the file exists. It returns the empty string when no bonus entries fall in the
		/// range.
		/// </summary>
		public string CrearFicheroDeBonus(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, string path)
		{

			var resultado = string.Empty;

			var nombreFichero = fechaInicio.Year + "_" + fechaInicio.Month + "_"
								+ trabajador.CifEmpresa + "_" + trabajador.CodigoEmpresa + "_"
								+ trabajador.CodigoCentro + "_" + trabajador.CodigoTrabajador + "_"
								+ trabajador.NumeroFicha;

			var bonus = RepositoryFactory.GetAll<Bonus>()
				.Where(a => a.Ficha.Id == trabajador.IdFichaReferida
					&& a.Trabajador.Id == trabajador.Id
					&& a.PeriodoDevengo >= fechaInicio
					&& a.PeriodoDevengo <= fechaFin)
				.SelectMany(x => x.Atrasos).ToList();

			if (bonus != null && bonus.Count > 0)
			{
				resultado = Path.Combine(path, nombreFichero + "_Bonus.pdf");

				var atrasoDto = bonus.ProjectedAsCollection<Atraso, NominaDto>(TypeAdapter);

				ExportPdf(resultado, bonus.First(), atrasoDto);
			}

			return resultado;
		}


        /// <summary>
        /// The worker's arrears of the record accrued between fechaInicio and fechaFin with a
        /// positive net amount, as CrearFicheroDeAtraso prints them.
        /// </summary>
        public IList<NominaDto> GetAtrasos(int trabajadorId, int fichaId, DateTime fechaInicio, DateTime fechaFin)
        {
            // Both date bounds are inclusive on PeriodoDevengo.
            return RepositoryFactory.GetAll<DatosAtraso>()
                .Where(a => a.Ficha.Id == fichaId && a.Trabajador.Id == trabajadorId && a.PeriodoDevengo >= fechaInicio && a.PeriodoDevengo <= fechaFin)
                .SelectMany(x => x.Atrasos).ToList().Where(x => x.LiquidoPercibir > 0).ProjectedAsCollection<Atraso, NominaDto>(TypeAdapter);
        }

        public IList<NominaDto> GetBonuses(int trabajadorId, int fichaId, DateTime fechaInicio, DateTime fechaFin)
        {
            // Unlike GetAtrasos, no net-amount filter is applied.
            return RepositoryFactory.GetAll<Bonus>()
                .Where(a => a.Ficha.Id == fichaId && a.Trabajador.Id == trabajadorId && a.PeriodoDevengo >= fechaInicio && a.PeriodoDevengo <= fechaFin)
                .SelectMany(x => x.Atrasos).ToList().ProjectedAsCollection<Atraso, NominaDto>(TypeAdapter);
        }

        public IList<NominaDto> GetSueldosFicheroDeAtraso(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, bool refundir = false)
        {
            var atrasos = GetAtrasos(trabajador.Id, trabajador.IdFichaReferida, fechaInicio, fechaFin);
            // Merging happens only when requested and there is at least one entry; otherwise the
            // unmerged list, possibly empty, is returned.
            return refundir && atrasos.Count > 0 ? RefundirNominas(atrasos, true, string.Empty, true) : atrasos;
        }

        public IList<NominaDto> GetSueldosFicheroDeBonus(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, bool refundir = false)
        {
            var bonus = GetBonuses(trabajador.Id, trabajador.IdFichaReferida, fechaInicio, fechaFin);
            return refundir && bonus.Count > 0 ? RefundirNominas(bonus, true, string.Empty, true) : bonus;
        }

        /// <summary>
        /// The settlements of the worker's record whose period overlaps the range, as
        /// CrearFicheroDeFiniquito prints them.
        /// </summary>
        public IList<NominaDto> GetSueldosFicheroDeFiniquito(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin)
        {
            // This is an overlap test rather than containment: a settlement running from day 10 to
            // day 20 matches a range from day 15 to day 30.
            return RepositoryFactory.GetAll<ReciboFiniquito>()
                .Where(a => a.Ficha.Id == trabajador.IdFichaReferida && a.Trabajador.Id == trabajador.Id && a.FechaFin >= fechaInicio && a.FechaInicio <= fechaFin)
                .ToList().ProjectedAsCollection<ReciboFiniquito, NominaDto>(TypeAdapter);
        }

        private void ExportPdf(string rutaFichero, Domain.Entities.Nominas.Sueldo nomina, IList<NominaDto> sueldos,
            bool incluirCartaFiniquitos = false)
        {
            // Each DTO is rendered on its own as a one-element list, and its pages are appended in
            // input order. Every page uses the Ficha of the given nomina.
            var document = new ReportBase();
            document.CreateDocument();
            foreach (NominaDto nominaDto in sueldos)
            {
                var sueldosMismaNomina = new List<NominaDto>();
                sueldosMismaNomina.Add(nominaDto);
                var result = GetReportSueldo(nomina.Ficha, sueldosMismaNomina);
                document.Pages.AddRange(result.Pages);
            }

            if (incluirCartaFiniquitos)
            {
                // Only the first DTO feeds the letter. The arrears caller passes false and skips
                // the letter.
                var carta = GetCartaFiniquito(nomina, sueldos[0]);
                document.Pages.AddRange(carta.Pages);
            }

            // Any previous file at the path is removed before the fresh export is written.
            if (File.Exists(rutaFichero))
            {
                File.Delete(rutaFichero);
            }

            document.ExportPDF(rutaFichero);
        }
    }
}
