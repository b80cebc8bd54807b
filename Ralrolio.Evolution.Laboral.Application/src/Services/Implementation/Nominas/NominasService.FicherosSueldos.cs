/*
 * Writes payslip PDFs to disk for a period and company, or for a company and work centre. Each
 * payslip is projected to its DTO and passed to the three-argument CrearFichero, which builds a
 * shared base name, asks for the main payslip files, an arrears file and a bonus file, and gathers
 * the returned paths. The two-argument CrearFicherosSueldos writes into a "Nominas" folder under
 * the company's report path, while the four-argument one writes to a caller-given path and returns
 * the paths written. CrearFicheroDeFiniquito separately exports settlement receipts for one worker
 * over a date range.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Data.Repositories;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Domain.Entities.Configuracion;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class NominasService: BaseService<Nomina, NominaDto>, INominasService
    {
        /// <summary>
        /// Returns nothing; each payslip's files land under its own company's report folder,
        /// resolved by the two-argument CrearFichero.
        /// </summary>
        public void CrearFicherosSueldos(DateTime periodo, int empresaId)
        {
            var nominas = ObtenerNominas(periodo, empresaId);
            if(nominas != null)
            {
                foreach (var nomina in nominas)
                {
                    var nominaDto = nomina.ProjectedAs<NominaDto>();
                    CrearFichero(nomina, nominaDto);
                }
            }
        }

        private void CrearFichero(Nomina nomina, NominaDto nominaDto)
        {
            // Any failure for one payslip is caught here, so the loop in CrearFicherosSueldos goes
            // on with the next payslip.
            try
            {
                // Preferences are looked up per payslip by its company; nothing is written if the
                // company has no preferences or its report path does not exist.
                Preferencia preferencias = this.PreferenciaService.GetPreferenciasDeEmpresaEntity(nomina.Empresa.Id);
                if (preferencias != null && Directory.Exists(preferencias.RutaInformes))
                {
	                string path = Path.Combine(preferencias.RutaInformes, "Nominas");					
					// Only the Nominas subfolder is created on demand; the report root must
					// already exist.
					if (!Directory.Exists(path))						
						Directory.CreateDirectory(path);

	                CrearFichero(nomina, nominaDto, path);					
				}
            }
            catch (Exception ex)
            { }
        }
		
		/// <summary>
		/// Returns the paths written; if anything throws, the paths gathered up to that point are
		/// returned instead of the exception.
		/// </summary>
		public IList<string> CrearFicherosSueldos(DateTime periodo, int empresaId, int centroId, string path)
		{
			List<string> ficros = new List<string>();
			try
			{
				// Read whole before each payslip's files are made: each one queries again.
				var nominas = ObtenerNominas(periodo, empresaId, centroId).ToList();
				if(nominas != null)
				{
					foreach (var nomina in nominas)
					{
						var nominaDto = nomina.ProjectedAs<NominaDto>();
						var ficheros = CrearFichero(nomina, nominaDto, path);
						if (ficheros != null && ficheros.Count > 0)
							ficros.AddRange(ficheros);
					}
				}		
				return ficros;
            }
            catch (Exception ex)
            {
				return ficros;
			}
		}
		
		private IList<string> CrearFichero(Nomina nomina, NominaDto nominaDto, string path)
        {
			List<string> ficheros = new List<string>();
			// The base name joins year, month, company tax id and code, centre, worker code and
			// record number with underscores. The month is not zero-padded, so the third month
			// gives "3". Each export appends its own suffix, such as _Nomina.pdf.
			string nombreFichero = nomina.FechaInicio.Year + "_" + nomina.FechaInicio.Month + "_" + nomina.Empresa.NifCif + "_" + nomina.Empresa.Codigo + "_" + nomina.CodigoCentro + "_" + nomina.Trabajador.CodigoTrabajador + "_" + nomina.Ficha.Numero;
			
			// Arrears and bonus files are made even if the payslip export yields nothing; paths
			// are appended in payslip, arrears, bonus order.
			var fn = CrearFicherosDeNomina(nomina, nominaDto, path, nombreFichero);
			var ff = CrearFicheroDeAtraso(nomina, path, nombreFichero);
			var fb = CrearFicheroDeBonus(nomina, path, nombreFichero);
			
			if(fn != null && fn.Count > 0)
				ficheros.AddRange(fn);
			if(ff != null && ff.Count > 0)
				ficheros.AddRange(ff);
			if(fb != null && fb.Count > 0)
				ficheros.AddRange(fb);
			
			return ficheros;
        }
		
		private IList<string> CrearFicherosDeNomina(Nomina nomina, NominaDto nominaDto, string path, string nombreFichero)
		{
			IList<string> ficheros = new List<string>();
			List<NominaDto> recibos = new List<NominaDto>();
			
			// Advance settlements in this record's month force merging, as does the merge flag
			// when the worker has more than one active record in the same month.
			var recibosAdelanto = ObtenerLiquidacionesDelPeriodo(nomina.FechaInicio, nomina.Ficha.Id);
			if((nominaDto.RefundirNominas && nomina.Trabajador.TieneMasDeUnaFichaActivaMismoMes(nomina.FechaInicio.StartOfMonth(), nomina.FechaFin.EndOfMonth())) || (recibosAdelanto != null && recibosAdelanto.Count > 0))
			{
				// Earlier payslips run from the start of the month to the day before this payslip
				// starts, so the current one is not fetched; it is appended next with its merge
				// flag set.
				recibos = ObtenerNominasDelPeriodo(nomina.Trabajador, nomina.FechaInicio.StartOfMonth(), nomina.FechaInicio.EndOfDay().AddDays(-1)).ToList();
				nominaDto.RefundirNominas = true;
				recibos.Add(nominaDto);
				if(recibosAdelanto != null && recibosAdelanto.Count > 0)
					recibos.AddRange(recibosAdelanto);
				
				recibos = RefundirNominas(recibos, false);
			}
			else
				recibos.Add(nominaDto);
			
			string ficheroNomina = Path.Combine(path, (nombreFichero + @"_Nomina.pdf"));
			// The settlement letter goes with the main payslip only when the contract asks for it
			// and a settlement receipt exists that is not printed separately.
			ExportPdf(ficheroNomina, nomina, recibos, (nomina.Ficha.DatosContrato.DatosBaja.ImprimirCartaDeFiniquitos && nominaDto.ReciboFiniquito != null && !nominaDto.ReciboFiniquito.ReciboSeparado));
			// A path is reported only if the PDF exists on disk after the export.
			if (File.Exists(ficheroNomina))
				ficheros.Add(ficheroNomina);
			
			// Only extra-pay receipts marked as separate are exported into this file.
			if(nominaDto.RecibosPagaExtra != null && nominaDto.RecibosPagaExtra.Count > 0 && nominaDto.RecibosPagaExtra.Any(r => r.ReciboSeparado))
			{
				ficheroNomina = Path.Combine(path, (nombreFichero + @"_PagasExtra.pdf"));
				var lstPagasExtra = nominaDto.RecibosPagaExtra.Where(r => r.ReciboSeparado).ToList();
				ExportPdf(ficheroNomina, nomina, lstPagasExtra, false);
				if (File.Exists(ficheroNomina))
					ficheros.Add(ficheroNomina);
			}
			
			if(nominaDto.ReciboFiniquito != null && nominaDto.ReciboFiniquito.ReciboSeparado)
			{
				List<NominaDto> lstFiniquito = new List<NominaDto>();
				lstFiniquito.Add(nominaDto.ReciboFiniquito);
				
				ficheroNomina = Path.Combine(path, (nombreFichero + @"_Finiquito.pdf"));
				// Here the letter condition reduces to the contract setting, since this block
				// already requires a separate settlement receipt.
				ExportPdf(ficheroNomina, nomina, lstFiniquito, (nomina.Ficha.DatosContrato.DatosBaja.ImprimirCartaDeFiniquitos && nominaDto.ReciboFiniquito != null && nominaDto.ReciboFiniquito.ReciboSeparado));
				if (File.Exists(ficheroNomina))
					ficheros.Add(ficheroNomina);
			}
			
			return ficheros;
		}
		
		public string CrearFicheroDeFiniquito(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, string path)
		{
			string ficheroNomina = string.Empty;
			string nombreFichero = fechaInicio.Year + "_" + fechaInicio.Month + "_" + trabajador.CifEmpresa + "_" + trabajador.CodigoEmpresa + "_" + trabajador.CodigoCentro + "_" + trabajador.CodigoTrabajador + "_" + trabajador.NumeroFicha;
			
			// Receipts are selected when their period overlaps the given range: they end on or
			// after its start and begin on or before its end.
			var finiquitos = this.RepositoryFactory.GetAll<ReciboFiniquito>().Where(a=> a.Ficha.Id == trabajador.IdFichaReferida && a.Trabajador.Id == trabajador.Id && a.FechaFin >= fechaInicio && a.FechaInicio <= fechaFin).ToList();
			if (finiquitos != null && finiquitos.Count > 0)
			{
				// The path is returned as soon as receipts are found, without checking that the
				// file was written; an empty string means no receipts matched.
				ficheroNomina = Path.Combine(path, (nombreFichero + @"_Finiquito.pdf"));
				var lstFiniquitos = finiquitos.ProjectedAsCollection<ReciboFiniquito, NominaDto>(TypeAdapter);
				// The first receipt is passed as the entity argument for the whole list.
				ExportPdf(ficheroNomina, finiquitos.FirstOrDefault(), lstFiniquitos, false);
			}
			
			return ficheroNomina;
		}
			
		private IList<string> CrearFicheroDeAtraso(Nomina nomina, string path, string nombreFichero)
		{
			IList<string> ficheros = new List<string>();
			// Arrears records count when their accrual period falls between the payslip's start
			// and end dates, inclusive.
			var atrs = this.RepositoryFactory.GetAll<DatosAtraso>().Where(a=> a.Ficha.Id == nomina.Ficha.Id && a.Trabajador.Id == nomina.Trabajador.Id && a.PeriodoDevengo >= nomina.FechaInicio && a.PeriodoDevengo <= nomina.FechaFin);
			// The list is materialised before filtering, so the positive net-pay test runs in
			// memory; only entries with net pay above zero are exported.
			var datosAtraso = atrs.SelectMany(x=> x.Atrasos).ToList().Where(x => x.LiquidoPercibir > 0);
			if (datosAtraso != null && datosAtraso.Count() > 0)
			{
				string ficheroNomina = Path.Combine(path, (nombreFichero + @"_Atraso.pdf"));
				var lstNominas = datosAtraso.ProjectedAsCollection<Atraso, NominaDto>(TypeAdapter);
				ExportPdf(ficheroNomina, nomina, lstNominas, false);
				if (File.Exists(ficheroNomina))
					ficheros.Add(ficheroNomina);
			}
			
			return ficheros;
		}
    }
}
