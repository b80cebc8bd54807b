/*
 * Builds worker (Trabajador) aggregates and their parts with default values already filled in, and
 * computes Spanish IBANs from 20-digit account codes. The central path is CreateTrabajador: it
 * makes an empty worker, attaches a first Ficha through CreateFicha(trabajador, clave), then links
 * the worker to a company. CreateFicha assembles contract, identification, parameter, IRPF,
 * salary-concept and seniority data from the smaller Create* helpers. The other methods construct
 * or copy variations, bonuses, extra payments and settlement records on their own, with no state
 * shared between calls. Fichas and bonuses take their timestamps from DateTime.UtcNow, but
 * variation records use local DateTime.Now.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores
{
    /// <summary>
    /// Stateless static factory with no fields, so its methods can be called in any order and from
    /// any caller.
    /// </summary>
    public class TrabajadorFactory
    {
        /// <summary>
        /// Starts the worker with an empty Fichas collection, so AddFicha and Fichas[0] lookups
        /// work on a non-null list; no company and no ficha is set.
        /// </summary>
        public static Entities.Trabajadores.Trabajador CreateTrabajador()
        {
            return new Entities.Trabajadores.Trabajador { Fichas = new ObservableCollection<Entities.Trabajadores.Ficha>() };
        }

        /// <summary>
        /// Calcula el IBAN
        /// </summary>
        public static void CalcularIBAN(string ccc, ref string codigoIBAN)
        {
            // Produces an ES IBAN from a 20-digit account code using the mod-97 check-digit method
            // and writes it to codigoIBAN. When ccc is null or not exactly 20 characters,
            // codigoIBAN keeps the value passed in. Any non-digit character makes int.Parse throw
            // FormatException.
            if (ccc != null && ccc.Length == 20)
            {
                // The fixed six-digit suffix is appended so the 26-digit string can be reduced
                // modulo 97; the check digits are then 98 minus that remainder.
                ccc = ccc + "142800";

                // The 26 digits are too large for int, so they are split into chunks of 5, 5, 5, 5
                // and 6 digits and reduced piece by piece.
                string[] numeros = new string[5];
                numeros[0] = ccc.Substring(0, 5);
                numeros[1] = ccc.Substring(5, 5);
                numeros[2] = ccc.Substring(10, 5);
                numeros[3] = ccc.Substring(15, 5);
                numeros[4] = ccc.Substring(20, 6);

                var numdividido = int.Parse(numeros[0]) % 97;
                string resto = numdividido.ToString();

                // Each pass puts the previous remainder (at most two digits) in front of the next
                // chunk, so each parsed value has at most 8 digits and fits in int; the final
                // remainder equals the whole 26-digit number modulo 97.
                for (int i = 0; i < numeros.Length - 1; i++)
                {
                    numdividido = int.Parse(resto + numeros[i + 1]) % 97;
                    resto = numdividido.ToString();
                }

                // The remainder lies between 0 and 96, so control lies between 2 and 98. For
                // example, a remainder of 95 gives 3, which is padded below to "03", and a
                // remainder of 1 gives 97.
                var control = 98 - int.Parse(resto);
                var digitosControl = control.ToString();
                if (digitosControl.Length == 1) digitosControl = "0" + digitosControl;
                // Only the original 20 digits follow the check digits, so the appended suffix
                // never appears in the result: "ES", then "03", then the 20 account digits gives a
                // 24-character IBAN.
                codigoIBAN = "ES" + digitosControl + ccc.Substring(0, 20);
            }
        }

        /// <summary>
        /// Calcula el IBAN
        /// </summary>
        public static string CalcularIBAN(string ccc)
        {
            // Same calculation as the ref overload, but it returns the IBAN, or string.Empty when
            // ccc is null or not 20 characters long. Non-digit characters still make int.Parse
            // throw.
            if (ccc != null && ccc.Length == 20)
            {
                ccc = ccc + "142800";

                string[] numeros = new string[5];
                numeros[0] = ccc.Substring(0, 5);
                numeros[1] = ccc.Substring(5, 5);
                numeros[2] = ccc.Substring(10, 5);
                numeros[3] = ccc.Substring(15, 5);
                numeros[4] = ccc.Substring(20, 6);

                // The chunked reduction works as in the ref overload: the remainder is carried
                // into each next chunk, so no intermediate value exceeds 8 digits.
                var numdividido = int.Parse(numeros[0]) % 97;
                string resto = numdividido.ToString();

                for (int i = 0; i < numeros.Length - 1; i++)
                {
                    numdividido = int.Parse(resto + numeros[i + 1]) % 97;
                    resto = numdividido.ToString();
                }

                var control = 98 - int.Parse(resto);
                var digitosControl = control.ToString();
                if (digitosControl.Length == 1) digitosControl = "0" + digitosControl;
                return "ES" + digitosControl + ccc.Substring(0, 20);
            }
            return string.Empty;
        }

        /// <summary>
        /// Creates a worker with no fichas, only linked to the company through WorksAtEmpresa.
        /// </summary>
        public static Entities.Trabajadores.Trabajador CreateTrabajador(int empresaLaboralId)
        {
            var trabajador = CreateTrabajador();

            trabajador.WorksAtEmpresa(empresaLaboralId);

            return trabajador;
        }

        /// <summary>
        /// When withoutFichas is false, the first ficha is built from the still-empty worker before
        /// WorksAtEmpresa runs. Its number and FechaBaja therefore come from GetLastFicha and
        /// GetNextFechaBaja on a worker with no fichas yet.
        /// </summary>
        private  static Entities.Trabajadores.Trabajador CreateTrabajador(int empresaLaboralId, ClavePercepcionIrpf defaultClavePercepcionIrpf, bool withoutFichas = false)
        {
            var trabajador = CreateTrabajador();
            if (!withoutFichas)
            {
                trabajador.AddFicha(CreateFicha(trabajador, defaultClavePercepcionIrpf));
            }
            trabajador.WorksAtEmpresa(empresaLaboralId);
            return trabajador;
        }

        /// <summary>
        /// The conditions go into Fichas[0], the ficha the private overload just added.
        /// condicionesCalculoTrabajador must not be null unless withoutFichas is true, because the
        /// loop iterates it directly. When withoutFichas is true the list is ignored, since there
        /// is no ficha to hold it.
        /// </summary>
        public  static Entities.Trabajadores.Trabajador CreateTrabajador(int empresaLaboralId, List<CondicionCalculoTrabajador> condicionesCalculoTrabajador, ClavePercepcionIrpf defaultClavePercepcionIrpf, bool withoutFichas = false)
        {
            var trabajador = CreateTrabajador(empresaLaboralId, defaultClavePercepcionIrpf, withoutFichas);
            if (!withoutFichas)
            {
                foreach (var condicion in condicionesCalculoTrabajador)
                {
                    trabajador.Fichas[0].DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicion);
                }
            }
            return trabajador;
        }

        /// <summary>
        /// Builds a ficha with the given number and fresh contract, identification and parameter
        /// data. This method sets no IRPF data, salary concepts or FechaAlta; the other overloads
        /// add those.
        /// </summary>
        public static Entities.Trabajadores.Ficha CreateFicha(int numeroficha)
        {
            var result = new Entities.Trabajadores.Ficha { Numero = numeroficha };
            result.DatosContrato = CreateDatosContrato();
            result.DatosIdentificacion = CreateDatosIdentificacion();
            result.DatosParametros = CreateDatosParametros();
            // These four defaults are set after CreateDatosContrato, so they override whatever it
            // left in these fields.
            result.DatosContrato.ContingenciasComunesPluriempleo = 100;
            result.DatosContrato.DesempleoPluriempleo = 100;
            result.DatosContrato.FormacionProfesionalPluriempleo = 100;
            result.DatosContrato.FOGASAPluriempleo = 100;
            // DatosAntiguedad is created only when the Ficha left it null. An existing one keeps
            // its lines, but automatic application and MesVencimiento are still forced on it
            // below.
            if (result.DatosAntiguedad == null)
            {
                result.DatosAntiguedad = new Entities.Empresas.Convenios.DatosAntiguedad
                                         {};
            }
            result.DatosAntiguedad.AplicarDeFormaAutomatica = true;
            result.DatosAntiguedad.PeriodoCambioAntiguedad = PeriodoCambioAntiguedad.MesVencimiento;
            if (result.DatosAntiguedad.Lineas == null)
            {
                result.DatosAntiguedad.Lineas = new List<LineaAntiguedadCategoria>();
            }
            return result;
        }

        /// <summary>
        /// Delegates with no calculation conditions; the null check in the three-argument overload
        /// then skips the condition loop.
        /// </summary>
        public static Entities.Trabajadores.Ficha CreateFicha(int numeroficha, ClavePercepcionIrpf defaultClavePercepcionIrpf)
        {
            return CreateFicha(numeroficha, null, defaultClavePercepcionIrpf);
        }

        /// <summary>
        /// CreateFicha(int) already filled DatosIdentificacion and DatosParametros, but the With*
        /// calls here replace them with fresh instances. DatosIrpfFactory receives the ficha itself
        /// along with the default clave, and FechaAlta is the current UTC time.
        /// </summary>
        public static Entities.Trabajadores.Ficha CreateFicha(int numeroficha, List<CondicionCalculoTrabajador> condicionesCalculoTrabajador, ClavePercepcionIrpf defaultClavePercepcionIrpf)
        {
            var result = CreateFicha(numeroficha);
            result.WithDatosIrpf(DatosIrpfFactory.CreateDatosIrpf(result, defaultClavePercepcionIrpf))
                .WithDatosIdentificacion(CreateDatosIdentificacion())
                .WithFechaAlta(DateTime.UtcNow)
                .WithDatosParametros(CreateDatosParametros())
                .WithDatosConceptosSalariales(CreateDatosConceptosSalarialesTrabajador());
            // Conditions are added only after WithDatosParametros, so they land in the
            // IndicadoresCalculo of the parameters the ficha ends up with; a null list adds none.
            if (condicionesCalculoTrabajador != null)
            {
                foreach (var condicion in condicionesCalculoTrabajador)
                {
                    result.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicion);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the next ficha for an existing worker. Its number comes from GetLastFicha and its
        /// FechaBaja from GetNextFechaBaja for that number. Its IRPF data comes from the
        /// DatosIrpfFactory.CreateDatosIrpf overload that takes the clave and false, not the ficha.
        /// </summary>
        public static Entities.Trabajadores.Ficha CreateFicha(Entities.Trabajadores.Trabajador trabajador, ClavePercepcionIrpf defaultClavePercepcionIrpf)
        {
            // One UTC instant is taken and used for FechaAlta, from which FechaAntiguedad is
            // derived below.
            var fechaAlta = DateTime.UtcNow;

            var numeroFicha = trabajador.GetLastFicha();
            var ficha = CreateFicha(numeroFicha)
                .WithDatosIrpf(DatosIrpfFactory.CreateDatosIrpf(defaultClavePercepcionIrpf, false))
                .WithFechaAlta(fechaAlta);
            // DatosContrato.FechaAlta must have a value here (from WithFechaAlta above), or .Value
            // throws. FechaAntiguedad is the start of that day, so an alta at 14:30 UTC gives an
            // antigüedad at 00:00 of the same date.
            ficha.DatosContrato.FechaAntiguedad = ficha.DatosContrato.FechaAlta.Value.StartOfDay();
            ficha.DatosContrato.FechaBaja = trabajador.GetNextFechaBaja(numeroFicha);

            // The parameter, identification and seniority data built by CreateFicha(int) are
            // replaced with fresh ones. The seniority object from CreateDatosAntiguedad carries
            // the same defaults.
            ficha.DatosParametros = CreateDatosParametros();
            ficha.DatosIdentificacion = CreateDatosIdentificacion();
            ficha.DatosAntiguedad = CreateDatosAntiguedad();

            ficha.WithDatosConceptosSalariales(CreateDatosConceptosSalarialesTrabajador());
            // These are set after WithDatosIrpf, so they apply to the IRPF data the ficha now
            // holds; each ficha built here starts as TrabajadorActivo with SituacionLaboralGeneral
            // true.
            ficha.DatosIrpf.SituacionLaboral = SituacionLaboral.TrabajadorActivo;
            ficha.DatosIrpf.SituacionLaboralGeneral = true;

            return ficha;
        }

        /// <summary>
        /// Parameters always get a payment-method block and an empty calculation-indicator block,
        /// so AddCondicionCalculo on IndicadoresCalculo has a target.
        /// </summary>
        public static DatosParametros CreateDatosParametros()
        {
            var result = new DatosParametros();

            result.WithDatosFormasPago(CreateDatosFormasPago());
            result.WithIndicadoresCalculo(CreateIndicadoresCalculo());

            return result;
        }

        public static IndicadoresCalculo CreateIndicadoresCalculo()
        {
            return new IndicadoresCalculo();
        }

        public static DatosFormasPago CreateDatosFormasPago()
        {
            return new DatosFormasPago();
        }

        public static DatosCCCPago CreateDatosCuentaPago()
        {
            return new DatosCCCPago();
        }

        /// <summary>
        /// porcentajePago is stored in Importe and defaults to 100 when null: null gives 100m and
        /// 40 gives 40m. The fixed amount is stored exactly as given, null included.
        /// </summary>
        public static DatosCCCPago CreateDatosCuentaPago(string codigoIban, string codigoCuenta, string swift, decimal? porcentajePago, decimal? importeFijoPago)
        {
            return new DatosCCCPago
                   {
                       CodigoIban = codigoIban,
                       CodigoCuenta = codigoCuenta,
                       CodigoSwift = swift,
                       Importe = porcentajePago != null ? porcentajePago.Value : 100m,
                       ImporteFijo = importeFijoPago
                   };
        }

        /// <summary>
        /// Identification always comes with a Domicilio from DomicilioFactory, so address fields
        /// can be set without a null check.
        /// </summary>
        public static DatosIdentificacion CreateDatosIdentificacion()
        {
            return new DatosIdentificacion
            {
                Domicilio = CreateDomicilio()
            };
        }

        /// <summary>
        /// The contract gets affiliation, additional and termination data up front, so callers can
        /// set their fields without null checks.
        /// </summary>
        public static DatosContrato CreateDatosContrato()
        {
            return new DatosContrato
            {
                DatosContratoAfiliacion = CreateDatosAfiliacion(),
                DatosContratoAdicionales = new DatosContratoAdicional(),
                DatosBaja = CreateDatosBaja()
            };
        }

        public static Domicilio CreateDomicilio()
        {
            return DomicilioFactory.CreateDomicilio();
        }

        public static ProrrogaContrato CreateProrroga()
        {
            return new ProrrogaContrato();
        }

        /// <summary>
        /// Default severance settings: calculated from the seniority date, by days worked, with
        /// ImporteMaximoIndemnizacion 24 and the DespidoImprocedenteFomentoEmpleo days-per-year
        /// option.
        /// </summary>
        public static DatosBaja CreateDatosBaja()
        {
            return new DatosBaja
            {
                FechaCalculoParaIndemnizacion = FechasCalculoParaIndemnizacion.DesdeFechaAntiguedad,
                ImporteMaximoIndemnizacion = 24,
                FormaCalculoIndemnizacion = FormasCalculoIndemnizacion.PorDiasTrabajados,
                SelDiasPorAnyo = DiasPorAnyo.DespidoImprocedenteFomentoEmpleo
            };
        }

        /// <summary>
        /// Concession date is the current UTC time; months, days and expiry are left null for the
        /// caller or CopyBonificacionValues to fill.
        /// </summary>
        public static  BonificacionTrabajador CreateBonificacion()
        {
            return new BonificacionTrabajador
                   {
                       FechaConcesion = DateTime.UtcNow,
                       Meses = null,
                       Dias = null,
                       FechaVencimiento = null
                   };
        }

        /// <summary>
        /// Turns each qualifying bonus line into one BonificacionTrabajador, in the order of
        /// LineasBonificacion. An empty line list gives an empty list.
        /// </summary>
        public static IList<BonificacionTrabajador> CreateBonificacion(Bonificacion sourceBonificacion, DateTime? fechaConcesion, bool esMujer)
        {
            IList<BonificacionTrabajador> list = new List<BonificacionTrabajador>();
            foreach (var bonificacionLinea in sourceBonificacion.LineasBonificacion)
            {
                // A line is skipped when none of Importe, Porcentaje and Coeficiente is above
                // zero. A skipped line does not move the chain of dates forward.
                if (bonificacionLinea.Importe > 0 || bonificacionLinea.Porcentaje > 0 || bonificacionLinea.Coeficiente > 0)
                {
                    var bonificacion = CreateBonificacion()
                        .WithFechaConcesion(fechaConcesion.Value)
                        .CopyBonificacionValues(sourceBonificacion, bonificacionLinea);
                    // Chains the periods: the next qualifying line starts on this bonus's expiry
                    // date. fechaConcesion must have a value for the first qualifying line, and
                    // each FechaVencimiento for the line after it, or .Value throws. If the first
                    // bonus starts on 1 March and expires on 1 March of the next year, the second
                    // starts on that later date.
                    fechaConcesion = bonificacion.FechaVencimiento;

                    // For women, the source bonus's BonifMujer is added to each line's Importe
                    // after CopyBonificacionValues has set it; Importe 50 with BonifMujer 10 gives
                    // 60.
                    if (esMujer) bonificacion.Importe += (decimal)sourceBonificacion.BonifMujer;

                    list.Add(bonificacion);
                }
            }

            return list;
        }

        public static DatosContratoAdicional CreateDatosContratoAdicional()
        {
            return new DatosContratoAdicional();
        }

        public static DatosAfiliacion CreateDatosAfiliacion()
        {
            return new DatosAfiliacion();
        }

        public static DatosAfiliacion CreateDatosAfiliacion(Regimen regimen)
        {
            return new DatosAfiliacion{RegimenSS = regimen};
        }

        public static CondicionCalculoTrabajador CreateCondicionCalculoTrabajador()
        {
            return new CondicionCalculoTrabajador();
        }

        /// <summary>
        /// The new condition gets its type through AssignCondicionCalculo, not through a property
        /// initializer.
        /// </summary>
        public static CondicionCalculoTrabajador CreateCondicionCalculoTrabajador(TipoCondicionCalculoTrabajador tipoCondicion)
        {
            var result = new CondicionCalculoTrabajador();
            result.AssignCondicionCalculo(tipoCondicion);
            return result;
        }

        public static TipoCondicionCalculoTrabajador CreateTipoCondicionCalculoTrabajador()
        {
            return new TipoCondicionCalculoTrabajador();
        }

        public static DatosConceptosSalarialesTrabajador CreateDatosConceptosSalarialesTrabajador()
        {
            return new DatosConceptosSalarialesTrabajador();
        }

        public static ConceptoSalarialTrabajador CreateConceptoSalarialTrabajador()
        {
            return new ConceptoSalarialTrabajador();
        }

        public static ConceptoSalarialTrabajador CreateConceptoSalarialTrabajador(ConceptoSalarial concepto, 
            ClaveCalculoConceptoSalarial? clave, 
            decimal importe, 
            decimal? importeReducido, 
            Formula formula)
        {
            var result = new ConceptoSalarialTrabajador
                         {
                             ClaveCalculo = clave,
                             ImporteInformado = importe
                         };

            // The reduced amount is stored only for keys other than P, H, L, LF, LFN, PG, HM and
            // EX. A null clave equals none of them, so it also keeps importeReducido. For the
            // eight listed keys, ImporteReducido stays at its default.
            if (result.ClaveCalculo != ClaveCalculoConceptoSalarial.P &&
                result.ClaveCalculo != ClaveCalculoConceptoSalarial.H &&
                result.ClaveCalculo != ClaveCalculoConceptoSalarial.L &&
                result.ClaveCalculo != ClaveCalculoConceptoSalarial.LF &&
                result.ClaveCalculo != ClaveCalculoConceptoSalarial.LFN &&
                result.ClaveCalculo != ClaveCalculoConceptoSalarial.PG &&
                result.ClaveCalculo != ClaveCalculoConceptoSalarial.HM &&
                result.ClaveCalculo != ClaveCalculoConceptoSalarial.EX)
            {
                result.ImporteReducido = importeReducido;
            }

            result.Formula = formula;

            // WithConceptoSalarial runs last, after the amounts and the formula are set.
            return result.WithConceptoSalarial(concepto);
        }

        public static PagaExtraTrabajador CreatePagaExtra()
        {
            return new PagaExtraTrabajador();
        }

        /// <summary>
        /// The worker's paga extra is built from the agreement's PagaExtra through
        /// WithPagaExtraCentro.
        /// </summary>
        public static PagaExtraTrabajador CreatePagaExtra(Ficha ficha, Entities.Empresas.Convenios.PagaExtra pagaExtra)
        {
            return CreatePagaExtra().WithPagaExtraCentro(pagaExtra);
        }

        public static PagaExtraTrabajador CreatePagaExtra(Entities.Empresas.Convenios.PagaExtra pagaExtra)
        {
            return CreatePagaExtra(null, pagaExtra);
        }

        public static DiasDescuentoPagaExtra CreateDiasDescuentoPagaExtra()
        {
            return new DiasDescuentoPagaExtra();
        }

        public static VariacionConceptoSalarialTrabajador CreateVariacionConceptoSalarial()
        {
            return new VariacionConceptoSalarialTrabajador();
        }

        /// <summary>
        /// Only the year and month are taken from periodo, so its day and time are dropped;
        /// FechaCreacion uses local time.
        /// </summary>
        public static VariacionConceptoSalarialTrabajador CreateVariacionConceptoSalarial(DateTime periodo, TipoConceptoSalarialEnum tipo)
        {
            return new VariacionConceptoSalarialTrabajador()
                   {
                       Anyo = periodo.Year,
                       Mes = periodo.Month,
                       Tipo = tipo,
                       FechaCreacion = DateTime.Now
                   };
        }

        public static VariacionDiaYHora CreateVariacionDiaYHora()
        {
            return new VariacionDiaYHora();
        }

        public static VariacionPeriodoIT CreateVariacionPeriodoIT()
        {
            return new VariacionPeriodoIT();
        }

        public static VariacionConceptoSalarialTrabajador CreateVariacionConceptoSalarial(int anyo, int mes, string descripcion, TipoConceptoSalarialEnum tipo, ConceptoSalarial concepto, ClaveCalculoConceptoSalarial? clave, PagaExtraTrabajador pagaExtra, Formula formula)
        {
            return new VariacionConceptoSalarialTrabajador
            {
                FechaCreacion = DateTime.Now,
                Anyo = anyo,
                Mes = mes,
                Descripcion = descripcion,
                Tipo = tipo,
                Concepto = concepto,
                Clave = clave,
                PagaExtra = pagaExtra,
                Formula = formula
            };
        }

        /// <summary>
        /// FechaBajaInicial falls back to fechaBaja when not given, and DocumentosINSS starts as an
        /// empty list so documents can be added directly.
        /// </summary>
        public static VariacionPeriodoIT CreateVariacionPeriodoIT(int anyo, int mes, string descripcion, TipoSituacionPeriodoEnum tipo, DateTime fechaBaja, DateTime? fechaAlta, DateTime? fechaBajaInicial)
        {
            return new VariacionPeriodoIT
                   {
                       FechaCreacion = DateTime.Now,
                       Anyo = anyo,
                       Mes = mes,
                       Descripcion = descripcion,
                       Tipo = tipo,
                       FechaAlta = fechaAlta,
                       FechaBaja = fechaBaja,
                       DocumentosINSS = new List<FDI>(),
                       FechaBajaInicial = fechaBajaInicial != null ? fechaBajaInicial : fechaBaja
                   };
        }

        /// <summary>
        /// Copies the dates, flags and regulatory bases of an IT variation into a new object with
        /// its own FechaCreacion. As in the other overload, FechaBajaInicial falls back to the
        /// original FechaBaja.
        /// </summary>
        public static VariacionPeriodoIT CreateVariacionPeriodoIT(VariacionPeriodoIT original, bool cloneVariacionMesSiguiente = false)
        {
            var result = new VariacionPeriodoIT
            {
                FechaCreacion = DateTime.Now,
                Anyo = original.Anyo,
                Mes = original.Mes,
                Descripcion = original.Descripcion,
                Tipo = original.Tipo,
                FechaAlta = original.FechaAlta,
                FechaBaja = original.FechaBaja,
                FechaBajaInicial = original.FechaBajaInicial ?? original.FechaBaja,
                Recaida = original.Recaida,
                SinPrestacion = original.SinPrestacion,
                PagoDirecto = original.PagoDirecto,
                Hospitalizacion = original.Hospitalizacion,
                PorcentajeITParcial = original.PorcentajeITParcial,
                PeridodDeDevengo = original.PeridodDeDevengo,
                BaseCotizacionContingenciasComunes = original.BaseCotizacionContingenciasComunes,
                BaseCotizacioncontingenciasGenerales = original.BaseCotizacioncontingenciasGenerales,
                BaseRegDiariaDeEnfermedad = original.BaseRegDiariaDeEnfermedad,
                BaseRegDiariaDeAccidenteTrabajo = original.BaseRegDiariaDeAccidenteTrabajo,
                BaseRegDiariaHorasExtras = original.BaseRegDiariaHorasExtras,
                BaseRegDiariaPrestacion = original.BaseRegDiariaPrestacion,
                BaseRegDiariaPPE = original.BaseRegDiariaPPE
            };

            // This variable and result are the same object, so the assignments below change the
            // returned variation.
            var variacionEnElMesSuperiorAlActual = result;

            // Day counts and amounts are carried over only when cloneVariacionMesSiguiente is
            // true; otherwise they keep the values a new VariacionPeriodoIT starts with.
            if (!cloneVariacionMesSiguiente) return variacionEnElMesSuperiorAlActual;

            variacionEnElMesSuperiorAlActual.NumDiasDeCotizacion = original.NumDiasDeCotizacion;
            variacionEnElMesSuperiorAlActual.NumDiasCotizacionPorJornadasReales = original.NumDiasCotizacionPorJornadasReales;
            variacionEnElMesSuperiorAlActual.NumDiasAlCeroPorciento = original.NumDiasAlCeroPorciento;
            variacionEnElMesSuperiorAlActual.NumDiasAl60PorcientoEmpresa = original.NumDiasAl60PorcientoEmpresa;
            variacionEnElMesSuperiorAlActual.NumDiasAl60PorcientoINSS = original.NumDiasAl60PorcientoINSS;
            variacionEnElMesSuperiorAlActual.NumDiasAl75PorcientoINSS = original.NumDiasAl75PorcientoINSS;
            variacionEnElMesSuperiorAlActual.ImporteIndemnizacionEmpresa = original.ImporteIndemnizacionEmpresa;
            variacionEnElMesSuperiorAlActual.ImporteIndemnizacionINSS = original.ImporteIndemnizacionINSS;
            variacionEnElMesSuperiorAlActual.ImporteGarantiaITEmpresa = original.ImporteGarantiaITEmpresa;


            return variacionEnElMesSuperiorAlActual;
        }

        /// <summary>
        /// Builds a new list of new FDI documents. Estado is copied, and the EMP and
        /// DatosTrabajadorFDI parts are copied property by property from each source through
        /// DtoEntityPropertyReplicator. A null original makes the foreach throw.
        /// </summary>
        private static IList<FDI> CreateDatosDocumentosINSS(IList<FDI> original)
        {
            IList<FDI> list = new List<FDI>();

            foreach (var doc in original)
            {
                var nDoc = new FDI();
                nDoc.Estado = doc.Estado;
                nDoc.IdentificadorEmpresa = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<EMP, EMP>(nDoc.IdentificadorEmpresa, doc.IdentificadorEmpresa, true);
                nDoc.DatosTrabajador = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<DatosTrabajadorFDI, DatosTrabajadorFDI>(nDoc.DatosTrabajador, doc.DatosTrabajador, true);
                
                list.Add(nDoc);
            }

            return list;
        }

        private static FDI CreateDocumentosINSS()
        {
            return new FDI();
        }

        /// <summary>
        /// Copies the thirteen accident-report fields into a new object; original must not be null.
        /// </summary>
        public static DatosParteAccidente CreateDatosParteAccidente(DatosParteAccidente original)
        {
            return new DatosParteAccidente()
            {
                NumeroReferenciaDeltaDelParteDeAccidente = original.NumeroReferenciaDeltaDelParteDeAccidente,
                NumExpedienteAsignadoPorLaMutua = original.NumExpedienteAsignadoPorLaMutua,
                CodigoDiagnostico = original.CodigoDiagnostico,
                LugarAccidente = original.LugarAccidente,
                TipoTrabajo = original.TipoTrabajo,
                ActividadFisica = original.ActividadFisica,
                AgenteMaterialActividadFisica = original.AgenteMaterialActividadFisica,
                Desviacion = original.Desviacion,
                AgenteMaterialDesviacion = original.AgenteMaterialDesviacion,
                ComoSeHaLesionado = original.ComoSeHaLesionado,
                AgenteMateriaLesion = original.AgenteMateriaLesion,
                Lesion = original.Lesion,
                ParteDelCuerpo = original.ParteDelCuerpo
            };
        }

        public static DatosParteAccidente CreateDatosParteAccidente()
        {
            return new DatosParteAccidente();
        }

        /// <summary>
        /// Fecha and FechaCreacion are both the local time of the call, not a date built from anyo
        /// and mes.
        /// </summary>
        public static VariacionDiaYHora CreateVariacionDiaYHora(int anyo, int mes, string descripcion, decimal totalDias, decimal totalHoras, string texto, TipoDiaYHoraEnum tipo)
        {
            return new VariacionDiaYHora
                   {
                       FechaCreacion = DateTime.Now,
                       Anyo = anyo,
                       Mes = mes,
                       Descripcion = descripcion,
                       TotalDias = totalDias,
                       TotalHoras = totalHoras,
                       Texto = texto,
                       Tipo = tipo,
                       Fecha = DateTime.Now
                   };
        }

        /// <summary>
        /// FechaCreacion is local time. The other three dates are stored as given, with no check of
        /// their order.
        /// </summary>
        public static VariacionSalariosTramitacion CreateVariacionSalariosTramitacion(int anyo, int mes, string descripcion, DateTime fechaInicio, DateTime fechaFin, DateTime fechaDevengo)
        {
            return new VariacionSalariosTramitacion
                   {
                       Anyo = anyo,
                       Mes = mes,
                       Descripcion = descripcion,
                       FechaFin = fechaFin,
                       FechaInicio = fechaInicio,
                       FechaDevengo = fechaDevengo,
                       FechaCreacion = DateTime.Now
                   };
        }
        public static TrabajadorBonificacionFormacionContinua CreateTrabajadorBonificacionFormacionContinua()
        {
            return new TrabajadorBonificacionFormacionContinua();
        }

        public static DatosFiniquito CreateDatosFiniquito()
        {
            return new DatosFiniquito();
        }

        /// <summary>
        /// Proportional amounts carry a daily amount with IsProporcional true; the non-proportional
        /// variant below passes a daily amount of zero and false.
        /// </summary>
        internal static ImportePagaExtraTrabajador CreaImportePagaExtraTrabajadorProporcional(decimal importe, decimal importeDiario)
        {
            return CrearImportePagaExtraTrabajador(importe, importeDiario, true);
        }

        internal static ImportePagaExtraTrabajador CreaImportePagaExtraTrabajadorNoProporcional(decimal importe)
        {
            return CrearImportePagaExtraTrabajador(importe, decimal.Zero, false);
        }

        /// <summary>
        /// The percentage is stored in ImporteTotal next to the referenced ImportePagaExtra;
        /// IsProporcional and ImporteDiario are not set by this path.
        /// </summary>
        internal static ImportePagaExtraTrabajador CreaImportePagaExtraTrabajadorPorcentaje(decimal porcentaje, ImportePagaExtra importePagaExtra)
        {
            return CrearImportePagaExtraTrabajador(porcentaje, importePagaExtra);
        }

        /// <summary>
        /// Shared builder for the two amount-based variants; the percentage variant uses the
        /// two-argument overload below instead.
        /// </summary>
        private static ImportePagaExtraTrabajador CrearImportePagaExtraTrabajador(decimal importe, decimal importeDiario, bool proporcional)
        {
            return new ImportePagaExtraTrabajador
            {
                ImporteTotal = importe,
                ImporteDiario = importeDiario,
                IsProporcional = proporcional
            };
        }

        private static ImportePagaExtraTrabajador CrearImportePagaExtraTrabajador(decimal porcentaje, ImportePagaExtra importePagaExtra)
        {
            return new ImportePagaExtraTrabajador
            {
                ImporteTotal = porcentaje,
                ImportePagaExtra = importePagaExtra
            };
        }

        /// <summary>
        /// Applies the same seniority defaults as CreateFicha(int): automatic application,
        /// PeriodoCambioAntiguedad MesVencimiento, and an empty line list so AddLineaAntiguedad has
        /// a target.
        /// </summary>
        public static Entities.Empresas.Convenios.DatosAntiguedad CreateDatosAntiguedad()
        {
            var datosAntiguedad = new Entities.Empresas.Convenios.DatosAntiguedad();
            datosAntiguedad.PeriodoCambioAntiguedad = PeriodoCambioAntiguedad.MesVencimiento;
            datosAntiguedad.AplicarDeFormaAutomatica = true;
            datosAntiguedad.Lineas = new List<LineaAntiguedadCategoria>();

            return datosAntiguedad;
        }

        /// <summary>
        /// Starts from the defaults and overwrites them with the old object's properties. Each line
        /// is then rebuilt as a new LineaAntiguedadCategoria, with its included concepts re-added
        /// through AddConceptoIncluido. A null old object gives plain defaults.
        /// </summary>
        public static Entities.Empresas.Convenios.DatosAntiguedad CloneDatosAntiguedad(Entities.Empresas.Convenios.DatosAntiguedad datosAntiguedadOld)
        {
            var datosAntiguedad = CreateDatosAntiguedad();
            if (datosAntiguedadOld != null)
            {
                DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Entities.Empresas.Convenios.DatosAntiguedad, Entities.Empresas.Convenios.DatosAntiguedad>(datosAntiguedad, datosAntiguedadOld, true);
                if (datosAntiguedadOld.Lineas != null)
                {
                    foreach (var linea in datosAntiguedadOld.Lineas)
                    {
                        var lin = new LineaAntiguedadCategoria();
                        DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<LineaAntiguedadCategoria, LineaAntiguedadCategoria>(lin, linea, true);
                        // Each old line's ConceptosIncluidos must be non-null, since it is
                        // iterated directly.
                        foreach (var conceptoIncluido in linea.ConceptosIncluidos)
                        {
                            lin.AddConceptoIncluido(conceptoIncluido);
                        }
                        datosAntiguedad.AddLineaAntiguedad(lin);
                    }
                }
            }
            return datosAntiguedad;
        }

        /// <summary>
        /// Allocates each of the eleven AFI sub-records up front, so none of them is null when
        /// callers fill their fields.
        /// </summary>
        public static DatosTrabajadorAFI CreateDatosTrabajadorAFI()
        {
            var datosTrabajadorAFI = new DatosTrabajadorAFI();

            datosTrabajadorAFI.Trabajador = new TRA();
            datosTrabajadorAFI.ApellidosNombre = new AYN();
            datosTrabajadorAFI.Domicilio = new DOM();
            datosTrabajadorAFI.LocalidadDomicilio = new LDD();
            datosTrabajadorAFI.FechasAltaBaja = new FAB();
            datosTrabajadorAFI.DatosAsociadosMovimiento = new DAM();
            datosTrabajadorAFI.OtrosDatos = new OTD();
            datosTrabajadorAFI.DatosBasesAdicionales = new DBA();
            datosTrabajadorAFI.DatosSubcontratacionCesion = new DSC();
            datosTrabajadorAFI.DatosRegimenEspecialAgrario = new DRA();
            datosTrabajadorAFI.FechasControlTrabajadores = new FCT();

            return datosTrabajadorAFI;
        }
    }
}
