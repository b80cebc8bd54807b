/*
 * Private helpers of DeclaracionService that each work out one field of a payee record in the
 * declaration. The payee is either a worker, through an AcumuladoIRPF and its Ficha, or a
 * professional, through a FacturaProfesional and its Profesional. Most helpers follow the same
 * pattern: read the worker value first, then overwrite it with the invoice value whenever an
 * invoice is passed, so a non-null factura always wins. OrigenRegistro picks which bucket of the
 * accumulated amounts feeds the record: the current year, the arrears of the two earlier years, or
 * one of the separate key origins. Any origin a helper does not list leaves its starting zero.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        #region Metodos privados
        /// <summary>
        /// Counts the worker's descendants under three who are counted in full and have no
        /// disability, as a sum of two GetComputaDescendiente passes. It only counts when the
        /// worker has key A, key B with subkey 01 or 03, or key C, and at least one descendant;
        /// otherwise the result is 0.
        /// </summary>
        private int GetDescendientesMenores3AnyosEntero(AcumuladoIRPF acumulado, Ficha ficha,
           int ejercicio)
        {
            var descendientesMenores3AnyosEntero = 0;
            // This condition reads ClavePercepcionIrpf and SubClavePercepcionIrpf without null
            // checks, so a non-null ficha must also carry both. Because && short-circuits, the
            // subkey is only read when the key is B.
            if (ficha != null &&
                (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A" ||
                 (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" &&
                     (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" ||
                      ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03")) ||
                 ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C") &&
                ficha.DatosIrpf.Descendientes != null && ficha.DatosIrpf.Descendientes.Count > 0)
            {
                // Children under three in the year, by birth or by adoption (as in
                // GetDescendientesMenores3Anyos), without a disability and counted in full.
                descendientesMenores3AnyosEntero = ficha.DatosIrpf.Descendientes.Where(v => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(v, acumulado.Trabajador, ejercicio, 1, 1, 3, acumulado.FechaAlta, acumulado.FechaBaja) &&
                                                                                            v.SituacionMinusvalia == DiscapacidadEnum.SinDiscapacidad &&
                                                                                            v.DescendientePorEntero).Count();
                // The second pass uses a different set of arguments and adds its count to the
                // first, so the result is the total of both passes. For example, 1 child found by
                // the first pass and 1 by the second gives 2.
                descendientesMenores3AnyosEntero += ficha.DatosIrpf.Descendientes.Where(v => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(v, acumulado.Trabajador, ejercicio, 6, 7, 3, acumulado.FechaAlta, acumulado.FechaBaja) &&
                                                                                             v.SituacionMinusvalia == DiscapacidadEnum.SinDiscapacidad &&
                                                                                             v.DescendientePorEntero).Count();
            }

            // Stays 0 for other keys, for a null ficha and for an empty or null descendant list.
            return descendientesMenores3AnyosEntero;
        }

        /// <summary>
        /// Returns the child food annuities from the worker's fixed IRPF amounts for the ejercicio.
        /// The key rule is the same as for descendants: A, B/01, B/03 or C. Any other key, a null
        /// ficha or no line for that year gives 0.
        /// </summary>
        private decimal GetAnualidadesPorAlimentos(AcumuladoIRPF acumulado, Ficha ficha, int ejercicio)
        {
            var negativo = new decimal(0);

            // ImportesFijosIrpf is queried without a null check, so a qualifying ficha must carry
            // that collection, even if it is empty.
            if (ficha != null &&
                (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A" ||
                 (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" &&
                     (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" ||
                      ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03")) ||
                 ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C"))
            {
                // Only the first line of the year is read. If several lines match, the later ones
                // are ignored.
                var lineaIrpf = ficha.DatosIrpf.ImportesFijosIrpf.Where(v => v.Ejercicio == ejercicio).FirstOrDefault();

                if (lineaIrpf != null)
                {
                    negativo = lineaIrpf.AnualidadesAlimentosHijos;
                }
            }

            return negativo;
        }

        /// <summary>
        /// Mirrors GetAnualidadesPorAlimentos, with the same key filter and year lookup, but
        /// returns the compensatory pension to the spouse.
        /// </summary>
        private decimal GetPensionesCompesatorias(AcumuladoIRPF acumulado, Ficha ficha, int ejercicio)
        {
            var negativo = new decimal(0);

            if (ficha != null &&
                    (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A" ||
                     (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" &&
                         (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" ||
                          ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03")) ||
                     ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C"))
            {
                // Same line selection as the food annuities: the first line of the year, else 0.
                var lineaIrpf = ficha.DatosIrpf.ImportesFijosIrpf.Where(v => v.Ejercicio == ejercicio).FirstOrDefault();

                if (lineaIrpf != null)
                {
                    negativo = lineaIrpf.PensionCompensatoriaConyuge;
                }
            }

            return negativo;
        }

        /// <summary>
        /// Deductible expenses for the record. The key filter is wider than in the other helpers:
        /// it also accepts key E with subkey 01 or 02. The ficha is dereferenced straight away, so
        /// callers must pass a non-null one.
        /// </summary>
        private decimal GetGastosDeducibles(AcumuladoIRPF acumulado, Ficha ficha, OrigenRegistro origen)
        {
            var gastosDeducibles = new decimal(0);

            if (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A" ||
                (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" &&
                 (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03")) ||
                ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C" ||
                (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "E" &&
                 (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "02")))
            {
                // Only three origins produce an amount. The current year uses the accumulator's
                // own calculation, and each arrears origin uses the Social Security discount of
                // that earlier year. Every key origin (ClaveL_*, ClaveK_01, ClaveI_01) keeps 0.
                if (origen == OrigenRegistro.Trabajador)
                    gastosDeducibles = acumulado.GetGastosDeducibles();

                if (origen == OrigenRegistro.TrabajadorAtraso_1)
                    gastosDeducibles = acumulado.AtrasosAnterior_1DescuentoSegSocial.Safe();

                if (origen == OrigenRegistro.TrabajadorAtraso_2)
                    gastosDeducibles = acumulado.AtrasosAnterior_2DescuentoSegSocial.Safe();
            }

            return gastosDeducibles;
        }

        /// <summary>
        /// Maps the worker's disability to a code from 0 to 3, and only for keys A, B/01, B/03 and
        /// C. Other keys, and any enum value the switch does not list, return 0. The ficha must be
        /// non-null.
        /// </summary>
        private int GetDiscapacidadTrabajador(AcumuladoIRPF acumulado, Ficha ficha)
        {
            var discapacidad = 0;

            if (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A" ||
                (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" &&
                 (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03")) ||
                ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
            {
                switch (ficha.DatosIrpf.Discapacidad)
                {
                    case DiscapacidadEnum.SinDiscapacidad:
                        discapacidad = 0;
                        break;
                    case DiscapacidadEnum.Superior33Inferior65:
                        discapacidad = 1;
                        // Within the 33 to 65 band, needing help with reduced mobility raises the
                        // code from 1 to 2. The 65 or more band gives 3 whatever that flag says.
                        if (ficha.DatosIrpf.NecesidadAyudaMovilidadReducida)
                            discapacidad = 2;
                        break;
                    case DiscapacidadEnum.SuperiorIgual65:
                        discapacidad = 3;
                        break;
                }
            }

            return discapacidad;
        }

        /// <summary>
        /// The worker's habitual residence flag applies only when both the accumulator and the
        /// ficha are present. With neither those nor an invoice, the result is false.
        /// </summary>
        private bool GetCeutaOMelilla(AcumuladoIRPF acumulado, FacturaProfesional factura, Ficha ficha)
        {
            var ceutaOMelilla = false;

            if (acumulado != null && ficha != null)
            {
                ceutaOMelilla = ficha.DatosIrpf.ResidenciaHabitualCeutaMelilla;
            }

            // For a professional, the invoice's own flag replaces any value taken from the worker.
            if (factura != null)
                ceutaOMelilla = factura.CeutaOMelilla;

            return ceutaOMelilla;
        }

        /// <summary>
        /// Returns the year the amounts accrued in, and only for arrears records. For
        /// TrabajadorAtraso_1 it is ejercicio minus one, and for TrabajadorAtraso_2 ejercicio minus
        /// two. The current year, the key origins and a null accumulator give null.
        /// </summary>
        private int? GetEjercicioDevengo(int ejercicio, AcumuladoIRPF acumulado, OrigenRegistro origen)
        {
            int? ejercicioDevengo = null;

            if (acumulado != null)
            {
                if (origen == OrigenRegistro.TrabajadorAtraso_1)
                    ejercicioDevengo = ejercicio - 1;

                if (origen == OrigenRegistro.TrabajadorAtraso_2)
                    ejercicioDevengo = ejercicio - 2;
            }

            return ejercicioDevengo;
        }

        /// <summary>
        /// Según el 5313
        /// 11. Código Provincial de Perceptores.
        /// </summary>
        private string GetCodigoProvincial(AcumuladoIRPF acumulado, FacturaProfesional factura, Ficha ficha, Profesional profesional)
        {
            // Starts empty, and ends empty if no address province and no postcode prefix give a
            // code.
            string codigoProvincial = string.Empty;

            // Both branches read the province of the address.
            if (acumulado != null && ficha != null &&
                ficha.DatosIdentificacion.Domicilio != null &&
                ficha.DatosIdentificacion.Domicilio.Provincia != null
                )
                codigoProvincial = ficha.DatosIdentificacion.Domicilio.Provincia.Codigo;

            // A professional's residence province replaces the worker's, because this check runs
            // after the worker's.
            if (factura != null && profesional != null &&
                profesional.DomicilioResidente != null &&
                profesional.DomicilioResidente.Provincia != null
                )
                codigoProvincial = profesional.DomicilioResidente.Provincia.Codigo;

            // Without a province on the address, the province whose code the payee's postcode starts with
            // (the postcode the returns read: the worker's IRPF data, the professional's).
            string codigoPostal = GetCodigoPostal(ficha, profesional);
            // The fallback runs only when no address gave a code and the postcode has at least two
            // characters. A shorter postcode leaves the code empty.
            if (string.IsNullOrEmpty(codigoProvincial) && codigoPostal.Length >= 2)
            {
                string prefijo = codigoPostal.Substring(0, 2);
                // The prefix is kept only if the Provincia master holds a province with exactly
                // that code. For instance, a postcode starting with "12" yields "12" only when
                // such a province exists; otherwise the ?? turns the missing match into an empty
                // string.
                codigoProvincial = RepositoryFactory.GetAll<Ralrolio.Evolution.Domain.Entities.Maestros.Provincia>()
                    .Where(p => p.Codigo == prefijo).Select(p => p.Codigo).FirstOrDefault() ?? string.Empty;
            }

            return codigoProvincial;
        }

        /// <summary>
        /// Según el 5313
        /// 6. NIF del perceptor
        /// </summary>
        private string GetNIFPerceptor(AcumuladoIRPF acumulado, FacturaProfesional factura)
        {
            // Empty when neither an accumulator nor an invoice is passed.
            string nif = string.Empty;

            if (acumulado != null)
                nif = acumulado.Trabajador.NifCif;

            // The invoice's professional overrides the worker's NIF when both are supplied.
            if (factura != null)
                nif = factura.Profesional.NifCif;
            return nif;

        }

        /// <summary>
        /// Según el 5313
        /// 7.NIF del representante legal
        /// </summary>
        private string GetNIFRepresentanteLegal(int ejercicio, AcumuladoIRPF acumulado, FacturaProfesional factura, Ficha ficha, Profesional profesional)
        {
            // The representative's NIF is used only for payees under 14. Age is the ejercicio
            // minus the birth year, with no month or day, so a difference of 13 counts as under 14
            // and a difference of 14 keeps the empty string.
            string nif = string.Empty;

            // A worker with no birth date never gets a representative. When the age test passes,
            // the ficha is read directly, so it must be present.
            if (acumulado != null && acumulado.Trabajador.FechaNacimiento != null)
                if ((ejercicio - acumulado.Trabajador.FechaNacimiento.Value.Year) < 14)
                {
                    nif = ficha.DatosIdentificacion.NifRepresentante;
                }

            // The professional branch runs second, so for an invoice it replaces any worker value.
            // It reads FechaNacimiento as a plain date, with no null check.
            if (factura != null && profesional != null)
            {
                if ((ejercicio - profesional.FechaNacimiento.Year) < 14)
                {
                    nif = profesional.NifRepresentante;
                }
            }

            return nif;
        }

        /// <summary>
        /// Según el 5313
        /// 8. Percepción Integra
        /// </summary>
        private decimal GetPercepcionIntegra(AcumuladoIRPF acumulado, FacturaProfesional factura, OrigenRegistro origen)
        {
            // Gross cash income. The chain picks exactly one accumulated amount per origin: the
            // Modelo190 total for the current year, the arrears of one or two years earlier, and
            // the separate amounts for allowances and travel (ClaveL_01), dismissal compensation
            // (ClaveL_05), other pay, prizes and image rights. An unlisted origin leaves 0, and an
            // invoice replaces everything with its retention base.
            decimal percepcion = new decimal(0);

            if (acumulado != null)
            {
                if (origen == OrigenRegistro.Trabajador)
                {
                    percepcion = acumulado.GetPercepcionesDinerariasTotalesModelo190();
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_1)
                {
                    percepcion = acumulado.AtrasosAnterior_1PercepcionesDinerarias.Safe();
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_2)
                {
                    percepcion = acumulado.AtrasosAnterior_2PercepcionesDinerarias.Safe();
                }
                else if (origen == OrigenRegistro.ClaveL_01)
                {
                    percepcion = acumulado.DietasGastosViajes.Safe();
                }
                else if (origen == OrigenRegistro.ClaveL_05)
                {
                    percepcion = acumulado.IndemnizacionDespido.Safe();
                }
                else if (origen == OrigenRegistro.ClaveL_OtrasRetribuciones)
                {
                    percepcion = acumulado.OtrasRetribucionesImporte.Safe();
                }
                else if (origen == OrigenRegistro.ClaveK_01)
                {
                    percepcion = acumulado.Premios.Safe();
                }
                else if (origen == OrigenRegistro.ClaveI_01)
                {
                    percepcion = acumulado.CDImagen.Safe();
                }
            }

            if (factura != null)
            {
                percepcion = factura.BaseRetencion;
            }

            return percepcion;
        }

        /// <summary>
        /// Según el 5313
        /// 3. Retenciones Practicadas sobre las percepciones dinerarias
        /// </summary>
        private decimal GetRetencionesPracticadas(AcumuladoIRPF acumulado, FacturaProfesional factura, OrigenRegistro origen)
        {
            // Withholdings on cash income, chosen per origin in the same way as
            // GetPercepcionIntegra. The ClaveL_01, ClaveL_05 and ClaveL_OtrasRetribuciones origins
            // have no branch here, so they report 0 withholding even when they report income. For
            // an invoice, the invoice's retention amount is used instead.
            decimal retencion = new decimal(0);

            if (acumulado != null)
            {
                if (origen == OrigenRegistro.Trabajador)
                {
                    retencion = acumulado.GetRetencionesDinerariasTotalesModelo190();
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_1)
                {
                    retencion = acumulado.AtrasosAnterior_1RetencionesDinerarias.Safe();
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_2)
                {
                    retencion = acumulado.AtrasosAnterior_2RetencionesDinerarias.Safe();
                }
                else if (origen == OrigenRegistro.ClaveK_01)
                {
                    retencion = acumulado.RetenPremios.Safe();
                }
                else if (origen == OrigenRegistro.ClaveI_01)
                {
                    retencion = acumulado.RetenDImagen.Safe();
                }
            }

            if (factura != null)
            {
                retencion = factura.ImporteRetencion;
            }

            return retencion;
        }

        /// <summary>
        /// Según el 5313
        /// 4. Retribuciones en Especie
        /// </summary>
        private decimal GetValoracion(AcumuladoIRPF acumulado, FacturaProfesional factura, OrigenRegistro origen)
        {
            // Value of pay in kind per origin. Besides the shared origins, it covers the L_25
            // company contribution, the L_15 first cycle of early education, the L_24 education in
            // authorised centres and the general value in kind under OtrasRetribuciones. An
            // invoice replaces the result with its own valuation.
            decimal percepcion = new decimal(0);

            if (acumulado != null)
            {
                if (origen == OrigenRegistro.Trabajador)
                {
                    // The current year record adds in the in-kind arrears of this same year, so
                    // these arrears are never reported separately. For example, 300 of value in
                    // kind plus 50 of current arrears gives 350.
                    percepcion = acumulado.ValoracionEnEspecie.Safe() + acumulado.AtrasosActualValoracionEnEspecie.Safe();
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_1)
                {
                    percepcion = acumulado.AtrasosAnterior_1ValoracionEnEspecie.Safe();
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_2)
                {
                    percepcion = acumulado.AtrasosAnterior_2ValoracionEnEspecie.Safe();
                }
                else if (origen == OrigenRegistro.ClaveL_25)
                {
                    // The VALOR_RD439 origin reports only the company contribution. The general
                    // value in kind is reported by OTRAS alone.
                    percepcion = acumulado.AportacionEmpresaRD4392007.Safe();
                }
                else if (origen == OrigenRegistro.ClaveL_15)
                {
                    percepcion = acumulado.PrimerCicloEducacionInfantil.Safe();
                }
                else if (origen == OrigenRegistro.ClaveL_24)
                {
                    percepcion = acumulado.EducacionCentrosAutorizados.Safe();
                }
                else if (origen == OrigenRegistro.ClaveK_01)
                {
                    percepcion = acumulado.PremiosEnEspecie.Safe();
                }
                else if (origen == OrigenRegistro.ClaveI_01)
                {
                    percepcion = acumulado.CDImagenEnEspecie.Safe();
                }
                else if (origen == OrigenRegistro.ClaveL_OtrasRetribuciones)
                {
                    percepcion = acumulado.EnEspecie.Safe();
                }
            }

            if (factura != null)
            {
                percepcion = factura.Valoracion;
            }

            return percepcion;
        }

        /// <summary>
        /// Según el 5313
        /// 5. Ingreso a cuenta de Retribución en especie.
        /// </summary>
        private decimal GetIngresoACuenta(AcumuladoIRPF acumulado, FacturaProfesional factura, OrigenRegistro origen)
        {
            // Payment on account for pay in kind, chosen per origin like the other amount helpers.
            // The ClaveL origins are not listed, so they give 0.
            decimal percepcion = new decimal(0);

            if (acumulado != null)
            {
                if (origen == OrigenRegistro.Trabajador)
                {
                    // As in GetValoracion, the current year's arrears are folded into the current
                    // year record: 120 plus 30 of current arrears gives 150.
                    percepcion = acumulado.IngresoACuentaEnEspecie.Safe() + acumulado.AtrasosActualIngresoACuenta.Safe();
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_1)
                {
                    percepcion = acumulado.AtrasosAnterior_1IngresoACuenta.Safe();
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_2)
                {
                    percepcion = acumulado.AtrasosAnterior_2IngresoACuenta.Safe();
                }
                else if (origen == OrigenRegistro.ClaveK_01)
                {
                    percepcion = acumulado.PremiosImgresoACuentaEnEspecie.Safe();
                }
                else if (origen == OrigenRegistro.ClaveI_01)
                {
                    percepcion = acumulado.ImgresoACuentaEnEspecie.Safe();
                }
            }

            if (factura != null)
            {
                percepcion = factura.IngresoACuenta;
            }

            return percepcion;
        }

        /// <summary>
        /// Según el 5313
        /// 15. Ingrso a Cuenta efecutado por otro pagador.
        /// </summary>
        private decimal GetIngresoACuentaRepercutidos(AcumuladoIRPF acumulado, FacturaProfesional factura, OrigenRegistro origen)
        {
            // Payments on account passed on to the payee, for the current year, prizes and image
            // rights only. Every other origin gives 0, and an invoice uses its own passed-on
            // amount.
            decimal percepcion = new decimal(0);

            if (acumulado != null)
            {
                // The arrears branches below set 0 explicitly, so arrears records never carry a
                // passed-on amount.
                if (origen == OrigenRegistro.Trabajador)
                {
                    percepcion = acumulado.IngresoRepercutidoEnEspecie.Safe();
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_1)
                {
                    percepcion = new decimal(0);//ACUMULADO_IRPF no dispone de IngresoRepercutido en atrasos
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_2)
                {
                    percepcion = new decimal(0);//ACUMULADO_IRPF no dispone de IngresoRepercutido en atrasos
                }
                else if (origen == OrigenRegistro.ClaveK_01)
                {
                    percepcion = acumulado.PremiosIngresoRepercutidoEnEspecie.Safe();
                }
                else if (origen == OrigenRegistro.ClaveI_01)
                {
                    percepcion = acumulado.IngresoRepercutidoCDImagenEnEspecie.Safe();
                }
            }

            if (factura != null)
            {
                percepcion = factura.IngresoACuentaRepercutido;
            }

            return percepcion;
        }

        /// <summary>
        /// Según el 5313
        /// 13. De los que corresponden a percepciones íntegras en metálico del perceptor, la parte del importe correspondiente a la reducción por obtención de rendimientos del trabajo por prestaciones de desempleo percibidas por trabajadores que hayan extinguido su relación laboral a consecuencia de procesos de reestructuración empresarial. 
        /// </summary>
        private decimal GetILTPercepcionesDinerarias(AcumuladoIRPF acumulado, Ficha ficha, FacturaProfesional factura, OrigenRegistro origen)
        {
            // Cash income tied to temporary incapacity. Only key A or key B with subkey 01 can
            // report it, and only for the current year origin; arrears, other origins and any
            // invoice all give 0.
            decimal percepcion = new decimal(0);
            // Key B with no subkey is rejected with a ValidationException before the next
            // condition runs. This check has to come first, because that condition reads
            // SubClavePercepcionIrpf.Codigo whenever the key is B, and a missing subkey would fail
            // there with a null dereference instead of a clear message.
            if (ficha != null &&
                ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" &&
                 ficha.DatosIrpf.SubClavePercepcionIrpf == null)
                throw new ValidationException
                    ($"subclave de percepcion vacía para clave de percepción B. Empresa: {acumulado.Trabajador.Empresa.Empresa.Codigo} - Trabajador: {acumulado.Trabajador.CodigoTrabajador} - Ficha: {ficha.Numero}");

            // Subkey 03, which the other worker helpers accept, is left out here, so B/03 returns
            // 0.
            if (acumulado != null &&
                (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A" ||
                 (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" &&
                  ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01")))
            {
                if (origen == OrigenRegistro.Trabajador)
                {
                    percepcion = acumulado.ILTPercepcionesDinerarias.Safe();
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_1)
                {
                    percepcion = new decimal(0);
                }
                else if (origen == OrigenRegistro.TrabajadorAtraso_2)
                {
                    percepcion = new decimal(0);
                }
            }

            // A professional invoice never carries this amount, so it forces 0 even if the worker
            // branch set a value.
            if (factura != null)
            {
                percepcion = new decimal(0);
            }

            return percepcion;
        }
        #endregion
    }
}
