/*
 * Builds the record objects for a pension-plan contribution file: a company header, a per-worker
 * identity record, a per-worker contribution record and a totals record. Plans arrive grouped as a
 * key paired with a list of PlanPensionEmpresa. When a group holds more than one plan,
 * centre-level lookups (contribution account code, contact person) use the company's main centre.
 * Otherwise they use the centre that owns the single plan, falling back to the main centre. Totals
 * are read from the contribution records already in the GeroaDto, so those records must be added
 * before the totals are created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using GeroaDto = Ralrolio.Evolution.Laboral.Application.Dto.Ficheros.GeroaDto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
public partial class PlanPensionService :
    BaseService<PlanPension, PlanPensionDto>,
    IPlanPensionService
    {
         /// <summary>
         /// Fills the totals record from the contribution records already collected in
         /// geroaDto.Aportaciones, plus bank details from the first plan in the group. Each amount
         /// is rounded before it is added, so each total is a sum of rounded amounts rather than a
         /// rounded sum.
         /// </summary>
         private TotalesGeroaDto CreateTotalesGeroa(KeyValuePair<string, List<PlanPensionEmpresa>> keyValue, GeroaDto geroaDto, string nifcif, DateTime periodoAportacion, DateTime fechaPago, List<Sueldo> sueldos, decimal importeEmpresa, decimal importeT)
        {
            var totales = new TotalesGeroaDto();
            // First() throws if the group's list is empty, so every group must contain at least
            // one plan.
            var plan = keyValue.Value.First();

            totales.NifEmpresa = nifcif;
            // The contribution period is normalised to the first day of its month, the same way
            // CreateAportacionGeroa does it.
            totales.PeriodoAportacion = periodoAportacion.StartOfMonth();
            totales.FechaPago = fechaPago;
            // The record count is only correct if every worker's contribution record was added to
            // Aportaciones before this call.
            totales.NumeroRegistrosTipoAPO = geroaDto.Aportaciones.Count;
            totales.ImporteTotalAportacionEmpresa = geroaDto.Aportaciones.Sum(x => x.ImporteAportacionEmpresa.Redondear());
            totales.ImporteTotalAportacionTrabajador = geroaDto.Aportaciones.Sum(x => x.ImporteAportacionTrabajador.Redondear());
            // The "S" flag, IBAN and BIC are set only when the first plan has a payment account;
            // otherwise the flag is empty and the bank fields stay unset.
            totales.CargoCuenta = plan.CuentaPago != null ? "S" : "";

            if (plan.CuentaPago != null)
            {
                totales.IBAN = plan.CuentaPago.IBAN;
                totales.BIC = plan.CuentaPago.CodigoSwiftBic;
            }

            return totales;
        }

        /// <summary>
        /// Returns the General contribution account code. A group of several plans uses the main
        /// centre. A single plan uses the centre whose PlanesPensionEmpresa contains that plan's
        /// Id, or the main centre if no centre does.
        /// </summary>
        private string GetCodigoCuentaCotizacion(int idEmpresaLaboral, KeyValuePair<string, List<PlanPensionEmpresa>> keyValue)
        {
            var codigoCuentaCotizacion = string.Empty;

            if(keyValue.Value.Count > 1)
            {
                codigoCuentaCotizacion = RepositoryFactory.GetById<EmpresaLaboral>(idEmpresaLaboral).MainCentro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false);
            }
            else
            {
                // If several centres list the same plan, the first one in Centros order wins.
                var centro = RepositoryFactory.GetById<EmpresaLaboral>(idEmpresaLaboral).Centros.FirstOrDefault(x => x.PlanesPensionEmpresa.Any(plan => plan.Id == keyValue.Value[0].Id));
                if (centro == null)
                {
                    codigoCuentaCotizacion = RepositoryFactory.GetById<EmpresaLaboral>(idEmpresaLaboral).MainCentro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false);
                }
                else
                {
                    codigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false);
                }
            }

            return codigoCuentaCotizacion;
        }

        /// <summary>
        /// Picks the contact person using the same centre choice as GetCodigoCuentaCotizacion. The
        /// person is the first representative with FirmaSeguridadSocial whose Desde..Hasta range
        /// contains periodoDevengo, where a null bound is open. Returns null when none matches, and
        /// GetEmpresaGeroa handles that case.
        /// </summary>
        private Representante GetPersonaContacto(EmpresaLaboralListadoDto empresa, KeyValuePair<string, List<PlanPensionEmpresa>> keyValue, DateTime periodoDevengo)
        {
            Representante persona = null;
            if(keyValue.Value.Count > 1)
            {
                // For example, a representative with Desde null and Hasta before periodoDevengo is
                // skipped, while one with both bounds null always matches.
                persona = RepositoryFactory.GetById<EmpresaLaboral>(empresa.Id).MainCentro.Representantes.FirstOrDefault(x =>
                    x.FirmaSeguridadSocial &&
                    (x.Desde == null || x.Desde <= periodoDevengo) && (x.Hasta == null || x.Hasta >= periodoDevengo));
            }
            else
            {
                var centro = RepositoryFactory.GetById<EmpresaLaboral>(empresa.Id).Centros.FirstOrDefault(x => x.PlanesPensionEmpresa.Any(plan => plan.Id == keyValue.Value[0].Id));
                if( centro == null)
                {
                    persona = RepositoryFactory.GetById<EmpresaLaboral>(empresa.Id).MainCentro.Representantes.FirstOrDefault(x => x.FirmaSeguridadSocial && (x.Desde == null || x.Desde <= periodoDevengo) && (x.Hasta == null || x.Hasta >= periodoDevengo));
                }
                else
                {
                    persona = centro.Representantes.FirstOrDefault(x => x.FirmaSeguridadSocial && (x.Desde == null || x.Desde <= periodoDevengo) && (x.Hasta == null || x.Hasta >= periodoDevengo));
                }
            }
            
           
            return persona;
        }

        /// <summary>
        /// Builds one worker's contribution record. The contribution base adds BCCSinPPE over all
        /// salaries to BCCSinPPE of any settlement receipts attached to payrolls. For example,
        /// payrolls of 1500 and 1200, one carrying a settlement of 300, give a base of 3000.
        /// </summary>
        private AportacionGeroaDto CreateAportacionGeroa(Trabajador t, Ficha ficha, List<Sueldo> sueldos, EmpresaLaboralListadoDto empresa, DateTime periodoAportacion, DateTime fechaPago, List<PlanPensionEmpresa> planes)
        {
            var aportacion = new AportacionGeroaDto();
            var baseCCSinPPS = sueldos.Sum(x => x.BCCSinPPE);
            // OfType<Nomina> keeps only payroll entries, and only those with a ReciboFiniquito add
            // to the settlement part.
            var baseCCSiniquitos = sueldos.OfType<Nomina>().Where(x => x.ReciboFiniquito != null).Sum(x => x.ReciboFiniquito.BCCSinPPE);

            aportacion.NifEmpresa = empresa.NifCif;
            aportacion.PeriodoAportacion = periodoAportacion.StartOfMonth();
            aportacion.FechaPago = fechaPago;
           

            // TipoDocumento.Value requires the document type to be set.
            if (t.TipoDocumento.Value == TipoDocumentoNifEnum.NIF)
            {
                // For a NIF, only the digits are kept and left-padded to 10. For example,
                // "12345678Z" becomes "  12345678" with letter "Z". Last() needs at least one
                // non-digit character.
                aportacion.NifCifSinLetra = new string(t.NifCif.ToString().Where(x => char.IsDigit(x)).ToArray());
                aportacion.NifCifSinLetra = aportacion.NifCifSinLetra.PadLeft(10);
                aportacion.LetraNifCif = t.NifCif.ToString().Where(x => !char.IsDigit(x)).Last().ToString();
            }
            else
            {
                // Other document types keep the whole value, right-padded to 10, and leave
                // LetraNifCif unset.
                aportacion.NifCifSinLetra = t.NifCif.PadRight(10);
            }
            // The contribution group is the Tarifa value as text, or empty when no Tarifa is set.
            aportacion.GrupoCotizacion = ficha.DatosContrato.Tarifa.HasValue ? ficha.DatosContrato.Tarifa.ToString() : string.Empty;
            aportacion.BaseCotizacionSeguridadSocial = baseCCSinPPS + baseCCSiniquitos;
            
            // Both amounts use the first plan's PlanPension, so planes must not be empty.
            aportacion.ImporteAportacionEmpresa = GetAportacionGeroa(planes, TipoAportacionPlanPensionEnum.Empresa, sueldos, planes.FirstOrDefault().PlanPension);
            aportacion.ImporteAportacionTrabajador = GetAportacionGeroa(planes, TipoAportacionPlanPensionEnum.Trabajador, sueldos, planes.FirstOrDefault().PlanPension);

            return aportacion;
        }

        /// <summary>
        /// Builds a worker's identity record from the worker and the worker's Ficha. Address fields
        /// come from DatosIdentificacion.Domicilio. Unlike CreateAportacionGeroa, it first extracts
        /// digits for every document type, and non-NIF types then overwrite them with the full
        /// value.
        /// </summary>
        private static TrabajadorGeroraDto CreateTrabajadorGeroa(Trabajador t, Ficha ficha)
        {
            var trabajador = new TrabajadorGeroraDto();

            trabajador.NifCifSinLetra = new string(t.NifCif.ToString().Where(x => char.IsDigit(x)).ToArray());
            if(t.TipoDocumento.Value == TipoDocumentoNifEnum.NIF)
            {
                trabajador.NifCifSinLetra = trabajador.NifCifSinLetra.PadLeft(10);
                trabajador.LetraNifCif = t.NifCif.ToString().Where(x => !char.IsDigit(x)).Last().ToString();
            }
            else
            {
                trabajador.NifCifSinLetra = t.NifCif.PadRight(10);
            }
            trabajador.NAF = t.NAF;
            trabajador.Nombre = t.Nombre;
            trabajador.Apellidos = t.Apellido.Safe() + " " + t.SegundoApellido.Safe();
            trabajador.SiglaDomicilio = ficha.DatosIdentificacion.Domicilio.TipoVia != null ? ficha.DatosIdentificacion.Domicilio.TipoVia.GetCodigoSiltra() : string.Empty;
            trabajador.Domicilio = ficha.DatosIdentificacion.Domicilio.NombreVia;
            trabajador.NumeroCalle = ficha.DatosIdentificacion.Domicilio.Numero;
            // Floor and door are joined as "3-B" when both exist. With only a floor the result is
            // "3"; otherwise it is the door value.
            trabajador.PisoPuerta = !string.IsNullOrEmpty(ficha.DatosIdentificacion.Domicilio.Piso) && !string.IsNullOrEmpty(ficha.DatosIdentificacion.Domicilio.Puerta) ? ficha.DatosIdentificacion.Domicilio.Piso.Safe() + "-" + ficha.DatosIdentificacion.Domicilio.Puerta.Safe() : !string.IsNullOrEmpty(ficha.DatosIdentificacion.Domicilio.Piso) ? ficha.DatosIdentificacion.Domicilio.Piso.Safe() : ficha.DatosIdentificacion.Domicilio.Puerta.Safe();
            trabajador.CodigoPostal = ficha.DatosIdentificacion.Domicilio.CodigoPostal;
            trabajador.Poblacion = ficha.DatosIdentificacion.Domicilio.Poblacion != null ? ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre : string.Empty;
            // A missing birth date falls back to the current date and time.
            trabajador.FechaNacimiento = t.FechaNacimiento.HasValue ? t.FechaNacimiento.Value : DateTime.Now;

            if (ficha.DatosIdentificacion.Sexo.HasValue)
            {
                // Hombre maps to "V", any other set value to "M", and no value to "X".
                trabajador.Sexo = ficha.DatosIdentificacion.Sexo.Value == TipoSexo.Hombre ? "V" : "M";
            }
            else
            {
                trabajador.Sexo = "X";
            }

            var estadoCivil = string.Empty;

            if (ficha.DatosIdentificacion.EstadoCivil.HasValue)
            {
                // Separado, RelacionMarital and SituacionLegalDesconocida all map to "X". Any
                // other value, or no value, leaves the field empty.
                switch (ficha.DatosIdentificacion.EstadoCivil.Value)
                {
                    case TipoEstadoCivil.Soltero:
                        estadoCivil = "S";
                        break;

                    case TipoEstadoCivil.Casado:
                        estadoCivil = "C";
                        break;

                    case TipoEstadoCivil.Viudo:
                        estadoCivil = "V";
                        break;

                    case TipoEstadoCivil.Divorciado:
                        estadoCivil = "D";
                        break;

                    case TipoEstadoCivil.Separado:
                        estadoCivil = "X";
                        break;

                    case TipoEstadoCivil.RelacionMarital:
                        estadoCivil = "X";
                        break;

                    case TipoEstadoCivil.SituacionLegalDesconocida:
                        estadoCivil = "X";
                        break;
                    default:
                        break;
                }
            }

            trabajador.EstadoCivil = estadoCivil;
            // The disability field is always empty, matching the zero disability percentages
            // written in the company record.
            trabajador.Discapacitado = string.Empty;

            var pais = t.Nacionalidad != null ? t.Nacionalidad.Codigo.ToString() : string.Empty;

            // Pais is set only when the nationality code matches a value attribute of
            // PaisGeroaEnum. It is then written as that enum member's integer value; otherwise it
            // stays unset.
            if (pais.ExistValueAttribute<PaisGeroaEnum>())
            {
                trabajador.Pais = pais.GetEnumByValueAttribute<PaisGeroaEnum>().GetIntValue().ToString();
            }


            return trabajador;
        }

         /// <summary>
         /// Builds the company header for one plan group. The address comes from domicilioFiscal,
         /// the contact from GetPersonaContacto, and the company and worker percentages from
         /// GetPorcentajePlan. Sector and plan company code are taken from the first plan in the
         /// group.
         /// </summary>
         private EmpresaGeroaDto GetEmpresaGeroa(List<Sueldo> sueldos, EmpresaLaboralListadoDto empresa, KeyValuePair<string, List<PlanPensionEmpresa>> keyValue, Domicilio domicilioFiscal, string nSS, DateTime periodoDevengo)
        {
            var empresaGeroa = new EmpresaGeroaDto();           
            var persona = GetPersonaContacto(empresa, keyValue, periodoDevengo);
            var porcEmpresa = GetPorcentajePlan(keyValue, TipoAportacionPlanPensionEnum.Empresa);
            var porcTrabajador = GetPorcentajePlan(keyValue, TipoAportacionPlanPensionEnum.Trabajador);

            empresaGeroa.NifCif = empresa.NifCif;
            empresaGeroa.NumeroSeguridadSocial = nSS;
            empresaGeroa.Sector = keyValue.Value.First().CodigoSector;
            empresaGeroa.CodigoEmpresa = keyValue.Value.First().CodigoEmpresaPlan;
            empresaGeroa.RazonSocial = empresa.NombreEmpresa;
            empresaGeroa.SiglaDomicilio = domicilioFiscal.TipoVia != null ? domicilioFiscal.TipoVia.GetCodigoSiltra() : string.Empty;
            empresaGeroa.Domicilio = domicilioFiscal.NombreVia.Safe();
            empresaGeroa.NumeroCalle = domicilioFiscal.Numero.Safe();
            empresaGeroa.PisoPuerta = !string.IsNullOrEmpty(domicilioFiscal.Piso) && !string.IsNullOrEmpty(domicilioFiscal.Puerta) ? domicilioFiscal.Piso.Safe() + "-" + domicilioFiscal.Puerta.Safe() : !string.IsNullOrEmpty(domicilioFiscal.Piso) ? domicilioFiscal.Piso.Safe() : domicilioFiscal.Puerta.Safe();
            empresaGeroa.CodigoPostal = domicilioFiscal.CodigoPostal.Safe();
            empresaGeroa.Poblacion = domicilioFiscal.Poblacion != null ? domicilioFiscal.Poblacion.Nombre.Safe() : string.Empty;
            empresaGeroa.PersonaContacto = persona != null ? persona.NombreCompleto : string.Empty;
            // The phone is the contact's mobile when a representative was found, and the fiscal
            // address phone otherwise.
            empresaGeroa.Telefono = persona != null ? persona.Movil : domicilioFiscal.Telefono.Safe();
            empresaGeroa.Fax = domicilioFiscal.Fax.Safe();
            empresaGeroa.PorcentajeAportacionEmpresa = porcEmpresa;
            empresaGeroa.PorcentajeAportacionTrabajador = porcTrabajador;
            // The currency code is fixed, and the disability percentages are always zero.
            empresaGeroa.CodigoMoneda = "EU";
            empresaGeroa.PorcentajeAportacionEmpresaDiscapacitado = 0.0m;
            empresaGeroa.PorcentajeAportacionTrabajadorDiscapacitado = 0.0m;
            empresaGeroa.Email = domicilioFiscal.Email;

            return empresaGeroa;
        }

        /// <summary>
        /// Returns the Importe of the first PPE concept with the requested contribution type from
        /// the group's first plan, or 0 when there is none. For example, an Empresa concept with
        /// Importe 2.5 yields 2.5.
        /// </summary>
        private decimal GetPorcentajePlan(KeyValuePair<string, List<PlanPensionEmpresa>> keyValue, TipoAportacionPlanPensionEnum tipo)
        {
            // FirstOrDefault on an empty group returns null, and reading PlanPension from it
            // throws, so the group must not be empty.
            var conceptoPlan = keyValue.Value.FirstOrDefault().PlanPension.Conceptos.FirstOrDefault(x => x.TipoAportacion == tipo && x.ClaveCalculo == ClaveCalculoConceptoSalarial.PPE);

            if (conceptoPlan != null)
            {
                return conceptoPlan.Importe;
            }

            return 0.0m;
        }

    }
}
