/*
 * Builds withholding-declaration data for each recipient (perceptor) from payroll accumulations
 * (AcumuladoIRPF) and professional invoices (FacturaProfesional). Records are gathered in
 * dictionaries keyed by caller-built strings, so repeated calls for the same key add their amounts
 * into one record. The Modelo 216 helpers add C02, C03 and C05 style totals, and
 * GetModelo296Declarado reads a stored annual declaration. The Get* helpers resolve each recipient
 * field from an employee file (Ficha) or a Profesional; when both are passed, the professional's
 * value wins because it is assigned last. Amounts follow one rule: a nómina counts only when its
 * IRPF percentage is above zero, and an invoice counts only when its withholding is above zero.
 */
#region Usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using AutoMapper.QueryableExtensions;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using FileHelpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Profesionales;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Domain.Entities;
#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>,
		IDeclaracionService
	{
        /// <summary>
        /// Returns the listing record for the composite key nifCif + Id + mes, creating and
        /// registering it on first use. The incoming listado216 value is always replaced, so the
        /// returned object is the one to use. For nifCif "X", Id 5 and mes "03" the key is "X503".
        /// A later call that brings a new worker code adds it to the existing code with a "/"
        /// separator, for example "A1" becomes "A1/B2".
        /// </summary>
        private RegistroModeloDto GetModelo216Dictionary(Dictionary<string, RegistroModeloDto> listado216Dictionary, RegistroModeloDto listado216, string nifCif, int Id, string nombreCompleto, string mes, string codigoTrabajador = null)
        {
            if (listado216Dictionary.ContainsKey(nifCif + Id + mes))
            {
                listado216 = listado216Dictionary[nifCif + Id + mes];
                if (!string.IsNullOrEmpty(codigoTrabajador) && !listado216.CodigoTrabajador.Contains(codigoTrabajador))
                    listado216.CodigoTrabajador += "/" + codigoTrabajador;
            }
            else
            {
                listado216 = new RegistroModeloDto(nifCif, nombreCompleto, mes, codigoTrabajador);
                listado216Dictionary.Add(nifCif + Id + mes, listado216);
            }
            return listado216;
        }

        /// <summary>
        /// Adds this nómina or invoice to a listing record by module. Module "1" adds gross
        /// perceptions (C02) and withholdings (C03). Module "2" adds only the C05 amount. Any other
        /// module leaves the record unchanged. TipoPercepcion is overwritten on every call, so the
        /// last module processed sets the label.
        /// </summary>
        private void CalcularDatosListado216(RegistroModeloDto listado216, string modulo, AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            switch (modulo)
            {
                case "1":
                    listado216.Percepcion += Get_C02(acumuladoNomina, acumuladoFactura, true);
                    listado216.Retenciones += Get_C03(acumuladoNomina, acumuladoFactura, true);
                    listado216.TipoPercepcion = "I. Rentas sometidas a retención/ingreso a cuenta";
                    break;
                case "2":
                    listado216.Percepcion += Get_C05(acumuladoNomina, acumuladoFactura, true);
                    listado216.TipoPercepcion = "II. Rentas no sometidas a retención/ingreso a cuenta";
                    break;
            }
        }

        /// <summary>
        /// Called once per nómina or invoice. C01 and C04 collect identifiers into their
        /// dictionaries under key, while C_02, C_03 and C_05 keep running totals on modelo216.
        /// </summary>
        private void CalcularDatosModelo216(Dictionary<string, IList<string>> c01Dictionary, Dictionary<string, IList<string>> c04Dictionary, Modelo216 modelo216, string key, AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura)
        {
            //La identificación de las percepciones contenidas en las claves K y L (C01)
            Get_C01(c01Dictionary, acumuladoNomina, acumuladoFactura, key, true);
            //El importe íntegro de las percepciones (C02)
            modelo216.C_02 += Get_C02(acumuladoNomina, acumuladoFactura, true);
            //El importe de las retenciones practicadas (C03)
            modelo216.C_03 += Get_C03(acumuladoNomina, acumuladoFactura, true);
            //En la clave B, en las subclaves 1, 2, 3, 4, 5, 6 y 8:
            Get_C04(c04Dictionary, acumuladoNomina, acumuladoFactura, key, true);
            //El importe total de las percepciones con derecho a deducción del apersona (C05)
            modelo216.C_05 += Get_C05(acumuladoNomina, acumuladoFactura, true);
            //Cálculo del importe líquido en metálico, es decir, el que está sometido a retención/ingreso a cuenta y excluido el importe de las retenciones o ingresos a cuenta practicados.
            modelo216.C_07 = modelo216.C_03-modelo216.C_06;
        }

        /// <summary>
        /// Returns the first stored declaration of type TEntity for the company NIF/CIF and fiscal
        /// year, projected to TDto. It returns null when none exists, so callers must handle a
        /// missing declaration.
        /// </summary>
        public TDto GetModelo296Declarado<TDto, TEntity>(string nifCifEmpresa, int ejercicio) where TDto : Modelo296Dto, new() where TEntity : Modelo296, new()
        {
            TDto result = null;
            var entity = RepositoryFactory.GetAll<TEntity>().FirstOrDefault(x => x.NifCif == nifCifEmpresa && x.Ejercicio == ejercicio);
            if (entity != null)
            {
                result = entity.ProjectedAs<TDto>(TypeAdapter);
            }

            return result;
        }
        /// <summary>
        /// Classifies a nómina from its own amounts only, since the invoice argument is null and
        /// the origin keeps its default. If both the monetary and the in-kind side have a positive
        /// base or withholding, the result is DinerariaEnEspecie. Otherwise it is whichever side is
        /// positive. If neither side is positive, including when IRPF is not above zero, it
        /// defaults to Dineraria. Example: a monetary base of 1000 and an in-kind base of 0 gives
        /// Dineraria.
        /// </summary>
        private NaturalezaEnum GetNaturaleza(AcumuladoIRPF acumulado)
        {
            NaturalezaEnum naturaleza = NaturalezaEnum.Dineraria;

            if((GetBaseRetencionEIngresoACuenta(acumulado, null, NaturalezaEnum.Dineraria)>0 ||
               GetRetencionesEIngresoACuenta(acumulado, null, NaturalezaEnum.Dineraria)>0 )
              &&
               (GetBaseRetencionEIngresoACuenta(acumulado, null, NaturalezaEnum.EnEspecie)>0 ||
               GetRetencionesEIngresoACuenta(acumulado, null, NaturalezaEnum.EnEspecie)>0 )
              )
            {
                naturaleza = NaturalezaEnum.DinerariaEnEspecie;
            }
            else if (GetBaseRetencionEIngresoACuenta(acumulado, null, NaturalezaEnum.Dineraria) > 0 ||
                    GetRetencionesEIngresoACuenta(acumulado, null, NaturalezaEnum.Dineraria) > 0)
            {
                naturaleza = naturaleza = NaturalezaEnum.Dineraria;
            }
            else if (GetBaseRetencionEIngresoACuenta(acumulado, null, NaturalezaEnum.EnEspecie) > 0 ||
                   GetRetencionesEIngresoACuenta(acumulado, null, NaturalezaEnum.EnEspecie) > 0 )
            {
                naturaleza = naturaleza = NaturalezaEnum.EnEspecie;
            }
            return naturaleza;
        }

        /// <summary>
        /// Gets or creates the record stored under key and fills it through the overload below.
        /// Calls that share a key therefore build a single record, with amounts summed across them.
        /// </summary>
        private void CalcularRegistroTipo2(int ejercicio, 
                                           Dictionary<string, RegistroModeloDto> registrosTipo2, 
                                           string key, 
                                           string clave, 
                                           string subclave, 
                                           AcumuladoIRPF acumulado, 
                                           Ficha ficha, 
                                           FacturaProfesional factura, 
                                           Profesional profesional,
                                           NaturalezaEnum naturaleza, 
                                           OrigenRegistro origen)
        {
            if (!registrosTipo2.ContainsKey(key))
            {
                registrosTipo2.Add(key, new RegistroModeloDto());
            }
            var registro = registrosTipo2[key];
            CalcularRegistroTipo2(ejercicio, registro, acumulado, factura, ficha, origen, profesional, clave, subclave, naturaleza);
            registrosTipo2[key] = registro;
        }

        /// <summary>
        /// Descriptive fields are overwritten on each call, so the last acumulado, factura or
        /// profesional for a record decides them. Percepcion, PorcentajeIRPF and Retenciones are
        /// added to the record instead. Either acumulado or factura may be null; ficha pairs with
        /// nómina data and profesional with invoice data.
        /// </summary>
        private void CalcularRegistroTipo2(int ejercicio, 
                                           RegistroModeloDto registro, 
                                           AcumuladoIRPF acumulado, 
                                           FacturaProfesional factura, 
                                           Ficha ficha, 
                                           OrigenRegistro origen, 
                                           Profesional profesional,
                                           string clave, 
                                           string subclave, 
                                           NaturalezaEnum naturaleza)
        {
            registro.NombreCompleto = GetNombreCompletoPerceptor(acumulado, profesional);
            registro.Clave = clave;
            registro.Subclave = subclave;
            registro.NIF = GetNIFPerceptor(acumulado, factura);
            registro.NifRepresentante = GetNIFRepresentanteLegal(ejercicio, acumulado, factura, ficha, profesional);
            registro.FisicaJuridica = GetPersonaFisicaJuridica(acumulado, factura);
            registro.FechaDevengo = GetFechaDevengo(acumulado, factura);
            registro.Naturaleza = GetNaturaleza(naturaleza);
            // The origen argument reaches only the base amount; with OrigenRegistro.Declaraciones
            // it replaces the base with the nómina's allowance and compensation concepts.
            registro.Percepcion += GetBaseRetencionEIngresoACuenta(acumulado, factura, naturaleza, origen);
            registro.PorcentajeIRPF += GetPorcentajeIRPF(acumulado, factura, subclave);
            registro.Retenciones += GetRetencionesEIngresoACuenta(acumulado, factura, naturaleza);
            registro.Domicilio = GetDomicilioPerceptor(ficha, profesional);
            registro.ComplementoDomicilio = GetComplementoDomicilio(ficha, profesional);
            registro.Poblacion = GetPoblacion(ficha, profesional);
            registro.Provincia = GetProvincia(ficha, profesional);
            registro.CodigoPostal = GetCodigoPostal(ficha, profesional);
            registro.CodigoPais = GetCodigoPais(ficha, profesional);
            registro.NifPaisResidencia = GetNifPaisResidencia(ficha, profesional);
            // FisicaJuridica must already be set by the line above, because birth date and birth
            // city are filled only when it equals "F".
            registro.FechaNacimiento = GetFechaNacimiento(registro.FisicaJuridica, acumulado, profesional);
            registro.CiudadNacimiento = GetCiudadNacimiento(registro.FisicaJuridica, ficha, profesional);
            registro.CodigoPaisNacimiento = GetCodigoPaisNacimiento(ficha, profesional);
            registro.PaisResidenciaFiscal = GetPaisResidenciaFiscal(ficha, profesional);
        }

        /// <summary>
        /// The fiscal residence country comes from the employee's country of residence, or from the
        /// professional's Pais2. It is empty when the chosen source has no country, and the
        /// professional takes precedence when both are given.
        /// </summary>
        private string GetPaisResidenciaFiscal(Ficha ficha, Profesional profesional)
        {
            string paisResidenciaFiscal = string.Empty;
            if (ficha != null)
            {
                paisResidenciaFiscal = ficha.DatosIrpf.PaisResidencia != null ? ficha.DatosIrpf.PaisResidencia.CodigoISO : string.Empty;
            }
            if (profesional != null)
            {
                paisResidenciaFiscal = profesional.Pais2 != null ? profesional.Pais2.CodigoISO : string.Empty;
            }
            return paisResidenciaFiscal;
        }

        /// <summary>
        /// For a professional, the birth country comes from Pais, the same property GetCodigoPais
        /// uses for the address country.
        /// </summary>
        private string GetCodigoPaisNacimiento(Ficha ficha, Profesional profesional)
        {
            string codigoPaisNacimiento = string.Empty;
            if (ficha != null)
            {
                codigoPaisNacimiento = ficha.DatosIrpf.PaisNacimiento != null ? ficha.DatosIrpf.PaisNacimiento.CodigoISO : string.Empty;
            }
            if (profesional != null)
            {
                codigoPaisNacimiento = profesional.Pais != null ? profesional.Pais.CodigoISO : string.Empty;
            }
            return codigoPaisNacimiento;
        }

        /// <summary>
        /// The clave argument receives the recipient's FisicaJuridica value, so a birth city is
        /// returned only for "F". Any other value yields an empty string.
        /// </summary>
        private string GetCiudadNacimiento(string clave, Ficha ficha, Profesional profesional)
        {
            string ciudadNacimiento = string.Empty;
            if (clave == "F")
            {
                if (ficha != null)
                {
                    ciudadNacimiento = ficha.DatosIrpf.CiudadNacimiento.Safe().Trim();
                }
                if (profesional != null)
                {
                    ciudadNacimiento = profesional.CiudadNacimiento.Safe();
                }
            }
            return ciudadNacimiento;
        }

        /// <summary>
        /// For "F", the birth date comes from the nómina's worker, or from the professional if one
        /// is given. For other types, or when neither source is present, it is null.
        /// </summary>
        private DateTime? GetFechaNacimiento(string clave, AcumuladoIRPF acumulado, Profesional profesional)
        {
            DateTime? fechaNacimiento = null;
            if (clave == "F")
            {
                if (acumulado != null)
                {
                    fechaNacimiento = acumulado.Trabajador.FechaNacimiento;
                }
                if (profesional != null)
                {
                    fechaNacimiento = profesional.FechaNacimiento;
                }
            }
            return fechaNacimiento;
        }

        /// <summary>
        /// Returns the recipient's identifier in their country of residence: the professional's
        /// value when given, otherwise the employee file's, and an empty string when neither is
        /// present.
        /// </summary>
        private string GetNifPaisResidencia(Ficha ficha, Profesional profesional)
        {
            string nifPaisResidencia = string.Empty;
            if (ficha != null)
            {
                nifPaisResidencia = ficha.DatosIrpf.NifPaisResidenciaFiscal.Safe();
            }
            if (profesional != null)
            {
                nifPaisResidencia = profesional.NifPaisEnResidencia.Safe();
            }
            return nifPaisResidencia;
        }

        /// <summary>
        /// The address country code is the ISO code of the employee's residence country or of the
        /// professional's Pais. It is empty when that country is missing.
        /// </summary>
        private string GetCodigoPais(Ficha ficha, Profesional profesional)
        {
            string codigoPais = string.Empty;
            if (ficha != null)
            {
                codigoPais = ficha.DatosIrpf.PaisResidencia != null ? ficha.DatosIrpf.PaisResidencia.CodigoISO : string.Empty;
            }
            if (profesional != null)
            {
                codigoPais = profesional.Pais != null ? profesional.Pais.CodigoISO : string.Empty;
            }
            return codigoPais;
        }

        /// <summary>
        /// For a professional, the professional's own postal code is used first. When that is
        /// empty, the code of DomicilioResidente is used if present, otherwise an empty string. The
        /// result is trimmed in every case.
        /// </summary>
        private string GetCodigoPostal(Ficha ficha, Profesional profesional)
        {
            string codigoPostal = string.Empty;
            if (ficha != null)
            {
                codigoPostal = !string.IsNullOrEmpty(ficha.DatosIrpf.CodigoPostal) ? ficha.DatosIrpf.CodigoPostal.Safe().Trim() : string.Empty;
            }
            if (profesional != null)
            {
                codigoPostal = !string.IsNullOrEmpty(profesional.CodigoPostal) ? profesional.CodigoPostal.Trim()
                    : profesional.DomicilioResidente != null ? profesional.DomicilioResidente.CodigoPostal.Safe().Trim() : string.Empty;
            }
            return codigoPostal;
        }

        /// <summary>
        /// After choosing the source, commas and periods are removed, so "Sta. Cruz" becomes "Sta
        /// Cruz". The same cleanup is applied to the town, address complement and address.
        /// </summary>
        private string GetProvincia(Ficha ficha, Profesional profesional)
        {
            string provincia = string.Empty;
            if (ficha != null)
            {
                provincia = !string.IsNullOrEmpty(ficha.DatosIrpf.Provincia) ? ficha.DatosIrpf.Provincia.Safe().Trim() : string.Empty;
            }
            if (profesional != null)
            {
                provincia = profesional.Provincia.Safe().Trim();
            }
            provincia = provincia.Safe().Replace(",", "").Replace(".", "");
            return provincia;
        }

        private string GetPoblacion(Ficha ficha, Profesional profesional)
        {
            string poblacion = string.Empty;
            if (ficha != null)
            {
                poblacion = !string.IsNullOrEmpty(ficha.DatosIrpf.Poblacion) ? ficha.DatosIrpf.Poblacion.Safe().Trim() : string.Empty;
            }
            if (profesional != null)
            {
                poblacion = profesional.Poblacion.Safe().Trim();
            }
            // Removes commas and periods the same way, for example "S. Juan, Alto" becomes "S Juan
            // Alto".
            poblacion = poblacion.Safe().Replace(",", "").Replace(".", "");
            return poblacion;
        }

        private string GetComplementoDomicilio(Ficha ficha, Profesional profesional)
        {
            string complementoDomicilio = string.Empty;
            if (ficha != null)
            {
                complementoDomicilio = ficha.DatosIrpf.ComplementoDomicilio.Safe().Trim();
            }
            if (profesional != null)
            {
                complementoDomicilio = profesional.DatosComplementariosDomicilio.Safe().Trim();
            }
            complementoDomicilio = complementoDomicilio.Safe().Replace(",", "").Replace(".", "");
            return complementoDomicilio;
        }

        /// <summary>
        /// The address is trimmed and cleaned of commas and periods. For example, "Av. Mayor, 3"
        /// becomes "Av Mayor 3".
        /// </summary>
        private string GetDomicilioPerceptor(Ficha ficha, Profesional profesional)
        {
            string domicilio = string.Empty;
            if (ficha != null)
            {
                domicilio = ficha.DatosIrpf.Domicilio != null ? ficha.DatosIrpf.Domicilio.Safe().Trim() : string.Empty;
            }
            if (profesional != null)
            {
                domicilio = profesional.Domicilio.Safe().Trim();
            }
            domicilio = domicilio.Safe().Replace(",", "").Replace(".", "");
            return domicilio;
        }

        /// <summary>
        /// Uses the nómina's IRPF percentage, but an invoice's PorcentajeRetencion replaces it when
        /// a factura is given. The subclave argument does not affect the result.
        /// </summary>
        private decimal GetPorcentajeIRPF(AcumuladoIRPF acumulado, FacturaProfesional factura, string subclave)
        {
            decimal porcentajeIRPF = 0;
            if (acumulado != null)
                porcentajeIRPF = acumulado.IRPF.Safe();
            if (factura != null)
                porcentajeIRPF = factura.PorcentajeRetencion;
            return porcentajeIRPF;
        }

        /// <summary>
        /// The amounts are applied as overrides in order: nómina, then invoice, then origin. A
        /// nómina contributes only when its IRPF is above zero. The monetary base is the 111/216
        /// monetary perceptions plus the monetary ingreso a cuenta, minus ILT ingresos a cuenta
        /// repercutidos. The in-kind base is the in-kind valuation plus ingreso a cuenta en
        /// especie, minus the ingreso repercutido. Any other naturaleza, such as
        /// DinerariaEnEspecie, leaves the base at 0.
        /// </summary>
        private decimal GetBaseRetencionEIngresoACuenta(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, NaturalezaEnum naturaleza, OrigenRegistro origen=OrigenRegistro.Otros)
        {
            decimal base_retencion = 0;
            if (acumuladoNomina != null && acumuladoNomina.IRPF.Safe() > 0)
            {
                if( naturaleza == NaturalezaEnum.Dineraria)
                {
                    base_retencion = acumuladoNomina.GetPercepcionesDinerariasTotalesModelo111_216() + acumuladoNomina.GetIngresoACuentaDinerariaTotal() - acumuladoNomina.ILTIngresosACuentaRepercutidos.Safe();
                }
                else if (naturaleza == NaturalezaEnum.EnEspecie)
                {
                    base_retencion = acumuladoNomina.GetValoracionPercepcionesEnEspecieTotal() + acumuladoNomina.IngresoACuentaEnEspecie.Safe() -  acumuladoNomina.IngresoRepercutidoEnEspecie.Safe();
                }
            }
            // When the invoice has a positive withholding amount, its base or valuation replaces
            // any nómina value computed above.
            if (acumuladoFactura != null && acumuladoFactura.ImporteRetencion > 0)
            {
                if (naturaleza == NaturalezaEnum.Dineraria)
                {
                    base_retencion = acumuladoFactura.BaseRetencion;
                }
                else if (naturaleza == NaturalezaEnum.EnEspecie)
                {
                    base_retencion = acumuladoFactura.Valoracion;
                }
            }
            // For declaration-origin records, the base is replaced by the sum of allowances and
            // travel expenses, dismissal compensation, RD 439/2007 employer contributions and
            // other remuneration, whatever the naturaleza. For example, 100 + 500 + 0 + 0 gives
            // 600. This branch reads acumuladoNomina directly, so callers must pass a nómina with
            // this origin.
            if (origen == OrigenRegistro.Declaraciones)
            {
                base_retencion = acumuladoNomina.DietasGastosViajes.Safe() + acumuladoNomina.IndemnizacionDespido.Safe() + acumuladoNomina.AportacionEmpresaRD4392007.Safe() + acumuladoNomina.OtrasRetribucionesImporte.Safe();
            }
            return base_retencion;
        }

        /// <summary>
        /// Follows the same pattern as the base calculation: the nómina value applies only when its
        /// IRPF is above zero, and an invoice with positive withholding replaces it. For in-kind
        /// amounts, the nómina's ingreso a cuenta en especie or the invoice's IngresoACuenta is
        /// returned. Any other naturaleza returns 0.
        /// </summary>
        private decimal GetRetencionesEIngresoACuenta(AcumuladoIRPF acumuladoNomina, FacturaProfesional acumuladoFactura, NaturalezaEnum naturaleza)
        {
            decimal retencion = 0;
            if (acumuladoNomina != null && acumuladoNomina.IRPF.Safe() > 0)
            {
                if (naturaleza == NaturalezaEnum.Dineraria)
                {
                    retencion = acumuladoNomina.GetRetencionesDinerariasTotalesModelo111_216();
                }
                else if(naturaleza == NaturalezaEnum.EnEspecie)
                {
                    retencion = acumuladoNomina.IngresoACuentaEnEspecie.Safe();
                }
            }
            if (acumuladoFactura != null && acumuladoFactura.ImporteRetencion > 0)
            {
                if (naturaleza == NaturalezaEnum.Dineraria)
                {
                    retencion = acumuladoFactura.ImporteRetencion;
                }
                else if (naturaleza == NaturalezaEnum.EnEspecie)
                {
                    retencion = acumuladoFactura.IngresoACuenta;
                }
            }
            return retencion;
        }
    }

}
