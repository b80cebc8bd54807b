/*
 * Builds and records bank transfers that pay workers. It reads a company's main-centre bank
 * accounts and a centre's departments as DTOs, saves one history row per worker transfer and reads
 * the global output path. It also assembles an ISO 20022 pain.001.001.03 credit-transfer XML by
 * string concatenation. GetXMLTransferenciasNorma34SEPA takes the company identity from the first
 * worker and hands it to GetGrpHdr and GetPmtInf. Each of those two builds its own identifier from
 * NIF plus bank suffix and reads its own timestamp from DateTime.Now. Data access goes through
 * RepositoryFactory and mapping through TypeAdapter, both members of the partial class.
 */
#region Usings

#region System
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

#region CoreApplication
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain.Entities.Configuracion;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
#endregion

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
	public partial class ListadoService : Services.Interfaces.Listados.IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped

	{
		/// <summary>
		/// Returns an empty list for a null company or an Id of zero or less, so callers never get
		/// null.
		/// </summary>
		public IList<CuentaBancoDto> GetCuentasBancoEmpresa(EmpresaDto empresa)
		{
			if ( ( empresa == null ) || ( empresa.Id <= 0 ) )
				return new List<CuentaBancoDto>();

			// If several EmpresaLaboral rows point at the same company, the accounts of each one's
			// main centre are concatenated and no duplicates are removed.
			var listaBancosMov = RepositoryFactory.GetAll<EmpresaLaboral>().
								Where( e => e.Empresa.Id == empresa.Id ).
								SelectMany( e => e.MainCentro.CuentasBanco ).ToList();

			return listaBancosMov == null
								? new List<CuentaBancoDto>()
								: listaBancosMov.ProjectedAsCollection<CuentaBanco, CuentaBancoDto>( TypeAdapter );
		}

		/// <summary>
		/// Writes one TransferenciaSEPA per worker and returns nothing. An empty list saves
		/// nothing. The payment date, period, source account and every flag are copied unchanged
		/// onto each row.
		/// </summary>
		public void GuardarHistoricoTransferenciasNorma34SEPA(DateTime fechaPago, DateTime periodo, IList<TrabajadorListadoDto> trabajadores, CuentaBancoDto bancoOrigen, bool NominasDelPeriodo, bool PagasExtra, bool EmbargosJudiciales, bool FiniquitosImportesNominas, bool FiniquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos)
		{
			TransferenciaSEPA transferencia;

			foreach (var item in trabajadores)
			{
				// A new instance each pass makes every SaveOrUpdate call persist a separate row
				// rather than overwrite the previous one.
				transferencia = new TransferenciaSEPA();

				transferencia.FechaCreacion = fechaPago;
				transferencia.Periodo = periodo;

				transferencia.EmpresaId = item.IdEmpresaLaboral;
				transferencia.EmpresaCodigo = item.CodigoEmpresa;
				transferencia.Empresa = item.NombreEmpresa;

				transferencia.CentroId = item.IdCentro;
				transferencia.CentroCodigo = item.CodigoCentro;
				transferencia.Centro = item.NombreCentro;
				// The source account is dereferenced here for each worker, so a null bancoOrigen
				// fails on the first worker but not on an empty list.
				transferencia.BICEmpresa = bancoOrigen.CodigoSwiftBic;
				transferencia.IBANEmpresa = bancoOrigen.IBAN;

				transferencia.TrabajadorId = item.Id;
				transferencia.TrabajadorNombre = item.NombreTrabajador;
				transferencia.TrabajadorNif = item.NifCif;
				transferencia.TrabajadorCodigo = item.CodigoTrabajador;
				transferencia.TrabajadorBIC = item.BIC;
				transferencia.TrabajadorIBAN = item.IBAN;

				transferencia.TipoLiquidacion = item.TipoLiquidacion;
				transferencia.Importe = item.Importe;
				transferencia.Aviso = item.Aviso;

				// These flags describe the whole run, not the individual worker, so they are
				// identical on every row saved in one call.
				transferencia.NominasDelPeriodo = NominasDelPeriodo;
				transferencia.PagasExtra = PagasExtra;
				transferencia.EmbargosJudiciales = EmbargosJudiciales;
				transferencia.FiniquitosImportesLiquidacion = FiniquitosImportesLiquidacion;
				transferencia.FiniquitosImportesNominas = FiniquitosImportesNominas;
				transferencia.Atrasos = atrasos;
				transferencia.Bonus = bonus;
				transferencia.Anticipos = anticipos;

				RepositoryFactory.SaveOrUpdate( transferencia );
			}

		}

		public string GetRutaNorma34SEPA()
		{
			// Takes the first Preferencia that has no Empresa, the preference set not tied to a
			// company, and yields null when no such row exists.
			var c = RepositoryFactory.GetAll<Preferencia>().Where( x => x.Empresa == null ).Select( x => x.RutaTransferenciasNorma34SEPA ).FirstOrDefault();

			return c;

		}

		/// <summary>
		/// CRLF goes only after each block. The elements inside a block are concatenated with no
		/// break, so each block lands on one text line.
		/// </summary>
		private const string SEPARADORLINEA = "\r\n";

		/// <summary>
		/// Returns the whole document as a string and writes nothing. The company NIF and name come
		/// from the first element only, so the list is expected to hold transfers of a single
		/// company.
		/// </summary>
		public string GetXMLTransferenciasNorma34SEPA(DateTime fechaPago, IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen, MetodoPagoNorma34SEPAEnum SelectedMetodoPago, string conceptoTransferencia)
		{
			string nifCifEmpresa = string.Empty, nombreEmpresa = string.Empty;
			if (transferencias != null && transferencias.Count > 0)
			{
				nifCifEmpresa = transferencias[0].CifEmpresa;
				// The company name has accents and commas removed and is escaped for XML. The same
				// value is used as both InitgPty and Dbtr Nm.
				nombreEmpresa = System.Security.SecurityElement.Escape(StringExtensions.RemoveComas(StringExtensions.RemoveAccents(transferencias[0].NombreEmpresa)));
			}

			// The schema requires GrpHdr to come before PmtInf inside CstmrCdtTrfInitn, which is
			// why the two helpers are called in this order.
			string content = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>" +
							 "<Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:pain.001.001.03\">" + SEPARADORLINEA;
			content += "<CstmrCdtTrfInitn>" + SEPARADORLINEA;
			content += this.GetGrpHdr(transferencias, bancoOrigen, nifCifEmpresa, nombreEmpresa);
			content += this.GetPmtInf(fechaPago, transferencias, bancoOrigen, SelectedMetodoPago, conceptoTransferencia, nifCifEmpresa, nombreEmpresa);
			content += "</CstmrCdtTrfInitn>" + SEPARADORLINEA;
			content += "</Document>";			

			return content;

		}

		/// <summary>
		/// The group header repeats the transaction count and control sum that GetPmtInf also
		/// writes, so both must be computed from the same list.
		/// </summary>
		private string GetGrpHdr(IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen, string nifCifEmpresa, string nombreEmpresa)
		{
			// The identifier is plain concatenation: NIF "B12345678" plus suffix "000" gives
			// "B12345678000". The same value is used as InitgPty Id and, in GetPmtInf, as Dbtr Id.
			string identificativo = nifCifEmpresa + bancoOrigen.Sufijo;
			DateTime fechaActual = DateTime.Now;

			string result = "<GrpHdr>";
			// MsgId appends a 14-digit yyyyMMddHHmmss stamp to the identifier. Two files built
			// within the same second for the same company and suffix therefore share a MsgId.
			result += "<MsgId>" + string.Format("{0}{1}", identificativo, fechaActual.ToString("yyyyMMddHHmmss")) + "</MsgId>";
			// The "s" format gives yyyy-MM-ddTHH:mm:ss in local time with no zone offset.
			result += "<CreDtTm>" + fechaActual.ToString("s") + "</CreDtTm>";
			result += "<NbOfTxs>" + transferencias.Count + "</NbOfTxs>";
			// "0.00" has no grouping separator, and Replace turns a culture's decimal comma into
			// the dot the schema expects. For example, amounts 1200.5 and 300.25 give "1500,75"
			// under a comma culture, and this becomes "1500.75".
			result += "<CtrlSum>" + string.Format("{0:0.00}", transferencias.Sum(t => t.Importe)).Replace(",", ".") + "</CtrlSum>";
			result += "<InitgPty>";
			result += "<Nm>" + nombreEmpresa + "</Nm>";
			result += "<Id>";
			result += "<OrgId>";
			result += "<Othr>";
			result += "<Id>" + identificativo + "</Id>";
			result += "</Othr>";
			result += "</OrgId>";
			result += "</Id>";
			result += "</InitgPty>";
			result += "</GrpHdr>" + SEPARADORLINEA;

			return result;
		}

		/// <summary>
		/// Produces a single payment block that debits every transfer from bancoOrigen.
		/// DateTime.Now is read again here, so PmtInfId and EndToEndIds can differ by a second from
		/// the MsgId if the call crosses a second boundary.
		/// </summary>
		private string GetPmtInf(DateTime fechaPago, IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen, MetodoPagoNorma34SEPAEnum SelectedMetodoPago, string conceptoTransferencia, string nifCifEmpresa, string nombreEmpresa)
		{
			var fechaActual = DateTime.Now;
			string identificativo = nifCifEmpresa + bancoOrigen.Sufijo;

			string result = "<PmtInf>" + SEPARADORLINEA;
			result += "<PmtInfId>" + string.Format("{0}{1}", identificativo, fechaActual.ToString("yyyyMMddHHmmss")) + "</PmtInfId>" + SEPARADORLINEA;
			// The enum member name is written verbatim, so its names are what appear in the file.
			result += "<PmtMtd>" + SelectedMetodoPago.ToString() + "</PmtMtd>" + SEPARADORLINEA;
			// BtchBookg set to true asks the bank for one debit entry covering the whole batch
			// instead of one entry per transfer.
			result += "<BtchBookg>true</BtchBookg>" + SEPARADORLINEA;
			result += "<NbOfTxs>" + transferencias.Count + "</NbOfTxs>" + SEPARADORLINEA;
			result += "<CtrlSum>" + string.Format("{0:0.00}", transferencias.Sum(t => t.Importe)).Replace(",", ".") + "</CtrlSum>" + SEPARADORLINEA;

			result += "<PmtTpInf>";
			result += "<SvcLvl>";
			result += "<Cd>SEPA</Cd>";
			result += "</SvcLvl>";
			result += "<CtgyPurp>";
			// SALA is the ISO category purpose code for salary payments.
			result += "<Cd>SALA</Cd>";
			result += "</CtgyPurp>";
			result += "</PmtTpInf>" + SEPARADORLINEA;

			// Only the date part of fechaPago is sent, in ISO yyyy-MM-dd form.
			result += "<ReqdExctnDt>" + fechaPago.ToString("yyyy-MM-dd") + "</ReqdExctnDt>" + SEPARADORLINEA;
			result += "<Dbtr>";
			result += "<Nm>" + nombreEmpresa + "</Nm>";
			result += "<PstlAdr>";
			result += "<Ctry>ES</Ctry>";
			result += "</PstlAdr>";
			result += "<Id>";
			result += "<OrgId>";
		    result += "<Othr>";
		    result += "<Id>" + identificativo + "</Id>";  
		    result += "</Othr>";
		    result += "</OrgId>";
		    result += "</Id>";
			result += "</Dbtr>" + SEPARADORLINEA;

			result += "<DbtrAcct>"; 
	        result += "<Id>";
            result += "<IBAN>" + bancoOrigen.IBAN + "</IBAN>";
            result += "</Id>";
            result += "<Ccy>EUR</Ccy>";
	        result += "</DbtrAcct>" + SEPARADORLINEA;
	        result += "<DbtrAgt>";
		    result += "<FinInstnId>";
            result += "<BIC>" + bancoOrigen.CodigoSwiftBic + "</BIC>";
		    result += "</FinInstnId>";
	        result += "</DbtrAgt>";
		    // SLEV means charges follow the rules of the SEPA service level.
		    result += "<ChrgBr>SLEV</ChrgBr>" + SEPARADORLINEA;

            // Lineas de transferencias
		    foreach (var transf in transferencias)
		    {
		        result += "<CdtTrfTxInf>";
		        result += "<PmtId>";
                // EndToEndId is the worker's NIF, a slash, IdFichaReferida, a hyphen and the
                // timestamp, for example "12345678Z/57-" followed by the 14 digits.
                result += "<EndToEndId>" + string.Format("{0}/{1}-{2}", transf.NifCif, transf.IdFichaReferida, fechaActual.ToString("yyyyMMddHHmmss")) + "</EndToEndId>";
                result += "</PmtId>";
                result += "<Amt>";
                // Each amount gets the same two-decimal and comma-to-dot treatment as CtrlSum, so
                // the line amounts add up to the control sum as written.
                result += "<InstdAmt Ccy=\"EUR\">" + string.Format("{0:0.00}", transf.Importe).Replace(",", ".") + "</InstdAmt>";
                result += "</Amt>";
                result += "<CdtrAgt>";
                result += "<FinInstnId>";
                result += "<BIC>" + transf.BIC + "</BIC>";
                result += "</FinInstnId>";
		        result += "</CdtrAgt>";
        		result += "<Cdtr>";
                // The name passes through Safe first, then accent and comma removal, and finally
                // Escape, which turns &, <, >, quotes and apostrophes into XML entities.
                result += "<Nm>" + System.Security.SecurityElement.Escape(StringExtensions.RemoveComas(StringExtensions.RemoveAccents(StringExtensions.Safe(transf.NombreTrabajador)))) + "</Nm>";
        		result += "<PstlAdr>";
                result += "<Ctry>ES</Ctry>";
				result += "</PstlAdr>";
                result += "<Id>";
				result += "<PrvtId>";
				result += "<Othr>";
                result += "<Id>"+transf.NifCif+"</Id>";
				result += "</Othr>";
				result += "</PrvtId>";
                result += "</Id>";
    		    result += "</Cdtr>";
		        result += "<CdtrAcct>";
                result += "<Id>";
                result += "<IBAN>" + transf.IBAN + "</IBAN>";
                result += "</Id>";
    		    result += "</CdtrAcct>";
                result += "<RmtInf>";
                // The remittance text is the case file number plus a space, when one exists,
                // followed by the cleaned concept. Only the concept has accents and commas
                // removed, while the case number is only escaped.
                result += "<Ustrd>" + System.Security.SecurityElement.Escape((!string.IsNullOrEmpty(transf.Expediente) ? transf.Expediente + " " : string.Empty) + StringExtensions.RemoveComas(StringExtensions.RemoveAccents(StringExtensions.Safe(conceptoTransferencia)))) + "</Ustrd>";
                result += "</RmtInf>";
		        result += "</CdtTrfTxInf>" + SEPARADORLINEA;
		    }

			result += "</PmtInf>" + SEPARADORLINEA;

			return result;
		}

		/// <summary>
		/// A centre Id that matches nothing yields an empty list, because SelectMany over no rows
		/// produces no departments.
		/// </summary>
		public IList<DepartamentoDto> GetDepartamentosDeCentro(int idCentro)
		{
			var listaDepartamentos = RepositoryFactory.GetAll<Centro>().
								Where( c => c.Id == idCentro ).
								SelectMany( c => c.Departamentos ).ToList();

			IList<DepartamentoDto> result = listaDepartamentos.ProjectedAsCollection<Departamento, DepartamentoDto>( TypeAdapter );

			return result;
		}

		/// <summary>
		/// The predicate is true for any payroll concept detail whose CodigoCS is neither of the
		/// two listed codes, and a null CodigoCS also passes. Being static, it is shared by all
		/// instances.
		/// </summary>
		private static Func<ConceptoDetalleNomina, bool> iso = ( cdn ) => cdn.CodigoCS != "1050" &&
																		  cdn.CodigoCS != "1060";
    }
}
