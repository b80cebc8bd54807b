/*
 * Builds the XML bases-of-contribution request from the Tramo records in Tramos. GenerarXML builds
 * the Bases object through GenerarBases on first use. GenerarBases groups tramos by account code,
 * regime and settlement type, merges each group with TramosFactory.RefundirTramos and turns it
 * into one or more Liquidacion elements through ObtenerLiquidacion. ObtenerLiquidacion splits a
 * group by month and by worker, and each tramo's coded Dato entries come from a chain of Datos*
 * handlers, each gated on a tramo type. Set Tramos, the flags and the settlement types through the
 * With* methods before the first GenerarXML call, because the built Bases is kept afterwards.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{

    using System;
	using System.Collections.Generic;
    using System.Text;
	using System.Linq;

    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Domain.Siltra;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Tramos;
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases;
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

    using Tramo = Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.Tramo;
    using XMLEntities = Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities;
    using Liquidacion = Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases.Liquidacion;
    using DatosLiquidacion = Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases.DatosLiquidacion;

    /// <summary>
    /// Request file for contribution bases that relies on inherited members such as Autorizado,
    /// ReferenciaExterna, Tipo, Serializar, ObtenerCtaCot and ObtenerLiquidacionItems, and adds the
    /// tramo-to-XML mapping.
    /// </summary>
    public class FicheroBases : FicheroSolicitud
    {
        /// <summary>
        /// Holds the result of GenerarBases. GenerarXML rebuilds it only while it is null, so once
        /// built it does not reflect later changes to Tramos, flags or settlement types.
        /// </summary>
        Bases Bases { get; set; }

        /// <summary>
        /// Set only by WithTipoLiquidacion2, and only when a value is given. The per-liquidation
        /// choices below read the inherited Tipo and each group's own type, not this property.
        /// </summary>
        public TipoLiquidacion Tipo2 { get; set; }

        /// <summary>
        /// When true, GenerarBases sets IndicadorRectificacion to S and flags it as specified. When
        /// false, the element keeps its unspecified default.
        /// </summary>
        public Boolean IndicadorRectificacionActive { get; set; }

		/// <summary>
		/// Read by ObtenerLiquidacion for every Liquidacion. True gives S and marks the field as
		/// specified. False gives N with the specified flag false.
		/// </summary>
		public Boolean SolicitudRecepcionRNTActive { get; set; }

		/// <summary>
		/// Source data for the whole file. Entries with a null Trabajador are ignored.
		/// UnificarCotizacionAdicionalSolidaridad changes the solidarity amounts of some entries
		/// while the XML is being built.
		/// </summary>
		public IList<Tramo> Tramos { get; protected set; }

		/// <summary>
		/// When non-null, ObtenerLiquidacion adds a RectificacionFueraPlazo element name and passes
		/// this object on to ObtenerLiquidacionItems for every Liquidacion.
		/// </summary>
		public RectificacionFueraPlazo RectificacionFueraPlazo { get; set; }

        /// <summary>
        /// Not public, so instances come from the same assembly or from derived types. It sets the
        /// output encoding and the file-name and external-reference prefixes used by the base
        /// class.
        /// </summary>
        protected internal FicheroBases() 
            : base()
        {
            // The output is written as UTF-8.
            Encoding = Encoding.GetEncoding("UTF-8");
            // Both prefixes come from ConstantesSiltra and tell this request type apart from
            // others built on FicheroSolicitud.
            PrefixFileName = ConstantesSiltra.prefixFileNameBases;
            PrefixReferenciaExterna = ConstantesSiltra.prefixRefExtBases;
        }

		/// <summary>
		/// Hands the type to the base implementation, discards whatever it returns and returns this
		/// as dynamic, so a fluent chain can go on into members that only FicheroBases declares.
		/// </summary>
		public virtual dynamic WithTipoLiquidacion(TipoLiquidacionEnum tipo)
		{
			// The base call is expected to record the file-level Tipo, which ObtenerLiquidacion
			// reads later to choose between L91 handling and DatosLiquidacion.
			base.WithTipoLiquidacion(tipo);

			return this;
		}
		
		/// <summary>
		/// A null argument leaves any earlier Tipo2 in place instead of clearing it.
		/// </summary>
		public virtual dynamic WithTipoLiquidacion2(TipoLiquidacionEnum? tipo2)
		{
			// Only a present value builds a new TipoLiquidacion.
			if (tipo2.HasValue)
			{
				Tipo2 = new TipoLiquidacion(tipo2.Value);
			}

			return this;
		}

		/// <summary>
		/// Stores the out-of-time rectification data that every Liquidacion built afterwards will
		/// carry.
		/// </summary>
		public FicheroBases WithRectificacionFueraPlazo(RectificacionFueraPlazo rectificacion)
		{
			RectificacionFueraPlazo = rectificacion;
			return this;
		}

		/// <summary>
		/// Stores the flag that GenerarBases turns into the file-level rectification indicator.
		/// </summary>
		public FicheroBases WithIndicadorRectificacion(Boolean indicadorRectificacion)
		{
			IndicadorRectificacionActive = indicadorRectificacion;
			return this;
		}

		/// <summary>
		/// Stores the flag that decides the SolicitudRecepcionRNT value written on each
		/// Liquidacion.
		/// </summary>
		public FicheroBases WithSolicitudRecepcionRNT(Boolean solicitudRecepcionRNT)
		{
			SolicitudRecepcionRNTActive = solicitudRecepcionRNT;
			return this;
		}
		
		/// <summary>
		/// Replaces the tramo list. An empty list is accepted but yields no Liquidacion, so
		/// GenerarXML then returns null.
		/// </summary>
		public FicheroBases WithTramos(IList<Tramo> tramos)
		{
            // A null list is rejected here because GenerarBases queries Tramos without checking
            // it.
            if (tramos == null)
            {
                throw new ArgumentNullException("tramos");
            }

            // The caller's list is stored as given, so the solidarity merging later changes the
            // caller's tramo objects.
            Tramos = tramos;
			
			return this;
		}

        /// <summary>
        /// Returns the serialized Bases, or null when no Autorizado is set or no Liquidacion could
        /// be produced.
        /// </summary>
        public override String GenerarXML()
		{
            // The return value of GenerarBases is ignored because it also assigns the Bases
            // property. It stays null only when Autorizado is null, so the next call tries again.
            if (Bases == null)
            {
                GenerarBases();
            }

			// A Bases with no Liquidacion is not serialized, so an empty or fully filtered tramo
			// list gives null rather than an empty document.
			if (Bases != null && Bases.Liquidacion != null)
            {
                return Serializar(Bases, "http://www.seg-social.es/creta/esquemas/V130/Bases");
            }

			return null;
		}

        /// <summary>
        /// Builds the root element and then one Liquidacion per account and type, or per account,
        /// type and month. Each account is a distinct pair of ccc and regime taken from tramos that
        /// have a worker, and the accounts are processed in order.
        /// </summary>
        private Bases GenerarBases()
		{
			// Without an authorized party nothing is built, and Bases stays null.
			if (Autorizado == null) 
            {
				return null;
			}
         
			// Assigns the property before filling it in, so GenerarXML sees the new object even
			// though its return value is not used.
			Bases = new Bases();
			// The authorization key is left-padded with zeros to 8 characters: "12345" becomes
			// "00012345". A longer key is left as it is, because PadLeft never cuts.
			Bases.Autorizado = Autorizado.ClaveAutorizacion;
            Bases.Autorizado = Bases.Autorizado.PadLeft(8, '0');
            // The external reference is copied unchanged from the inherited ReferenciaExterna.
            Bases.ReferenciaExterna = ReferenciaExterna;

			// When the flag is false, the indicator keeps its default and its Specified flag stays
			// false.
			if (IndicadorRectificacionActive)
			{
				Bases.IndicadorRectificacion = IndicadorRectificacion.S;
				Bases.IndicadorRectificacionSpecified = true;
			}
            
			// Collects the Liquidacion elements for every account before they are put onto Bases.
			IList<Liquidacion> liquidaciones = new List<Liquidacion>();
			// The anonymous type compares by value, so Distinct keeps one entry per (ccc, regimen)
			// pair. The pairs are sorted by the unpadded ccc as text, so "10" comes before "9".
			foreach (var cuentaCotizacion in Tramos.Where(tramo => tramo.Trabajador != null).Select(tramo => new 
	            {
	                ccc = tramo.Sueldo.CccFicheroBases(),
                    regimen = tramo.Sueldo.RegimenFicheroBases()
	            }).Distinct().OrderBy(c => c.ccc))
			{
				// The unpadded code is kept in cuentaCotizacion.ccc for matching tramos. Only this
				// padded copy goes into the XML.
				String ccc = cuentaCotizacion.ccc;
				
		        // Pads to 11 digits with leading zeros: a 10-character code "2812345678" becomes
		        // "02812345678".
		        ccc = ccc.PadLeft(11, '0');
                
				// This filter matches on the unpadded ccc and on the regimen. It groups by
				// settlement type, so each type gets its own Liquidacion list.
				var TramosPorCuentaCotizacionYTipoLiquidacion = Tramos.Where(tramo => tramo.Trabajador != null && cuentaCotizacion.ccc == tramo.Sueldo.CccFicheroBases() && cuentaCotizacion.regimen == tramo.Sueldo.RegimenFicheroBases()).GroupBy(x => x.TipoLiquidacion).ToList();
	
				// Each group holds the tramos of this account that share one TipoLiquidacion, and
				// its Key is passed on as the liquidation type.
				foreach(IGrouping< TipoLiquidacionEnum, Tramo > tramos in TramosPorCuentaCotizacionYTipoLiquidacion)
				{
					// OrderBy is stable, so tramos from the same year keep their original relative
					// order before merging.
					var TramosPorCuentaCotizacionYTipoLiquidacionList = tramos.ToList().OrderBy(x=>x.FechaInicio.Year).ToList();
					// Merges the group with the flag combination used for this per-year pass. The
					// result can hold fewer tramos than the group did.
					var ListaTramosPorAño = TramosFactory.RefundirTramos(TramosPorCuentaCotizacionYTipoLiquidacionList, false, false, false, true);
					// Only merged tramos that start in or after the fixed threshold year are
					// passed in. This runs before any Liquidacion is built from ListaTramosPorAño,
					// so the handlers read the already unified solidarity amounts.
					UnificarCotizacionAdicionalSolidaridad(ListaTramosPorAño.Where(x => x.FechaInicio.Year >= 2025).ToList());

					// The branch is chosen by the type of the first merged tramo, not by the group
					// key. L90 groups give one Liquidacion per calendar month of FechaInicio.
					if (ListaTramosPorAño != null && ListaTramosPorAño.Count > 0 && ListaTramosPorAño[0].TipoLiquidacion == TipoLiquidacionEnum.L90)
					{
						// Tuple keys compare by value. Tramos starting in January and in February
						// of the same year form two groups, and so two Liquidacion elements.
						var ListaTramosPorAñoMes = ListaTramosPorAño.GroupBy(x => new Tuple<int, int>(x.FechaInicio.Year, x.FechaInicio.Month)).ToList();

						foreach (IGrouping<Tuple<int,int>, Tramo> tramosPorAñoMes in ListaTramosPorAñoMes)
						{
							// Each month is merged again with a different flag combination before
							// it becomes its own Liquidacion.
							var ListaTramosPorMes = TramosFactory.RefundirTramos(tramosPorAñoMes.ToList(), false, true, false, false);

	                        // The group key, not the merged tramo's own type, chooses the element
	                        // layout in ObtenerLiquidacion.
	                        Liquidacion liquidacion3 = ObtenerLiquidacion(ccc, cuentaCotizacion.regimen, ListaTramosPorMes, tramos.Key);
							if (liquidacion3 != null)
							{
								liquidaciones.Add(liquidacion3);
							}
						}
					}
					else if(ListaTramosPorAño != null && ListaTramosPorAño.Count > 0 && ListaTramosPorAño[0].TipoLiquidacion == TipoLiquidacionEnum.L03)
					{
						// L03 groups split by year of FechaInicio and by month of FechaControl,
						// with 0 when FechaControl is null. Tramos of one year with controls in
						// March plus one without a control give keys (year, 3) and (year, 0), and
						// so two liquidations.
						var ListaTramosPorAñoMes = ListaTramosPorAño.GroupBy(x => new Tuple<int, int>(x.FechaInicio.Year, x.FechaControl.HasValue ? x.FechaControl.Value.Month : 0)).ToList();

						foreach (IGrouping<Tuple<int,int>, Tramo> tramosPorAñoMes in ListaTramosPorAñoMes)
						{
							// The L03 month groups are merged with yet another flag combination
							// before each becomes a Liquidacion.
							var ListaTramosPorMes = TramosFactory.RefundirTramos(tramosPorAñoMes.ToList(), false, true, true, true);

	                        Liquidacion liquidacion3 = ObtenerLiquidacion(ccc, cuentaCotizacion.regimen, ListaTramosPorMes, tramos.Key);
							if (liquidacion3 != null)
							{
								liquidaciones.Add(liquidacion3);
							}
						}
					}
					else
					{
	                    // Every other type, and an empty merge result, goes into a single
	                    // Liquidacion covering the whole merged list.
	                    Liquidacion liquidacion1 = ObtenerLiquidacion(ccc, cuentaCotizacion.regimen, ListaTramosPorAño, tramos.Key);
						if (liquidacion1 != null)
						{
							liquidaciones.Add(liquidacion1);
						}
					}
				}
			}
			
            // When nothing was produced, Bases.Liquidacion is not assigned, so GenerarXML returns
            // null.
            if (liquidaciones.Count > 0)
            {
				// The list already holds Liquidacion objects, so Cast only changes the static type
				// before ToArray.
				Bases.Liquidacion = liquidaciones.Cast<Liquidacion>().ToArray();
            }
         		
			return Bases;
		}
		
		/// <summary>
		/// Within each worker and each calendar month, moves all three solidarity amounts onto the
		/// month's earliest tramo and sets them to zero on the others. Two tramos with Tramo1
		/// amounts of 10 and 5 end as 15 and 0, so codes 497–499 are written once per month.
		/// </summary>
		private static void UnificarCotizacionAdicionalSolidaridad(IList<Tramo> tramosList)
		{
			// A null or empty list does nothing.
			if (tramosList != null && tramosList.Count > 0)
			{
// Groups by the Trabajador of each tramo's Sueldo, using that object's own equality.
var ListaTrabajadoresTramos = tramosList.GroupBy(x => x.Sueldo.Trabajador).ToList();
				foreach (var tramosTrabjador in ListaTrabajadoresTramos)
				{
					// The key is the month number together with the year.
					var ListaMesLiquidativoTramos = tramosTrabjador.GroupBy(x => new { x.FechaInicio.Year, x.FechaInicio.Month }).ToList();

					foreach (var trabajadorHaberes in ListaMesLiquidativoTramos)
					{
						// A month with a single tramo already carries its own amounts, so it is
						// left unchanged.
						if (trabajadorHaberes.Count() > 1)
						{
							// Months where no tramo has a positive amount in any of the three
							// bands are left unchanged.
							if (trabajadorHaberes.Any(x => x.CotizacionAdicionalSolidaridadTramo1 > 0 || x.CotizacionAdicionalSolidaridadTramo2 > 0 || x.CotizacionAdicionalSolidaridadTramo3 > 0))
							{
								// OrderBy is stable, so when start dates are equal the tramo that
								// came first in the input is the one that gets the totals.
								var tramosMes = trabajadorHaberes.ToList().OrderBy(x => x.FechaInicio).ToList();
								var primerTramo = tramosMes[0];
								// Every tramo of the month other than the first, compared by !=,
								// gives up its amounts.
								var tramosAEliminar = tramosMes.Where(x => x != primerTramo).ToList();
								// The totals are added to the first tramo's existing amounts, so
								// nothing is lost: 10 plus 5 from the rest gives 15.
								primerTramo.CotizacionAdicionalSolidaridadTramo1 += tramosAEliminar.Sum(x => x.CotizacionAdicionalSolidaridadTramo1);
								primerTramo.CotizacionAdicionalSolidaridadTramo2 += tramosAEliminar.Sum(x => x.CotizacionAdicionalSolidaridadTramo2);
								primerTramo.CotizacionAdicionalSolidaridadTramo3 += tramosAEliminar.Sum(x => x.CotizacionAdicionalSolidaridadTramo3);
								// Setting the moved amounts to zero keeps the monthly total
								// unchanged, and the > 0 checks in the handlers then skip these
								// tramos.
								foreach (var tramoEliminar in tramosAEliminar)
								{
									tramoEliminar.CotizacionAdicionalSolidaridadTramo1 = 0;
									tramoEliminar.CotizacionAdicionalSolidaridadTramo2 = 0;
									tramoEliminar.CotizacionAdicionalSolidaridadTramo3 = 0;
								}
							};
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds one Liquidacion for an account, regime, type and tramo set, or returns null when
		/// ObtenerCtaCot gives no account element. It fills the header items by type, then an
		/// optional DatosLiquidacion, then one LiquidacionMes per month.
		/// </summary>
		private Liquidacion ObtenerLiquidacion(String ccc, String regimen, IEnumerable<Tramo> tramos, TipoLiquidacionEnum tipo)
		{
			Liquidacion liquidacion = null;

			// The padded ccc and the regime go to the inherited ObtenerCtaCot. When it returns
			// null, the whole liquidation is skipped by the caller.
			CtaCot ctaCot = ObtenerCtaCot(ccc, regimen);
			
			if (ctaCot != null)
			{
				liquidacion = new Liquidacion();
				liquidacion.Ccc = ctaCot;
                // The value and the Specified flag are set together from
                // SolicitudRecepcionRNTActive.
                liquidacion.SolicitudRecepcionRNT = (SolicitudRecepcionRNTActive ? SolicitudRecepcionRNT.S : SolicitudRecepcionRNT.N);
				liquidacion.SolicitudRecepcionRNTSpecified = SolicitudRecepcionRNTActive;
				// Starts from the inherited base list of element names and appends entries for L03
				// and for an out-of-time rectification.
				IList<ItemsChoiceType> ItemsElementName = ObtenerLiquidacionItemsElementName();

				// The FechaControl name is added only for L03, the type whose Items call below
				// passes a control date.
				if (tipo == TipoLiquidacionEnum.L03)
				{
					ItemsElementName.Add(ItemsChoiceType.FechaControl);
				}

				// Added under the same condition that makes RectificacionFueraPlazo non-null in
				// the Items calls below, so the names and the values agree.
				if (RectificacionFueraPlazo != null)
				{
					ItemsElementName.Add(ItemsChoiceType.RectificacionFueraPlazo);
				}

                // Changing a condition on the names list means changing the matching
                // ObtenerLiquidacionItems argument as well.
                liquidacion.ItemsElementName = ItemsElementName.ToArray();

				// Collects DatosLiquidacion, if any, followed by the months in calendar order.
				IList<Object> items1 = new List<Object>();

				// L90 takes the first tramo's FechaInicio in list order, not the earliest one.
				if (tipo == TipoLiquidacionEnum.L90)
				{
					liquidacion.Items = ObtenerLiquidacionItems(TipoLiquidacionEnum.L90, tramos != null && tramos.Count() > 0 ? (DateTime?)(tramos.ToList()[0].FechaInicio) : null, null, null, RectificacionFueraPlazo).ToArray();
				}
				else if (tipo == TipoLiquidacionEnum.L91 || (Tipo != null && Tipo.Value == TipoLiquidacionEnum.L91))
				{
					liquidacion.Items = ObtenerLiquidacionItems(TipoLiquidacionEnum.L91, null, null, null, RectificacionFueraPlazo).ToArray();
				}
				else if (tipo == TipoLiquidacionEnum.L02)
				{
					// L02 also uses the first listed tramo's start date.
					liquidacion.Items = ObtenerLiquidacionItems(TipoLiquidacionEnum.L02, tramos != null && tramos.Count() > 0 ? (DateTime?)(tramos.ToList()[0].FechaInicio) : null, null, null, RectificacionFueraPlazo).ToArray();
				}
				else if (tipo == TipoLiquidacionEnum.L03)
				{
					// L03 passes the earliest start, the latest end and the first tramo's
					// FechaControl. This matches the FechaControl element name added above.
					liquidacion.Items = ObtenerLiquidacionItems(TipoLiquidacionEnum.L03,
						tramos != null && tramos.Count() > 0 ? (DateTime?)(tramos.Min(x => x.FechaInicio)) : null,
						tramos != null && tramos.Count() > 0 ? (DateTime?)(tramos.Max(x => x.FechaFin)) : null,
						tramos != null && tramos.Count() > 0 ? (DateTime?)(tramos.ToList()[0].FechaControl) : null,
						RectificacionFueraPlazo).ToArray();
				}
				else if (tipo == TipoLiquidacionEnum.L00)
				{
					// L00 passes the earliest start and the latest end, with no control date.
					liquidacion.Items = ObtenerLiquidacionItems(TipoLiquidacionEnum.L00,
						tramos != null && tramos.Count() > 0 ? (DateTime?)(tramos.Min(x => x.FechaInicio)) : null,
						tramos != null && tramos.Count() > 0 ? (DateTime?)(tramos.Max(x => x.FechaFin)) : null,
						null,
						RectificacionFueraPlazo).ToArray();
				}
				else
				{
                    // Any other type gets a header with no dates.
                    liquidacion.Items = ObtenerLiquidacionItems(tipo, null, null, null, RectificacionFueraPlazo).ToArray();
				}

				// This test reads the file-level Tipo, not the group's type. DatosLiquidacion is
				// added for every group unless the whole file is L90 or L91.
				if (Tipo.Value != TipoLiquidacionEnum.L90 && Tipo.Value != TipoLiquidacionEnum.L91)
				{
					// When present, it goes into Items1 ahead of the monthly entries.
					var datosLiquidacion = ObtenerDatosLiquidacion(tramos, ctaCot);
					
					if (datosLiquidacion != null)
					{
						items1.Add(datosLiquidacion);
					}
				}

				// Sorts by month first and year second. Tramos from December of one year and
				// January of the next therefore list January before December.
				var CalendarioLiquidativo = tramos.Select(tramo => new
				{
					Mes = tramo.FechaInicio.Month,
					Anho = tramo.FechaInicio.Year
				}).Distinct().OrderBy(mesLiquidativo => mesLiquidativo.Mes).ThenBy(mesLiquidativo => mesLiquidativo.Anho);

				foreach(var mesLiquidativo in CalendarioLiquidativo)
				{
					// Months whose tramos are all excluded by GetTramos produce no LiquidacionMes.
					var tramosTrabajador = GetTramos(tramos, mesLiquidativo.Mes,mesLiquidativo.Anho);

					if (tramosTrabajador.Count() > 0)
					{
						var liquidacionMes = ObtenerLiquidacionMes(mesLiquidativo.Mes, mesLiquidativo.Anho, tramosTrabajador);

						if(liquidacionMes != null)
						{
							items1.Add(liquidacionMes);
						}
					}
				}
	            
				// Items1 can be empty when no month has tramos left after filtering and there is
				// no DatosLiquidacion.
				liquidacion.Items1 = items1.ToArray();
			}

			return liquidacion;
		}

		/// <summary>
		/// Returns the tramos that start in the given month and year, leaving out those for which
		/// EsRegimenMarZonaGrupo is true for the worker and the Ficha.
		/// </summary>
		private IEnumerable<Tramo> GetTramos(IEnumerable<Tramo> tramos, Int32 mes, Int32 anyo)
		{
			IList<Tramo> filteredTramos = new List<Tramo>();
			foreach(Tramo tramo in tramos)
			{
				if(mes == tramo.FechaInicio.Month)
				{
					if(anyo == tramo.FechaInicio.Year)
					{
						// This check goes through Sueldo.Trabajador rather than tramo.Trabajador.
						if(!tramo.Sueldo.Trabajador.EsRegimenMarZonaGrupo(tramo.Sueldo.Ficha))
						{
							filteredTramos.Add(tramo);
						}
					}
				}
			}
			
			return filteredTramos;
		}

		/// <summary>
		/// Builds the liquidation-level data from the first tramo's company and returns null when
		/// no Dato was added, so the caller leaves the element out.
		/// </summary>
		private DatosLiquidacion ObtenerDatosLiquidacion(IEnumerable<Tramo> tramos, CtaCot ctaCot)
		{
			DatosLiquidacion datosLiquidacion = null;

			if (tramos != null && tramos.Count() > 0)
			{
				IList<Dato> datos = new List<Dato>();
				// Only the first tramo is read. Its company, year, month and type stand for the
				// whole set.
				Tramo tramoTrabajador = tramos.First();

				// The main centre goes first, followed by the company's Centros list, and the
				// variations of every centre in this list are summed.
				List<Centro> lstCentros = new List<Centro>();
				lstCentros.Add(tramoTrabajador.Sueldo.EmpresaLaboral.MainCentro);
				lstCentros.AddRange(tramoTrabajador.Sueldo.EmpresaLaboral.Centros.ToList());
				
				// This is the only source of liquidation-level data, so DatosLiquidacion appears
				// only when it adds something.
				AnyadirBonificacionFormacionContinua(ctaCot, datos, tramoTrabajador, lstCentros);
				
				if (datos.Count() > 0)
				{
					datosLiquidacion = new DatosLiquidacion();
					datosLiquidacion.Dato = datos.ToArray();
				}
			}

			return datosLiquidacion;
		}

		/// <summary>
		/// For L00 tramos, adds code 763 with the total BonificacionFormacionContinua of the
		/// centres' variations for the year and month of the Sueldo's FechaInicio whose
		/// CuentaCotizacion equals Provincia followed by Numero.
		/// </summary>
		private void AnyadirBonificacionFormacionContinua(CtaCot ctaCot, IList<Dato> datos, Tramo tramoTrabajador, List<Centro> centros)
		{
			if (TipoLiquidacionEnum.L00 == tramoTrabajador.TipoLiquidacion)
			{
				// The account is matched as the concatenation of the two strings: Provincia "28"
				// and Numero "123456789" match "28123456789". The sum counts only variations whose
				// bonus has a value.
				Decimal bonificacionFormacionContinua = centros.SelectMany(x => x.Variaciones).ToList().Where(x => x.BonificacionFormacionContinua.HasValue && x.Anyo == tramoTrabajador.Sueldo.FechaInicio.Year && x.Mes == tramoTrabajador.Sueldo.FechaInicio.Month && x.CuentaCotizacion == ctaCot.Provincia + ctaCot.Numero).ToList().Sum(x => x.BonificacionFormacionContinua.Safe());
				
				// A total of zero or below adds nothing.
				if (bonificacionFormacionContinua > 0)
				{
					datos.Add(ObtenerDato(TipoDato.C, 763.ToString(), ((Decimal?)bonificacionFormacionContinua).ObtenerValorDeDecimal()));
				}
			}
		}

		/// <summary>
		/// Wraps one month: the Periodo built from month and year, plus a single Trabajadores item
		/// holding the workers with tramos in that month.
		/// </summary>
		private LiquidacionMes ObtenerLiquidacionMes(int mes, int anho, IEnumerable<Tramo> tramos)
		{
			LiquidacionMes liquidacionMes = new LiquidacionMes();

			// Periodo receives the month before the year, which is the order of this method's
			// parameters.
			liquidacionMes.MesLiquidativo = new XMLEntities.Comun.Periodo(mes, anho);
			IList<Object> items1 = new List<Object>();

			var trabajadores = ObtenerTrabajadores(tramos);

			if(trabajadores != null)
			{
				items1.Add(trabajadores);
			}
			
			liquidacionMes.Items = items1.ToArray();

			return liquidacionMes;
		}
		
		/// <summary>
		/// Groups the month's tramos by the worker's NAF, in first-seen order, and builds one
		/// Trabajador per NAF with its tramos sorted by start date.
		/// </summary>
		private XMLEntities.Bases.Trabajadores ObtenerTrabajadores(IEnumerable<Tramo> tramos)
		{
			XMLEntities.Bases.Trabajadores trabajadores = new XMLEntities.Bases.Trabajadores();

			// Identity is the NAF string, so two Trabajador objects with the same NAF are merged
			// into one XML worker.
			IEnumerable<String> nafs = tramos.Select(tramo => tramo.Trabajador.NAF).Distinct();

			IList<XMLEntities.Bases.Trabajador> l_trabajadores = new List<XMLEntities.Bases.Trabajador>();

			foreach (String naf in nafs)
			{
				IEnumerable<Tramo> tramosTrabajador = tramos.Where(tramo => tramo.Trabajador.NAF == naf);
				
				// Sorting here fixes the order of the tramo elements inside each worker.
				XMLEntities.Bases.Trabajador trabajador = ObtenerTrabajador(naf, tramosTrabajador.OrderBy(x => x.FechaInicio));

				if (trabajador != null)
				{
					l_trabajadores.Add(trabajador);
				}
			}

			trabajadores.Trabajador = l_trabajadores.ToArray();

			return trabajadores;
		}

		/// <summary>
		/// A worker is always returned, even when no tramo produced data, and then its Tramos array
		/// is empty.
		/// </summary>
		private XMLEntities.Bases.Trabajador ObtenerTrabajador(String naf, IEnumerable<Tramo> tramosTrabajador)
		{
			return new XMLEntities.Bases.Trabajador { Naf = naf, Tramos = ObtenerTramos(tramosTrabajador) };
		}

		/// <summary>
		/// Keeps only tramos that are not sanctions and that produced at least one Dato, in the
		/// order they were given.
		/// </summary>
		private XMLEntities.Bases.Tramo[] ObtenerTramos(IEnumerable<Tramo> tramosTrabajador)
		{
			IList<XMLEntities.Bases.Tramo> l_tramosTrabajador = new List<XMLEntities.Bases.Tramo>();

            foreach (var tramoTrabajador in tramosTrabajador)
			{
				XMLEntities.Bases.Tramo tramo = ObtenerTramo(tramoTrabajador);
				
				// A null Item means no handler added data, so the tramo is left out instead of
				// being written empty.
				if (tramo != null && tramo.Item != null)
				{
					l_tramosTrabajador.Add(tramo);
				}
			}

			return l_tramosTrabajador.ToArray();
		}

		/// <summary>
		/// Returns null for sanction tramos. For all others, returns the date range and the coded
		/// data.
		/// </summary>
		private XMLEntities.Bases.Tramo ObtenerTramo(Tramo tramoTrabajador)
		{
			XMLEntities.Bases.Tramo tramo = null;

			// Sanction tramos never reach the XML.
			if (tramoTrabajador.TipoTramo != TipoTramoEnum.Sancion)
			{
				tramo = new XMLEntities.Bases.Tramo();
				tramo.FechaDesde = ObtenerFecha(tramoTrabajador.FechaInicio);
				tramo.FechaHasta = ObtenerFecha(tramoTrabajador.FechaFin);
				tramo.Item = ObtenerDatosTramo(tramoTrabajador);
			}

			return tramo;
		}

		/// <summary>
		/// Converts a date into the XML day, month and year parts.
		/// </summary>
		private XMLEntities.Comun.Fecha ObtenerFecha(DateTime value)
		{
			// The day is zero-padded to two digits, so day 5 becomes "05". The month goes through
			// MesEnum.GetMes and the year is written in full.
			return new XMLEntities.Comun.Fecha { Dia = value.Day.ToString("00"), Mes = MesEnum.GetMes(value.Month), Anho = Convert.ToString(value.Year) };
		}

		/// <summary>
		/// Returns null when no Dato applies, which tells ObtenerTramos to drop the tramo.
		/// </summary>
		private XMLEntities.Bases.DatosTramo ObtenerDatosTramo(Tramo tramoTrabajador)
		{
			XMLEntities.Bases.DatosTramo datosTramo = new XMLEntities.Bases.DatosTramo();
			IList<Dato> datos = new List<Dato>();

			DatosTramo(tramoTrabajador, ref datos);

			// An empty list means no handler matched the tramo's type and amounts.
			if (datos != null && datos.Count == 0)
			{
				return null;
			}
			
			datosTramo.Dato = datos.ToArray();

			return datosTramo;
		}

		/// <summary>
		/// Every Dato is built through here from a type letter, a code string and an already
		/// formatted value.
		/// </summary>
		private Dato ObtenerDato(TipoDato tipoDato, String codigo, String valor)
		{
			return new Dato { TipoDato = tipoDato, Codigo = codigo, Valor = valor };
		}

		/// <summary>
		/// Fills datos for one tramo. The order of the handler calls fixes the order of the Dato
		/// entries.
		/// </summary>
		private void DatosTramo(Tramo tramoTrabajador, ref IList<Dato> datos)
		{
			// L13 tramos take only the unused-holidays path, so they produce data only when their
			// TipoTramo is Vacaciones.
			if(tramoTrabajador.TipoLiquidacion != TipoLiquidacionEnum.L13)
			{
				DatosTramosSituacionesComunes(tramoTrabajador.TipoTramo, tramoTrabajador, ref datos);
                DatosMaternidadPaternidadRiesgoEmbarazoLactanciaTiempoCompleto(tramoTrabajador.TipoTramo, tramoTrabajador, ref datos);
                DatosExpedientesRegulacionEmpleoTotal(tramoTrabajador.TipoTramo, tramoTrabajador, ref datos);
                DatosExpedientesRegulacionEmpleoParcial(tramoTrabajador.TipoTramo, tramoTrabajador, ref datos);
			}
			else
			{
				// Handles the L13 case. Other tramo types under L13 produce nothing and are
				// dropped.
				DatosTrabajadorVacacionesNoDisfrutadas(tramoTrabajador, ref datos);
			}
		}

		/// <summary>
		/// Runs every common-situation handler with the given type. Each handler tests the
		/// tipoTramo argument, not the tramo's own TipoTramo, so the ERE and partial handlers can
		/// pass TipoTramoParcial and add the underlying situation's codes first. The full-time
		/// maternity and both ERE handlers are not in this list, so such a TipoTramoParcial adds
		/// nothing here.
		/// </summary>
		private void DatosTramosSituacionesComunes(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
		{
            DatosTrabajadorTiempoCompleto(tipoTramo, tramoTrabajador, ref datos);
            DatosTrabajadorTiempoParcial(tipoTramo, tramoTrabajador, ref datos);
			DatosTrabajadorContratoFormacion(tipoTramo, tramoTrabajador, ref datos);
            DatosTrabajadorRegimenEspecialArtistas(tipoTramo, tramoTrabajador, ref datos);
            DatosIncapacidadTemporalEmpresasColaboradoras_Excluidas_15PrimerosDias(tipoTramo, tramoTrabajador, ref datos);
            DatosIncapacidadTemporalContingenciasComunesPagoDelegado(tipoTramo, tramoTrabajador, ref datos);
            DatosContratoBecarioIncapacidadTemporalContingenciasComunesPagoDelegado(tipoTramo, tramoTrabajador, ref datos);
            DatosIncapacidadTemporalDerivadaATyEPPagoDelegado(tipoTramo, tramoTrabajador, ref datos);
            DatosContratoBecarioIncapacidadTemporalDerivadaATyEPPagoDelegado(tipoTramo, tramoTrabajador, ref datos);
            DatosIncapacidadTemporalPagoDirecto(tipoTramo, tramoTrabajador, ref datos);
            DatosTrabajadorHuelgaTotal(tipoTramo, tramoTrabajador, ref datos);
            DatosMaternidadPaternidadRiesgoEmbarazoLactanciaTiempoParcial(tipoTramo, tramoTrabajador, ref datos);
            DatosContratoFormacionMaternidadPaternidadRiesgoEmbarazoLactanciaTiempoParcial(tipoTramo, tramoTrabajador, ref datos);
		}

        /// <summary>
        /// Writes the codes of a full-time registered tramo: not part-time, no discontinuous
        /// working day, not a scholarship holder and not in the Artistas regime. Amounts that are
        /// null or not positive are skipped.
        /// </summary>
        private void DatosTrabajadorTiempoCompleto(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.Alta || tipoTramo == TipoTramoEnum.SalariosTramitacion)
			{
				// A null Jornada counts as not discontinuous, so the tramo is treated as full-time
				// unless the contract is flagged part-time.
				if (!tramoTrabajador.Sueldo.Ficha.DatosContrato.ContratoTiempoParcial && (tramoTrabajador.Sueldo.Ficha.DatosContrato.Contrato.Jornada == null || tramoTrabajador.Sueldo.Ficha.DatosContrato.Contrato.Jornada.Value != JornadaContratoEnum.Discontinuo))
				{
					// Scholarship holders and the Artistas regime have their own handlers, which
					// keeps these codes out of their output.
					if (!tramoTrabajador.EsBecario() && tramoTrabajador.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ObtenerRegimen().Value != RegimenEnum.Artistas)
					{
						// Codes are written in this fixed order: 301, 497–499, 500, 501, 502, 601,
						// 701–703, then hours and indicators.
						if (tramoTrabajador.BCCSinPPE > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 301.ToString(), tramoTrabajador.BCCSinPPE.ObtenerValorDeDecimal()));
						}
									
						if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BCC > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 500.ToString(), tramoTrabajador.BCC.ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BaseHorasExtraEstructurales > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 501.ToString(), tramoTrabajador.BaseHorasExtraEstructurales.ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BaseHorasExtra > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 502.ToString(), tramoTrabajador.BaseHorasExtra.ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BCP > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 601.ToString(), tramoTrabajador.BCP.ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BaseDesempleoPluriempleo > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 701.ToString(), tramoTrabajador.BaseDesempleoPluriempleo.ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BaseFOGASAPluriempleo > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 702.ToString(), tramoTrabajador.BaseFOGASAPluriempleo.ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BaseFormacionProfesionalPluriempleo > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 703.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleo.ObtenerValorDeDecimal()));
						}

						// Code H is padded to two digits, so 1 becomes "01". It is written unless
						// the tramo has a training contract with no TipoTramoParcial.
						if (tramoTrabajador.HorasTiempoParcial > 0)
						{
							if (!tramoTrabajador.TieneContratoFormacion() || tramoTrabajador.TipoTramoParcial != null)
							{
								datos.Add(ObtenerDato(TipoDato.H, 1.ToString().PadLeft(2, '0'), tramoTrabajador.HorasTiempoParcial.ObtenerValorDeEntero()));
							}
						}

						// The monthly-calculation indicator 51 with value "M" is left out for
						// training contracts.
						if (tramoTrabajador.EsCalculoMensualForzado() && !tramoTrabajador.TieneContratoFormacion())
						{
                            datos.Add(ObtenerDato(TipoDato.I, 51.ToString(), "M"));   
						}

		                // Indicator 54 carries the numeric value of Motivo as text, and only for
		                // arrears tramos that have a Motivo.
		                if (tramoTrabajador.EsAtraso())
		                {
		                    if (tramoTrabajador.Motivo.HasValue)
		                    {   
		                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
		                    }
		                }
					}
				}
			}
		}

		/// <summary>
		/// The part-time version of the previous handler. The contract condition here is its exact
		/// negation, so only one of the two runs for a given tramo. It adds complementary hours,
		/// and writes H 01 right after code 500.
		/// </summary>
		private void DatosTrabajadorTiempoParcial(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
		{
			if (tipoTramo == TipoTramoEnum.Alta || tipoTramo == TipoTramoEnum.SalariosTramitacion)
			{
				// Either a part-time contract or a discontinuous working day makes the tramo
				// part-time.
				if (tramoTrabajador.Sueldo.Ficha.DatosContrato.ContratoTiempoParcial || (tramoTrabajador.Sueldo.Ficha.DatosContrato.Contrato.Jornada != null && tramoTrabajador.Sueldo.Ficha.DatosContrato.Contrato.Jornada.Value == JornadaContratoEnum.Discontinuo))
				{
					if (!tramoTrabajador.EsBecario() && tramoTrabajador.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ObtenerRegimen().Value != RegimenEnum.Artistas)
					{
						if (tramoTrabajador.BCCSinPPE > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 301.ToString(), tramoTrabajador.BCCSinPPE.ObtenerValorDeDecimal()));
						}
                                    
						if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BCC > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 500.ToString(), tramoTrabajador.BCC.ObtenerValorDeDecimal()));
						}

						// The hours go before the overtime bases here, unlike the full-time order.
						if (tramoTrabajador.HorasTiempoParcial > 0)
						{
							if (!tramoTrabajador.TieneContratoFormacion() || tramoTrabajador.TipoTramoParcial != null)
							{
								datos.Add(ObtenerDato(TipoDato.H, 1.ToString().PadLeft(2, '0'), tramoTrabajador.HorasTiempoParcial.ObtenerValorDeEntero()));
							}
						}

						if (tramoTrabajador.BaseHorasExtraEstructurales > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 501.ToString(), tramoTrabajador.BaseHorasExtraEstructurales.ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BaseHorasExtra > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 502.ToString(), tramoTrabajador.BaseHorasExtra.ObtenerValorDeDecimal()));
						}

						// Code 537 and hours H 02 are written together, and only when both the
						// complementary hours and their base are positive.
						if (tramoTrabajador.HorasComplementarias > 0)
						{
							if (tramoTrabajador.BaseHorasComplementarias > 0)
							{
								datos.Add(ObtenerDato(TipoDato.C, 537.ToString(), tramoTrabajador.BaseHorasComplementarias.ObtenerValorDeDecimal()));
								datos.Add(ObtenerDato(TipoDato.H, 2.ToString().PadLeft(2, '0'), tramoTrabajador.HorasComplementarias.ObtenerValorDeEntero()));
							}
						}

						if (tramoTrabajador.BCP > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 601.ToString(), tramoTrabajador.BCP.ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BaseDesempleoPluriempleo > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 701.ToString(), tramoTrabajador.BaseDesempleoPluriempleo.ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BaseFOGASAPluriempleo > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 702.ToString(), tramoTrabajador.BaseFOGASAPluriempleo.ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.BaseFormacionProfesionalPluriempleo > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 703.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleo.ObtenerValorDeDecimal()));
						}

						if (tramoTrabajador.EsCalculoMensualForzado() && !tramoTrabajador.TieneContratoFormacion())
						{
                            datos.Add(ObtenerDato(TipoDato.I, 51.ToString(), "M"));   
						}

		                if (tramoTrabajador.EsAtraso())
		                {
		                    if (tramoTrabajador.Motivo.HasValue)
		                    {   
		                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
		                    }
		                }
					}
				}
			}
		}

		/// <summary>
		/// Adds training and tutoring hours and the solidarity and overtime amounts for
		/// training-contract tramos, except for scholarship holders and Artistas. It does not
		/// depend on the contract being full-time or part-time.
		/// </summary>
		private void DatosTrabajadorContratoFormacion(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
		{
			if (tipoTramo == TipoTramoEnum.Alta || tipoTramo == TipoTramoEnum.SalariosTramitacion)
			{
				// No code 500 and no indicator 51 are written here.
				if (tramoTrabajador.TieneContratoFormacion() && !tramoTrabajador.EsBecario() && tramoTrabajador.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ObtenerRegimen().Value != RegimenEnum.Artistas)
				{
					// A null hours value and a zero value are both skipped.
					if (tramoTrabajador.HorasFormacion != null)
					{
                        if (tramoTrabajador.HorasFormacion.Value > 0)
						{
							datos.Add(ObtenerDato(TipoDato.H, 3.ToString().PadLeft(2, '0'), tramoTrabajador.HorasFormacion.ObtenerValorDeEntero()));
						}
					}
					
					if (tramoTrabajador.HorasFormacionDistancia != null)
					{
                        if (tramoTrabajador.HorasFormacionDistancia.Value > 0)
						{
							datos.Add(ObtenerDato(TipoDato.H, 4.ToString().PadLeft(2, '0'), tramoTrabajador.HorasFormacionDistancia.ObtenerValorDeEntero()));
						}
					}
					
					if (tramoTrabajador.HorasTutoria != null)
					{
                        if (tramoTrabajador.HorasTutoria.Value > 0)
						{
							// Tutoring hours H 06 and code 737 for Bonificacion go together.
							// Without a Bonificacion, the tutoring hours are not written either.
							if (tramoTrabajador.Bonificacion != null)
							{
								datos.Add(ObtenerDato(TipoDato.H, 6.ToString().PadLeft(2, '0'), tramoTrabajador.HorasTutoria.ObtenerValorDeEntero()));
								datos.Add(ObtenerDato(TipoDato.C, 737.ToString(), tramoTrabajador.Bonificacion.ObtenerValorDeDecimal()));
							}
						}
					}

					// The solidarity codes come after the hours in this handler.
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseHorasExtraEstructurales != null)
					{
                        if (tramoTrabajador.BaseHorasExtraEstructurales.Value > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 501.ToString(), tramoTrabajador.BaseHorasExtraEstructurales.ObtenerValorDeDecimal()));
						}
					}
					
					if (tramoTrabajador.BaseHorasExtra != null)
					{
                        if (tramoTrabajador.BaseHorasExtra.Value > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 502.ToString(), tramoTrabajador.BaseHorasExtra.ObtenerValorDeDecimal()));
						}
					}

	                if (tramoTrabajador.EsAtraso())
	                {
	                    if (tramoTrabajador.Motivo.HasValue)
	                    {   
	                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
	                    }
	                }
				}
			}
		}

        /// <summary>
        /// Writes the codes of an Artistas tramo. It checks the regime only, so scholarship holders
        /// are included.
        /// </summary>
        private void DatosTrabajadorRegimenEspecialArtistas(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.Alta || tipoTramo == TipoTramoEnum.SalariosTramitacion)
			{
				if (tramoTrabajador.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ObtenerRegimen().Value == RegimenEnum.Artistas)
				{
					// Code 300 is written only when the Sueldo has positive total earnings.
					if (tramoTrabajador.Sueldo.TotalDevengos > 0)
					{
						// Adds the contributable concepts to the finiquito's unused-holiday
						// concepts whose Cantidad is below 1. For example, 1000 plus a holiday
						// concept with Cantidad 0.5 and Devengo 120 gives 1120, and Cantidad 1 or
						// more adds nothing.
						Decimal totalDevengosFiniquito = tramoTrabajador.Sueldo.GetImporteConceptosCotizan() + (tramoTrabajador.Sueldo is Nomina && ((Nomina)tramoTrabajador.Sueldo).ReciboFiniquito != null ? ((Nomina) tramoTrabajador.Sueldo).ReciboFiniquito.ConceptosSalariales.Where(x => x.Cantidad < 1 && x.Codigo == ((Int32)ConceptosNominaEnum.VacacionesNoDisfrutadas).ToString()).Sum(x => x.Devengo) : 0);
                        datos.Add(ObtenerDato(TipoDato.C, 300.ToString(), ((Decimal?)totalDevengosFiniquito).ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BCCSinPPE > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 301.ToString(), tramoTrabajador.BCCSinPPE.ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.BaseHorasExtraEstructurales != null)
					{
                        if (tramoTrabajador.BaseHorasExtraEstructurales.Value > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 501.ToString(), tramoTrabajador.BaseHorasExtraEstructurales.ObtenerValorDeDecimal()));
						}
					}
					
					if (tramoTrabajador.BaseHorasExtra != null)
					{
                        if (tramoTrabajador.BaseHorasExtra.Value > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 502.ToString(), tramoTrabajador.BaseHorasExtra.ObtenerValorDeDecimal()));
						}
					}

	                if (tramoTrabajador.EsAtraso())
	                {
	                    if (tramoTrabajador.Motivo.HasValue)
	                    {   
	                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
	                    }
	                }
				}
			}
        }

        /// <summary>
        /// Handles EnfermedadEmpresa tramos for workers who are not scholarship holders. BCP is
        /// written as code 603 here, not 601.
        /// </summary>
        private void DatosIncapacidadTemporalEmpresasColaboradoras_Excluidas_15PrimerosDias(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.EnfermedadEmpresa)
			{
				if (!tramoTrabajador.EsBecario())
				{
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
					}

					// The extra space in the condition has no effect. BCC goes as 500.
					if (tramoTrabajador.BCC > 0 )
					{
						datos.Add(ObtenerDato(TipoDato.C, 500.ToString(), tramoTrabajador.BCC.ObtenerValorDeDecimal()));
					}
					
					// This tramo type writes its common-contingency base under 603.
					if (tramoTrabajador.BCP > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 603.ToString(), tramoTrabajador.BCP.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseDesempleoPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 701.ToString(), tramoTrabajador.BaseDesempleoPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFOGASAPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 702.ToString(), tramoTrabajador.BaseFOGASAPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFormacionProfesionalPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 703.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleo.ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.EsCalculoMensualForzado() && !tramoTrabajador.TieneContratoFormacion())
					{
                        datos.Add(ObtenerDato(TipoDato.I, 51.ToString(), "M"));   
					}

	                if (tramoTrabajador.EsAtraso())
	                {
	                    if (tramoTrabajador.Motivo.HasValue)
	                    {   
	                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
	                    }
	                }
				}
			}
        }

        /// <summary>
        /// Handles EnfermedadINSS and EnfermedadINSS75 tramos for workers who are not scholarship
        /// holders, adding the INSS illness benefit as 563 next to the usual bases.
        /// </summary>
        private void DatosIncapacidadTemporalContingenciasComunesPagoDelegado(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.EnfermedadINSS || tipoTramo == TipoTramoEnum.EnfermedadINSS75)
			{
				if (!tramoTrabajador.EsBecario())
				{
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.BCC > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 500.ToString(), tramoTrabajador.BCC.ObtenerValorDeDecimal()));
					}
					
					// The benefit is written between code 500 and code 603.
					if (tramoTrabajador.PrestacionINSSEnfermedad > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 563.ToString(), tramoTrabajador.PrestacionINSSEnfermedad.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BCP > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 603.ToString(), tramoTrabajador.BCP.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseDesempleoPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 701.ToString(), tramoTrabajador.BaseDesempleoPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFOGASAPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 702.ToString(), tramoTrabajador.BaseFOGASAPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFormacionProfesionalPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 703.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleo.ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.EsCalculoMensualForzado() && !tramoTrabajador.TieneContratoFormacion())
					{
                        datos.Add(ObtenerDato(TipoDato.I, 51.ToString(), "M"));   
					}
					
	                if (tramoTrabajador.EsAtraso())
	                {
	                    if (tramoTrabajador.Motivo.HasValue)
	                    {   
	                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
	                    }
	                }
				}
			}
        }

        /// <summary>
        /// The scholarship-holder version of the INSS illness handler. It writes only the
        /// solidarity amounts, the benefit 563 and the arrears indicator, with no bases.
        /// </summary>
        private void DatosContratoBecarioIncapacidadTemporalContingenciasComunesPagoDelegado(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.EnfermedadINSS || tipoTramo == TipoTramoEnum.EnfermedadINSS75)
			{
				if (tramoTrabajador.EsBecario())
				{
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
					}
						
					// A null or non-positive benefit adds nothing.
					if (tramoTrabajador.PrestacionINSSEnfermedad > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 563.ToString(), tramoTrabajador.PrestacionINSSEnfermedad.ObtenerValorDeDecimal()));
					}

	                if (tramoTrabajador.EsAtraso())
	                {
	                    if (tramoTrabajador.Motivo.HasValue)
	                    {   
	                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
	                    }
	                }
				}
			}
        }

        /// <summary>
        /// Handles work-accident tramos for workers who are not scholarship holders, adding the
        /// accident benefit as 663.
        /// </summary>
        private void DatosIncapacidadTemporalDerivadaATyEPPagoDelegado(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.AccidenteLaboral)
			{
				if (!tramoTrabajador.EsBecario())
				{
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
					}

					// BCC and BCP are left out for unpaid internship workers, while the benefit
					// and the multiple-employment bases are still written.
					if (tramoTrabajador.BCC > 0 && !tramoTrabajador.EsTrabajadorPracticasNoRemuneradas())
					{
						datos.Add(ObtenerDato(TipoDato.C, 500.ToString(), tramoTrabajador.BCC.ObtenerValorDeDecimal()));
					}
						
					// Code 663 goes between 500 and 603.
					if (tramoTrabajador.PrestacionINSSAccidente > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 663.ToString(), tramoTrabajador.PrestacionINSSAccidente.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BCP > 0 && !tramoTrabajador.EsTrabajadorPracticasNoRemuneradas())
					{
						datos.Add(ObtenerDato(TipoDato.C, 603.ToString(), tramoTrabajador.BCP.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseDesempleoPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 701.ToString(), tramoTrabajador.BaseDesempleoPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFOGASAPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 702.ToString(), tramoTrabajador.BaseFOGASAPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFormacionProfesionalPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 703.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleo.ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.EsCalculoMensualForzado() && !tramoTrabajador.TieneContratoFormacion())
					{
                        datos.Add(ObtenerDato(TipoDato.I, 51.ToString(), "M"));   
					}

	                if (tramoTrabajador.EsAtraso())
	                {
	                    if (tramoTrabajador.Motivo.HasValue)
	                    {   
	                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
	                    }
	                }
				}
			}
        }

        /// <summary>
        /// The scholarship-holder version of the accident handler: solidarity amounts, benefit 663
        /// and the arrears indicator only.
        /// </summary>
        private void DatosContratoBecarioIncapacidadTemporalDerivadaATyEPPagoDelegado(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.AccidenteLaboral)
			{
				if (tramoTrabajador.EsBecario())
				{
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
					}
						
					if (tramoTrabajador.PrestacionINSSAccidente > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 663.ToString(), tramoTrabajador.PrestacionINSSAccidente.ObtenerValorDeDecimal()));
					}

	                if (tramoTrabajador.EsAtraso())
	                {
	                    if (tramoTrabajador.Motivo.HasValue)
	                    {   
	                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
	                    }
	                }
				}
			}
        }

        /// <summary>
        /// Handles direct-payment illness or accident tramos, which use codes 509, 603 and 705–707
        /// instead of 500 and 701–703.
        /// </summary>
        private void DatosIncapacidadTemporalPagoDirecto(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
		{
			if (tipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || tipoTramo == TipoTramoEnum.AccidentePagoDirecto)
			{
				if (!tramoTrabajador.EsBecario())
				{
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
					}

					// BCC is written as 509 here.
					if (tramoTrabajador.BCC > 0 )
					{
						datos.Add(ObtenerDato(TipoDato.C, 509.ToString(), tramoTrabajador.BCC.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BCP > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 603.ToString(), tramoTrabajador.BCP.ObtenerValorDeDecimal()));
					}
					
					// The multiple-employment bases move to 705–707 for this type.
					if (tramoTrabajador.BaseDesempleoPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 705.ToString(), tramoTrabajador.BaseDesempleoPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFOGASAPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 706.ToString(), tramoTrabajador.BaseFOGASAPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFormacionProfesionalPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 707.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.EsCalculoMensualForzado() && !tramoTrabajador.TieneContratoFormacion())
					{
                        datos.Add(ObtenerDato(TipoDato.I, 51.ToString(), "M"));   
					}
					
	                if (tramoTrabajador.EsAtraso())
	                {
	                    if (tramoTrabajador.Motivo.HasValue)
	                    {   
	                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
	                    }
	                }
				}
			}
        }

        /// <summary>
        /// Handles full-time maternity and pregnancy-risk tramos with the same codes as direct
        /// payment. It is called from DatosTramo only, not from the common handlers.
        /// </summary>
        private void DatosMaternidadPaternidadRiesgoEmbarazoLactanciaTiempoCompleto(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.Maternidad || tipoTramo == TipoTramoEnum.RiesgoEmbarazo)
			{
				if (!tramoTrabajador.EsBecario())
				{
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
					}

					// BCC goes as 509.
					if (tramoTrabajador.BCC > 0 )
					{
						datos.Add(ObtenerDato(TipoDato.C, 509.ToString(), tramoTrabajador.BCC.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BCP > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 603.ToString(), tramoTrabajador.BCP.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseDesempleoPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 705.ToString(), tramoTrabajador.BaseDesempleoPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFOGASAPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 706.ToString(), tramoTrabajador.BaseFOGASAPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFormacionProfesionalPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 707.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.EsCalculoMensualForzado() && !tramoTrabajador.TieneContratoFormacion())
					{
                        datos.Add(ObtenerDato(TipoDato.I, 51.ToString(), "M"));   
					}
					
	                if (tramoTrabajador.EsAtraso())
	                {
	                    if (tramoTrabajador.Motivo.HasValue)
	                    {   
	                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
	                    }
	                }
				}
			}
        }

        /// <summary>
        /// Handles total ERE tramos for workers who are not scholarship holders. It first writes
        /// the codes of the underlying situation in TipoTramoParcial, then its own 509, 603 and
        /// 705–707 entries.
        /// </summary>
        private void DatosExpedientesRegulacionEmpleoTotal(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.ERETotal)
			{
				if (!tramoTrabajador.EsBecario())
				{
					// When TipoTramoParcial is null, only this handler's own codes are written.
					if (tramoTrabajador.TipoTramoParcial != null)
					{
                        DatosTramosSituacionesComunes(tramoTrabajador.TipoTramoParcial.Value, tramoTrabajador, ref datos);
					}
					
					// These are written after any codes from the underlying situation, because the
					// common call comes first.
					if (tramoTrabajador.BCC > 0 )
					{
						datos.Add(ObtenerDato(TipoDato.C, 509.ToString(), tramoTrabajador.BCC.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BCP > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 603.ToString(), tramoTrabajador.BCP.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseDesempleoPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 705.ToString(), tramoTrabajador.BaseDesempleoPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFOGASAPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 706.ToString(), tramoTrabajador.BaseFOGASAPluriempleo.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFormacionProfesionalPluriempleo > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 707.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleo.ObtenerValorDeDecimal()));
					}

					if (tramoTrabajador.EsCalculoMensualForzado() && !tramoTrabajador.TieneContratoFormacion())
					{
                        datos.Add(ObtenerDato(TipoDato.I, 51.ToString(), "M"));   
					}
					
	                if (tramoTrabajador.EsAtraso())
	                {
	                    if (tramoTrabajador.Motivo.HasValue)
	                    {   
	                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
	                    }
	                }
				}
			}
        }

        /// <summary>
        /// Handles partial maternity or pregnancy-risk tramos in which part of the time was worked.
        /// It writes the underlying situation's codes first, then the *Parcial amounts as 535, 635
        /// and 708–710.
        /// </summary>
        private void DatosMaternidadPaternidadRiesgoEmbarazoLactanciaTiempoParcial(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || tipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado)
			{
				if (!tramoTrabajador.EsBecario())
				{
					// The common handlers receive TipoTramoParcial, so a worked part typed Alta
					// writes the full-time or part-time codes from the same tramo.
					if (tramoTrabajador.TipoTramoParcial != null)
					{
                        DatosTramosSituacionesComunes(tramoTrabajador.TipoTramoParcial.Value, tramoTrabajador, ref datos);
					}
					
					// Only the *Parcial fields are read here, not BCC or BCP.
					if (tramoTrabajador.BCCParcial > 0 )
					{
						datos.Add(ObtenerDato(TipoDato.C, 535.ToString(), tramoTrabajador.BCCParcial.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BCPParcial > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 635.ToString(), tramoTrabajador.BCPParcial.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseDesempleoPluriempleoParcial > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 708.ToString(), tramoTrabajador.BaseDesempleoPluriempleoParcial.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFOGASAPluriempleoParcial > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 709.ToString(), tramoTrabajador.BaseFOGASAPluriempleoParcial.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFormacionProfesionalPluriempleoParcial > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 710.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleoParcial.ObtenerValorDeDecimal()));
					}
				}
			}
        }

        /// <summary>
        /// Adds the training-contract data for partial maternity or pregnancy-risk tramos: overtime
        /// base 501, training hours H 03 and H 04, and tutoring hours H 06 with 737.
        /// </summary>
        private void DatosContratoFormacionMaternidadPaternidadRiesgoEmbarazoLactanciaTiempoParcial(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || tipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado)
			{
				if (tramoTrabajador.TieneContratoFormacion() && !tramoTrabajador.EsBecario())
				{
					if (tramoTrabajador.BaseHorasExtraEstructurales > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 501.ToString(), tramoTrabajador.BaseHorasExtraEstructurales.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.HorasFormacion > 0)
					{
						datos.Add(ObtenerDato(TipoDato.H, 3.ToString().PadLeft(2, '0'), tramoTrabajador.HorasFormacion.ObtenerValorDeEntero()));
					}
					
					if (tramoTrabajador.HorasFormacionDistancia > 0)
					{
						datos.Add(ObtenerDato(TipoDato.H, 4.ToString().PadLeft(2, '0'), tramoTrabajador.HorasFormacionDistancia.ObtenerValorDeEntero()));
					}
					
					// As in the main training handler, tutoring hours are written only together
					// with a Bonificacion.
					if (tramoTrabajador.HorasTutoria > 0)
					{
						if (tramoTrabajador.Bonificacion != null)
						{
							datos.Add(ObtenerDato(TipoDato.H, 6.ToString().PadLeft(2, '0'), tramoTrabajador.HorasTutoria.ObtenerValorDeEntero()));
							datos.Add(ObtenerDato(TipoDato.C, 737.ToString(), tramoTrabajador.Bonificacion.ObtenerValorDeDecimal()));
						}
					}
					
	                if (tramoTrabajador.EsAtraso())
	                {
	                    if (tramoTrabajador.Motivo.HasValue)
	                    {   
	                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
	                    }
	                }
				}
			}
        }

        /// <summary>
        /// Handles partial ERE tramos in which part of the time was worked. It writes the
        /// underlying situation's codes, then the coefficient as H 05 and the *Parcial amounts as
        /// 536, 636 and 711–713.
        /// </summary>
        private void DatosExpedientesRegulacionEmpleoParcial(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.EREParcial_Trabajado)
			{
				if (!tramoTrabajador.EsBecario())
				{
					if (tramoTrabajador.TipoTramoParcial != null)
					{
                        DatosTramosSituacionesComunes(tramoTrabajador.TipoTramoParcial.Value, tramoTrabajador, ref datos);
					}

					// The coefficient is written through ObtenerValorDeEntero, the same formatting
					// used for hours.
					if (tramoTrabajador.CoeficienteEREParcial > 0)
					{
	                    datos.Add(ObtenerDato(TipoDato.H, 5.ToString().PadLeft(2, '0'), tramoTrabajador.CoeficienteEREParcial.ObtenerValorDeEntero()));
					}
					
					if (tramoTrabajador.BCCParcial > 0 )
					{
						datos.Add(ObtenerDato(TipoDato.C, 536.ToString(), tramoTrabajador.BCCParcial.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BCPParcial > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 636.ToString(), tramoTrabajador.BCPParcial.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseDesempleoPluriempleoParcial > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 711.ToString(), tramoTrabajador.BaseDesempleoPluriempleoParcial.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFOGASAPluriempleoParcial > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 712.ToString(), tramoTrabajador.BaseFOGASAPluriempleoParcial.ObtenerValorDeDecimal()));
					}
					
					if (tramoTrabajador.BaseFormacionProfesionalPluriempleoParcial > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 713.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleoParcial.ObtenerValorDeDecimal()));
					}
				}
			}
        }

        /// <summary>
        /// Handles total strike tramos. It does not check for scholarship holders and does not
        /// write indicator 51.
        /// </summary>
        private void DatosTrabajadorHuelgaTotal(TipoTramoEnum tipoTramo, Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tipoTramo == TipoTramoEnum.HuelgaTotal)
			{
				if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
				{
					datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
				}
	
				if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
				{
					datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
				}
	
				if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
				{
					datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
				}

				if (tramoTrabajador.BCC > 0 )
				{
					datos.Add(ObtenerDato(TipoDato.C, 509.ToString(), tramoTrabajador.BCC.ObtenerValorDeDecimal()));
				}
				
				if (tramoTrabajador.BCP > 0)
				{
					datos.Add(ObtenerDato(TipoDato.C, 603.ToString(), tramoTrabajador.BCP.ObtenerValorDeDecimal()));
				}
				
				if (tramoTrabajador.BaseDesempleoPluriempleo > 0)
				{
					datos.Add(ObtenerDato(TipoDato.C, 705.ToString(), tramoTrabajador.BaseDesempleoPluriempleo.ObtenerValorDeDecimal()));
				}
				
				if (tramoTrabajador.BaseFOGASAPluriempleo > 0)
				{
					datos.Add(ObtenerDato(TipoDato.C, 706.ToString(), tramoTrabajador.BaseFOGASAPluriempleo.ObtenerValorDeDecimal()));
				}
				
				if (tramoTrabajador.BaseFormacionProfesionalPluriempleo > 0)
				{
					datos.Add(ObtenerDato(TipoDato.C, 707.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleo.ObtenerValorDeDecimal()));
				}
				
                if (tramoTrabajador.EsAtraso())
                {
                    if (tramoTrabajador.Motivo.HasValue)
                    {   
                        datos.Add(ObtenerDato(TipoDato.I, 54.ToString(), ((Int32) tramoTrabajador.Motivo.Value).ToString()));
                    }
                }
			}
        }

        /// <summary>
        /// Reached only for L13 tramos, and writes data only when TipoTramo is Vacaciones and the
        /// worker is not a scholarship holder.
        /// </summary>
        private void DatosTrabajadorVacacionesNoDisfrutadas(Tramo tramoTrabajador, ref IList<Dato> datos)
        {
			if (tramoTrabajador.TipoTramo == TipoTramoEnum.Vacaciones)
			{
				if (!tramoTrabajador.EsBecario())
				{
					// For Artistas with positive total earnings, code 300 is always written, even
					// when its computed value is 0.
					if (tramoTrabajador.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ObtenerRegimen().Value == RegimenEnum.Artistas && tramoTrabajador.Sueldo.TotalDevengos > 0)
					{
                        // The amount is the finiquito's contributable total when the Sueldo is a
                        // Nomina with a ReciboFiniquito, and 0 otherwise.
                        Decimal totalDevengosFiniquito = tramoTrabajador.Sueldo is Nomina && ((Nomina)tramoTrabajador.Sueldo).ReciboFiniquito != null ? ((Nomina)tramoTrabajador.Sueldo).ReciboFiniquito.GetImporteConceptosCotizan() : 0;
						datos.Add(ObtenerDato(TipoDato.C, 300.ToString(), ((Decimal?)totalDevengosFiniquito).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo1 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 497.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo1).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo2 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 498.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo2).ObtenerValorDeDecimal()));
					}
	
					if (tramoTrabajador.CotizacionAdicionalSolidaridadTramo3 > 0)
					{
						datos.Add(ObtenerDato(TipoDato.C, 499.ToString(), ((Decimal?)tramoTrabajador.CotizacionAdicionalSolidaridadTramo3).ObtenerValorDeDecimal()));
					}
	
					// The bases 500, 601 and 701–703 are written only outside the Artistas regime.
					if (tramoTrabajador.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ObtenerRegimen().Value != RegimenEnum.Artistas)
					{
						if (tramoTrabajador.BCC > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 500.ToString(), tramoTrabajador.BCC.ObtenerValorDeDecimal()));
						}
	
						if (tramoTrabajador.BCP > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 601.ToString(), tramoTrabajador.BCP.ObtenerValorDeDecimal()));
						}
						
						if (tramoTrabajador.BaseDesempleoPluriempleo > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 701.ToString(), tramoTrabajador.BaseDesempleoPluriempleo.ObtenerValorDeDecimal()));
						}
						
						if (tramoTrabajador.BaseFOGASAPluriempleo > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 702.ToString(), tramoTrabajador.BaseFOGASAPluriempleo.ObtenerValorDeDecimal()));
						}
						
						if (tramoTrabajador.BaseFormacionProfesionalPluriempleo > 0)
						{
							datos.Add(ObtenerDato(TipoDato.C, 703.ToString(), tramoTrabajador.BaseFormacionProfesionalPluriempleo.ObtenerValorDeDecimal()));
						}
					}
				}
			}
        }
	}
}
