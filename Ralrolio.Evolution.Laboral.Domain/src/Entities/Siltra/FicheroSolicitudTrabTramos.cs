/*
 * Builds the request file that asks Siltra for workers by band, with one settlement entry per
 * registered company. Callers configure it fluently with a control date and companies. GenerarXML
 * then builds the request object once, caches it, and serialises it under the V110 schema
 * namespace. The control date is written only when the settlement type is L03.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudTrabajadoresTramos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
	public class FicheroSolicitudTrabTramos : FicheroSolicitud
	{
		public FicheroSolicitudTrabTramos()
		{
			PrefixFileName = ConstantesSiltra.prefixFileNameSolicitudTrabTramos;
			PrefixReferenciaExterna = ConstantesSiltra.prefixRefExtSolicitudTrabTramos;
		}

		/// <summary>
		/// Cached after the first build. Later changes to Empresas, FechaControl or Autorizado do
		/// not reach the XML that later GenerarXML calls produce.
		/// </summary>
		private SolicitudTrabajadoresTramos SolicitudTrabajadoresTramos { get; set; }
		// Fecha de control asociada a la primera liquidación de tramos
		public DateTime FechaControl { get; set; }
		public IList<EmpresaSolicitudTrabTramos> Empresas { get; set; }

		public FicheroSolicitudTrabTramos WithFechaControl(DateTime fechaControl)
		{
			this.FechaControl = fechaControl;
			return this;
		}

		public FicheroSolicitudTrabTramos WithEmpresas(IList<EmpresaSolicitudTrabTramos> empresas)
		{
			if (empresas == null)
			{
				throw new ArgumentNullException("empresas");
			}

			this.Empresas = empresas;

			return this;
		}

        public override string GenerarXML()
        {
            if (SolicitudTrabajadoresTramos == null)
            {
                GenerarSolicitudTrabTramos();
            }

            return Serializar<SolicitudTrabajadoresTramos>(SolicitudTrabajadoresTramos, "http://www.seg-social.es/creta/esquemas/V110/SolicitudTrabajadoresTramos");
        }

		private SolicitudTrabajadoresTramos GenerarSolicitudTrabTramos()
		{
			// Without an authorised user nothing is built and the cache stays null, so the next
			// GenerarXML call tries again.
			if (Autorizado == null) return null;

			SolicitudTrabajadoresTramos = new SolicitudTrabajadoresTramos();

			SolicitudTrabajadoresTramos.Autorizado = Autorizado.ClaveAutorizacion;
			// Left-pads the key with zeros to eight characters. For example, "12345" becomes
			// "00012345"; keys of eight or more characters are kept as they are.
			while (SolicitudTrabajadoresTramos.Autorizado.Length < 8)
			{
				SolicitudTrabajadoresTramos.Autorizado = "0" + SolicitudTrabajadoresTramos.Autorizado;
			}

			SolicitudTrabajadoresTramos.ReferenciaExterna = this.ReferenciaExterna;

			IList<Liquidacion> lstLiquidaciones = new List<Liquidacion>();

			foreach (EmpresaSolicitudTrabTramos empresaSolicitud in this.Empresas)
			{
				Liquidacion liquidacion = ObtenerLiquidacion(empresaSolicitud);
				if (liquidacion != null)
				{
					lstLiquidaciones.Add(liquidacion);
				}
			}

			// With no settlements, the Liquidacion array is left unassigned rather than set to an
			// empty array.
			if (lstLiquidaciones.Count > 0)
			{
				SolicitudTrabajadoresTramos.Liquidacion = lstLiquidaciones.Cast<Liquidacion>().ToArray();
			}

			return SolicitudTrabajadoresTramos;
		}

		private Liquidacion ObtenerLiquidacion(EmpresaSolicitudTrabTramos empresa)
		{
			// The contribution account is derived from the company's account code and the regime
			// of the company.
			Liquidacion liquidacion = RellenarLiquidacionAtributos<Liquidacion>(new Liquidacion(), ObtenerCtaCot(empresa.CodigoCuentaCotizacion, empresa.Empresa.ObtenerRegimen()));

			// Fecha de control se envía sólo en la primera liquidación de tramos y las siguientes NO.
			if(this.Tipo.Value == TipoLiquidacionEnum.L03)
			{
				// Only month and year are sent, so a FechaControl of 15 March 2024 becomes period
				// 3/2024.
				liquidacion.FechaControl = new Periodo(this.FechaControl.Month, this.FechaControl.Year);
			}

			return liquidacion;
		}

        /// <summary>
        /// Creates the list on first use and ignores a company already present according to the
        /// list's Contains check. This makes repeated adds of the same instance harmless.
        /// </summary>
        public FicheroSolicitudTrabTramos AddEmpresa(EmpresaSolicitudTrabTramos empresa)
        {
            if (empresa == null)
            {
                throw new ArgumentNullException("empresa");
            }

            if (this.Empresas == null)
            {
                this.Empresas = new List<EmpresaSolicitudTrabTramos>();
            }

            if (!this.Empresas.Contains(empresa))
            {
                this.Empresas.Add(empresa);
            }

            return this;
        }

	}
}
