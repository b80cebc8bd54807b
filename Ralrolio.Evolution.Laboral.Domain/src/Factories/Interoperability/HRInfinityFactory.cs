/*
 * Builds the records this system exchanges with an external HR system. The CreateInfoTypeN methods
 * each read a Trabajador and one of its Ficha objects and return InfoType rows: each row carries
 * the worker id, a four-digit type code, a date, and positional ValorNN string fields. The
 * CreateHRInfinity methods wrap their inputs in an HRInfinity object. The RegisterAbsentismo
 * methods either build a row from a variation or rebuild one from a 22-element list of strings, in
 * that field order. Everything is static and shares no state, so the methods can be called in any
 * order.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System.Collections.Generic;
using System.Linq;


namespace Ralrolio.Evolution.Laboral.Domain.Factories.Interoperability
{
	/// <summary>
	/// Every field is filled with plain strings, so formatting such as zero padding, truncation and
	/// fixed literals is done here, not by the receiver.
	/// </summary>
	public static class HRInfinityFactory
	{
		/// <summary>
		/// Type "0000" is dated at the contract start, so DatosContrato.FechaAlta must have a
		/// value; reading .Value on an empty nullable throws. For a Baja measure,
		/// DatosContrato.FechaBaja and DatosBaja must also be present.
		/// </summary>
		public static InfoType CreateInfoType0(Trabajador trabajador, Ficha ficha, TipoMedidaEnum medida, SubTipoMedidaEnum? subtipoMedida)
		{
			InfoType infoType = new InfoType(trabajador.Id, "0000", ficha.DatosContrato.FechaAlta.Value, null);			

			// The measure's integer value is padded to two digits, so a value of 3 becomes "03".
			infoType.Valor01 = medida.GetIntValue().ToString().PadLeft(2 , '0');

			if (medida == TipoMedidaEnum.Baja)
			{
				// For a Baja, the record start becomes the day after the contract end date,
				// formatted by ValorSiltra.
				infoType.FechaIni = ficha.DatosContrato.FechaBaja.Value.AddDays(1).ValorSiltra();
				// Padding an empty string to two characters gives "00", which is written when
				// there is no CENDAR code.
				infoType.Valor02 = ficha.DatosContrato.DatosBaja.CodigoCENDAR != null ? ficha.DatosContrato.DatosBaja.CodigoCENDAR.Value.GetIntValue().ToString().PadLeft(2, '0') : string.Empty.PadLeft(2 , '0');					
			}

			// This runs after the Baja block, so a subtype, when one is passed, replaces any
			// CENDAR code already written to Valor02.
			if (subtipoMedida.HasValue)
			{
				infoType.Valor02 = subtipoMedida.HasValue ? subtipoMedida.Value.GetIntValue().ToString().PadLeft(2, '0') : string.Empty.PadLeft(2 , '0');
			}
			return infoType;
		}

		/// <summary>
		/// Type "0001" holds the assignment: position code (or empty), company code, work-centre
		/// code, main department and collective-agreement code. CentroTrabajo, ConvenioColectivo
		/// and trabajador.Empresa.Empresa are dereferenced without checks and must be set.
		/// </summary>
		public static InfoType CreateInfoType1(Trabajador trabajador, Ficha ficha, System.DateTime fecha)
		{
			InfoType infoType = new InfoType(trabajador.Id, "0001", fecha, null)
			{
				Valor01 = ficha.DatosIdentificacion.PuestoDeTrabajo != null ? ficha.DatosIdentificacion.PuestoDeTrabajo.Codigo.ToString() : string.Empty,
				Valor02 = string.Empty,
				Valor03 = trabajador.Empresa.Empresa.Codigo,
				Valor04 = string.Empty,
				Valor05 = ficha.DatosIdentificacion.CentroTrabajo.Codigo
			};


			// Without departments, or if the chosen entry has no Departamento, Valor06 stays
			// empty.
			string deptoEmpresa = string.Empty;
			if (ficha.Departamentos != null && ficha.Departamentos.Count > 0)
			{
				// The department with the highest Participacion wins. With 40 and 60 the 60 entry
				// is taken. OrderByDescending is stable, so on a tie the entry that comes first in
				// the list wins.
				var depto = ficha.Departamentos.OrderByDescending(x => x.Participacion).FirstOrDefault();

				if(depto != null && depto.Departamento != null)
					deptoEmpresa = depto.Departamento.Id.ToString();
			}
			infoType.Valor06 = deptoEmpresa;

			infoType.Valor07 = ficha.DatosIdentificacion.ConvenioColectivo.Codigo;

			return infoType;
		}

		/// <summary>
		/// Type "0002" holds personal data, and missing optional references become empty strings.
		/// Valor08 writes the marital status integer minus one, so an enum value of 1 becomes "0".
		/// Valor11 holds the document type's integer only for the types it lists, and is empty for
		/// any other type.
		/// </summary>
		public static InfoType CreateInfoType2(Trabajador trabajador, Ficha ficha, System.DateTime fecha)
		{
			InfoType infoType = new InfoType(trabajador.Id, "0002", fecha, null)
			{											
				Valor01 = trabajador.Nombre.Safe(),
				Valor02 = trabajador.Apellido.Safe(),
				Valor03 = trabajador.SegundoApellido.Safe(),				
				Valor04 = trabajador.FechaNacimiento != null ? trabajador.FechaNacimiento.Value.ValorSiltra() : string.Empty,
				Valor05 = trabajador.LugarNacimiento.Safe(),								
				Valor06 = trabajador.ProvinciaNacimiento != null ? trabajador.ProvinciaNacimiento.Codigo.ToString() : string.Empty,										
				Valor07 = trabajador.Nacionalidad != null ? trabajador.Nacionalidad.Codigo.ToString() : string.Empty,
				Valor08 = ficha.DatosIdentificacion.EstadoCivil != null ? (ficha.DatosIdentificacion.EstadoCivil.Value.GetIntValue() - 1).ToString() : string.Empty, // estado civil
				Valor09 = ficha.DatosIdentificacion.Sexo != null ? ficha.DatosIdentificacion.Sexo.GetIntValue().ToString() : string.Empty, // sexo
				Valor10 = trabajador.NifCif.Safe(),
				Valor11 = trabajador.TipoDocumento != null && (trabajador.TipoDocumento.Value == TipoDocumentoNifEnum.NIF
																																		|| trabajador.TipoDocumento.Value == TipoDocumentoNifEnum.NIE
																																		|| trabajador.TipoDocumento.Value == TipoDocumentoNifEnum.NIF) ? trabajador.TipoDocumento.Value.GetIntValue().ToString() : string.Empty
			};

			return infoType;
		}

					
		/// <summary>
		/// Type "0006" is the address. Each field picks its own source: the worker's Domicilio when
		/// that particular field is filled, otherwise the company's DomicilioFiscal. One record can
		/// therefore mix the worker's street with the company's postal code. DomicilioFiscal must
		/// be non-null whenever a fallback happens.
		/// </summary>
		public static InfoType CreateInfoType6(Trabajador trabajador, Ficha ficha, System.DateTime fecha)
		{
			InfoType infoType = new InfoType(trabajador.Id, "0006", fecha, null);

			// The street type code falls back to "CL" when there is no address, no TipoVia, or the
			// code comes back empty.
			infoType.Valor01 = (ficha.DatosIdentificacion.Domicilio != null && ficha.DatosIdentificacion.Domicilio.TipoVia != null) ? ficha.DatosIdentificacion.Domicilio.TipoVia.GetCodigoSiltra() : "CL";
			infoType.Valor01 = !string.IsNullOrEmpty(infoType.Valor01) ? infoType.Valor01 : "CL";

			var domicilio = (ficha.DatosIdentificacion.Domicilio != null && (!string.IsNullOrEmpty(ficha.DatosIdentificacion.Domicilio.NombreVia))) 
								? ficha.DatosIdentificacion.Domicilio 
								: trabajador.Empresa.Empresa.DomicilioFiscal;
			
			// Only the first 32 characters of the street name go here, and the overflow goes to
			// Valor04.
			infoType.Valor02 = (domicilio.NombreVia.Safe()).SubstringSafe(0, 32);
			
			domicilio = (ficha.DatosIdentificacion.Domicilio != null && (!string.IsNullOrEmpty(ficha.DatosIdentificacion.Domicilio.Numero)))
								? ficha.DatosIdentificacion.Domicilio
								: trabajador.Empresa.Empresa.DomicilioFiscal;

			// The number is cut to six characters, then left-padded with zeros, so "12" becomes
			// "000012".
			infoType.Valor03 = (domicilio.Numero.Safe()).SubstringSafe(0, 6).PadLeft(6, '0');

			domicilio = (ficha.DatosIdentificacion.Domicilio != null && (!string.IsNullOrEmpty(ficha.DatosIdentificacion.Domicilio.NombreVia)))
								? ficha.DatosIdentificacion.Domicilio
								: trabajador.Empresa.Empresa.DomicilioFiscal;

			// Street names longer than 32 characters carry their continuation here, the slice
			// starting at position 32. Shorter names leave this field empty.
			infoType.Valor04 = (domicilio.NombreVia.Safe().Length > 32)
															? (domicilio.NombreVia.Safe().SubstringSafe(32, 32))
															: string.Empty;
			
			// A postal code of "00000" counts as missing, so the company's postal code is used in
			// its place.
			domicilio = (ficha.DatosIdentificacion.Domicilio != null 
										&& (!string.IsNullOrEmpty(ficha.DatosIdentificacion.Domicilio.CodigoPostal)
											&& (ficha.DatosIdentificacion.Domicilio.CodigoPostal != "00000")))
								? ficha.DatosIdentificacion.Domicilio
								: trabajador.Empresa.Empresa.DomicilioFiscal;

			// PadLeft only lengthens shorter values: "801" becomes "0801", and a five-digit code
			// is left unchanged.
			infoType.Valor05 = (domicilio.CodigoPostal.Safe()).PadLeft(4, '0');

			domicilio = (ficha.DatosIdentificacion.Domicilio != null && ficha.DatosIdentificacion.Domicilio.Poblacion != null)
								? ficha.DatosIdentificacion.Domicilio
								: trabajador.Empresa.Empresa.DomicilioFiscal;

			infoType.Valor06 = (domicilio.Poblacion != null)
															? domicilio.Poblacion.Nombre
															: string.Empty;

			// An address is chosen if it has either phone number. Within it, the mobile is
			// preferred over the landline.
			domicilio = (ficha.DatosIdentificacion.Domicilio != null && (!string.IsNullOrEmpty(ficha.DatosIdentificacion.Domicilio.Movil) || !string.IsNullOrEmpty(ficha.DatosIdentificacion.Domicilio.Telefono)))
								? ficha.DatosIdentificacion.Domicilio
								: trabajador.Empresa.Empresa.DomicilioFiscal;

			infoType.Valor07 = !string.IsNullOrEmpty(domicilio.Movil.Safe())
										? domicilio.Movil.Safe()
										: domicilio.Telefono.Safe();

			// Valor08 always holds the company email, cut to 75 characters. Valor09 holds the
			// worker's email when there is one, and reuses Valor08 otherwise.
			infoType.Valor08 = trabajador.Empresa.Empresa.DomicilioFiscal.Email.SubstringSafe(0, 75);

			infoType.Valor09 = ficha.DatosIdentificacion.Domicilio != null && (!string.IsNullOrEmpty(ficha.DatosIdentificacion.Domicilio.Email))
								? ficha.DatosIdentificacion.Domicilio.Email.SubstringSafe(0, 75)
								: infoType.Valor08;

			return infoType;
		}

		/// <summary>
		/// Type "0007" takes the work centre's calendar with the highest Anyo: its code, and its
		/// working hours with two decimals. With no calendars, the code is empty and the hours are
		/// zero, formatted the same way. DatosCalendarios must not be null.
		/// </summary>
		public static InfoType CreateInfoType7(Trabajador trabajador, Ficha ficha, System.DateTime fecha)
		{
			InfoType infoType = new InfoType(trabajador.Id, "0007", fecha, null);

			var calendario = ficha.DatosIdentificacion.CentroTrabajo.DatosCalendarios.OrderByDescending(x => x.Calendario.Anyo).FirstOrDefault();

			infoType.Valor01 = calendario != null ? calendario.Calendario.Codigo : string.Empty;
			infoType.Valor02 = calendario != null ? calendario.HorasTrabajo.ValorSiltra(2) : 0m.ValorSiltra(2);

			return infoType;
		}

		/// <summary>
		/// Type "0008" writes the category code and the literal "EUR" in Valor03. Every other value
		/// field up to Valor60 is explicitly set to an empty string.
		/// </summary>
		public static InfoType CreateInfoType8(Trabajador trabajador, Ficha ficha, System.DateTime fecha)
		{
			return new InfoType(trabajador.Id, "0008", fecha, null)
			{
				Valor01 = ficha.DatosIdentificacion.CategoriaConvenio != null ? ficha.DatosIdentificacion.CategoriaConvenio.Codigo.ToString() : string.Empty,
				Valor02 = string.Empty,
				Valor03 = "EUR",
				Valor04 = string.Empty,
				Valor05 = string.Empty,
				Valor06 = string.Empty,
				Valor07 = string.Empty,
				Valor08 = string.Empty,
				Valor09 = string.Empty,
				Valor10 = string.Empty,
				Valor11 = string.Empty,
				Valor12 = string.Empty,
				Valor13 = string.Empty,
				Valor14 = string.Empty,
				Valor15 = string.Empty,
				Valor16 = string.Empty,
				Valor17 = string.Empty,
				Valor18 = string.Empty,
				Valor19 = string.Empty,
				Valor20 = string.Empty,
				Valor21 = string.Empty,
				Valor22 = string.Empty,
				Valor23 = string.Empty,
				Valor24 = string.Empty,
				Valor25 = string.Empty,
				Valor26 = string.Empty,
				Valor27 = string.Empty,
				Valor28 = string.Empty,
				Valor29 = string.Empty,
				Valor30 = string.Empty,
				Valor31 = string.Empty,
				Valor32 = string.Empty,
				Valor33 = string.Empty,
				Valor34 = string.Empty,
				Valor35 = string.Empty,
				Valor36 = string.Empty,
				Valor37 = string.Empty,
				Valor38 = string.Empty,
				Valor39 = string.Empty,
				Valor40 = string.Empty,
				Valor41 = string.Empty,
				Valor42 = string.Empty,
				Valor43 = string.Empty,
				Valor44 = string.Empty,
				Valor45 = string.Empty,
				Valor46 = string.Empty,
				Valor47 = string.Empty,
				Valor48 = string.Empty,
				Valor49 = string.Empty,
				Valor50 = string.Empty,
				Valor51 = string.Empty,
				Valor52 = string.Empty,
				Valor53 = string.Empty,
				Valor54 = string.Empty,
				Valor55 = string.Empty,
				Valor56 = string.Empty,
				Valor57 = string.Empty,
				Valor58 = string.Empty,
				Valor59 = string.Empty,
				Valor60 = string.Empty
			};
		}

		/// <summary>
		/// Type "0009" uses only the first payment account: IBAN, fixed amount and amount. With no
		/// account, the value fields keep whatever the InfoType constructor gave them. FormasPago
		/// and DatosCCCPago must be non-null.
		/// </summary>
		public static InfoType CreateInfoType9(Trabajador trabajador, Ficha ficha, System.DateTime fecha)
		{
			InfoType infoType = new InfoType(trabajador.Id, "0009", fecha, null);

			var datosCCC = ficha.DatosParametros.FormasPago.DatosCCCPago.FirstOrDefault();
			if(datosCCC != null)
			{
				infoType.Valor01 = string.Empty;
				infoType.Valor02 = datosCCC.CodigoIban;
				infoType.Valor03 = datosCCC.ImporteFijo != null ? datosCCC.ImporteFijo.Value.ToString() : string.Empty;
				infoType.Valor04 = string.Empty;
				infoType.Valor05 = datosCCC.Importe != null ? datosCCC.Importe.Value.ToString() : string.Empty;				
			}
			return infoType;
		}

		/// <summary>
		/// Type "0016" carries the day after FechaBaja, the seniority date and the contract code.
		/// Any of these is empty when its source is missing.
		/// </summary>
		public static InfoType CreateInfoType16(Trabajador trabajador, Ficha ficha, System.DateTime fecha)
		{
			InfoType infoType = new InfoType(trabajador.Id, "0016", fecha, null)
			{
				Valor01 = ficha.DatosContrato.FechaBaja != null ? ficha.DatosContrato.FechaBaja.Value.AddDays(1).ValorSiltra() : string.Empty,
				Valor02 = ficha.DatosContrato.FechaAntiguedad != null ? ficha.DatosContrato.FechaAntiguedad.ValorSiltra() : string.Empty,				
				Valor03 = ficha.DatosContrato.Contrato != null ? ficha.DatosContrato.Contrato.Codigo.ToString() : string.Empty
			};
			
			return infoType;
		}

		/// <summary>
		/// Returns every family-member row, all with type "0021" and told apart by SubTipo: "1" for
		/// the spouse, "11" for ascendants, "2" for descendants. The list is empty when nothing
		/// qualifies, and rows are added in that order.
		/// </summary>
		public static List<InfoType> CreateInfoType21(Trabajador trabajador, Ficha ficha, System.DateTime fecha)
		{
			List<InfoType> types = new List<InfoType>();

			#region Conyuge
			if(ficha.DatosIrpf.SituacionFamiliar.HasValue)
			{
				// A spouse row is produced only for the CasadoConyugeCargo situation, and it
				// carries just the spouse's NIF.
				if (ficha.DatosIrpf.SituacionFamiliar.Value == SituacionFamiliar.CasadoConyugeCargo)
				{
					var infoType = new InfoType(trabajador.Id, "0021", fecha, null);
					infoType.SubTipo = "1";
					infoType.Valor01 = string.Empty;
					infoType.Valor02 = ficha.DatosIrpf.NifConyuge.Safe();
					infoType.Valor03 = string.Empty;
					infoType.Valor04 = string.Empty;
					infoType.Valor05 = string.Empty;
					infoType.Valor06 = string.Empty;
					types.Add(infoType);
				}
			}
			#endregion

			#region Ascendentes
			if (ficha.DatosIrpf.Ascendientes != null && ficha.DatosIrpf.Ascendientes.Count > 0)
			{
				foreach (var ascendiente in ficha.DatosIrpf.Ascendientes)
				{
					var infoType = new InfoType(trabajador.Id, "0021", fecha, null);
					infoType.SubTipo = "11";
					infoType.Valor01 = string.Empty;
					infoType.Valor02 = string.Empty;
					// Only the birth year is known, so the date is set to January 1st: 1950
					// becomes "19500101".
					infoType.Valor03 = ascendiente.AnyoNacimiento.ToString() + "0101";//YYYY0101
					infoType.Valor04 = Convert.ToInt32(ascendiente.PorcentajeConvivencia).ToString();
					// Disability code: "A" for the 33 to 65 band with reduced mobility, "3" for
					// that band without it, "6" for 65 or more (reduced mobility does not change
					// this), and empty otherwise.
					infoType.Valor05 = (ascendiente.MovilidadReducida && (ascendiente.GradoMinusvalia == DiscapacidadEnum.Superior33Inferior65)) ? "A" :
										(ascendiente.GradoMinusvalia == DiscapacidadEnum.Superior33Inferior65) ? "3" : 
										(ascendiente.GradoMinusvalia == DiscapacidadEnum.SuperiorIgual65) ? "6" :									
										string.Empty;
					infoType.Valor06 = string.Empty;
					types.Add(infoType);
				}
			}
			#endregion

			#region Descendientes
			if (ficha.DatosIrpf.Descendientes != null && ficha.DatosIrpf.Descendientes.Count > 0)
			{
				int nroH = 1;//El número de hijo que sera incremental
				// A descendant qualifies when the current year minus the birth year is under 25,
				// or they have any disability, or they were adopted in the last three calendar
				// years no earlier than birth. With a null AnyoAdopcion the lifted comparisons are
				// false. Qualifying children are sorted oldest first, so nroH numbers the eldest
				// 1, the next 2, and so on.
				foreach (var descendiente in ficha.DatosIrpf.Descendientes.Where(x=> (System.DateTime.Now.Year - x.AnyoNacimiento) < 25 || x.SituacionMinusvalia != DiscapacidadEnum.SinDiscapacidad || (x.AnyoAdopcion >= x.AnyoNacimiento && x.AnyoAdopcion > System.DateTime.Now.Year - 3)).OrderBy(x => x.AnyoNacimiento))
				{
					var infoType = new InfoType(trabajador.Id, "0021", fecha, null);
					infoType.SubTipo = "2";
					infoType.Valor01 = nroH.ToString();
					infoType.Valor02 = string.Empty;
					infoType.Valor03 = descendiente.AnyoNacimiento.ToString() + "0101";
					// "1" when the descendant is fully attributed to this worker, "2" otherwise.
					infoType.Valor04 = descendiente.DescendientePorEntero ? "1" : "2";
					infoType.Valor05 = (descendiente.MovilidadReducida && (descendiente.SituacionMinusvalia == DiscapacidadEnum.Superior33Inferior65)) ? "A" :
										(descendiente.SituacionMinusvalia == DiscapacidadEnum.Superior33Inferior65) ? "3" :
										(descendiente.SituacionMinusvalia == DiscapacidadEnum.SuperiorIgual65) ? "6" : 
										string.Empty;
					// The adoption year also becomes a January 1st date, and the field is empty
					// without one.
					infoType.Valor06 = descendiente.AnyoAdopcion.HasValue ? descendiente.AnyoAdopcion.ToString() + "0101" : string.Empty;
					types.Add(infoType);

					nroH++;
				}
			}
			#endregion

			return types;
		}

		/// <summary>
		/// Type "0061" holds affiliation and contract-incentive data. NAF, Contrato,
		/// DatosContratoAfiliacion, Variaciones and the calculation conditions are dereferenced
		/// without checks. Yes/no flags become "S" or "N".
		/// </summary>
		public static InfoType CreateInfoType61(Trabajador trabajador, Ficha ficha, System.DateTime fecha) 
		{
			InfoType infoType = new InfoType(trabajador.Id, "0061", fecha, null);

			// The NAF is left-padded to 12 characters with zeros.
			infoType.Valor01 = trabajador.NAF.PadLeft(12, '0');
			infoType.Valor02 = string.Empty;
			infoType.Valor03 = ficha.DatosContrato.Tarifa != null ? ficha.DatosContrato.Tarifa.Value.ToString() : string.Empty;
			// The previous contract is the one on the Ficha just before this one in
			// trabajador.Fichas. When this Ficha is first in the list, or is not found there
			// (IndexOf returns -1), the field is empty.
			infoType.Valor04 = trabajador.Fichas.Count > 1 && trabajador.Fichas.IndexOf(ficha) > 0 ? trabajador.Fichas[trabajador.Fichas.IndexOf(ficha) - 1].DatosContrato.Contrato.Codigo.ToString() : string.Empty;
			infoType.Valor05 = ficha.DatosContrato.Contrato.Codigo.ToString();
			infoType.Valor06 = string.Empty;

			// The initial part-time coefficient is written only when all of these hold: the
			// reduction type is 0, the coefficient is present, and the Ficha has a
			// maternity/paternity IT variation. It is divided by 10, so 500 becomes 50, shown with
			// two decimals.
			infoType.Valor07 = (ficha.DatosContrato.DatosContratoAfiliacion.TipoReduccionJornada != null && 
								ficha.DatosContrato.DatosContratoAfiliacion.TipoReduccionJornada.Value.HasValue &&
								ficha.DatosContrato.DatosContratoAfiliacion.TipoReduccionJornada.Value.Value == 
									0) && //0 Ordinaria
									ficha.DatosContrato.DatosContratoAfiliacion.CoeficienteTiempoParcialInicial != null && 
									ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x=>x.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad)
									? ((decimal)ficha.DatosContrato.DatosContratoAfiliacion.CoeficienteTiempoParcialInicial.Value / 10).ValorSiltra(2)
									: string.Empty;

			// Pluriempleo values are written only when positive, and zero or negative values give
			// empty fields.
			infoType.Valor08 = ficha.DatosContrato.NumeroAutorizacionPluriempleo > 0 ? Convert.ToInt32(ficha.DatosContrato.NumeroAutorizacionPluriempleo).ToString() : string.Empty;
			infoType.Valor09 = ficha.DatosContrato.ContingenciasComunesPluriempleo > 0 ? ficha.DatosContrato.ContingenciasComunesPluriempleo.ValorSiltra(2) : string.Empty;
			infoType.Valor10 = ficha.DatosContrato.DesempleoPluriempleo > 0 ? ficha.DatosContrato.DesempleoPluriempleo.ValorSiltra(2) : string.Empty;			
			// The next two fields repeat the contingency and unemployment values just computed, so
			// they must stay after those assignments.
			infoType.Valor11 = infoType.Valor09;
			infoType.Valor12 = infoType.Valor10;
			infoType.Valor13 = ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacion != null ? ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacion.GetValueAttribute() : string.Empty;
			infoType.Valor14 = ficha.DatosContrato.DatosContratoAfiliacion.MujerSubrepresentada ? "S" : "N";
			infoType.Valor15 = ficha.DatosContrato.DatosContratoAfiliacion.IncapacitadoReadmitido != null ? ficha.DatosContrato.DatosContratoAfiliacion.IncapacitadoReadmitido.GetValueAttribute() : "N";
			infoType.Valor16 = ficha.DatosContrato.DatosContratoAfiliacion.PrimerTrabajadorAutonomo ? "S" : "N";
			// Only a value attribute of exactly "1" is passed through, and anything else gives an
			// empty field.
			infoType.Valor17 = ficha.DatosContrato.DatosContratoAfiliacion.TrabajadorEnSituacionExclusionsocial != null && ficha.DatosContrato.DatosContratoAfiliacion.TrabajadorEnSituacionExclusionsocial.Value.GetValueAttribute() == "1" ? "1" : string.Empty;
			infoType.Valor18 = ficha.DatosContrato.DatosContratoAfiliacion.PerceptorRentaActivaInsercion ? "S" : "N";
			infoType.Valor19 = ficha.DatosContrato.DatosContratoAfiliacion.TrabajadoraContratadaenlos24mesesPosterioresAlumbramiento ? "S" : "N";
			infoType.Valor20 = string.Empty;
			infoType.Valor21 = string.Empty;
			// The attribute is copied only when it is "S" or "2", and any other value gives an
			// empty field.
			infoType.Valor22 = ficha.DatosContrato.DatosContratoAfiliacion.MujerReincorporada != null && (ficha.DatosContrato.DatosContratoAfiliacion.MujerReincorporada.Value.GetValueAttribute() == "S" || ficha.DatosContrato.DatosContratoAfiliacion.MujerReincorporada.Value.GetValueAttribute() == "2") ? ficha.DatosContrato.DatosContratoAfiliacion.MujerReincorporada.Value.GetValueAttribute() : string.Empty;
			infoType.Valor23 = ficha.DatosContrato.CodigoOcupacion != null ? ficha.DatosContrato.CodigoOcupacion.Codigo : string.Empty;
			infoType.Valor24 = string.Empty;
			infoType.Valor25 = string.Empty;
			infoType.Valor26 = string.Empty;
			infoType.Valor27 = ficha.AplicaTrabajadorParticipanteProgramaFormacion() ? "K" : string.Empty;

			// Empty when calculation condition "05" exists and IsApplied is true. "S" when it is
			// absent, unset or false.
			infoType.Valor28 = ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(x => x.CondicionCalculo.Codigo == "05") != null
											&& ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(x => x.CondicionCalculo.Codigo == "05").IsApplied != null
											&& ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(x => x.CondicionCalculo.Codigo == "05").IsApplied.Value == true
											? "" :"S";			


			// Coefficients strictly between 0 and 1000 are divided by 10 (625 becomes 62.5),
			// formatted with two decimals and left-padded to five characters. Values outside that
			// range give an empty field.
			infoType.Valor29 = (ficha.DatosContrato.CoeficienteTiempoParcial > 0 && ficha.DatosContrato.CoeficienteTiempoParcial < 1000) ? (ficha.DatosContrato.CoeficienteTiempoParcial.Value / 10).ValorSiltra(2).PadLeft(5, '0') : string.Empty;
				
			infoType.Valor30 = ficha.DatosContrato.FechaPrimerVencimientoContrato != null ? ficha.DatosContrato.FechaPrimerVencimientoContrato.ValorSiltra() : string.Empty;

			return infoType;
		}

		/// <summary>
		/// Type "0062" carries only the IRPF perception key code and the family-situation integer,
		/// and every other field up to Valor17 is empty.
		/// </summary>
		public static InfoType CreateInfoType62(Trabajador trabajador, Ficha ficha, System.DateTime fecha) 
		{
			InfoType infoType = new InfoType(trabajador.Id, "0062", fecha, null);
			
			infoType.Valor01 = string.Empty;
			infoType.Valor02 = ficha.DatosIrpf.ClavePercepcionIrpf != null ? ficha.DatosIrpf.ClavePercepcionIrpf.Codigo : string.Empty;
			infoType.Valor03 = string.Empty;
			infoType.Valor04 = string.Empty;
			infoType.Valor05 = ficha.DatosIrpf.SituacionFamiliar != null ? ficha.DatosIrpf.SituacionFamiliar.Value.GetIntValue().ToString() : string.Empty;
			infoType.Valor06 = string.Empty;
			infoType.Valor07 = string.Empty;
			infoType.Valor08 = string.Empty;
			infoType.Valor09 = string.Empty;
			infoType.Valor10 = string.Empty;
			infoType.Valor11 = string.Empty;
			infoType.Valor12 = string.Empty;
			infoType.Valor13 = string.Empty;
			infoType.Valor14 = string.Empty;
			infoType.Valor15 = string.Empty;
			infoType.Valor16 = string.Empty;
			infoType.Valor11 = string.Empty;
			infoType.Valor12 = string.Empty;
			infoType.Valor13 = string.Empty;
			infoType.Valor14 = string.Empty;
			infoType.Valor15 = string.Empty;
			infoType.Valor16 = string.Empty;
			infoType.Valor17 = string.Empty;
			return infoType;
		}

		/// <summary>
		/// Type "0092" holds only the seniority date, or an empty string without one.
		/// </summary>
		public static InfoType CreateInfoType92(Trabajador trabajador, Ficha ficha, System.DateTime fecha)
		{
			InfoType infoType = new InfoType(trabajador.Id, "0092", fecha, null)
			{
				Valor01 = ficha.DatosContrato.FechaAntiguedad != null ? ficha.DatosContrato.FechaAntiguedad.ValorSiltra() : string.Empty
			};

			return infoType;
		}

		/// <summary>
		/// Type "8999" writes the worker's cost-centre code (empty if none) and the fixed literal
		/// "100" in Valor03. All other fields are empty.
		/// </summary>
		public static InfoType CreateInfoType8999(Trabajador trabajador, Ficha ficha, System.DateTime fecha)
		{
			InfoType infoType = new InfoType(trabajador.Id, "8999", fecha, null)
			{
				Valor01 = string.Empty,
				Valor02 = trabajador.CentroCosteTrabajador?.Codigo ?? string.Empty,
				Valor03 = "100",
				Valor04 = string.Empty,
				Valor05 = string.Empty,
				Valor06 = string.Empty,
				Valor07 = string.Empty,
				Valor08 = string.Empty,
				Valor09 = string.Empty
			};

			return infoType;
		}

		/// <summary>
		/// Only stores the arguments; nothing is validated or computed here.
		/// </summary>
		public static HRInfinity CreateHRInfinity(Trabajador trabajador, Ficha ficha, TipoMedidaEnum tipoMedida, SubTipoMedidaEnum? subtipo = default(SubTipoMedidaEnum?)) 
		{
			return new HRInfinity()
			{
				Trabajador = trabajador,
				Ficha = ficha,
				TipoMedida = tipoMedida,
				SubtipoMedida = subtipo
			};	
		}

		public static HRInfinity CreateHRInfinity() 
		{
			return new HRInfinity();
		}

		/// <summary>
		/// PRCode is "EXT" followed by the timestamp down to ten-thousandths of a second (18
		/// digits), left-padded to 22, so four zeros come before it. Company and worker codes are
		/// padded to 6 and 7 characters, the code fills both voce fields, PRVPrg starts at "0", and
		/// the dates and type come from the variation. The "/" in the DTLastModify format is the
		/// culture's date separator.
		/// </summary>
		public static RegisterAbsentismo CreateRegisterAbsentismo(Trabajador trabajador, VariacionBase variacion, string codigo, System.DateTime date) 
		{			
			return new RegisterAbsentismo()
			{
				PRCode = "EXT" + date.ToString("yyyyMMddHHmmssffff").PadLeft(22, '0'),
				PRSoci = trabajador.Empresa.Empresa.Codigo.PadLeft(6, '0'),
				PRMatr = trabajador.CodigoTrabajador.PadLeft(7 , '0'),
				PRVoce = codigo,
				PRVocr = codigo,
				PRDaIn = GetPeriodoInicio(variacion),
				PRDaFi = GetPeriodoFin(variacion),
				PRDall = "9999",
				PRAlle = "9999",
				PRTipo = GetTipo(variacion),
				PRVCod = string.Empty,
				PRVPrg = "0",
				PRECod = string.Empty,
				PREPrg = "0",
				PRDS01 = string.Empty,
				PRDS02 = GetTipoDuracion(),
				PRDS03 = string.Empty,
				PRDS04 = string.Empty,
				PRDS05 = string.Empty,
				PRNote = string.Empty,
				IdLastModifier = "administrator",
				DTLastModify = date.ToString("dd/MM/yyyy HH:mm")
			};
		}

		/// <summary>
		/// The register is a positional list with at least 22 entries, in the field order shown,
		/// and fewer entries make the indexer throw. Everything is copied except the start and end
		/// dates (positions 5 and 6), which are recomputed from the variation.
		/// </summary>
		public static RegisterAbsentismo UpdateRegisterAbsentismo(IList<string> register, VariacionBase variacion) 
		{
			return new RegisterAbsentismo()
			{
				PRCode = register[0],
				PRSoci = register[1],
				PRMatr = register[2],
				PRVoce = register[3],
				PRVocr = register[4],
				PRDaIn = GetPeriodoInicio(variacion),
				PRDaFi = GetPeriodoFin(variacion),
				PRDall = register[7],
				PRAlle = register[8],
				PRTipo = register[9],
				PRVCod = register[10],
				PRVPrg = register[11],
				PRECod = register[12],
				PREPrg = register[13],
				PRDS01 = register[14],
				PRDS02 = register[15],
				PRDS03 = register[16],
				PRDS04 = register[17],
				PRDS05 = register[18],
				PRNote = register[19],
				IdLastModifier = register[20],
				DTLastModify = register[21]
			};
		}

		/// <summary>
		/// Copies all 22 positions, except that PRVPrg becomes "1" (the create method writes "0")
		/// and PRDS04 becomes "S".
		/// </summary>
		public static RegisterAbsentismo DeleteRegisterAbsentismo(IList<string> register)
		{
			return new RegisterAbsentismo()
			{
				PRCode = register[0],
				PRSoci = register[1],
				PRMatr = register[2],
				PRVoce = register[3],
				PRVocr = register[4],
				PRDaIn = register[5],
				PRDaFi = register[6],
				PRDall = register[7],
				PRAlle = register[8],
				PRTipo = register[9],
				PRVCod = register[10],
				PRVPrg = "1",
				PRECod = register[12],
				PREPrg = register[13],
				PRDS01 = register[14],
				PRDS02 = register[15],
				PRDS03 = register[16],
				PRDS04 = "S",
				PRDS05 = register[18],
				PRNote = register[19],
				IdLastModifier = register[20],
				DTLastModify = register[21]
			};
		}

		/// <summary>
		/// Copies the register but swaps in a new company and worker code, padded to 6 and 7
		/// characters as in the create method.
		/// </summary>
		public static RegisterAbsentismo UpdateRegisterAbsentismo(string prSoci, string prMatr, IList<string> register) 
		{
			return new RegisterAbsentismo()
			{
				PRCode = register[0],
				PRSoci = prSoci.PadLeft(6,'0'),
				PRMatr = prMatr.PadLeft(7,'0'),
				PRVoce = register[3],
				PRVocr = register[4],
				PRDaIn = register[5],
				PRDaFi = register[6],
				PRDall = register[7],
				PRAlle = register[8],
				PRTipo = register[9],
				PRVCod = register[10],
				PRVPrg = register[11],
				PRECod = register[12],
				PREPrg = register[13],
				PRDS01 = register[14],
				PRDS02 = register[15],
				PRDS03 = register[16],
				PRDS04 = register[17],
				PRDS05 = register[18],
				PRNote = register[19],
				IdLastModifier = register[20],
				DTLastModify = register[21]
			};
		}

		/// <summary>
		/// "OVP" only for a VariacionDiaYHora of one of the six complementary or extra-hours types.
		/// Any other variation, including other VariacionDiaYHora types, gives "GIP".
		/// </summary>
		private static string GetTipo(VariacionBase variacion)
		{
			string ret = "GIP";
			var tipoHrGyH = variacion as VariacionDiaYHora;
			if(tipoHrGyH != null)
			{
				ret = (tipoHrGyH.Tipo == TipoDiaYHoraEnum.HorasComplementarias 
											|| tipoHrGyH.Tipo == TipoDiaYHoraEnum.HorasComplementariasFestivas
											|| tipoHrGyH.Tipo == TipoDiaYHoraEnum.HorasExtraEstructuralesTipo1
											|| tipoHrGyH.Tipo == TipoDiaYHoraEnum.HorasExtraEstructuralesTipo2
											|| tipoHrGyH.Tipo == TipoDiaYHoraEnum.HorasExtraNormalesTipo1
											|| tipoHrGyH.Tipo == TipoDiaYHoraEnum.HorasExtraNormalesTipo2) 
											? "OVP" : ret;
			}
			return ret;
		}

		private static string GetTipoDuracion()
		{
			return "T";
		}
		
		/// <summary>
		/// An IT variation starts at its FechaBaja. Any other variation gets eight zeros,
		/// "00000000".
		/// </summary>
		public static string GetPeriodoInicio(VariacionBase variacion)
		{
			string ret = string.Empty.PadLeft(8, '0');

			if(variacion is VariacionPeriodoIT)
			{
				ret = ((variacion as VariacionPeriodoIT).FechaBaja).ValorSiltra();
			}

			return ret;
		}

		/// <summary>
		/// Defaults to the far-future date built here. An IT variation with a FechaAlta ends on
		/// that date instead, and an open IT keeps the default.
		/// </summary>
		public static string GetPeriodoFin(VariacionBase variacion)
		{
			string ret = new System.DateTime(2199, 12, 31).ValorSiltra();

			if(variacion is VariacionPeriodoIT)
			{
				if((variacion as VariacionPeriodoIT).FechaAlta != null)
				{
					ret = ((variacion as VariacionPeriodoIT).FechaAlta).ValorSiltra();
				}				
			}

			return ret;
		}
	}
}
